/*
 * Plays a battle scene in Unity. It runs from the server requests and asset loading through up to
 * three timed rounds and a total result, then fades to the next scene. Start sends the
 * battle-start request, whose callback Init builds the unit data and starts the loads. Update's
 * LOAD state waits for those loads, then sends the result request. BattleResultMethodEnd prepares
 * the 3D coordinate battle, and that battle's callback InitCoodeEnd starts CoodeStart, which
 * switches Update into RESULT. Rounds then advance by elapsed milliseconds and per-round bit
 * flags, through CollisionStart, GaugeDirectionStart and PushStartAnime, and the last round leads
 * to RESULT_END and MoveScene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class BattleGameScene2 : MonoBehaviour {

	/// <summary>
	/// Count of sides in a round. Loops over the cut-in objects Character1 and Character2 and over
	/// the two opening slots use it, and CHAR_MAX times this gives the six smoke objects.
	/// </summary>
	private const int BATTLE_CHAR_NUM = 2;
	/// <summary>
	/// Used both as the START state's wait before the charm animation and as the first wait in
	/// CoodeStart before the opening appears.
	/// </summary>
	private const int START_EFFECT = 3000; //演出開始にかかる時間(ミリ)
	/*gameSetting*/
	private const int CHAR_MAX = 3;
	/// <summary>
	/// Added to each side's summed stats in BattleResultMethodEnd, so a slot whose stats are all
	/// zero still totals 1000 and the ratio in InitBattleGauge has a nonzero divisor.
	/// </summary>
	private const int GAUGE_BASE_AP = 1000;//ゲージの初期値APのスライドポイント
	/// <summary>
	/// Passed as the third argument of every EffectAudioPlayName call, and also used as the upper
	/// bound of the second random band in InitBattleGauge.
	/// </summary>
	private const int GAUGE_BASE_CH = 100;//ゲージの初期値CHのスライドポイント
	/// <summary>
	/// Milliseconds between 3D motion changes in the RESULT state while m_motionFlg is set.
	/// </summary>
	private const int MOTION_COUNTER_MAX = 1000;//モーションが変わる秒
	/// <summary>
	/// Upper limit of the gauge turn count in InitBattleGauge; Update also ends its round loop at
	/// TURN_MAX - 2, which is 3.
	/// </summary>
	private const int TURN_MAX = 5;
	private const int TURN_MIN = 2;
	/// <summary>
	/// Gauge value 0.5 is the even midpoint. It is the starting gauge, the total swing split over
	/// m_battleTurn turns in BattleEffectManager, and the centre of the crowd thresholds in
	/// GaugeEffectStart.
	/// </summary>
	private const float GAUGE_MAX_DAMAGE = 0.5F;//タ−ン数で等分したポイント
	/// <summary>
	/// The two type values BattleCutInPlay switches on; PushStartAnime passes the special one for a
	/// round's winner.
	/// </summary>
	private const int CUT_TYPE_STAND = 1;//スタンドカットイン
	private const int CUT_TYPE_SPECIAL = 2;//スペシャルカットイン
	private const int CUT_PARTICLE_PATTERN = 3;//スペシャルカットインフォルダ数

	//コード演出
	private CoodeBattle[] m_coodeBattle;//コード演出時間
	/// <summary>
	/// Delay in ms after startTime before RESULT_INIT sends the result request. The end of BATTLE
	/// sets it to 0 and BattleMethodEnd overwrites it; a negative value keeps RESULT_INIT waiting.
	/// </summary>
	private int m_coodeBattleTime;//コード演出時間
	/// <summary>
	/// Bits of CoodeBattle.coodeEffectFlg, tested with BitFlgCheck and set with BitFlgChange. Each
	/// bit marks one step of a round as played so Update fires that step once; the END bit marks
	/// the whole round done.
	/// </summary>
	private const int COODE_START_FLG = 0x01; //演出開始
	private const int COODE_END_FLG = 0x02; //演出終了
	private const int COODE_BATTLESTART_FLG = 0x04; //演出戦闘開始
	private const int COODE_LASTCUTIN_FLG = 0x08; //最後のカットイン
	private const int COODE_PUSH_FLG = 0x10; //選択結果
	private const int COODE_GAUGE_DIRECTION_START_FLG = 0x20; //ゲージ演出
	private const int COODE_GAUGE_DIRECTION_END_FLG = 0x40; //ゲージ演出
	private const int COODE_COLLISION_FLG = 0x80; //対決演出
	private const int COODE_KEMURI_FLG = 0x100;//走り込み煙

	private const int BATTLE_KEMURI_TIME = 3000;//走る時間
	/// <summary>
	/// Round-relative times in ms that Init schedules for the battle-start step (4500) and the
	/// collision step (6500).
	/// </summary>
	private const int BATTLESTART_TIME = 4500;//対決開始時間(ミリ)
	private const int BATTLE_COLLISION_TIME = 6500;//対決時間


	//APIデータ
	private liveUnitMethodConnect m_liveUnitMethodConnect;
	private gameMethodConnect m_gameMethodConnect;
	private LiveUnitResponse m_liveUnitResponse;
	private GameResponse m_gameResponse;
	private UnitData m_unitData;
	/// <summary>
	/// Index 0 holds the player's unit and indexes 1 and 2 the two units from the battle-start
	/// response. BATTLE_MY_ATK - 1 and BATTLE_ENEMY_ATK - 1 select 0 and 1, and
	/// m_battleVictoryIndex values index it directly.
	/// </summary>
	private UnitData[] m_unitDataArr;
	private battleStartMethodConnect m_battleStartMethodConnect;
	private BattleStartResponse m_battleStartResponse;
	private battleMethodConnect m_battleMethodConnect;
	private BattleResponse m_battleResponse;
	private battleResultMethodConnect m_battleResultMethodConnect;
	private BattleResultResponse m_battleResultResponse;

	//プレハブ読み込み
	private ObjectManager3D m_objectManager3D;
	private ResourceManager m_resourceManager;
	/// <summary>
	/// Drives the 3D characters, cameras and motions; its Initialize calls back load3DEnd and its
	/// InitializeCoordinateBattle calls back InitCoodeEnd.
	/// </summary>
	private BattleGameMovieManager2 m_battleManager;

	//バトル表示オブジェクト
	public GameObject m_BattleObjBase;//共通ベースプレハブ
	public GameObject m_BattleObjLeft;//左ベースプレハブ
	public GameObject m_BattleObjRight;//右ベースプレハブ
	public GameObject m_BattleObjBase2;//2ベースプレハブ
	/// <summary>
	/// Indexed by BATTLE_OBJ and sized by BATTLE_OBJ.MAX.
	/// </summary>
	private GameObject[] m_battleObj;

	//3Dキャラ
	private Load3dCharAdapter[] m_myChar;
	private Load3dCharAdapter[] m_Enemy1;
	private Load3dCharAdapter[] m_Enemy2;

	//クレジット取得位置
	private int[] order = {1,2,0};

	//表示状態
	private int m_battleStatus;

	//3Dロード処理が終わったかどうか
	private bool load3DCheck;

	//シーン開始時間
	private float startTime;

	//演出時間
	private int milliSec;

	//モーションの時間
	private bool m_motionFlg;
	/// <summary>
	/// Milliseconds since the last motion change, summed from Time.deltaTime.
	/// </summary>
	private int m_motionCount;

	//演出終了時間
	private int m_coodeEndTime = 35000;

	////expachart関連
	//演出開始時間
	private int m_coodeTotalTime = 34000;

	//魅力対決関係演出の時間
	private int m_charmEndTime;
	/// <summary>
	/// Set once RESULT_END has built the total result; after that the state only waits for a click.
	/// </summary>
	private bool m_totalEndFlg;

	//演出終了フラグ
	private bool m_finishFlg;

	//対決結果データ
	private int[] m_battleVictoryIndex;

	//魅力結果データ
	private int[] m_charmPoing;

	//===対決モーション用===
	private string[] m_battlePattern = {
		"1,1,2",
		"2,2,1"
	};

	//声・エフェクトの再生用データ
	private BGMEffectManager m_soundManager;
	private string[] m_soundList =
	{
		"39,40,41,42,43,44,45,54",//0
		"58",
		"59,56,46",
		"61",
		"53",
		"57"
	};
	//対決終わり用
	private int[] m_totalVictoryVoice = {47,48,49,50,51};
	//対決終わり用
	private string[] m_seSoundList =
	{
		"SE_107",
		"SE_019",
		"SE_102",
		"SE_141",
		"SE_013",
		"SE_107",
		"SE_106",
		"SE_027",
		"",
		"SE_059",
		"SE_061"
	};


	//===ゲージ関係===
	private int m_battleStartindex;
	/// <summary>
	/// One gauge per character slot, indexed by slot rather than round; InitBattleGauge reaches it
	/// through order[round].
	/// </summary>
	private BattleGauge[] m_battleGauge;
	/// <summary>
	/// 2D cut-in objects for each slot of each side. Init creates them, and LOAD waits for each
	/// one's Char2DManager setting flag.
	/// </summary>
	private GameObject[] m_battleMyCut;//戦闘中のキャラデータ
	private GameObject[] m_battleEnemyCut;//戦闘中のキャラデータ
	/// <summary>
	/// Round now playing, from 0 to 2. Update sets it when a round starts, and the coroutines read
	/// it to pick that round's data and flags.
	/// </summary>
	private int m_nowBattleIndex;
	/// <summary>
	/// Parent of the team name objects; CoodeStart hides it after the opening.
	/// </summary>
	private GameObject m_nameBase;
	private GameObject[] m_myTeamName;
	private GameObject[] m_enemyTeamName;

	//ゲージ演出パターン
	private int m_nowGaugePattern;//現在のパターン
	/// <summary>
	/// Gauge style for the current round, stored as an int in m_nowGaugePattern. InitBattleGauge
	/// always ends on COUNTER, PUSH_AND_PULL or RIVAL, never NON.
	/// </summary>
	private enum GAUGE_PATTERN
	{
		NON,
		COUNTER,			    //カウンター
		PUSH_AND_PULL,		    //押し合い
		RIVAL,				    //拮抗
	}

	//攻撃
	private int m_battleTurn;//押し合いの回数
	/// <summary>
	/// Holds a CUT_IN_STATE value as an int, naming the side with the higher AP (ENEMY on a tie);
	/// InitCoodeStart resets it to NON.
	/// </summary>
	private int m_cutInState;//勝者判定
	/// <summary>
	/// MY is 1 and ENEMY is 2, matching the Character1 and Character2 numbers in CollisionStart's
	/// test m_cutInState == i+1.
	/// </summary>
	private enum CUT_IN_STATE
	{
		NON,
		MY,				 //自分
		ENEMY,			 //相手
	}

	//カメラアニメーション
	private int m_nowCameraAnime;//現在再生中のアニメ
	/// <summary>
	/// Candidate keys for PlayCameraAnimation; GetCameraAnime never returns the same key twice in a
	/// row.
	/// </summary>
	private int[] m_cameraAnime =//アニメーションキー
	{
		11,
		12,
		13,
	};
	/// <summary>
	/// Values of m_battleStatus, which Update switches on each frame. The main path is LOAD,
	/// RESULT_SETTING, RESULT_START, RESULT and RESULT_END. RESULT_SETTING has no case, so Update
	/// idles there; MoveScene sets it again. START, BATTLE and RESULT_INIT form a separate timed
	/// chain that leads into RESULT.
	/// </summary>
	private enum BattleGameState
	{
		LOAD = 1,			//データロード以外
		START  = 2,			//データロード後
		BATTLE,				//対決の演出
		RESULT_INIT,		//結果初期化
		RESULT_SETTING,		//結果画面設定
		RESULT,				//対決結果
		RESULT_START,		//結果演出開始
		RESULT_END,			//結果演出終了
}

	//バトルオブジェクト
	private enum BATTLE_OBJ
	{
		/// <summary>
		/// Each member is an index into m_battleObj, and Start fills every slot below MAX.
		/// </summary>
		BattleAppealTimeCut,
		F_BattleWaiting,
		BattleStartCut,
		CoordinateBattleCut,
		B_Skip,
		S_WhiteInOut,
		Balloon,
		CoordinateWinnerCut,
		TotalWinnerCut,
		BattleName_Left,
		GaugeObject,
		CharaCutIn,
		BattleOpening,
		CrowdObject,
		BattleStartCut2,
		PushButton,
		ExplosionObject,
		ResultDirection,
		TotalResult,
		MAX,
	}

	//3Dキャラ用の煙のデータ
	private GameObject[] m_3DCharaObj;
	//走り込み
	private AssetBundleData m_kemuriAsset;
	/// <summary>
	/// Run-smoke prefab loaded in Start. InitCoodeEnd clones it six times into m_3DCharaObj's
	/// characters, and Update toggles those clones.
	/// </summary>
	private GameObject m_kemuri;
	/// <summary>
	/// Side numbers 1 and 2. Subtracting 1 indexes m_unitDataArr and brresBr, while BattleCutInPlay
	/// takes the number itself as teame.
	/// </summary>
	private const int BATTLE_MY_ATK = 1;
	private const int BATTLE_ENEMY_ATK = 2;

	/// <summary>
	/// Collects scene references, sends the battle-start request and starts loading the run smoke;
	/// Update stays in LOAD until Init, load3DEnd and the sprite loads have finished.
	/// </summary>
	void Start () {
		m_soundManager = GameObject.Find("SoundManager").GetComponent<BGMEffectManager>();
	
		#region 通信処理
		///===========================
		/// API使用
		///===========================
		//バトル開始時の通信（入る時のみ使用）
		m_battleStartMethodConnect = GameObject.Find("Connect").GetComponent<battleStartMethodConnect>();
		//バトルの共通情報
		{
			m_battleStartMethodConnect.m_data.creqUi = SingletonMonoBehaviour<GlobalManager>.Instance.UserId;
			m_battleStartMethodConnect.m_data.creqSi = SingletonMonoBehaviour<GlobalManager>.Instance.SessionId;
			m_battleStartMethodConnect.m_data.creqWi = SingletonMonoBehaviour<GlobalManager>.Instance.WorldId;
			m_battleStartMethodConnect.m_data.brreqEi = SingletonMonoBehaviour<GlobalManager>.Instance.g_battleUserId;
			m_battleStartMethodConnect.m_data.brreqUt = SingletonMonoBehaviour<GlobalManager>.Instance.g_battleUnitType;
			m_battleStartMethodConnect.m_data.brreqRf = SingletonMonoBehaviour<GlobalManager>.Instance.g_battleStartRaidData.m_raidFlg;
			m_battleStartMethodConnect.m_data.brreqRi = SingletonMonoBehaviour<GlobalManager>.Instance.g_battleStartRaidData.m_raidId;
			m_battleStartMethodConnect.m_data.brreqRat = SingletonMonoBehaviour<GlobalManager>.Instance.g_battleStartRaidData.raidAtkType;
		}
		// Init runs when the response arrives. It reads m_battleObj, m_battleManager and the name
		// objects, all set by the rest of Start, so it needs Start to have finished.
		m_battleStartMethodConnect.connect(Init, true);

		//バトルの進行
		m_battleMethodConnect = GameObject.Find("Connect").GetComponent<battleMethodConnect>();
		//バトルの結果
		m_battleResultMethodConnect = GameObject.Find("Connect").GetComponent<battleResultMethodConnect>();
		#endregion

		#region 3Dデータ読み込み
		m_objectManager3D = GameObject.Find("3DObject/ObjectManager3D").GetComponent<ObjectManager3D>();//3Dデータの読み込み用
		m_resourceManager = GameObject.Find("ResourceManager").GetComponent<ResourceManager>();
		#endregion
		#region 対決モーション関係
		m_battleManager = GameObject.Find("3DObject/BattleGameMovieManager2").GetComponent<BattleGameMovieManager2>();

		//表示オブジェクト
		m_battleObj = new GameObject[(int)BATTLE_OBJ.MAX];
		// FindChild returns null for a missing child, and .gameObject would then throw, so each
		// root must contain these names.
		m_battleObj[(int)BATTLE_OBJ.BattleAppealTimeCut]     = m_BattleObjBase.transform.FindChild("BattleAppealTimeCut").gameObject;
		m_battleObj[(int)BATTLE_OBJ.F_BattleWaiting]         = m_BattleObjBase.transform.FindChild("F_BattleWaiting").gameObject;
		m_battleObj[(int)BATTLE_OBJ.BattleStartCut]          = m_BattleObjBase.transform.FindChild("BattleStartCut").gameObject;

		m_battleObj[(int)BATTLE_OBJ.CoordinateBattleCut]     = m_BattleObjBase.transform.FindChild("CoordinateBattleCut").gameObject;
		m_battleObj[(int)BATTLE_OBJ.B_Skip]                  = m_BattleObjRight.transform.FindChild("B_Skip").gameObject;

		m_battleObj[(int)BATTLE_OBJ.S_WhiteInOut]            = m_BattleObjBase.transform.FindChild("S_WhiteInOut").gameObject;
		m_battleObj[(int)BATTLE_OBJ.Balloon]                 = m_BattleObjBase.transform.FindChild("Balloon").gameObject;
		m_battleObj[(int)BATTLE_OBJ.CoordinateWinnerCut]     = m_BattleObjBase.transform.FindChild("CoordinateWinnerCut").gameObject;
		m_battleObj[(int)BATTLE_OBJ.TotalWinnerCut]          = m_BattleObjBase.transform.FindChild("TotalWinnerCut").gameObject;

		m_battleObj[(int)BATTLE_OBJ.BattleName_Left]         = m_BattleObjLeft.transform.FindChild("BattleName_Left").gameObject;

		m_battleObj[(int)BATTLE_OBJ.GaugeObject]             = m_BattleObjBase2.transform.FindChild("GaugeObject").gameObject;
		m_battleObj[(int)BATTLE_OBJ.CharaCutIn]              = m_BattleObjBase2.transform.FindChild("CharaCutIn").gameObject;
		m_battleObj[(int)BATTLE_OBJ.BattleOpening]           = m_BattleObjBase2.transform.FindChild("BattleOpening").gameObject;
		m_battleObj[(int)BATTLE_OBJ.CrowdObject]             = m_BattleObjBase2.transform.FindChild("CrowdObject").gameObject;
		// This is the BattleStartCut child under m_BattleObjBase2, a different object from the
		// BattleStartCut under m_BattleObjBase.
		m_battleObj[(int)BATTLE_OBJ.BattleStartCut2]           = m_BattleObjBase2.transform.FindChild("BattleStartCut").gameObject;
		m_battleObj[(int)BATTLE_OBJ.PushButton]              = m_BattleObjBase2.transform.FindChild("PushButton").gameObject;
		m_battleObj[(int)BATTLE_OBJ.ExplosionObject]         = m_BattleObjBase2.transform.FindChild("ExplosionObject").gameObject;
		m_battleObj[(int)BATTLE_OBJ.ResultDirection]         = m_BattleObjBase2.transform.FindChild("ResultDirection").gameObject;
		m_battleObj[(int)BATTLE_OBJ.TotalResult]             = m_BattleObjBase2.transform.FindChild("TotalResult").gameObject;
		//スキップボタン
		#region 初期非表示はSkip／BttleNameLeft
		m_battleObj[(int)BATTLE_OBJ.ResultDirection].SetActive(true);
		// ResultDirection is activated and put straight into its off animation, where it stays
		// until PushStartAnime plays a result animation; the skip button below stays hidden until
		// InitCoodeEnd.
		m_battleObj[(int)BATTLE_OBJ.ResultDirection].transform.FindChild("Direction").GetComponent<Animator>().Play("Battle_ResultDirectionOff_AN");

		//スキップ
		m_battleObj[(int)BATTLE_OBJ.B_Skip].SetActive(false);
		#endregion 
		#region 名前系
		m_nameBase = GameObject.Find("3DObject/Name").gameObject;
		m_myTeamName = new GameObject[CHAR_MAX];
		m_enemyTeamName = new GameObject[CHAR_MAX];
		// Finds CharName1 to CharName3 under Team1 and Team2. Init starts their sprite loads, and
		// LOAD polls them.
		for (int i = 0; i < CHAR_MAX; i++)
		{
			m_myTeamName[i] = GameObject.Find("3DObject/Name/Team1/CharName" + (i + 1)).gameObject;
			m_enemyTeamName[i] = GameObject.Find("3DObject/Name/Team2/CharName" + (i + 1)).gameObject;
		}
		#endregion
		#endregion
		#region 走り込みの読み込み
		// Cleared before entering LOAD so that Update waits for load3DEnd.
		load3DCheck = false;
		m_battleStatus = (int)BattleGameState.LOAD;

		// RunParticleLoadEnd receives the result and stores the prefab in m_kemuri.
		m_kemuriAsset = m_resourceManager.GetComponent<AssetBundleManager>().BeginLoad(
			SingletonMonoBehaviour<GlobalManager>.Instance.assetUrl
			+ "3DCharacter/battlepb_ac/particlerun_001",
			"ParticleRun_PR",
			(int)LoadAssetBaseClass.FORMAT_RESOURCE_TYPE.GAME,
			RunParticleLoadEnd);
		#endregion

	}

	/// <summary>
	/// Advances the scene by one frame according to m_battleStatus. States without a case, or with
	/// an empty one, do nothing, which is how the scene waits for callbacks and coroutines.
	/// </summary>
	void Update () {
		switch(m_battleStatus)
		{
			case (int)BattleGameState.LOAD:
				// Any unfinished load clears loadCheck. m_battleMyCut stays null until Init has
				// run, so a null value means the battle-start response has not been handled yet.
				bool loadCheck = true;
				if(m_battleMyCut != null)
				{
					//対決開始時のユニットの画像読み込み
					for(int i = 0; i < BATTLE_CHAR_NUM; i++)
					{
						// Opening name sprites for the lead character of unit 0 and unit 1, whose
						// loads Init started.
						GameObject tmpBase = m_battleObj[(int)BATTLE_OBJ.BattleOpening].transform.FindChild("Opening/Chara" + (i + 1) + "/F_CharaName").gameObject;
						if(tmpBase.GetComponent<LoadAssetSpriteManager>().LoadCheck() == false)
						{
							loadCheck = false;
						}
					}
					//味方と敵側の名前とランク
					for(int i = 0; i < CHAR_MAX; i++)
					{
						if(m_battleMyCut[i].GetComponent<Char2DManager>().m_settingFlag == false)
						{
							loadCheck = false;
						}
						if(m_battleEnemyCut[i].GetComponent<Char2DManager>().m_settingFlag == false)
						{
							loadCheck = false;
						}
						if(m_myTeamName[i].GetComponent<LoadAssetSpriteManager>().LoadCheck() == false)
						{
							loadCheck = false;
						}
						if(m_enemyTeamName[i].GetComponent<LoadAssetSpriteManager>().LoadCheck() == false)
						{
							loadCheck = false;
						}
					}
				}
				else
				{
					loadCheck = false;
				}

				// The 3D models and every 2D asset must be ready before the result request goes
				// out.
				if(load3DCheck && loadCheck)//3Dデータが読み込み終わっていたら
				{
					//魅力対決の仮の数値
					int[] charmPointPat = {0,0,0};
					int[] charmOrder = {2,0,1};
					for(int i = 0;i < 3; i++)
					{
						charmPointPat[i] = 0;
					}

					// The charm values sent are all zero: charmPointPat stays {0,0,0} and
					// m_charmPoing is a new zeroed array of CHAR_MAX.
					m_charmPoing = new int[CHAR_MAX];
					// The status leaves LOAD before connect is called, so the result request is
					// sent once and not on every frame while the response is pending; the rounds
					// wait (RESULT_SETTING) until InitCoodeEnd and CoodeStart have set the scene up.
					m_battleStatus = (int)BattleGameState.RESULT_SETTING;//結果を受け取り表示

					//通信用データ入力
					m_battleResultMethodConnect.m_data.creqUi = SingletonMonoBehaviour<GlobalManager>.Instance.UserId;
					m_battleResultMethodConnect.m_data.creqSi = SingletonMonoBehaviour<GlobalManager>.Instance.SessionId;
					m_battleResultMethodConnect.m_data.creqWi = SingletonMonoBehaviour<GlobalManager>.Instance.WorldId;
					m_battleResultMethodConnect.m_data.breqCb = m_charmPoing;//魅力のポイント数入れる
					m_battleResultMethodConnect.m_data.breqCf = charmPointPat;
					//レイド用フラグ
					m_battleResultMethodConnect.m_data.brreqRf = SingletonMonoBehaviour<GlobalManager>.Instance.g_battleStartRaidData.m_raidFlg;
					m_battleResultMethodConnect.m_data.brreqRi = SingletonMonoBehaviour<GlobalManager>.Instance.g_battleStartRaidData.m_raidId;
					m_battleResultMethodConnect.m_data.brreqRat = SingletonMonoBehaviour<GlobalManager>.Instance.g_battleStartRaidData.raidAtkType;
					// BattleResultMethodEnd handles the reply.
					m_battleResultMethodConnect.connect(BattleResultMethodEnd, false);//①

				}
				break;
			// Waits START_EFFECT ms after startTime, plays the charm animation and restarts the
			// clock for BATTLE.
			case (int)BattleGameState.START:
				///アイドル・ファンのセットアップが終わるまでまつ

				milliSec = ((int)((Time.time - startTime) * 1000));
				if(milliSec >= START_EFFECT)
				{
					#region 魅力用の演出
					m_battleManager.PlayCharmBattleAnimation();
					#endregion
					m_battleStatus = (int)BattleGameState.BATTLE;
					startTime = Time.time;
				}
				break;
			case (int)BattleGameState.BATTLE:	//魅力対決
				// After m_charmEndTime ms (42000, set in Init) the state moves to RESULT_INIT with
				// a delay of 0.
				milliSec = ((int)((Time.time - startTime) * 1000));
				if(milliSec >= m_charmEndTime)
				{
					m_battleStatus = (int)BattleGameState.RESULT_INIT;
					m_coodeBattleTime = 0;
					startTime = Time.time;
				}
				break;
			// A negative m_coodeBattleTime holds this state. Otherwise, once the delay has passed,
			// the request is sent and the state moves to RESULT in the same frame, so it is sent
			// once.
			case (int)BattleGameState.RESULT_INIT:

				//魅力通信結果送信
				if(m_coodeBattleTime >= 0)
				{
					milliSec = ((int)((Time.time - startTime) * 1000));
					if(milliSec >= m_coodeBattleTime)
					{

						//魅力の仮の数値
						int[] charmPointPat = {0,0,0};
						int[] charmOrder2 = {2,0,1};
						for(int i = 0;i < 3; i++)
						{
							charmPointPat[i] = 0;
						}

						m_charmPoing = new int[CHAR_MAX];
						m_battleStatus = (int)BattleGameState.RESULT;

						//通信用データ入力
						m_battleResultMethodConnect.m_data.creqUi = SingletonMonoBehaviour<GlobalManager>.Instance.UserId;
						m_battleResultMethodConnect.m_data.creqSi = SingletonMonoBehaviour<GlobalManager>.Instance.SessionId;
						m_battleResultMethodConnect.m_data.creqWi = SingletonMonoBehaviour<GlobalManager>.Instance.WorldId;
						m_battleResultMethodConnect.m_data.breqCb = m_charmPoing;//魅力のポイント数入れる
						m_battleResultMethodConnect.m_data.breqCf = charmPointPat;
						m_battleResultMethodConnect.connect(BattleResultMethodEnd, false);//①
					}
				}
				break;
			case (int)BattleGameState.RESULT_START://対決勝利の演出
			break;
			// Plays the rounds. milliSec is measured from startTime, which InitCoodeStart resets
			// before each round, so CoodeBattle times are per round.
			case (int)BattleGameState.RESULT://3Dキャラのゲージ設定
				#region 演出開始
				milliSec = (int)((Time.time - startTime) * 1000);
				// From battle start until the gauge direction step, the motion changes every
				// MOTION_COUNTER_MAX ms. The count gains the frame delta after the check, so with
				// 16 ms frames a change fires every 63 frames, about 1008 ms.
				if(m_motionFlg)
				{
					if(m_motionCount >= MOTION_COUNTER_MAX)
					{
						Debug.Log("モーションチェンジ");
						//3Dキャラのモーションを設定
						m_battleManager.PlayBattleMotion(m_nowBattleIndex);
						m_soundManager.EffectAudioPlayName(m_seSoundList[(int)SE_SOUND_TYPE.PAUSE_CHANGE],false, GAUGE_BASE_CH);
						m_motionCount = 0;
					}
					m_motionCount += (int)( Time.deltaTime * 1000);
				}
				// Rounds run from m_battleStartindex (0, or 2 in a raid) up to 2. Only the first
				// round without COODE_END_FLG is handled, and the break below stops the loop
				// there, so rounds play strictly in order.
				for(int i = m_battleStartindex; i < (TURN_MAX - 2); i++)
				{
					if(SingletonMonoBehaviour<GlobalManager>.Instance.BitFlgCheck(m_coodeBattle[i].coodeEffectFlg, COODE_END_FLG) == false)
					{
						// At most one step fires per frame, and each fires only once because of
						// its flag. Step times are 0, 3000, 4500, 6500 and 9000 ms, in the same
						// order as this chain.
						if(milliSec >= m_coodeBattle[i].startSec 
							&& SingletonMonoBehaviour<GlobalManager>.Instance.BitFlgCheck(m_coodeBattle[i].coodeEffectFlg, COODE_START_FLG) == false)
						{
							//対決前の走り込み
							Debug.Log("3Dアニメーション = " + i);
							// order maps round to character slot. With {1,2,0}, round 0 uses slot
							// 1, round 1 uses slot 2 and round 2 uses slot 0.
							m_nowBattleIndex = i;
							m_battleMyCut[order[i]].SetActive(true);
							m_battleEnemyCut[order[i]].SetActive(true);
							m_soundManager.EffectAudioPlayName(m_seSoundList[(int)SE_SOUND_TYPE.RUN],false, GAUGE_BASE_CH);
							m_coodeBattle[i].coodeEffectFlg = SingletonMonoBehaviour<GlobalManager>.Instance.BitFlgChange(
								m_coodeBattle[i].coodeEffectFlg, COODE_START_FLG, true);
							m_battleManager.PlayCoordinateBattleAnimation(i);

							//走り込み追加演出
							m_3DCharaObj[i].transform.FindChild("kemuri").gameObject.SetActive(true);
							// Round i turns on the smoke of m_3DCharaObj entries i and i+3, one in
							// each half of the six; the next step turns all six off.
							m_3DCharaObj[i+3].transform.FindChild("kemuri").gameObject.SetActive(true);
						}
						else if(milliSec >= m_coodeBattle[i].kemuriNonSec 
							&& SingletonMonoBehaviour<GlobalManager>.Instance.BitFlgCheck(m_coodeBattle[i].coodeEffectFlg, COODE_KEMURI_FLG) == false)
						{
							m_coodeBattle[i].coodeEffectFlg = SingletonMonoBehaviour<GlobalManager>.Instance.BitFlgChange(
								m_coodeBattle[i].coodeEffectFlg, COODE_KEMURI_FLG, true);
							for(int rem = 0; rem < CHAR_MAX * BATTLE_CHAR_NUM; rem++)
							{
								m_3DCharaObj[rem].transform.FindChild("kemuri").gameObject.SetActive(false);
							}
						}
						//演出開始イベント終了を待ってセリフ再生
						else if(milliSec >= m_coodeBattle[i].battleStartSec 
							&& SingletonMonoBehaviour<GlobalManager>.Instance.BitFlgCheck(m_coodeBattle[i].coodeEffectFlg, COODE_BATTLESTART_FLG) == false)
						{
							// Shows the crowd and gauge, replays the start cut-in, plays the
							// player's start voice, resets the gauge to the midpoint and picks
							// this slot's pattern and turn count.
							m_coodeBattle[i].coodeEffectFlg = SingletonMonoBehaviour<GlobalManager>.Instance.BitFlgChange(
								m_coodeBattle[i].coodeEffectFlg, COODE_BATTLESTART_FLG, true);
							m_battleObj[(int)BATTLE_OBJ.CrowdObject].transform.FindChild("Crowd1").GetComponent<Animator>().Play("Battle_CrowdIn_AN");
							m_battleObj[(int)BATTLE_OBJ.CrowdObject].transform.FindChild("Crowd2").GetComponent<Animator>().Play("Battle_CrowdIn_AN");
							m_battleObj[(int)BATTLE_OBJ.GaugeObject].SetActive(true);
							m_battleObj[(int)BATTLE_OBJ.GaugeObject].GetComponent<Animator>().Play("Battle_GaugeAdventIn_AN");

							//対決開始
							m_battleObj[(int)BATTLE_OBJ.BattleStartCut2].SetActive(false);
							// Turning the object off and on again restarts it before the animation
							// is played.
							m_battleObj[(int)BATTLE_OBJ.BattleStartCut2].SetActive(true);
							m_battleObj[(int)BATTLE_OBJ.BattleStartCut2].GetComponent<Animator>().Play("Battle_StartCutin_AN");

							//アイドルからのボイス
							SoundRandm((int)SOUND_TYPE.BATTLE_START,
								m_unitDataArr[BATTLE_MY_ATK - 1].udId[order[m_nowBattleIndex]].idIi);

							//ゲージ表示初期化
							GaugeSetting(GAUGE_MAX_DAMAGE);
							//ゲージ演出の初期化
							InitBattleGauge(order[i]);
							// Starting the count at the limit makes the motion block above change
							// the motion on the next frame.
							m_motionCount = MOTION_COUNTER_MAX;
							m_motionFlg = true;
						}
						//演出開始イベント終了を待ってセリフ再生
						else if(milliSec >= m_coodeBattle[i].battleCollision 
							&& SingletonMonoBehaviour<GlobalManager>.Instance.BitFlgCheck(m_coodeBattle[i].coodeEffectFlg, COODE_COLLISION_FLG) == false)
						{
							// CollisionStart plays gauge turn 1.
							m_coodeBattle[i].coodeEffectFlg = SingletonMonoBehaviour<GlobalManager>.Instance.BitFlgChange(
								m_coodeBattle[i].coodeEffectFlg, COODE_COLLISION_FLG, true);
							//対決開始
							StartCoroutine("CollisionStart");

						}
						else if(milliSec >= m_coodeBattle[i].gaugeDirectionSec 
							&& SingletonMonoBehaviour<GlobalManager>.Instance.BitFlgCheck(m_coodeBattle[i].coodeEffectFlg, COODE_GAUGE_DIRECTION_START_FLG) == false)
						{
							// Timed motion changes stop here, because GaugeDirectionStart changes
							// the motion on each later turn.
							m_motionFlg = false;
							m_coodeBattle[i].coodeEffectFlg = SingletonMonoBehaviour<GlobalManager>.Instance.BitFlgChange(
								m_coodeBattle[i].coodeEffectFlg, COODE_GAUGE_DIRECTION_START_FLG, true);
							StartCoroutine("GaugeDirectionStart");
						}
						else if(SingletonMonoBehaviour<GlobalManager>.Instance.BitFlgCheck(m_coodeBattle[i].coodeEffectFlg, COODE_GAUGE_DIRECTION_END_FLG) == true
							&& SingletonMonoBehaviour<GlobalManager>.Instance.BitFlgCheck(m_coodeBattle[i].coodeEffectFlg, COODE_PUSH_FLG) == false)
						{
							// This step has no time condition: it waits only for
							// GaugeDirectionStart's end flag. The push button's click then goes to
							// ButtonClick, which starts PushStartAnime.
							m_coodeBattle[i].coodeEffectFlg = SingletonMonoBehaviour<GlobalManager>.Instance.BitFlgChange(
								m_coodeBattle[i].coodeEffectFlg, COODE_PUSH_FLG, true);
							m_battleObj[(int)BATTLE_OBJ.PushButton].SetActive(true);
							m_battleObj[(int)BATTLE_OBJ.PushButton].transform.FindChild("B_Push").GetComponent<Animator>().Play("Battle_PushButtonIn_AN");
							m_battleObj[(int)BATTLE_OBJ.PushButton].transform.FindChild("B_Push").GetComponent<tk2dUIItem>().enabled = true;
						}
						break;
					}
				}
				break;
				#endregion
			case (int)BattleGameState.RESULT_END:
				#region 対決演出終了

				// The total result is built once, on the first RESULT_END frame.
				if(m_totalEndFlg == false)
				{
					m_battleObj[(int)BATTLE_OBJ.TotalWinnerCut].SetActive(true);
					int totalVictoryNum = 0;
					// Counts the rounds the player won (index 0). A round whose result column held
					// no 1 keeps the default 0 and also counts as a win.
					for(int g = 0; g < CHAR_MAX ; g++)
					{
						if(m_battleVictoryIndex[g] == 0)
						{
							totalVictoryNum ++;//ゲージ勝利の総数を取得
						}
					}
					// With 3 wins, a random value from 0 to 100 above 50 raises the count to 4,
					// the fifth voice. For example, wins in rounds 0 and 2 give 2 and play
					// m_totalVictoryVoice[2].
					if(totalVictoryNum == 3)
					{
						int ramdom = (int)(UnityEngine.Random.value * 100);
						if(ramdom > 50)
						{
							totalVictoryNum ++;//勝利の総数を取得
						}
					}
					//勝者敗者のボイスとアニメ再生
					m_soundManager.VoiceAudioDownloadAndPlayOfURL(SingletonMonoBehaviour<GlobalManager>.Instance.assetUrl,
						SingletonMonoBehaviour<GlobalManager>.Instance.GetAssetFileName(
							(int)LoadAssetBaseClass.FORMAT_RESOURCE_TYPE.VOICE,
							m_unitDataArr[BATTLE_MY_ATK - 1].udId[0].idIi,
							m_totalVictoryVoice[totalVictoryNum]),
						SingletonMonoBehaviour<GlobalManager>.Instance.GetPrefabFilename(
							(int)LoadAssetBaseClass.FORMAT_RESOURCE_TYPE.VOICE,
							m_unitDataArr[BATTLE_MY_ATK - 1].udId[0].idIi,
							m_totalVictoryVoice[totalVictoryNum]),
						true, false, (int)LoadAssetBaseClass.FORMAT_RESOURCE_TYPE.GAME);

					m_battleObj[(int)BATTLE_OBJ.GaugeObject].GetComponent<Animator>().Play("Battle_GaugeAdventTotalIn_AN");
					m_battleObj[(int)BATTLE_OBJ.TotalResult].SetActive(true);
					// brresBr[0] is the player's overall outcome: 1 plays the win set, 2 the lose
					// set, and any other value plays neither.
					if(m_battleResultResponse.brresBr[BATTLE_MY_ATK - 1] == 1)
					{
						m_soundManager.EffectAudioPlayName(m_seSoundList[(int)SE_SOUND_TYPE.TOTAL_WIN],false, GAUGE_BASE_CH);
						m_battleObj[(int)BATTLE_OBJ.TotalResult].transform.FindChild("Direction").GetComponent<Animator>().Play("Battle_TotalResultWin_AN");
						SoundRandm((int)SOUND_TYPE.BATTLE_WIN,m_unitDataArr[0].udId[0].idIi);
					}
					else if(m_battleResultResponse.brresBr[BATTLE_MY_ATK - 1] == 2)
					{
						m_soundManager.EffectAudioPlayName(m_seSoundList[(int)SE_SOUND_TYPE.TOTAL_LOSE],false, GAUGE_BASE_CH);
						m_battleObj[(int)BATTLE_OBJ.TotalResult].transform.FindChild("Direction").GetComponent<Animator>().Play("Battle_TotalResultLose_AN");
						SoundRandm((int)SOUND_TYPE.BATTLE_LOSE,m_unitDataArr[0].udId[0].idIi);
					}


					//最終演出
					float gaugeNum = ((float)m_unitDataArr[BATTLE_MY_ATK - 1].udItap /
						((float)m_unitDataArr[BATTLE_MY_ATK - 1].udItap +
							(float)m_unitDataArr[BATTLE_ENEMY_ATK - 1].udItap));
					// gaugeNum is the player's share of the two udItap totals, capped at 1. For
					// example, 300 and 100 give 0.75, and GaugeSetting places the Spark at -2.8 +
					// 5.6 × 0.75 = 1.4.
					if(gaugeNum >= 1)
					{
						gaugeNum = 1;
					}


					GaugeSetting(gaugeNum);


					//パーセント表示
					m_battleObj[(int)BATTLE_OBJ.GaugeObject].transform.FindChild("Gauge/Point/F_Point1")
						.GetComponent<tk2dTextMesh>().text = "" + m_unitDataArr[BATTLE_MY_ATK - 1].udItap;
					m_battleObj[(int)BATTLE_OBJ.GaugeObject].transform.FindChild("Gauge/Point/F_Point2")
						.GetComponent<tk2dTextMesh>().text = "" + (m_unitDataArr[BATTLE_ENEMY_ATK - 1].udItap);

					//バトルリザルト処理
					m_battleObj[(int)BATTLE_OBJ.TotalWinnerCut].transform.FindChild("WinnerName/F_IdolName")
						.GetComponent<TextMesh>().text = IdolNameTextData.IdolName[m_unitDataArr[m_battleVictoryIndex[3]].udId[0].idIi];
					// m_battleVictoryIndex[3] is 0 for an overall player win and 1 otherwise, so
					// the winner's texts come from m_unitDataArr[0] or [1], with udId 0, 1 and 2
					// filling the centre, left and right idol names.
					m_battleObj[(int)BATTLE_OBJ.TotalWinnerCut].transform.FindChild("WinnerName/F_UserName")
						.GetComponent<TextMesh>().text = m_unitDataArr[m_battleVictoryIndex[3]].udUn[0];
					m_battleObj[(int)BATTLE_OBJ.TotalWinnerCut].transform.FindChild("WinnerName_Left/F_IdolName_Left")
						.GetComponent<TextMesh>().text = IdolNameTextData.IdolName[m_unitDataArr[m_battleVictoryIndex[3]].udId[1].idIi];
					m_battleObj[(int)BATTLE_OBJ.TotalWinnerCut].transform.FindChild("WinnerName_Right/F_IdolName_Right")
						.GetComponent<TextMesh>().text = IdolNameTextData.IdolName[m_unitDataArr[m_battleVictoryIndex[3]].udId[2].idIi];
					// The rank sprite name embeds brresBr[0]; for example, 1 gives
					// Battle_Rank_1_F.
					SingletonMonoBehaviour<GlobalManager>.Instance.setTk2dSprite(m_battleObj[(int)BATTLE_OBJ.TotalWinnerCut].transform.FindChild("F_Rank").GetComponent<tk2dSprite>(), string.Format("Battle_Rank_{0:D}_F", m_battleResultResponse.brresBr[0]), "");

					m_battleObj[(int)BATTLE_OBJ.TotalResult].transform.FindChild("Direction/ResultMini").gameObject.SetActive(false);
					m_battleObj[(int)BATTLE_OBJ.TotalResult].transform.FindChild("Direction/RaidResult").gameObject.SetActive(false);
					// A raid (bsresRs nonzero) played only round 2, so only that round's win or
					// lose is shown. Otherwise each of the three mini results is first set to
					// lose, then switched to win where the round index is 0.
					if(m_battleStartResponse.bsresRs != 0)
					{
						//対決結果
						m_battleObj[(int)BATTLE_OBJ.TotalResult].transform.FindChild("Direction/RaidResult").gameObject.SetActive(true);
						if(m_battleVictoryIndex[2] == 0)
						{
							SingletonMonoBehaviour<GlobalManager>.Instance.setTk2dSprite(m_battleObj[(int)BATTLE_OBJ.TotalResult].transform.FindChild("Direction/RaidResult/MyResult/S_FastResult_2").GetComponent<tk2dSprite>(), "Battle_Win_F", "");
						}
						else
						{
							SingletonMonoBehaviour<GlobalManager>.Instance.setTk2dSprite(m_battleObj[(int)BATTLE_OBJ.TotalResult].transform.FindChild("Direction/RaidResult/MyResult/S_FastResult_2").GetComponent<tk2dSprite>(), "Battle_Lose_F", "");
						}
					}
					else
					{
						//対決結果
						m_battleObj[(int)BATTLE_OBJ.TotalResult].transform.FindChild("Direction/ResultMini").gameObject.SetActive(true);
						// Position i in this array is round i.
						string[] resultStr = new string[3] {"S_FastResult","S_SecondResult","S_LastResult"};
						for(int i = 0; i < resultStr.Length; i++)
						{
							SingletonMonoBehaviour<GlobalManager>.Instance.setTk2dSprite(m_battleObj[(int)BATTLE_OBJ.TotalResult].transform.FindChild("Direction/ResultMini/MyResult/" + resultStr[i]).GetComponent<tk2dSprite>(), "Battle_Lose_F", "");
							if(m_battleVictoryIndex[i] == 0)
							{
								SingletonMonoBehaviour<GlobalManager>.Instance.setTk2dSprite(m_battleObj[(int)BATTLE_OBJ.TotalResult].transform.FindChild("Direction/ResultMini/MyResult/" + resultStr[i]).GetComponent<tk2dSprite>(), "Battle_Win_F", "");
							}
						}
					}

					m_totalEndFlg = true;
				}

				//一時対処
				if(m_totalEndFlg  && Input.GetKeyDown(KeyCode.Mouse0))//3Dキャラのセットアップ後に動かす
				{
					// After the result is built, a left mouse button press leaves the scene.
					MoveScene();
				}
				#endregion
				break;
		}
	}


	//通信終了時に呼ばれるコールバック関数
	//=========================
	//JSONパース処理
	//=========================

	//プレイヤーデータ取得
	private void Init()
	{
		#region API処理
		// Handles the battle-start reply. Builds m_unitDataArr, starts the 3D load that ends in
		// load3DEnd, sets the names, the per-round timelines, the cut-in objects and the opening
		// sprites that LOAD waits for.
		m_battleStartResponse = new BattleStartResponse();
		m_battleStartResponse.setData(m_battleStartMethodConnect.resultData);

		//ファンのデータ設定(ファンデータは自身データ)
		m_unitData = SingletonMonoBehaviour<GlobalManager>.Instance.g_unitData[0];//自分のユニットデータ

		//攻撃するユニットデータ
		m_unitDataArr = new UnitData[3];
		m_unitDataArr[0] = m_unitData;
		m_unitDataArr[1] = m_battleStartResponse.bsresUd[0];
		m_unitDataArr[2] = m_battleStartResponse.bsresUd[1];

		//受け取った相手の情報を入れる
		SingletonMonoBehaviour<GlobalManager>.Instance.g_unitData = m_unitDataArr;

		m_myChar = new Load3dCharAdapter[3];//配列番号で何番目のアイドルか分かる
		m_Enemy1 = new Load3dCharAdapter[3];//配列番号で何番目のアイドルか分かる
		m_Enemy2 = new Load3dCharAdapter[3];//配列番号で何番目のアイドルか分かる

		CharacterProfile[] m_myChara = new CharacterProfile[3];
		CharacterProfile[] m_enemy1 = new CharacterProfile[3];
		CharacterProfile[] m_enemy2 = new CharacterProfile[3];
		FashionCoordinate[] m_myCoodeChara = new FashionCoordinate[3];
		FashionCoordinate[] m_enemyCoode1 = new FashionCoordinate[3];
		FashionCoordinate[] m_enemyCoode2 = new FashionCoordinate[3];//配列番号で何番目のアイドルか分かる
		CharacterStatus[] m_charStatus = new CharacterStatus[3];

		// Slot i takes response character order[i]. A cdCr of 0 falls back to level 10, so
		// Initialize receives (cdCi, 1, 10, 1).
		for(int i = 0; i < m_myChar.Length; i++)
		{
			int crLv = 10;
			if(m_battleStartResponse.bsresCd[order[i]].cdCr != 0)
			{
				crLv = m_battleStartResponse.bsresCd[order[i]].cdCr;
			}
			m_charStatus[i] = new CharacterStatus();
			m_charStatus[i].Initialize(m_battleStartResponse.bsresCd[order[i]].cdCi, 1, crLv, 1);
			m_myChar[i] = new Load3dCharAdapter();
			m_Enemy1[i] = new Load3dCharAdapter();
			// Only the player's unit and the first enemy unit get 3D adapters, and their profiles
			// and coordinates go to m_battleManager.Initialize.
			m_myChar[i].LoadInit(m_unitDataArr[0].udId[order[i]].idMd);
			m_Enemy1[i].LoadInit(m_unitDataArr[1].udId[order[i]].idMd);
			m_myChara[i] = m_myChar[i].getCharacterProfile();
			m_enemy1[i] = m_Enemy1[i].getCharacterProfile();
			m_myCoodeChara[i] = m_myChar[i].getFashionCoordinate();//受け取った私服データ
			m_enemyCoode1[i] = m_Enemy1[i].getFashionCoordinate();
		}

		// When the models are ready, load3DEnd sets load3DCheck for the LOAD state.
		m_battleManager.Initialize(m_objectManager3D, m_resourceManager, m_myChara, m_enemy1, m_myCoodeChara, m_enemyCoode1, m_charStatus,m_battleStartResponse.bsresSi,m_battleStartResponse.bsresBa, SingletonMonoBehaviour<GlobalManager>.Instance.g_quality, load3DEnd);

		#endregion
		m_battleObj[(int)BATTLE_OBJ.CoordinateWinnerCut].transform.FindChild("Name_Center/F_UserName_Left")
			.GetComponent<TextMesh>().text = m_unitDataArr[0].udUn[0];
		m_battleObj[(int)BATTLE_OBJ.CoordinateWinnerCut].transform.FindChild("Name_Left/F_UserName_Left")
			.GetComponent<TextMesh>().text = m_unitDataArr[0].udUn[0];
		m_battleObj[(int)BATTLE_OBJ.CoordinateWinnerCut].transform.FindChild("Name_Right/F_UserName_Right")
			.GetComponent<TextMesh>().text = m_unitDataArr[1].udUn[0];

		#region 演出用バトル時間の設定
		//３回目の演出終了待ち
		int[] coodeTime =
		{
			0,				//1回目開始
			15000,		//3回目開始
			30000			//6回目開始
		};
		//魅力終了時間
		m_charmEndTime = coodeTime[2] + 12000;

		// One timeline per round. The first charm round starts at 0 and the last at 30000, so
		// m_charmEndTime is 42000.
		m_coodeBattle = new CoodeBattle[3];
		//4回目の演出が終わったら一回目の演出を再生する
		//キャラが走り始める時間
		int[] kemuriNonCoodeTime =
		{
			0,
			11000,
			21000,
		};

		// All three rounds share the same times because each is measured from the startTime reset
		// before it; startSec 0 makes a round begin on its first RESULT frame.
		for(int i = 0; i < 3; i++)
		{
			m_coodeBattle[i] = new CoodeBattle();
			m_coodeBattle[i].startSec = 0;
			m_coodeBattle[i].battleStartSec = BATTLESTART_TIME;//走り込み終わった後に3Dのバトルを再生
			m_coodeBattle[i].battleLastCutInSec = 8000;
			m_coodeBattle[i].pushButtonSec = 8000;
			m_coodeBattle[i].gaugeDirectionSec = 9000;
			m_coodeBattle[i].kemuriNonSec = 3000;
			m_coodeBattle[i].battleCollision = BATTLE_COLLISION_TIME;
			m_coodeBattle[i].coodeEffectFlg = 0;

		}
		#endregion
		#region カットイン
		//カットイン再生
		m_battleMyCut = new GameObject[3];
		m_battleEnemyCut = new GameObject[3];
		// Each slot gets a UI-layer object with a Char2DManager for both sides, placed under
		// Character1 for the player or Character2 for the enemy, and hidden. Cut-in i uses
		// udId[i], and Update shows them by order[round].
		for(int i = 0; i < CHAR_MAX; i++)
		{
			m_battleMyCut[i] = new GameObject();
			m_battleMyCut[i].layer = LayerMask.NameToLayer("UI");
			m_battleMyCut[i].name = "Character" + (i+1);
			m_battleMyCut[i].AddComponent<Char2DManager>();
			m_battleMyCut[i].transform.SetParent(m_battleObj[(int)BATTLE_OBJ.CharaCutIn].transform.FindChild("Character1/CharaObject").transform);
			m_battleMyCut[i].transform.localPosition = new Vector3(0, 0, 0);
			m_battleMyCut[i].GetComponent<Char2DManager>().Init(m_unitDataArr[0].udId[i].idIi,m_unitDataArr[0].udId[i].idIs
				,(int)Char2DManager.BATTLE_TYPE.WIN);//キャラクター番号
			m_battleMyCut[i].SetActive(false);

			m_battleEnemyCut[i] = new GameObject();
			m_battleEnemyCut[i].layer = LayerMask.NameToLayer("UI");
			m_battleEnemyCut[i].name = "Character" + (i+1);
			m_battleEnemyCut[i].AddComponent<Char2DManager>();
			m_battleEnemyCut[i].transform.SetParent(m_battleObj[(int)BATTLE_OBJ.CharaCutIn].transform.FindChild("Character2/CharaObject").transform);
			m_battleEnemyCut[i].transform.localPosition = new Vector3(0, 0, 0);
			m_battleEnemyCut[i].GetComponent<Char2DManager>().Init(m_unitDataArr[1].udId[i].idIi,m_unitDataArr[1].udId[i].idIs
				,(int)Char2DManager.BATTLE_TYPE.WIN);//キャラクター番号
			m_battleEnemyCut[i].SetActive(false);

			//名前・ランク
			m_myTeamName[i].GetComponent<LoadAssetSpriteManager>().Load(
				SingletonMonoBehaviour<GlobalManager>.Instance.GetAssetFileName(
					(int)LoadAssetBaseClass.FORMAT_RESOURCE_TYPE.PROFILE,
					m_unitDataArr[0].udId[order[i]].idIi),
				SingletonMonoBehaviour<GlobalManager>.Instance.GetPrefabFilename(
					(int)LoadAssetBaseClass.FORMAT_RESOURCE_TYPE.PROFILE,
					m_unitDataArr[0].udId[order[i]].idIi));

			// Team name i on both sides loads unit character order[i], the slot that round i
			// plays.
			m_enemyTeamName[i].GetComponent<LoadAssetSpriteManager>().Load(
				SingletonMonoBehaviour<GlobalManager>.Instance.GetAssetFileName(
					(int)LoadAssetBaseClass.FORMAT_RESOURCE_TYPE.PROFILE,
					m_unitDataArr[1].udId[order[i]].idIi),
				SingletonMonoBehaviour<GlobalManager>.Instance.GetPrefabFilename(
					(int)LoadAssetBaseClass.FORMAT_RESOURCE_TYPE.PROFILE,
					m_unitDataArr[1].udId[order[i]].idIi));

		}
		// In a raid only round 2 plays: Update's loop starts at index 2 and enemy names 0 and 2
		// are hidden.
		if(m_battleStartResponse.bsresRs != 0)
		{
			m_battleStartindex = 2;
			m_enemyTeamName[0].SetActive(false);
			m_enemyTeamName[2].SetActive(false);
		}
		#endregion
		#region 立ち絵
		// The lead cut-in of each side moves into the opening at 1.4 scale and is shown;
		// CoodeStart moves it back to CharaCutIn at scale 1.
		m_battleMyCut[0].transform.SetParent(m_battleObj[(int)BATTLE_OBJ.BattleOpening].transform.FindChild("Opening/Chara1/CharaObject").transform);
		m_battleEnemyCut[0].transform.SetParent(m_battleObj[(int)BATTLE_OBJ.BattleOpening].transform.FindChild("Opening/Chara2/CharaObject").transform);
		m_battleMyCut[0].transform.localPosition = new Vector3(0, 0, 0);
		m_battleEnemyCut[0].transform.localPosition = new Vector3(0, 0, 0);
		m_battleMyCut[0].transform.localScale = new Vector3(1.4f, 1.4f, 1.0f);
		m_battleEnemyCut[0].transform.localScale = new Vector3(1.4f, 1.4f, 1.0f);
		m_battleMyCut[0].SetActive(true);
		m_battleEnemyCut[0].SetActive(true);
		// Opening slots 1 and 2 show the lead-character name sprite and the user name of units 0
		// and 1. The LoadAssetSpriteManager added here is what LOAD polls.
		for(int i = 0; i < 2; i++)
		{
			GameObject tmpBase = m_battleObj[(int)BATTLE_OBJ.BattleOpening].transform.FindChild("Opening/Chara" + (i + 1) + "/F_CharaName").gameObject;
			GameObject tmpBase2 = m_battleObj[(int)BATTLE_OBJ.BattleOpening].transform.FindChild("Opening/Chara" + (i + 1) + "/F_UserName").gameObject;
			tmpBase.AddComponent<LoadAssetSpriteManager>();
			tmpBase.GetComponent<LoadAssetSpriteManager>().Load(
				SingletonMonoBehaviour<GlobalManager>.Instance.GetAssetFileName(
					(int)LoadAssetBaseClass.FORMAT_RESOURCE_TYPE.PROFILE,
					m_unitDataArr[i].udId[0].idIi),
				SingletonMonoBehaviour<GlobalManager>.Instance.GetPrefabFilename(
					(int)LoadAssetBaseClass.FORMAT_RESOURCE_TYPE.PROFILE,
					m_unitDataArr[i].udId[0].idIi));
			tmpBase2.GetComponent<TextMesh>().text = "" + m_unitDataArr[i].udUn[0];
		}
		#endregion


	}

	/// <summary>
	/// Callback from m_battleManager.Initialize; LOAD's gate checks the flag it sets.
	/// </summary>
	private void load3DEnd()//3Dモデルのロード完了
	{
		//ロード終了
		load3DCheck = true;

	}
	private void loadCharmEnd()
	{

	}
	//全ての準備が終わった時呼ばれる
	private void InitCoodeEnd()
	{
		//バトル開始演出
		Debug.Log("InitCoodeEnd start");

		// Callback passed to InitializeCoordinateBattle. RESULT_START keeps Update idle while
		// CoodeStart plays the opening.
		m_battleStatus = (int)BattleGameState.RESULT_START;
		startTime = Time.time;

		m_battleManager.PlayCoordinateBattleAnimation();
		//表ボタンをだす
		m_battleObj[(int)BATTLE_OBJ.B_Skip].SetActive(true);
		// The skip click leaves the scene at once. The push handler is attached now, but the
		// button stays disabled until a round's gauge turns end.
		m_battleObj[(int)BATTLE_OBJ.B_Skip].GetComponent<tk2dUIItem>().OnClick += () => ButtonClick("skip");
		m_battleObj[(int)BATTLE_OBJ.PushButton].transform.FindChild("B_Push").GetComponent<tk2dUIItem>().OnClick += () => ButtonClick("push");

		m_battleObj[(int)BATTLE_OBJ.PushButton].transform.FindChild("B_Push").GetComponent<tk2dUIItem>().enabled = false;
		m_battleObj[(int)BATTLE_OBJ.F_BattleWaiting].GetComponent<Animator>().Play("Battle_WaitingOff_AN");

		m_battleObj[(int)BATTLE_OBJ.S_WhiteInOut].GetComponent<Animator>().Play("Battle_WhiteOut_AN_2");

		Debug.Log("InitCoodeEnd end");
		// Clears the scene-change wait flag; MoveScene sets it again before fading out.
		FadeInOut.SceneChangeWaitFlagSetting(false);

		m_soundManager.EffectAudioPlayName(m_seSoundList[(int)SE_SOUND_TYPE.OPENING],false, GAUGE_BASE_CH);

		//走り込みの生成とキャラの場所
		var coodeNum = CHAR_MAX * BATTLE_CHAR_NUM;
		// Six smoke clones, each placed at the origin of one of GameCharacter_7 to
		// GameCharacter_12 and named kemuri so Update can find it by that name.
		m_3DCharaObj = new GameObject[coodeNum];
		for(int i = 0; i < coodeNum; i++)
		{
			var tmpObj = UnityEngine.Object.Instantiate(m_kemuri);
			m_3DCharaObj[i] = GameObject.Find("GameCharacter_" + (7 + i));
			tmpObj.transform.SetParent(m_3DCharaObj[i].transform);
			tmpObj.transform.localPosition = new Vector3(0, 0f, 0);
			tmpObj.name = "kemuri";
			tmpObj.SetActive(false);
		}

		// CoodeStart plays the opening and then switches Update into RESULT.
		StartCoroutine("CoodeStart");
	}
	//次のシーンに移動する
	private void MoveScene()
	{
		// The rounds stop here: the 3D characters are removed while the fade still runs.
		m_battleStatus = (int)BattleGameState.RESULT_SETTING;
		// Removes the 3D assets, records BATTLE in g_oldScene and fades to white over 0.5 s: to
		// Event after a raid, otherwise to Result. Both the skip button and the click in
		// RESULT_END call it.
		m_objectManager3D.Remove();//アセットを非表示
		//前のシーンをここで記録しておく
		SingletonMonoBehaviour<GlobalManager>.Instance.g_oldScene.Add((int)StartApp.StateState.BATTLE);
		FadeInOut.SceneChangeWaitFlagSetting(true);

		if(m_battleStartResponse.bsresRs != 0)
		{
			FadeInOut.LoadSceneFade("Event", 0.5F, Color.white);
		}
		else
		{
			FadeInOut.LoadSceneFade("Result", 0.5F, Color.white);
		}
	}
	//ボタンを押したとき
	private void ButtonClick(string name)
	{
		// The name is set by the two click handlers that InitCoodeEnd attaches.
		if(name == "skip")
		{
			MoveScene();
		}
		else if(name == "push")
		{
			// Disables the button as it animates out, so one press starts one finishing sequence.
			m_battleObj[(int)BATTLE_OBJ.PushButton].transform.FindChild("B_Push").GetComponent<Animator>().Play("Battle_PushButtonOut_AN");
			m_battleObj[(int)BATTLE_OBJ.PushButton].transform.FindChild("B_Push").GetComponent<tk2dUIItem>().enabled = false;
			m_soundManager.EffectAudioPlayName(m_seSoundList[(int)SE_SOUND_TYPE.FINISHA],false, GAUGE_BASE_CH);
			StartCoroutine("PushStartAnime");

		}
	}

	/// <summary>
	/// Restarts startTime and sets m_coodeBattleTime to getSec of two reply fields times 1000;
	/// RESULT_INIT uses it as its delay.
	/// </summary>
	private void BattleMethodEnd()
	{
		#region APIの処理
		//サーバーからの結果
		m_battleResponse = new BattleResponse();
		startTime = Time.time;
		m_battleResponse.setData(m_battleMethodConnect.resultData);

		//魅力とゲージを繋ぐ
		m_coodeBattleTime = (int)(SingletonMonoBehaviour<GlobalManager>.Instance.getSec(m_battleResponse.cresSt, m_battleResponse.bmresMwt) * 1000);
		#endregion
	}
	//対決結果処理
	private void BattleResultMethodEnd()
	{
		// Handles the result reply. Stores the raw JSON and raid data in GlobalManager, works out
		// the per-round winners, hands the coordinate battle to m_battleManager with InitCoodeEnd
		// as its callback, starts the BGM and builds the gauges.
		int attackIndex = 0;//勝利しているユーザー
		Debug.Log("BattleResultMethodEnd start");

		m_battleResultResponse = new BattleResultResponse();
		m_battleResultResponse.setData(m_battleResultMethodConnect.resultData);
		SingletonMonoBehaviour<GlobalManager>.Instance.g_jsonData = m_battleResultMethodConnect.resultData;
		//レイド情報
		SingletonMonoBehaviour<GlobalManager>.Instance.g_battleRaidData = m_battleResultResponse.brresRr;

		//ゲージEventの処理
		int[] settingOrder = {2,0,1};
		Debug.Log("m_battleResultResponse.brresBor.GetLength (0) = " + m_battleResultResponse.brresBor.GetLength(0));
		Debug.Log("m_battleResultResponse.brresBor.GetLength (1) = " + m_battleResultResponse.brresBor.GetLength(1));
		// Result column k is slot k, and settingOrder {2,0,1} is the inverse of order, so column 0
		// goes to round 2, column 1 to round 0 and column 2 to round 1. Each round stores the row
		// holding 1 (0 player, 1 enemy); the last such row wins, and none leaves 0.
		m_battleVictoryIndex  = new int[CHAR_MAX + 1];
		for(int i = 0; i < m_battleResultResponse.brresBor.GetLength(0); i++)
		{
			for(int k = 0; k < m_battleResultResponse.brresBor.GetLength(1); k++)
			{
				//勝利しているものを探し出す
				if(m_battleResultResponse.brresBor[i,k] == 1)
				{
					//カットイン判定
					m_battleVictoryIndex[settingOrder[k]] = i;
				}
			}
		}

		// The last index whose brresBr is 1 decides: index 0 gives 1 and any other gives 0; with
		// no 1 the value stays 0.
		for(int i = 0; i < m_battleResultResponse.brresBr.Length; i++)
		{
			//３つのうちどれかが勝っているなら
			if(m_battleResultResponse.brresBr[i] == 1)
			{
				if(i == 0)
				{
					attackIndex = 1;
				}
				else
				{
					attackIndex = 0;
				}
			}
		}

		//最後の総合結果だけ判定するように（brresBr[0] が 1 なら自分のユニットの勝ち）
		m_battleVictoryIndex[3] = (m_battleResultResponse.brresBr[BATTLE_MY_ATK - 1] == 1) ? 0 : 1;


		//私服を纏ったキャラデータの受け取り
		int[,] charCoodeId2 =
		{
			{
				m_unitDataArr[0].udId[1].idMd.mdPi
				,m_unitDataArr[0].udId[2].idMd.mdPi
				,m_unitDataArr[0].udId[0].idMd.mdPi
			},
			{
				m_unitDataArr[1].udId[1].idMd.mdPi
				,m_unitDataArr[1].udId[2].idMd.mdPi
				,m_unitDataArr[1].udId[0].idMd.mdPi
			}
		};
		// Both the mdPi rows and the brresDcf rows are passed in slot order 1, 2, 0, the same as
		// order, so position r matches round r.
		m_battleManager.InitializeCoordinateBattle(
			new int[]
		{
			m_battleResultResponse.brresDcf[0,1]
			, m_battleResultResponse.brresDcf[0,2]
			, m_battleResultResponse.brresDcf[0,0]
		},
			new int[]
		{
			m_battleResultResponse.brresDcf[1,1]
			, m_battleResultResponse.brresDcf[1,2]
			, m_battleResultResponse.brresDcf[1,0]
		},
			m_battleVictoryIndex, attackIndex, charCoodeId2, m_battleStartResponse.bsresRs, InitCoodeEnd);


		// The left battle name shows the first enemy unit's user name.
		m_battleObj[(int)BATTLE_OBJ.BattleName_Left].transform.FindChild("F_Name")
			.GetComponent<TextMesh>().text = m_unitDataArr[1].udUn[0];

		//対決音楽
		m_soundManager.BGMAudioDownloadAndPlayOfURL(SingletonMonoBehaviour<GlobalManager>.Instance.assetUrl,
			SingletonMonoBehaviour<GlobalManager>.Instance.GetAssetFileName(
				(int)LoadAssetBaseClass.FORMAT_RESOURCE_TYPE.SOUND,
				(int)LoadAssetBaseClass.FORMAT_SOUND_TYPE.BC),
			SingletonMonoBehaviour<GlobalManager>.Instance.GetPrefabFilename(
				(int)LoadAssetBaseClass.FORMAT_RESOURCE_TYPE.SOUND,
				(int)LoadAssetBaseClass.FORMAT_SOUND_TYPE.BC),true, (int)LoadAssetBaseClass.FORMAT_RESOURCE_TYPE.GAME);

		//ゲージの初期化
		m_battleGauge = new BattleGauge[CHAR_MAX];
		// Each slot's total is idItap + idItabp + idItalp + GAUGE_BASE_AP. For example, 1200 and
		// 800 become 2200 and 1800, and the gauge starts at 2200 of 4000.
		for(int i = 0; i < CHAR_MAX; i++)
		{
			m_battleGauge[i] = new BattleGauge();
			int myChar = m_unitDataArr[0].udId[i].idItap
			+ m_unitDataArr[0].udId[i].idItabp
			+ m_unitDataArr[0].udId[i].idItalp
			+ GAUGE_BASE_AP;
			int EnemyChar = m_unitDataArr[1].udId[i].idItap
			+ m_unitDataArr[1].udId[i].idItabp
			+ m_unitDataArr[1].udId[i].idItalp
			+ GAUGE_BASE_AP;
			float gaugeMiddle = 0;
			float gaugeMiddleAP = 0;
			var nowChar = myChar;
			var maxChar = myChar + EnemyChar;
			m_battleGauge[i].init(nowChar, maxChar, myChar, EnemyChar);
		}

		Debug.Log("BattleResultMethodEnd end");
	}
	//ゲージ操作
	private void GaugeSetting(float num)
	{
		//マジックナンバー
		float gaugeLeft = -2.8f;
		float gaugeMax = 5.6f;
		// The Spark's x is -2.8 + 5.6 × num, clamped to ±2.5, while the bar gets num unclamped.
		// For example, 0.5 gives 0, and 0.95 gives 2.52, clamped to 2.5.
		float gaugePos = gaugeLeft + (gaugeMax * num);

		//初期化
		if(gaugePos <= -2.5f)
		{
			gaugePos = -2.5f;
		}
		else if(gaugePos >= 2.5f)
		{
			gaugePos = 2.5f;
		}
		m_battleObj[(int)BATTLE_OBJ.GaugeObject].transform.FindChild("Gauge").GetComponent<tk2dUIProgressBar>().Value = num;
		m_battleObj[(int)BATTLE_OBJ.GaugeObject].transform.FindChild("Spark").localPosition = new Vector3(gaugePos, 0, 0);

	}
	/// <summary>
	/// Resets for a round: restarts startTime, which Update's round times count from, clears the
	/// finish flag, hides every cut-in, resets the camera and cut-in state, and plays the out
	/// animations. CoodeStart calls it before the first round and PushStartAnime after each round.
	/// </summary>
	private void InitCoodeStart()
	{

		//キャラの向きは変更（キャラのモーションチェックは早めに
		startTime = Time.time;
		m_finishFlg = false;
		for(int i = 0; i < CHAR_MAX; i++)
		{
			m_battleMyCut[i].SetActive(false);
			m_battleEnemyCut[i].SetActive(false);
		}

		m_nowCameraAnime = 0;
		m_cutInState = 0;
		m_battleObj[(int)BATTLE_OBJ.CharaCutIn].transform.FindChild("Character1").GetComponent<Animator>().Play("Battle_CharaOut_AN");
		m_battleObj[(int)BATTLE_OBJ.CharaCutIn].transform.FindChild("Character2").GetComponent<Animator>().Play("Battle_CharaOut_AN");
		m_battleObj[(int)BATTLE_OBJ.GaugeObject].GetComponent<Animator>().Play("Battle_GaugeAdventOut_AN");
		m_battleObj[(int)BATTLE_OBJ.CrowdObject].transform.FindChild("Crowd1").GetComponent<Animator>().Play("Battle_CrowdOut_AN");
		m_battleObj[(int)BATTLE_OBJ.CrowdObject].transform.FindChild("Crowd2").GetComponent<Animator>().Play("Battle_CrowdOut_AN");
		m_battleObj[(int)BATTLE_OBJ.ResultDirection].transform.FindChild("Direction").GetComponent<Animator>().Play("Battle_ResultDirectionOff_AN");
	}
	//攻撃
	private void InitBattleGauge(int order)
	{
		//ゲージアニメを選択
		m_nowGaugePattern = (int)GAUGE_PATTERN.COUNTER;//現在のゲージ結果
		// The order parameter shadows the field. Despite the names, max always ends as the lower
		// AP and min as the higher, and m_cutInState names the higher side, ENEMY on a tie.
		int max;
		int min;
		//ゲージの値とターン数を決める処理
		//赤字なら＝ゲージの値が０になる
		if(m_battleGauge[order].getMyAP() - m_battleGauge[order].getEnemyAP() <= 0)
		{
			max = m_battleGauge[order].getMyAP();
			min = m_battleGauge[order].getEnemyAP();
			m_cutInState = (int)CUT_IN_STATE.ENEMY;//相手

		}
		else
		{
			max = m_battleGauge[order].getEnemyAP();
			min = m_battleGauge[order].getMyAP();
			m_cutInState = (int)CUT_IN_STATE.MY;//自分
		}

		//値が大きいほどゲージと攻撃結果に影響を及ぼす
		float per = (float)max / (float)min;

		// COUNTER is chosen when the lower AP is under half the higher; for example, 1500 against
		// 4000 gives 3000 < 4000. Otherwise a random 0 to 100 picks PUSH_AND_PULL at 50 or below
		// and RIVAL above.
		if(max * 2 < min)
		{
			m_nowGaugePattern = (int)GAUGE_PATTERN.COUNTER;//カウンター
		}
		else
		{
			int[] ramdomArr = { (int)GAUGE_PATTERN.PUSH_AND_PULL, (int)GAUGE_PATTERN.RIVAL };
			int num = (int)(UnityEngine.Random.value * 100);
			if(num <= 50)
			{
				m_nowGaugePattern = (int)GAUGE_PATTERN.PUSH_AND_PULL;//押し合い
			}
			else if(num <= GAUGE_BASE_CH)
			{
				m_nowGaugePattern = (int)GAUGE_PATTERN.RIVAL;//拮抗
			}
		}
		// Turns are lower/higher × 5, truncated and clamped to 2 to 5. For example, 1500/4000
		// gives 1.875, truncated to 1 and raised to 2; 2500/3000 gives 4; equal values give 5.
		m_battleTurn = (int)((float)max / (float)min * TURN_MAX);
		if(m_battleTurn <= TURN_MIN)
		{
			m_battleTurn = TURN_MIN;
		}
		else if(m_battleTurn >= TURN_MAX)
		{
			m_battleTurn = TURN_MAX;
		}
	}




	/// <summary>
	/// Opening: waits START_EFFECT, shows the opening with the VS sound and voice, waits 3 s,
	/// resets for the first round and sets RESULT, then after 0.5 s returns the lead cut-ins. Each
	/// wait sums the frame deltas truncated to whole ms, so at 16 ms per frame a 3000 ms wait takes
	/// 188 frames, about 3.13 s.
	/// </summary>
	IEnumerator CoodeStart()
	{
		Debug.Log("CoodeStart");
		//序盤演出
		//情報を受け取ってからレンダラーを生成する
		//画面中から文字出現
		int time = 0;
		int endTime = START_EFFECT;
		while(time <= endTime)
		{
			time += (int)(Time.deltaTime * 1000);
			yield return 0;
		}
		m_battleObj[(int)BATTLE_OBJ.BattleOpening].SetActive(true);
		m_soundManager.EffectAudioPlayName(m_seSoundList[(int)SE_SOUND_TYPE.VS],false, GAUGE_BASE_CH);
		SoundRandm((int)SOUND_TYPE.BATTLE_VS,m_unitDataArr[0].udId[0].idIi);

		time = 0;
		endTime = 3000;
		while(time <= endTime)
		{
			time += (int)(Time.deltaTime * 1000);
			yield return 0;
		}
		m_nameBase.SetActive(false);
		//キャラの移動待ち出現演出
		//コード変更禁止
		InitCoodeStart();
		m_battleObj[(int)BATTLE_OBJ.BattleOpening].transform.FindChild("Opening").GetComponent<Animator>().Play("Battle_OpeningOff_AN");
		//演出再生準備開始
		m_battleStatus = (int)BattleGameState.RESULT;

		Debug.Log("CoodeStartEnd");
		// The lead cut-ins stay under the opening until this wait ends, then return to CharaCutIn
		// at scale 1 like the other slots.
		time = 0;
		endTime = 500;
		while(time <= endTime)
		{
			time += (int)(Time.deltaTime * 1000);
			yield return 0;
		}
		m_battleMyCut[0].transform.SetParent(m_battleObj[(int)BATTLE_OBJ.CharaCutIn].transform.FindChild("Character1/CharaObject").transform);
		m_battleEnemyCut[0].transform.SetParent(m_battleObj[(int)BATTLE_OBJ.CharaCutIn].transform.FindChild("Character2/CharaObject").transform);
		m_battleMyCut[0].transform.localPosition = new Vector3(0, 0, 0);
		m_battleEnemyCut[0].transform.localPosition = new Vector3(0, 0, 0);
		m_battleMyCut[0].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		m_battleEnemyCut[0].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
	}

	/// <summary>
	/// Finishes a round after the push: the winner's special cut-in, the slide-in, the clash, the
	/// final gauge, the result animation, voices and crowd, then a white-in and the round's end
	/// flag. m_finishFlg makes GaugeEffectStart slide straight to the end value even in RIVAL
	/// rounds.
	/// </summary>
	IEnumerator PushStartAnime()
	{
		int time = 0;
		int endTime = 2000;
		m_finishFlg = true;

		#region 演出セット
		// The side number is the victory index plus 1, so 1 means the player and 2 the enemy.
		// Rarity and attack type come from the winning unit's character in slot order[round].
		BattleCutInPlay(CUT_TYPE_SPECIAL, m_battleVictoryIndex[m_nowBattleIndex]
			+ BATTLE_MY_ATK, GetRarity(m_unitDataArr[m_battleVictoryIndex[m_nowBattleIndex]], order[m_nowBattleIndex])
			, GetAttType(m_unitDataArr[m_battleVictoryIndex[m_nowBattleIndex]], order[m_nowBattleIndex]));
		#endregion
		#region スライド演出

		while(time <= endTime)
		{
			time += (int)(Time.deltaTime * 1000);
			yield return 0;
		}
		//スライド
		for(int i = 0; i < BATTLE_CHAR_NUM; i++)
		{
			m_battleObj[(int)BATTLE_OBJ.CharaCutIn].transform.FindChild("Character" + (i + 1)).gameObject.SetActive(true);
			m_battleObj[(int)BATTLE_OBJ.CharaCutIn].transform.FindChild("Character" + (i + 1)).GetComponent<Animator>().Play("Battle_CharaCutRivalryIn_AN");
		}
		m_soundManager.EffectAudioPlayName(m_seSoundList[(int)SE_SOUND_TYPE.WIN],false, GAUGE_BASE_CH);

		time = 0;
		endTime = 2000;
		while(time <= endTime)
		{
			time += (int)(Time.deltaTime * 1000);
			yield return 0;
		}
		#endregion
		#region 勝利演出
		//マットアニメ
		GameObject tmpObj = m_battleObj[(int)BATTLE_OBJ.CharaCutIn].transform.FindChild("CharaClash").gameObject;
		// Off then on restarts the clash object.
		tmpObj.SetActive(false);
		tmpObj.SetActive(true);
		if(m_battleVictoryIndex[m_nowBattleIndex] == 0)
		{
			m_battleObj[(int)BATTLE_OBJ.CharaCutIn].transform.FindChild("Character1").GetComponent<Animator>().Play("Battle_CharaCutRivalryCenter_AN");
			m_battleObj[(int)BATTLE_OBJ.CharaCutIn].transform.FindChild("Character2").GetComponent<Animator>().Play("Battle_CharaCutRivalryOut_AN");
		}
		else
		{
			m_battleObj[(int)BATTLE_OBJ.CharaCutIn].transform.FindChild("Character1").GetComponent<Animator>().Play("Battle_CharaCutRivalryOut_AN");
			m_battleObj[(int)BATTLE_OBJ.CharaCutIn].transform.FindChild("Character2").GetComponent<Animator>().Play("Battle_CharaCutRivalryCenter_AN");
		}
		//最後のゲージの再生
		m_battleObj[(int)BATTLE_OBJ.ExplosionObject].SetActive(false);
		m_battleObj[(int)BATTLE_OBJ.ExplosionObject].SetActive(true);
		// GaugeEffectStart reads only element 0: 1 fills the bar for a player win and 0 empties
		// it.
		float[] tmpPerNum;
		//カットインポイント
		if(m_battleVictoryIndex[m_nowBattleIndex] == 0)
		{

			tmpPerNum = new float[]
			{
				1
				,0
			};
		}
		else
		{

			tmpPerNum = new float[]
			{
				0
				, 1
			};
		}
		StartCoroutine(GaugeEffectStart(tmpPerNum));

		time = 0;
		endTime = 2000;
		while(time <= endTime)
		{
			time += (int)(Time.deltaTime * 1000);
			yield return 0;
		}
		// The victory index selects the animation: 0 win, 1 lose.
		string[] animeStr = { "Battle_ResultDirectionWin_AN", "Battle_ResultDirectionLose_AN" };
		m_battleObj[(int)BATTLE_OBJ.ResultDirection].transform.FindChild("Direction").GetComponent<Animator>().Play(animeStr[m_battleVictoryIndex[m_nowBattleIndex]]);
		m_battleManager.PlayCoordinateBattleResultAnimation();
		if(m_battleVictoryIndex[m_nowBattleIndex] == 0)
		{
			// The win or lose voice always comes from the player's character in this round's slot.
			SoundRandm((int)SOUND_TYPE.BATTLE_WIN,m_unitDataArr[0].udId[order[m_nowBattleIndex]].idIi);
			m_battleObj[(int)BATTLE_OBJ.CrowdObject].transform.FindChild("Crowd1").GetComponent<Animator>().Play("Battle_CrowdWin_AN");
			m_battleObj[(int)BATTLE_OBJ.CrowdObject].transform.FindChild("Crowd2").GetComponent<Animator>().Play("Battle_CrowdLose_AN");
		}
		else
		{
			SoundRandm((int)SOUND_TYPE.BATTLE_LOSE,m_unitDataArr[0].udId[order[m_nowBattleIndex]].idIi);
			m_battleObj[(int)BATTLE_OBJ.CrowdObject].transform.FindChild("Crowd1").GetComponent<Animator>().Play("Battle_CrowdLose_AN");
			m_battleObj[(int)BATTLE_OBJ.CrowdObject].transform.FindChild("Crowd2").GetComponent<Animator>().Play("Battle_CrowdWin_AN");
		}


		time = 0;
		endTime = 2000;
		while(time <= endTime)
		{
			time += (int)(Time.deltaTime * 1000);
			yield return 0;
		}
		//ホワイトアウト

		m_battleObj[(int)BATTLE_OBJ.S_WhiteInOut].SetActive(true);
		m_battleObj[(int)BATTLE_OBJ.S_WhiteInOut].GetComponent<Animator>().Play("Battle_WhiteIn_AN");


		time = 0;
		endTime = 1000;
		while(time <= endTime)
		{
			time += (int)(Time.deltaTime * 1000);
			yield return 0;
		}
		#endregion
		// The end flag makes Update's loop skip this round and start the next, timed from the
		// startTime that InitCoodeStart resets.
		m_coodeBattle[m_nowBattleIndex].coodeEffectFlg
							= SingletonMonoBehaviour<GlobalManager>.Instance.BitFlgChange(m_coodeBattle[m_nowBattleIndex]
							.coodeEffectFlg, COODE_END_FLG, true);
		//演出終了
		InitCoodeStart();

		//最後だったら
		if(m_nowBattleIndex == 2)
		{
			// Round 2 is the last in both normal and raid battles. RESULT_END builds the total
			// result in Update, and the white fades out after 1 s.
			m_battleStatus = (int)BattleGameState.RESULT_END;//対決勝利の演出
			m_battleManager.PlayCoordinateResultAnimation();//大会イベント演出
			time = 0;
			endTime = 1000;
			while(time <= endTime)
			{
				time += (int)(Time.deltaTime * 1000);
				yield return 0;
			}
			m_battleObj[(int)BATTLE_OBJ.S_WhiteInOut].GetComponent<Animator>().Play("Battle_WhiteOut_AN_2");


		}
		else
		{
			// For other rounds the white fades out and the round state is reset again; Update
			// starts the next round on a later frame.
			m_battleObj[(int)BATTLE_OBJ.S_WhiteInOut].GetComponent<Animator>().Play("Battle_WhiteOut_AN_2");
			InitCoodeStart();
		}
	}
	//対決演出処理
	IEnumerator GaugeDirectionStart()
	{
		// Plays gauge turns 2 to m_battleTurn, because turn 1 ran in CollisionStart; with 4 turns
		// the passes use turns 2, 3 and 4. Each pass waits 2 s, computes the target, waits 0.5 s
		// (1 s in RIVAL), replays the clash, changes the motion and camera, and starts the gauge
		// animation without waiting for it.
		int time = 0;
		int endTime = 2000;
		int nowIndex = 1;
		string[] patternArr = m_battlePattern[0].Split(',');

		Debug.Log("patternArr = " + patternArr.Length);
		while(nowIndex < m_battleTurn)
		{


			time = 0;
			endTime = 2000;//カメラが切り替わるまでの時間
			while(time <= endTime)
			{
				time += (int)(Time.deltaTime * 1000);
				yield return 0;
			}

			#region ゲージのアニメーションと攻撃演出

			// The returned target depends only on the pattern and turn; the bar's current value
			// only chooses the PUSH_AND_PULL voice and animation.
			float[] gaugeNum = BattleEffectManager(nowIndex + 1);
			switch(m_nowGaugePattern)
			{
				case (int)GAUGE_PATTERN.COUNTER:
				case (int)GAUGE_PATTERN.PUSH_AND_PULL:
					time = 0;
					endTime = 500;//カメラが切り替わるまでの時間
					while(time <= endTime)
					{
						time += (int)(Time.deltaTime * 1000);
						yield return 0;
					}
					GameObject tmpObj = m_battleObj[(int)BATTLE_OBJ.CharaCutIn].transform.FindChild("CharaClash").gameObject;
					tmpObj.SetActive(false);
					tmpObj.SetActive(true);
					m_soundManager.EffectAudioPlayName(m_seSoundList[(int)SE_SOUND_TYPE.COLLISION],false, GAUGE_BASE_CH);
					break;
				case (int)GAUGE_PATTERN.RIVAL:
					//演出間隔時間
					time = 0;
					endTime = 1000;//カメラが切り替わるまでの時間
					while(time <= endTime)
					{
						time += (int)(Time.deltaTime * 1000);
						yield return 0;
					}


					GameObject tmpObj2 = m_battleObj[(int)BATTLE_OBJ.CharaCutIn].transform.FindChild("CharaClash").gameObject;
					tmpObj2.SetActive(false);
					tmpObj2.SetActive(true);
					m_soundManager.EffectAudioPlayName(m_seSoundList[(int)SE_SOUND_TYPE.COLLISION],false, GAUGE_BASE_CH);
					break;
			}

			//アニメーション再生
			m_battleManager.PlayBattleMotion(m_nowBattleIndex);
			m_soundManager.EffectAudioPlayName(m_seSoundList[(int)SE_SOUND_TYPE.PAUSE_CHANGE],false, GAUGE_BASE_CH);

			m_battleManager.PlayCameraAnimation(GetCameraAnime());
			StartCoroutine(GaugeEffectStart(gaugeNum));
			#endregion
			// When the passes end, COODE_GAUGE_DIRECTION_END_FLG is set and Update shows the push
			// button; with m_battleTurn 2 only one pass runs.
			nowIndex++;
			yield return 0;
		}
		//演出終了フラグ
		m_coodeBattle[m_nowBattleIndex].coodeEffectFlg
			= SingletonMonoBehaviour<GlobalManager>.Instance.BitFlgChange(m_coodeBattle[m_nowBattleIndex]
			.coodeEffectFlg, COODE_GAUGE_DIRECTION_END_FLG, true);
	}
	//ゲージの演出
	IEnumerator GaugeEffectStart(float[] gaugeNum)
	{
		// Animates the bar from its current value toward gaugeNum[0]; element 1 is not read. RIVAL
		// rounds before the finish swing through 0.45, 0.55, 0.45, 0.55 and 0.50 at 300 ms each
		// and end at 0.5; every other case slides over 500 ms. The end value picks the crowd
		// reaction.
		int time = 0;
		int endTime = 0;
		int nowIndex = 0;

		//ゲージのパーセント
		float nowGaugeNum = m_battleObj[(int)BATTLE_OBJ.GaugeObject].transform.FindChild("Gauge").GetComponent<tk2dUIProgressBar>().Value;
		float newGaugeNum = gaugeNum[0];

		Debug.Log("新しいゲージ = " + newGaugeNum);
		int move = 0;

		if(m_nowGaugePattern == (int)GAUGE_PATTERN.RIVAL && m_finishFlg == false)
		{
			float[] paattern = { 0.45f, 0.55f, 0.45f, 0.55f, 0.50f };
			while(nowIndex < paattern.Length)
			{

				newGaugeNum = paattern[nowIndex];
				float nowPer = 0;
				// Each leg interpolates linearly from where the previous leg ended; for example,
				// from 0.5 to 0.45 the bar shows 0.475 at 150 ms.
				float movePer = newGaugeNum - nowGaugeNum;
				Debug.Log("移動現在のゲージ = " + nowGaugeNum + " 移動％ = " + movePer);
				//確認用
				time = 0;
				endTime = 300;
				while(time <= endTime)
				{
					time += (int)(Time.deltaTime * 1000);
					// Capping per at 1 makes the last frame land exactly on the target.
					float per = (float)time / (float)endTime;
					if(per >= 1)
					{
						per = 1;
					}

					GaugeSetting(nowGaugeNum + (movePer * per));
					yield return 0;
				}
				nowGaugeNum = newGaugeNum;
				GaugeSetting(newGaugeNum);
				nowIndex++;
			}
			newGaugeNum = 0.5f;
		}
		else
		{

			float nowPer = 0;
			// For example, from 0.5 toward 0.75, movePer is 0.25 and the bar shows 0.625 at 250
			// ms.
			float movePer = newGaugeNum - nowGaugeNum;
			Debug.Log("移動現在のゲージ = " + nowGaugeNum + " 移動％ = " + movePer);
			//確認用
			time = 0;
			endTime = 500;
			while(time <= endTime)
			{
				time += (int)(Time.deltaTime * 1000);
				float per = (float)time / (float)endTime;
				if(per >= 1)
				{
					per = 1;
				}

				GaugeSetting(nowGaugeNum + (movePer * per));
				yield return 0;
			}
		}
		// Crowd thresholds sit around GAUGE_MAX_DAMAGE: at 0.3 or below Crowd2 wins, up to 0.6
		// both stand, and above that Crowd1 wins, so a final value of 1 plays Crowd1's win.
		GaugeSetting(newGaugeNum);
		if(newGaugeNum <= GAUGE_MAX_DAMAGE - 0.2f)
		{
			m_battleObj[(int)BATTLE_OBJ.CrowdObject].transform.FindChild("Crowd1").GetComponent<Animator>().Play("Battle_CrowdLose_AN");
			m_battleObj[(int)BATTLE_OBJ.CrowdObject].transform.FindChild("Crowd2").GetComponent<Animator>().Play("Battle_CrowdWin_AN");
		}
		else if(newGaugeNum <= GAUGE_MAX_DAMAGE + 0.1f)
		{
			m_battleObj[(int)BATTLE_OBJ.CrowdObject].transform.FindChild("Crowd1").GetComponent<Animator>().Play("Battle_CrowdStand_AN");
			m_battleObj[(int)BATTLE_OBJ.CrowdObject].transform.FindChild("Crowd2").GetComponent<Animator>().Play("Battle_CrowdStand_AN");
		}
		//追加
		else if(newGaugeNum > GAUGE_MAX_DAMAGE + 0.1f)
		{
			m_battleObj[(int)BATTLE_OBJ.CrowdObject].transform.FindChild("Crowd1").GetComponent<Animator>().Play("Battle_CrowdWin_AN");
			m_battleObj[(int)BATTLE_OBJ.CrowdObject].transform.FindChild("Crowd2").GetComponent<Animator>().Play("Battle_CrowdLose_AN");
		}
		GameObject cameraObj = GameObject.Find("BattleEffectData_001(Clone)/Camera").gameObject;


	}
	//対決演出処理
	IEnumerator CollisionStart()
	{
		// Turn 1 of a round: slides both cut-ins in, waits 2 s, computes and animates the first
		// target, then plays the clash for the round's pattern.
		int time = 0;
		int endTime = 0;
		//スライド
		for(int i = 0; i < BATTLE_CHAR_NUM; i++)
		{
			m_battleObj[(int)BATTLE_OBJ.CharaCutIn].transform.FindChild("Character" + (i + 1)).gameObject.SetActive(true);
			m_battleObj[(int)BATTLE_OBJ.CharaCutIn].transform.FindChild("Character" + (i + 1)).GetComponent<Animator>().Play("Battle_CharaCutRivalryIn_AN");
		}
		time = 0;
		endTime = 2000;
		while(time <= endTime)
		{
			time += (int)(Time.deltaTime * 1000);
			yield return 0;
		}
		#region 攻撃演出と背景の設置

		//ゲージのパーセント決定
		float[] gaugeNum = BattleEffectManager(1);
		//ゲージのアニメーション開始（カメラの遷移もここで）
		StartCoroutine(GaugeEffectStart(gaugeNum));
		//攻撃モーション

		switch(m_nowGaugePattern)
		{
			case (int)GAUGE_PATTERN.COUNTER:
			case (int)GAUGE_PATTERN.PUSH_AND_PULL:
				//顔だし演出
				GameObject tmpObj = m_battleObj[(int)BATTLE_OBJ.CharaCutIn].transform.FindChild("CharaClash").gameObject;
				tmpObj.SetActive(false);
				tmpObj.SetActive(true);
				m_soundManager.EffectAudioPlayName(m_seSoundList[(int)SE_SOUND_TYPE.COLLISION],false, GAUGE_BASE_CH);

				// Centres the side whose number equals m_cutInState (Character1 for MY) and sends
				// the other out.
				for(int i = 0; i < BATTLE_CHAR_NUM; i++)
				{
					if(m_cutInState == i+1)//自分（win）
					{
						m_battleObj[(int)BATTLE_OBJ.CharaCutIn].transform.FindChild("Character" + (i + 1)).GetComponent<Animator>().Play("Battle_CharaCutRivalryCenter_AN");
					}
					else
					{
						m_battleObj[(int)BATTLE_OBJ.CharaCutIn].transform.FindChild("Character" + (i + 1)).GetComponent<Animator>().Play("Battle_CharaCutRivalryOut_AN");
					}
				}
				//カメラ変更
				m_battleManager.PlayCameraAnimation(GetCameraAnime());
				//カメラアニメを入れないと落ちる
				break;
			case (int)GAUGE_PATTERN.RIVAL:
				// In RIVAL both sides play the rivalry animation and no new camera animation
				// starts.
				for(int i = 0; i < BATTLE_CHAR_NUM; i++)
				{
					m_battleObj[(int)BATTLE_OBJ.CharaCutIn].transform.FindChild("Character" + (i + 1)).GetComponent<Animator>().Play("Battle_CharaCutRivalry_AN");
				}
				GameObject tmpObj2 = m_battleObj[(int)BATTLE_OBJ.CharaCutIn].transform.FindChild("CharaClash").gameObject;
				tmpObj2.SetActive(false);
				tmpObj2.SetActive(true);
				m_soundManager.EffectAudioPlayName(m_seSoundList[(int)SE_SOUND_TYPE.COLLISION],false, GAUGE_BASE_CH);
				//顔にはみ出しセットアニメ
				break;
		}
		#endregion
	}


	#region ゲージ演出処理（押し合い・カウンター・拮抗合い）

	//１回ごとの押し合い処理
	private float[] BattleEffectManager(int turn)
	{
		// Returns the target for one turn in list[0], the player's side, with list[1] as its
		// mirror, and plays that turn's voice and cut-in animations. damage is GAUGE_MAX_DAMAGE /
		// m_battleTurn, for example 0.125 with 4 turns.
		float[] list = { 0.5f, 0.5f };
		//現在のポイント
		float nowGaugeNum =  m_battleObj[(int)BATTLE_OBJ.GaugeObject].transform.FindChild("Gauge").GetComponent<tk2dUIProgressBar>().Value;

		float damage = GAUGE_MAX_DAMAGE / m_battleTurn;
		Debug.Log("damage = " + damage);
		switch(m_nowGaugePattern)
		{
			case (int)GAUGE_PATTERN.COUNTER:
				//カウンター
				if(m_cutInState == 1)//自分から演出を開始
				{

					// COUNTER moves steadily toward the attacker. For MY with 4 turns, turn 2
					// gives 0.75 and turn 4 gives 1.0, which the clamp below turns into 0.9.
					list[0] += damage * turn;
					list[1] -= damage * turn;
					//押される方が痛がる
					SoundRandm((int)SOUND_TYPE.BATTLE_CUT_IN, m_unitDataArr[BATTLE_MY_ATK - 1].udId[order[m_nowBattleIndex]].idIi);
					//アニメーション
					m_battleObj[(int)BATTLE_OBJ.CharaCutIn].transform.FindChild("Character1").GetComponent<Animator>().Play("Battle_CharaCutIn_AN");
					m_battleObj[(int)BATTLE_OBJ.CharaCutIn].transform.FindChild("Character2").GetComponent<Animator>().Play("Battle_CharaCutOut_AN");
				}
				else if(m_cutInState == 2)
				{


					list[0] -= damage * turn;
					list[1] += damage * turn;
					//押される方が痛がる
					SoundRandm((int)SOUND_TYPE.BATTLE_CUT_IN, m_unitDataArr[BATTLE_ENEMY_ATK - 1].udId[order[m_nowBattleIndex]].idIi);
					//アニメーション
					m_battleObj[(int)BATTLE_OBJ.CharaCutIn].transform.FindChild("Character1").GetComponent<Animator>().Play("Battle_CharaCutOut_AN");
					m_battleObj[(int)BATTLE_OBJ.CharaCutIn].transform.FindChild("Character2").GetComponent<Animator>().Play("Battle_CharaCutIn_AN");
				}
				break;
			case (int)GAUGE_PATTERN.PUSH_AND_PULL:
				//押し合い
				if(m_cutInState == 2)//自分から演出を開始
				{

					// PUSH_AND_PULL alternates. For ENEMY with 4 turns, list[0] is 0.375, 0.75,
					// 0.125 and 0.5 for turns 1 to 4: odd turns below the midpoint, even turns
					// above it.
					list[0] = 0.5f - damage * turn;
					if((turn % 2) == 0)
					{
						list[0] += 0.5f;
					}
					list[1] = 1.0f - list[0];
					if(turn > 1)
					{
						if((turn % 2) != 0)
						{
							list[1] += 0.5f;
						}
					}
					Debug.Log("ターン = " + turn);
					Debug.Log("aaa = " + list[0] + " bbb" + list[1]);
				}
				else if(m_cutInState == 1)
				{

					// Mirror case for MY with 4 turns: list[0] is 0.625, 0.25, 1.375 and 0.5,
					// where 1.375 is clamped to 0.9 below.
					list[1] = 0.5f - damage * turn;
					if((turn % 2) == 0)
					{
						list[1] += 0.5f;
					}
					list[0] = 1.0f - list[1];

					if(turn > 1)
					{
						if((turn % 2) != 0)
						{
							list[0] += 0.5f;
						}
					}
					Debug.Log("ターン = " + turn);
					Debug.Log("aaa = " + list[0] + " bbb" + list[1]);
				}
				//アニメーション
				Debug.Log("自分 = " + list[0] + " 相手 = " + list[1]);

				//カットボイス
				if(nowGaugeNum < list[0])
				{
					// A target above the current bar gives the player's voice and jostle-in;
					// otherwise the enemy's.
					SoundRandm((int)SOUND_TYPE.BATTLE_CUT_IN, m_unitDataArr[BATTLE_MY_ATK - 1].udId[order[m_nowBattleIndex]].idIi);
					//押される方が痛がる
					m_battleObj[(int)BATTLE_OBJ.CharaCutIn].transform.FindChild("Character1").GetComponent<Animator>().Play("Battle_CharaCutJostlingIn_AN");
					m_battleObj[(int)BATTLE_OBJ.CharaCutIn].transform.FindChild("Character2").GetComponent<Animator>().Play("Battle_CharaCutJostlingOut_AN");

				}
				else
				{
					//押される方が痛がる
					SoundRandm((int)SOUND_TYPE.BATTLE_CUT_IN, m_unitDataArr[BATTLE_ENEMY_ATK - 1].udId[order[m_nowBattleIndex]].idIi);
					m_battleObj[(int)BATTLE_OBJ.CharaCutIn].transform.FindChild("Character1").GetComponent<Animator>().Play("Battle_CharaCutJostlingOut_AN");
					m_battleObj[(int)BATTLE_OBJ.CharaCutIn].transform.FindChild("Character2").GetComponent<Animator>().Play("Battle_CharaCutJostlingIn_AN");
				}
				break;
			case (int)GAUGE_PATTERN.RIVAL:
				//拮抗
				//カットボイス
				int ramdom = (int)(UnityEngine.Random.value * 100);
				// list stays at 0.5. The voice side is random: 0 to 50 chooses the player, 51 to
				// 100 the enemy.
				if(ramdom <= 50)
				{
					SoundRandm((int)SOUND_TYPE.BATTLE_CUT_IN, m_unitDataArr[BATTLE_MY_ATK - 1].udId[order[m_nowBattleIndex]].idIi);
				}
				else
				{
					SoundRandm((int)SOUND_TYPE.BATTLE_CUT_IN, m_unitDataArr[BATTLE_ENEMY_ATK - 1].udId[order[m_nowBattleIndex]].idIi);
				}
				//アニメーション
				m_battleObj[(int)BATTLE_OBJ.CharaCutIn].transform.FindChild("Character1").GetComponent<Animator>().Play("Battle_CharaCutRivalry_AN");
				m_battleObj[(int)BATTLE_OBJ.CharaCutIn].transform.FindChild("Character2").GetComponent<Animator>().Play("Battle_CharaCutRivalry_AN");
				break;

		}


		// Only list[0] is clamped: 1.0 or more becomes 0.9 and 0 or less becomes 0.1, so the turns
		// never fill or empty the bar.
		if(list[0] >= 1.0f)
		{
			list[0] = 0.9f;
		}
		else if(list[0] <= 0.0f)
		{
			list[0] = 0.1f;
		}
		return list;
	}
	#endregion


	#region 対決演出カットイン
	/// <summary>
	/// Shows one side's stand or special cut-in, picking the rarity variant from rarity and the
	/// particle from att, and plays that side's character animation.
	/// </summary>
	private void BattleCutInPlay(int type, int teame, int rarity, int att)
	{

		// Rarity steps of 10 map to array slots: 10 gives 0, 20 gives 1, 30 gives 2, and 40 or
		// more gives 3. GetRarity never returns less than 10.
		int index = Mathf.Clamp((rarity / 10) - 1, 0, 3);
		string[] rarityStr = { "NR_"
			, "NR_"
			,"SR_"
			,"SSR_"};
		string[] rarityStand = {
			"StandEffect_NR"
			, "StandEffect_NR"
			,"StandEffect_SR"
			, "StandEffect_SSR"};
		string[] rarityChara = {
			"SpecialEffect_NR"
			, "SpecialEffect_NR"
			,"SpecialEffect_SR"
			, "SpecialEffect_SSR"};

		//カットイン演出か必殺演出化の判定
		GameObject standObj = m_battleObj[(int)BATTLE_OBJ.CharaCutIn].transform.FindChild("CharaStandEffect").gameObject;
		GameObject specialObj = m_battleObj[(int)BATTLE_OBJ.CharaCutIn].transform.FindChild("CharaSpecialEffect").gameObject;

		standObj.SetActive(false);
		specialObj.SetActive(false);
		// Side 1 leaves the effects at 0°, side 2 turns them 180° about y, and other values keep
		// the last rotation.
		if(teame == 1)
		{
			standObj.transform.rotation = Quaternion.Euler(0, 0, 0);
			specialObj.transform.rotation = Quaternion.Euler(0, 0, 0);
		}
		else if(teame == 2)
		{
			standObj.transform.rotation = Quaternion.Euler(0, 180, 0);
			specialObj.transform.rotation = Quaternion.Euler(0, 180, 0);
		}



		// Both characters are hidden first so that only Character{teame} appears.
		for(int i = 0; i < BATTLE_CHAR_NUM; i++)
		{
			m_battleObj[(int)BATTLE_OBJ.CharaCutIn].transform.FindChild("Character" + (i + 1)).gameObject.SetActive(false);
		}

		switch(type)
		{
			case CUT_TYPE_STAND:

				standObj.SetActive(true);
				//対象を全て再生できなくする
				for(int i = 0; i < rarityStand.Length; i++)
				{
					// Every rarity variant is hidden, then only variant index and, inside it, only
					// particle att among names ending 1 to 5 are shown.
					standObj.transform.FindChild(rarityStand[i]).gameObject.SetActive(false);
				}
				//ランクのオブジェクト再生
				standObj.transform.FindChild(rarityStand[index]).gameObject.SetActive(true);

				//パーティクルを再生
				for(var i = 0; i < 5; i++)
				{
					standObj.transform.FindChild(rarityStand[index] + "/" + rarityStr[index] + (i + 1)).gameObject.SetActive(false);
				}
				standObj.transform.FindChild(rarityStand[index] + "/" + rarityStr[index] + att).gameObject.SetActive(true);

				//立ち絵生成
				m_battleObj[(int)BATTLE_OBJ.CharaCutIn].transform.FindChild("Character" + teame).gameObject.SetActive(true);
				//カットイン再生
				m_battleObj[(int)BATTLE_OBJ.CharaCutIn].transform.FindChild("Character" + teame).GetComponent<Animator>().Play("Battle_CharaCutIn_AN");
				break;
			case CUT_TYPE_SPECIAL:
				//必殺ランクに合わせたオブジェクト生成

				specialObj.SetActive(true);
				//対象を全て再生できなくする
				for(int i = 0; i < rarityChara.Length; i++)
				{
					// For example, rarity 30 and att 2 show SpecialEffect_SR with its SR_2
					// particle.
					specialObj.transform.FindChild(rarityChara[i]).gameObject.SetActive(false);
				}
				//ランクのオブジェクト再生
				specialObj.transform.FindChild(rarityChara[index]).gameObject.SetActive(true);

				//パーティクルを再生
				for(var i = 0; i < 5; i++)
				{
					specialObj.transform.FindChild(rarityChara[index] + "/" + rarityStr[index] + (i + 1)).gameObject.SetActive(false);
				}
				specialObj.transform.FindChild(rarityChara[index] + "/" + rarityStr[index] + att).gameObject.SetActive(true);

				//立ち絵生成
				m_battleObj[(int)BATTLE_OBJ.CharaCutIn].transform.FindChild("Character" + teame).gameObject.SetActive(true);
				//カットイン再生
				m_battleObj[(int)BATTLE_OBJ.CharaCutIn].transform.FindChild("Character" + teame).GetComponent<Animator>().Play("Battle_CharaSpecialCut" + teame + "_AN");
				// teame - 1 indexes m_unitDataArr, so side 2 voices unit 1's character for this
				// round's slot.
				SoundRandm((int)SOUND_TYPE.BATTLE_FINISHI,m_unitDataArr[teame - 1].udId[order[m_nowBattleIndex]].idIi);

				m_soundManager.EffectAudioPlayName(m_seSoundList[(int)SE_SOUND_TYPE.LAST_CUTIN],false, GAUGE_BASE_CH);
				break;
		}
	}
	private void BattleCutInManager(int pattern)
	{
		if(pattern == (int)BATTLE_MY_ATK)//自分が勝利
		{
		}
		else if(pattern == (int)BATTLE_ENEMY_ATK)//相手が勝利
		{
		}
	}
	#endregion
	/// <summary>
	/// Returns the 1-based index of the entry with the largest idIap + idIabp + idIalp sum. Ties
	/// keep the earlier entry and an empty array gives 1; for example, sums 5, 9 and 9 give 2.
	/// idIabp and idIalp must be at least as long as idIap.
	/// </summary>
	private int GetAttType(UnitData unitData, int index)
	{
		int AttType = 0;
		for(int i = 0; i < unitData.udId[index].idIap.Length; i++)
		{
			if(i > 0)
			{
				int nowAttType = unitData.udId[index].idIap[i] + unitData.udId[index].idIabp[i] + unitData.udId[index].idIalp[i];
				int oldAttType = unitData.udId[index].idIap[AttType - 1] + unitData.udId[index].idIabp[AttType - 1] + unitData.udId[index].idIalp[AttType - 1];

				if(nowAttType > oldAttType)
				{
					//攻撃タイプで一番値が良いものを探す
					AttType = i + 1;
				}
			}
			else
			{
				AttType = i + 1;
			}
		}

		if(AttType == 0)
		{
			AttType = 1;
		}
		return AttType;
	}
	/// <summary>
	/// Returns the highest ddRe among the character's idDd entries, or 10 when there are none or
	/// the highest is 0.
	/// </summary>
	private int GetRarity(UnitData unitData, int index)
	{

		int rarity = 0;
		//攻撃ユニットのレア度の処理（レアリティは攻撃とパッションのアビリティが一緒じゃないとダメ）
		for(int i = 0; i < unitData.udId[index].iddCd.idDd.Length; i++)
		{
			if(i == 0)
			{
				rarity = unitData.udId[index].iddCd.idDd[i].ddRe;
			}
			else
			{
				if(rarity < unitData.udId[index].iddCd.idDd[i].ddRe)
				{
					rarity = unitData.udId[index].iddCd.idDd[i].ddRe;
				}
			}
		}
		//レア度が何もなかったら
		if(rarity == 0)
		{
			rarity = 10;//最低保証はNR
		}

		return rarity;
	}

	/// <summary>
	/// Returns one of 11, 12 and 13 and records it in m_nowCameraAnime.
	/// </summary>
	private int GetCameraAnime()
	{
		int num = 0;//返すアニメ番号

		//現在のアニメと被らないように再生
		bool random = false;
		int vote = 0;//候補
		while(random == false)
		{
			// Every key has the same chance. The loop redraws until the key differs from the one
			// now playing. m_nowCameraAnime is reset to 0, which matches no key, so the first draw
			// after a reset always succeeds.
			vote = UnityEngine.Random.Range(0, m_cameraAnime.Length);

			if(m_cameraAnime[vote] != m_nowCameraAnime)
			{
				m_nowCameraAnime = m_cameraAnime[vote];
				num = m_cameraAnime[vote];
				random = true;
			}
		}

		return num;
	}

	#region "ボイス用"
	/// <summary>
	/// Indexes into m_seSoundList, so the order of these eleven members must match that list's
	/// eleven entries.
	/// </summary>
	private enum SE_SOUND_TYPE
	{
		OPENING,			//登場演出
		VS,					//VS
		RUN,				//走ってるとき
		COLLISION,			//クラッシュ
		PAUSE_CHANGE,		//台座上昇時の再生
		LAST_CUTIN,			//最後のカットインっぽいもの
		FINISHA,			//必殺から試合開始までの間
		WIN,				//対決勝利アイコン
		LOSE,
		TOTAL_WIN,			//総戦闘勝利アイコン
		TOTAL_LOSE,			//総戦闘敗北アイコン

	}

	/// <summary>
	/// Indexes into m_soundList, whose six entries match these six members. Each entry is a
	/// comma-separated list of voice numbers for SoundRandm.
	/// </summary>
	private enum SOUND_TYPE
	{
		BATTLE_CUT_IN,//セリフ
		BATTLE_FINISHI,//最後のフィニッシュ
		BATTLE_WIN,//勝者セリフ
		BATTLE_LOSE,//敗者セリフ
		BATTLE_START,//対決開始時
		BATTLE_VS,//対立中
	}

	#endregion
	/// <summary>セリフを再生するメソッド</summary>
	/// <param name="type">セリフの演出タイプ</param>
	/// <param name="idolId">アイドルのID</param>
	private void SoundRandm(int type, int idolId)
	{
		Debug.Log("type = " + type);
		Debug.Log("アイドルid = " + idolId);
		int vote;
		int voteType = 0;
		// Each entry must be a plain integer for int.Parse; BATTLE_CUT_IN offers eight candidates.
		string[] soundType = m_soundList[type].Split(',');
		// Every entry has the same chance; a list with one entry always yields index 0.
		vote = UnityEngine.Random.Range(0, soundType.Length);//候補の選択
		voteType = int.Parse(soundType[vote]);

		// File names are built by GlobalManager from the idol id and the chosen number, and
		// m_soundManager downloads and plays the voice.
		m_soundManager.VoiceAudioDownloadAndPlayOfURL(SingletonMonoBehaviour<GlobalManager>.Instance.assetUrl,
													  SingletonMonoBehaviour<GlobalManager>.Instance.GetAssetFileName(
														  (int)LoadAssetBaseClass.FORMAT_RESOURCE_TYPE.VOICE,idolId,voteType),
													  SingletonMonoBehaviour<GlobalManager>.Instance.GetPrefabFilename(
														  (int)LoadAssetBaseClass.FORMAT_RESOURCE_TYPE.VOICE,idolId,voteType),true,false, (int)LoadAssetBaseClass.FORMAT_RESOURCE_TYPE.GAME);
	}

	//走り込みの読み込み完了
	private void RunParticleLoadEnd()
	{
		Debug.Log("走り込み読み込み完了");
		// The loaded asset becomes the template that InitCoodeEnd clones.
		m_kemuri = (GameObject)m_kemuriAsset._asset;
	}

	//対決時間の処理
	private class CoodeBattle
	{
		/// <summary>
		/// Times are in ms after the round's startTime; coodeEffectFlg collects the COODE_* bits of
		/// the steps already played.
		/// </summary>
		public int startSec;//アニメーション(立ち絵)出現開始時間
		public int battleStartSec;//対決開始時間
		public int battleLastCutInSec;//終結時間
		public int pushButtonSec;//演出終結時間
		public int gaugeDirectionSec;//攻撃演出
		public int battleCollision;//衝撃演出
		public int kemuriNonSec;
		public int coodeEffectFlg;
	};
	/// <summary>
	/// One slot's gauge: the player's and enemy's totals, a current point and a maximum, which
	/// BattleResultMethodEnd sets to their sum.
	/// </summary>
	private class BattleGauge
	{

		private int m_nowPoint;
		private int m_maxPoint;
		private int m_myAP;
		private int m_enemyAP;

		public void init(int nowPoint, int maxPoint, int myAP, int enemyAP)
		{
			m_nowPoint = nowPoint;
			m_maxPoint = maxPoint;
			m_myAP = myAP;
			m_enemyAP = enemyAP;
		}
		//ポイントを加減算するメソッド

		public void addPoint(int point)
		{
			// Keeps the point within 0 to m_maxPoint; for example, 3900 of 4000 plus 200 becomes
			// 4000.
			m_nowPoint += point;
			if(m_nowPoint < 0)
			{
				m_nowPoint = 0;
			}
			else if(m_nowPoint >= m_maxPoint)
			{
				m_nowPoint = m_maxPoint;
			}

		}

		//ゲージを取得できるメソッド
		public float getGaugePer()
		{
			// Fraction of the maximum; for example, 2200 of 4000 gives 0.55.
			float ramdom = ((float)m_nowPoint / (float)m_maxPoint);
			return ramdom;
		}
		//APを取得できるメソッド
		public int getMyAP()
		{
			return m_myAP;
		}
		//APを取得できるメソッド
		public int getEnemyAP()
		{
			return m_enemyAP;
		}
	}

}
