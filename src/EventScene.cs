/*
 * Drives the event screen: it fetches the event state from the server, loads the artwork it needs,
 * then shows either the event top page or the raid page. Start wires every button and fires the
 * event request. EventMethodConnectEnd parses the reply, merges any battle result left in
 * GlobalManager and starts the asset loads. LoadEndCheck waits for all of those loads and then
 * calls init, which fills in the texts, runs the raid result dialogs as a coroutine and picks the
 * page through ChangeState. Update only acts once m_raidFlg is set, counting down the raid timer
 * and redrawing the stamina gauge each frame.
 */
using UnityEngine;
using System.Collections;

public class EventScene : MonoBehaviour
{
		/// <summary>
		/// Number of lit gauge circles; Update copies it from UserStatus every frame, so any value
		/// set elsewhere is overwritten on the next frame.
		/// </summary>
		int m_addSubjugatePoint = 0;                            // 討伐ポイントゲージの点灯

		/// <summary>
		/// Sizes m_idolIcon and bounds the icon loops; the prefab hierarchy must hold children
		/// CharaIcon/IdolIcon1 up to IdolIcon3 to match.
		/// </summary>
		private static int IDOL_ICON_MAX = 3;                   // アイドルアイコンの最大数

		/// <summary>
		/// Number of gauge circles Update redraws, so the BadgeGauge objects need children
		/// I_Circle1 to I_Circle5.
		/// </summary>
		private static int SUBJUGATE_POINT_MAX = 5;             // スタミナの最大値

		public static float m_addSubjugateTime = 1800.0f;      // 討伐ポイント回復時間

		private float m_subjugeteTime;                          // 討伐ポイント回復時間

		/// <summary>
		/// Seconds left in the raid, set by InitRaid and reduced in Update; BattleStartConnectStart
		/// refuses to attack once it reaches 0.
		/// </summary>
		private float m_raidTime = 0.0f;                        // レイド時間

		private eventMethodConnect m_eventMethodConnect;                    // eventMethodメソッド

		private EventResponse m_eventResponse;                              // eventMethodからのレスポンスデータ

		private eventRaidSupportUpdateMethodConnect m_eventRaidSupportUpdateMethodConnect;  // レイドサポート送信メソッド

		private battleStartMethodConnect m_battleStartMethodConnect;        // バトルスタートメソッド

		/// <summary>
		/// Raid data exactly as the event reply gave it; B_EventPage puts it back into
		/// m_eventResponse after a battle result replaced it.
		/// </summary>
		private RaidData m_eventRaidData = null;

		/// <summary>
		/// Non-null only when EventMethodConnectEnd took a battle result with rdEsp of 0 and used
		/// it in place of the reply's raid data.
		/// </summary>
		private RaidData m_battleRaidData = null;

		public GameObject m_centerObj;                          // 中央パーツ

		public GameObject m_leftObj;                            // 左パーツ

		public GameObject m_rightObj;                           // 右パーツ

		public GameObject m_eventTopRaidLeftObj;                // 左パーツ(トップ時レイド)

		public GameObject m_eventTopRaidRightObj;               // 右パーツ(トップ時レイド)

		public GameObject m_raidCenterObj;                      // 中央パーツ(レイド時)

		public GameObject m_raidLeftObj;                        // 左パーツ(レイド時)

		public GameObject m_raidRightObj;                       // 右パーツ(レイド時)

		public GameObject m_raidCutinObj;                       // レイドカットイン

		/// <summary>
		/// Indexed by EventTopObj and filled in Start, so entries must be read only after Start has
		/// run.
		/// </summary>
		private GameObject[] m_eventTopObj;                     // トップページのオブジェクト配列

		private GameObject[] m_eventTopRaidObj;                 // トップページのレイドオブジェクト配列

		private GameObject[] m_raidObj;                         // レイドのオブジェクト配列

		/// <summary>
		/// One loader per guide page, sized and started in EventMethodConnectEnd and awaited in
		/// LoadEndCheck before any dialog reads the sprites.
		/// </summary>
		private LoadAssetSprite[] m_guidSprite;                 // ガイドスプライト

		private LoadAssetSprite[] m_trendSprite;                // イベント傾向スプライト

		private GameObject m_dialogEvent;                       // イベント説明ダイアログ

		private ScrollEventDialog m_eventRankingDialog;         // イベントランキングダイアログ

		private ScrollEventDialog m_eventRewardDialog;          // イベント報酬ダイアログ

		private GameObject m_dialog0416;                        // イベントサポートダイアログ

		private GameObject m_dialog0003;                        // ガチャ画面へダイアログ

		private GameObject m_dialog0905;                        // イベント討伐サポート報酬ダイアログ

		private GameObject m_dialog0415;                        // イベント報酬ガチャ演出ダイアログ

		private GameObject m_dialog0907;                        // 獲得Pt表示ダイアログ

		private GameObject m_dialog0412;                        // コミュ解禁演出ダイアログ

		private GameObject m_dialog0002;                        // メッセージダイアログ

		private BGMEffectManager m_soundManager;                // サウンドマネージャー

		private UserStatus m_userStatus;                        // ユーザーステータス

		private MenuUI m_menuUi;                                // メニューボタン

		/// <summary>
		/// True when the reply's gcresUd.udRbf is non-zero; it gates Update, the raid loads in
		/// LoadEndCheck and the raid branch of init and ChangeState.
		/// </summary>
		private bool m_raidFlg;

		/// <summary>
		/// Holds a PAGE_STATE value as an int; EventRaidSupportUpdateMethodConnectEnd passes it
		/// back to ChangeState to redraw the current page.
		/// </summary>
		private int m_state = (int)PAGE_STATE.EVENT_TOP;        // 現在のページ状態

		private GameObject[] m_idolIcon;                        // アイドルアイコン

		private GameObject m_2DcharObj;                         // 2Dキャラクター

		private Char2DManager m_char2DManager;                  // 2Dキャラクター制御

		/// <summary>
		/// Set to true while a result dialog is open; RaidEffect polls it and DialogClose clears
		/// it, so it orders the dialogs one after another.
		/// </summary>
		private bool m_raidEffectDialog;                        // レイド時に出現するダイアログの演出フラグ

		/// <summary>
		/// Each value is an index into m_eventTopObj and MAX gives the array length, so a new entry
		/// must go before MAX and get a FindChild line in Start.
		/// </summary>
		enum EventTopObj
		{
				S_BG = 0,                               // 背景
				B_Ranking,                              // ランキングボタン
				B_Reward,                               // 報酬一覧ボタン
				B_Trend,                                // イベント傾向ボタン
				EventInfo,                              // ランキングと看板アイテム情報
				B_Help,                                 // ヘルプボタン
				Period,                                 // 期間表示
				B_EventStage,                           // イベント限定アイテム購入ボタン
				B_EventStory,                           // イベントストーリーボタン
				S_SubNew,                               // サブキャラ可能
				B_Exchange,                             // 交換所
				ExchangeInfo,                           // 交換品情報

				MAX
		}

		/// <summary>
		/// Indexes m_eventTopRaidObj, the raid controls shown on the top page; MAX is the array
		/// length.
		/// </summary>
		enum EventTopRaidObj
		{
				B_EventHistory = 0,                         // イベント履歴ボタン
				B_SupportList,                              // サポート一覧ボタン
				B_SupportRequest,                           // レイドサポート送信ボタン
				B_SupportRequestComplet,                    // レイドサポート送信完了ボタン
				BadgeGauge,                                 // 討伐ゲージ
				B_RaidBossSearch,                           // レイドボス検索ボタン
				B_RaidBossBattle,                           // レイドボスに挑むボタン

				MAX
		}

		/// <summary>
		/// Indexes m_raidObj. Character2D is also passed as the last argument of
		/// Char2DManager.Init, so its number (0) matters there too.
		/// </summary>
		enum RaidObj
		{
				Character2D = 0,											// 2Dキャラクター
				BossObject,													// ボスオブジェクト
				B_NormalAttack,												// 通常攻撃
				B_QuadrupleAttack,											// 4倍攻撃
				S_BG_Raid,													// 背景
				B_BoosSearch,												// ボス検索
				RaidInfo,													// レイド情報
				B_SupportList,												// サポート一覧
				B_SupportRequest,											// サポート送信
				B_SupportRequestComplet,									// サポート送信完了
				UnitInfo,													// アイドル情報
				B_EventPage,												// イベントページ

				MAX
		}

		/// <summary>
		/// Starts at 1, so a zero m_state matches neither case in ChangeState and would leave every
		/// part hidden.
		/// </summary>
		enum PAGE_STATE
		{
				EVENT_TOP = 1,                  //     トップページ
				RAID            //     レイドページ
		}

		/// <summary>
		/// The dialog components are set here rather than in Start because Start calls Init on
		/// m_dialog0416, and Awake always runs before Start.
		/// </summary>
		void Awake ()
		{
				InitEventDialogRankNReward ();
		}

		/// <summary>
		/// Looks the ranking, reward and support dialogs up by absolute scene path; a renamed or
		/// moved object makes Find return null and the chained call throw.
		/// </summary>
		void InitEventDialogRankNReward ()
		{
				m_eventRankingDialog = GameObject.Find ("UICamera/Anchor/Dialog/Dialog_0414").GetComponent<ScrollEventDialog> ();

				// The reward dialog's own ScrollDialog is switched off and a ScrollEventDialog is
				// added at run time, so this object is driven by EventRewardDrawDialog instead.
				var dummyName = GameObject.Find ("UICamera/Anchor/Dialog/Dialog_0401Reward").gameObject;
				dummyName.GetComponent<ScrollDialog> ().enabled = false;
				m_eventRewardDialog = dummyName.AddComponent<ScrollEventDialog> ();

				m_dialog0416 = GameObject.Find ("UICamera/Anchor/Dialog/Dialog_0416").gameObject;
		}

		/// <summary>
		/// Clears both raid data fields, caches the dialogs, collects and wires every part of the
		/// three layouts, builds the idol icons and the 2D character, then sends the event request.
		/// The reply handler reads these arrays and objects, so they have to exist before connect
		/// is called.
		/// </summary>
		void Start ()
		{
			m_eventRaidData = null;
			m_battleRaidData = null;

				m_dialog0003 = GameObject.Find ("UICamera/Anchor/Dialog/Dialog_0003").gameObject;

				m_dialog0905 = GameObject.Find ("UICamera/Anchor/Dialog/Dialog_0905").gameObject;

				m_dialog0415 = GameObject.Find ("UICamera/Anchor/Dialog/Dialog_0415").gameObject;

				m_dialog0907 = GameObject.Find ("UICamera/Anchor/Dialog/Dialog_0907").gameObject; 

				m_dialog0412 = GameObject.Find ("UICamera/Anchor/Dialog/Dialog_0412").gameObject; 

				m_dialog0002 = GameObject.Find ("UICamera/Anchor/Dialog/Dialog_0002").gameObject; 

				// FindChild paths are relative to the left, center or right root; a path that does
				// not match makes .gameObject throw a NullReferenceException.
				m_eventTopObj = new GameObject[(int)EventTopObj.MAX];
				m_eventTopObj [(int)EventTopObj.S_BG] = m_centerObj.transform.FindChild ("EventTop/S_BG").gameObject;
				m_eventTopObj [(int)EventTopObj.B_Ranking] = m_leftObj.transform.FindChild ("EventTop/B_Ranking").gameObject;
				m_eventTopObj [(int)EventTopObj.B_Reward] = m_leftObj.transform.FindChild ("EventTop/B_Reward").gameObject;
				m_eventTopObj [(int)EventTopObj.B_Trend] = m_leftObj.transform.FindChild ("EventTop/B_Trend").gameObject;
				m_eventTopObj [(int)EventTopObj.EventInfo] = m_leftObj.transform.FindChild ("EventTop/EventInfo").gameObject;
				m_eventTopObj [(int)EventTopObj.B_Help] = m_rightObj.transform.FindChild ("EventTop/B_Help").gameObject;
				m_eventTopObj [(int)EventTopObj.Period] = m_rightObj.transform.FindChild ("EventTop/Period").gameObject;
				m_eventTopObj [(int)EventTopObj.B_EventStage] = m_rightObj.transform.FindChild ("EventTop/B_EventStage").gameObject;
				m_eventTopObj [(int)EventTopObj.B_EventStory] = m_leftObj.transform.FindChild ("EventTop/B_EventStory").gameObject;
				m_eventTopObj [(int)EventTopObj.S_SubNew] = m_leftObj.transform.FindChild ("EventTop/S_SubNew").gameObject;
				m_eventTopObj [(int)EventTopObj.B_Exchange] = m_leftObj.transform.FindChild ("EventTop/ExchangeInfo/B_Exchange").gameObject;
				m_eventTopObj [(int)EventTopObj.ExchangeInfo] = m_leftObj.transform.FindChild ("EventTop/ExchangeInfo").gameObject;

				//サブキャラ挑戦中後に使用することとなった
				m_eventTopObj [(int)EventTopObj.S_SubNew].SetActive (false);

				// Every handler passes a fixed string to ButtonClick, which compares it by name,
				// so each string must match a branch there or the click does nothing.
				m_eventTopObj [(int)EventTopObj.B_Ranking].GetComponent<tk2dUIItem> ().OnClick += delegate() {
						ButtonClick ("B_Ranking");
				};
		
				m_eventTopObj [(int)EventTopObj.B_Reward].GetComponent<tk2dUIItem> ().OnClick += delegate() {
						ButtonClick ("B_Reward");
				};
		
				m_eventTopObj [(int)EventTopObj.B_Trend].GetComponent<tk2dUIItem> ().OnClick += delegate() {
						ButtonClick ("B_Trend");
				};
		
				m_eventTopObj [(int)EventTopObj.B_Help].GetComponent<tk2dUIItem> ().OnClick += delegate() {
						ButtonClick ("B_Help");
				};
		
				m_eventTopObj [(int)EventTopObj.B_EventStage].GetComponent<tk2dUIItem> ().OnClick += delegate() {
						ButtonClick ("B_EventStage");
				};
		
				m_eventTopObj [(int)EventTopObj.B_EventStory].GetComponent<tk2dUIItem> ().OnClick += delegate() {
						ButtonClick ("B_EventStory");
				};

				m_eventTopObj [(int)EventTopObj.B_Exchange].GetComponent<tk2dUIItem> ().OnClick += delegate() {
						ButtonClick ("B_Exchange");
				};

				// The background loader is added here and given its asset in
				// EventMethodConnectEnd; LoadEndCheck polls its LoadCheck.
				m_eventTopObj [(int)EventTopObj.S_BG].AddComponent<LoadAssetSpriteManager> ();

				// These controls sit under separate left and right roots that ChangeState turns on
				// only in raid mode on the top page.
				m_eventTopRaidObj = new GameObject[(int)EventTopRaidObj.MAX];
				m_eventTopRaidObj [(int)EventTopRaidObj.B_EventHistory] = m_eventTopRaidLeftObj.transform.FindChild ("B_EventHistory").gameObject;
				m_eventTopRaidObj [(int)EventTopRaidObj.B_SupportList] = m_eventTopRaidRightObj.transform.FindChild ("B_SupportList").gameObject;
				m_eventTopRaidObj [(int)EventTopRaidObj.B_SupportRequest] = m_eventTopRaidRightObj.transform.FindChild ("B_SupportRequest").gameObject;
				m_eventTopRaidObj [(int)EventTopRaidObj.B_SupportRequestComplet] = m_eventTopRaidRightObj.transform.FindChild ("B_SupportRequestComplet").gameObject;
				m_eventTopRaidObj [(int)EventTopRaidObj.BadgeGauge] = m_eventTopRaidRightObj.transform.FindChild ("BadgeGauge").gameObject;
				m_eventTopRaidObj [(int)EventTopRaidObj.B_RaidBossSearch] = m_eventTopRaidRightObj.transform.FindChild ("B_RaidBossSearch").gameObject;
				m_eventTopRaidObj [(int)EventTopRaidObj.B_RaidBossBattle] = m_eventTopRaidRightObj.transform.FindChild ("B_RaidBossBattle").gameObject;
		
				m_eventTopRaidObj [(int)EventTopRaidObj.B_EventHistory].GetComponent<tk2dUIItem> ().OnClick += delegate() {
						RaidButtonClick ("B_EventHistory");
				};

				m_eventTopRaidObj [(int)EventTopRaidObj.B_SupportList].GetComponent<tk2dUIItem> ().OnClick += delegate() {
						RaidButtonClick ("B_SupportList");
				};

				m_eventTopRaidObj [(int)EventTopRaidObj.B_SupportRequest].GetComponent<tk2dUIItem> ().OnClick += delegate() {
						RaidButtonClick ("B_SupportRequest");
				};

				m_eventTopRaidObj [(int)EventTopRaidObj.B_SupportRequestComplet].GetComponent<tk2dUIItem> ().OnClick += delegate() {
						RaidButtonClick ("B_SupportRequestComplet");
				};

				m_eventTopRaidObj [(int)EventTopRaidObj.B_RaidBossSearch].GetComponent<tk2dUIItem> ().OnClick += delegate() {
						RaidButtonClick ("B_RaidBossSearch");
				};
	
				m_eventTopRaidObj [(int)EventTopRaidObj.B_RaidBossBattle].GetComponent<tk2dUIItem> ().OnClick += delegate() {
						RaidButtonClick ("B_RaidBossBattle");
				};

				// S_BG_Raid and B_BoosSearch are filled last even though their enum values fall in
				// the middle; each slot is written once, so the order does not matter.
				m_raidObj = new GameObject[(int)RaidObj.MAX];
				m_raidObj [(int)RaidObj.Character2D] = m_raidCenterObj.transform.FindChild ("2DCharacter").gameObject;
				m_raidObj [(int)RaidObj.BossObject] = m_raidCenterObj.transform.FindChild ("BossObject").gameObject;
				m_raidObj [(int)RaidObj.B_NormalAttack] = m_raidCenterObj.transform.FindChild ("B_NormalAttack").gameObject;
				m_raidObj [(int)RaidObj.B_QuadrupleAttack] = m_raidCenterObj.transform.FindChild ("B_QuadrupleAttack").gameObject;
				m_raidObj [(int)RaidObj.RaidInfo] = m_raidLeftObj.transform.FindChild ("RaidInfo").gameObject;
				m_raidObj [(int)RaidObj.B_SupportList] = m_raidLeftObj.transform.FindChild ("B_SupportList").gameObject;
				m_raidObj [(int)RaidObj.B_SupportRequest] = m_raidLeftObj.transform.FindChild ("B_SupportRequest").gameObject;
				m_raidObj [(int)RaidObj.B_SupportRequestComplet] = m_raidLeftObj.transform.FindChild ("B_SupportRequestComplet").gameObject;
				m_raidObj [(int)RaidObj.UnitInfo] = m_raidRightObj.transform.FindChild ("UnitInfo").gameObject;
				m_raidObj [(int)RaidObj.B_EventPage] = m_raidRightObj.transform.FindChild ("B_EventPage").gameObject;
				m_raidObj [(int)RaidObj.S_BG_Raid] = m_raidCenterObj.transform.FindChild ("S_BG_Raid").gameObject;
				m_raidObj [(int)RaidObj.B_BoosSearch] = m_raidCenterObj.transform.FindChild ("B_BoosSearch").gameObject;

				// One prefab is loaded and cloned three times, once for each slot of the idol icon
				// row.
				var obj = (GameObject)Resources.Load ("Prefabs/Icon/PR_IdolS");
				m_idolIcon = new GameObject[IDOL_ICON_MAX];

				//アイドルアイコン作成
				for (var i = 0; i < IDOL_ICON_MAX; i++) {
						// Instantiate keeps the "(Clone)" suffix, so the name is reset to the
						// plain prefab name.
						m_idolIcon [i] = Instantiate (obj) as GameObject;
						m_idolIcon [i].name = "PR_IdolS";
						// Parents the icon under slot i+1 (IdolIcon1 to IdolIcon3), and the local
						// position and scale are then reset so it sits on that anchor.
						m_idolIcon [i].transform.SetParent (m_raidObj [(int)RaidObj.UnitInfo].transform.FindChild ("CharaIcon/IdolIcon" + (i + 1)));
						m_idolIcon [i].transform.localPosition = new Vector3 (0, 0, 0);
						m_idolIcon [i].transform.localScale = new Vector3 (1, 1, 1);
						// Init runs now, and the icon's picture is loaded later in
						// EventMethodConnectEnd once the unit's idol ids are known.
						m_idolIcon [i].transform.GetComponent<IdolIconManager> ().Init ();
				}

				// 2Dキャラクター作成
				m_2DcharObj = new GameObject ();
				// The bare GameObject becomes the home of Char2DManager under the Character2D
				// anchor. It is put on the UI layer, likely so the UI camera renders it.
				m_2DcharObj.transform.parent = m_raidObj [(int)RaidObj.Character2D].transform;
				m_2DcharObj.transform.localPosition = Vector3.zero;
				m_2DcharObj.layer = LayerMask.NameToLayer ("UI");
				m_2DcharObj.name = "Character2D";
				m_char2DManager = m_2DcharObj.AddComponent<Char2DManager> ();

				//イベント背景
				m_raidObj [(int)RaidObj.S_BG_Raid].AddComponent<LoadAssetSpriteManager> ();

				// The attack handlers pass through BattleStartConnectStart, which checks the timer
				// and stamina before leaving for the battle scene.
				m_raidObj [(int)RaidObj.B_NormalAttack].GetComponent<tk2dUIItem> ().OnClick += delegate() {
						RaidButtonClick ("B_NormalAttack");
				};

				m_raidObj [(int)RaidObj.B_QuadrupleAttack].GetComponent<tk2dUIItem> ().OnClick += delegate() {
						RaidButtonClick ("B_QuadrupleAttack");
				};

				m_raidObj [(int)RaidObj.B_SupportList].GetComponent<tk2dUIItem> ().OnClick += delegate() {
						RaidButtonClick ("B_SupportList");
				};

				m_raidObj [(int)RaidObj.B_SupportRequest].GetComponent<tk2dUIItem> ().OnClick += delegate() {
						RaidButtonClick ("B_SupportRequest");
				};

				m_raidObj [(int)RaidObj.B_SupportRequestComplet].GetComponent<tk2dUIItem> ().OnClick += delegate() {
						RaidButtonClick ("B_SupportRequestComplet");
				};

				m_raidObj [(int)RaidObj.B_EventPage].GetComponent<tk2dUIItem> ().OnClick += delegate() {
						RaidButtonClick ("B_EventPage");
				};

				m_raidObj [(int)RaidObj.B_BoosSearch].GetComponent<tk2dUIItem> ().OnClick += delegate() {
						RaidButtonClick ("B_BoosSearch");
				};


				//eventMethodメソッド初期化
				m_eventMethodConnect = GameObject.Find ("Connect").GetComponent< eventMethodConnect> ();
		
				//リクエストデータ設定
				m_eventMethodConnect.m_data.creqUi = SingletonMonoBehaviour<GlobalManager>.Instance.UserId;
				// The session fields come from GlobalManager. The second argument false is also
				// used for the page-load request, while the support request passes true.
				m_eventMethodConnect.m_data.creqSi = SingletonMonoBehaviour<GlobalManager>.Instance.SessionId;
				m_eventMethodConnect.m_data.creqWi = SingletonMonoBehaviour<GlobalManager>.Instance.WorldId;
	
				//通信開始
				m_eventMethodConnect.connect (new BaseConnect.onComplete (EventMethodConnectEnd), false);


			
				// The support and battle-start connectors live on the same Connect object as the
				// event connector; they are cached now and used only on button clicks.
				m_eventRaidSupportUpdateMethodConnect = GameObject.Find ("Connect").GetComponent< eventRaidSupportUpdateMethodConnect> ();

				m_battleStartMethodConnect = GameObject.Find ("Connect").GetComponent< battleStartMethodConnect> ();

				// SoundManager and UIScripts are found by name in the scene, and the user status
				// and menu components on them are set up later in init.
				m_soundManager = GameObject.Find ("SoundManager").GetComponent<BGMEffectManager> ();
				m_userStatus = GameObject.Find ("UIScripts").transform.GetComponent<UserStatus> ();
				m_menuUi = GameObject.Find ("UIScripts").transform.GetComponent<MenuUI> ();

				m_dialogEvent = GameObject.Find ("UICamera/Anchor/Dialog/Dialog_Event").gameObject;
				// The support dialog is prepared for both modes that RaidButtonClick draws, 1 for
				// the support list and 2 for the event history.
				m_dialog0416.GetComponent<ScrollBaseDialog> ().Init (1);
				m_dialog0416.GetComponent<ScrollBaseDialog> ().Init (2);

				// The BGM name and prefab name come from the same GlobalManager lookup pair, and
				// both are passed to the download-and-play call along with the asset URL.
				string bgmName = SingletonMonoBehaviour<GlobalManager>.Instance.GetAssetFileName (28, 15);

				m_soundManager.BGMAudioDownloadAndPlayOfURL (SingletonMonoBehaviour<GlobalManager>.Instance.assetUrl, bgmName, SingletonMonoBehaviour<GlobalManager>.Instance.GetPrefabFilename (28, 15), true, 1);

				// The guide flag persists in PlayerPrefs; the first run writes 0 so the key
				// exists, and DrawRaid sets it to 1 after showing the guide once.
				m_firstRaidHelpFlg = 0;
				if (PlayerPrefs.HasKey ("FirstRaidFlg")) {
						m_firstRaidHelpFlg = PlayerPrefs.GetInt ("FirstRaidFlg");
				} else {
						PlayerPrefs.SetInt ("FirstRaidFlg", 0);
				}

				// Clears the back-navigation history on entry; B_Exchange then pushes this scene's
				// id before it loads the Idol scene.
				if (SingletonMonoBehaviour<GlobalManager>.Instance.g_oldScene.Count != 0) {
						SingletonMonoBehaviour<GlobalManager>.Instance.g_oldScene.Clear ();
				}
		}

		/// <summary>
		/// Does nothing until EventMethodConnectEnd sets m_raidFlg, which also guarantees that
		/// m_eventResponse is populated before it is read here.
		/// </summary>
		void Update ()
		{
				//レイド状態
				if (m_raidFlg) {
						//レイド時間
						if (m_eventResponse.eresRd.rdRt != 0 && m_raidTime > 0.0f) {
								// An rdRt of 3, the state RaidEffect plays the success cut-in for,
								// freezes the countdown, but the labels below are still written
								// each frame.
								if (m_eventResponse.eresRd.rdRt != 3) {
										m_raidTime -= Time.deltaTime;
								}
			
								//レイド時間が終わったとき
								if (m_raidTime <= 0.0f) {
										m_raidTime = 0.0f;
										m_eventResponse.eresRd.rdRt = 0;
				
								}
			
								// The seconds are truncated to an int before formatting; for
								// example, 10.7 left shows as getTimeStr(10). Both the raid page
								// and the top-page battle button show the same value.
								m_raidObj [(int)RaidObj.BossObject].transform.FindChild ("F_TimeLimitNumber").GetComponent<TextMesh> ().text = SingletonMonoBehaviour<GlobalManager>.Instance.getTimeStr ((int)m_raidTime);
				
								m_eventTopRaidObj [(int)EventTopRaidObj.B_RaidBossBattle].transform.FindChild ("F_TimeLimitNumber").GetComponent<TextMesh> ().text = SingletonMonoBehaviour<GlobalManager>.Instance.getTimeStr ((int)m_raidTime);
						}


						//討伐ポイント回復時間
						GameObject time = m_eventTopRaidObj [(int)EventTopRaidObj.BadgeGauge].transform.FindChild ("BattleTime/F_Time").gameObject;
						// The recovery timer and gauge are drawn on both the top-page BadgeGauge
						// and the one inside RaidInfo, so both hierarchies must keep these paths.
						GameObject time2 = m_raidObj [(int)RaidObj.RaidInfo].transform.FindChild ("BadgeGauge/BattleTime/F_Time").gameObject;
			
						// GetSubdueTime is read again here for each copy of the timer rather than
						// cached.
						time.GetComponent<TextMesh> ().text = SingletonMonoBehaviour<GlobalManager>.Instance.getTimeStr ((int)m_userStatus.GetSubdueTime ());
						time2.GetComponent<TextMesh> ().text = SingletonMonoBehaviour<GlobalManager>.Instance.getTimeStr ((int)m_userStatus.GetSubdueTime ());
			
						//討伐ポイントゲージ点灯
						m_addSubjugatePoint = m_userStatus.GetSubduePoint ();
			
						// Every circle is first set to the unlit sprite and then lit when its
						// index is below the point count. With 3 points, circles 1 to 3 (i = 0, 1,
						// 2) light and 4 and 5 stay unlit, while 0 points leaves all five unlit.
						for (var i = 0; i < SUBJUGATE_POINT_MAX; i++) {
								// FindChild and GetComponent run for ten objects every frame; the
								// lookups are not cached.
								var tkSprite = m_eventTopRaidObj [(int)EventTopRaidObj.BadgeGauge].transform.FindChild ("I_Circle" + (i + 1)).GetComponent<tk2dSprite> ();
								var tkSprite2 = m_raidObj [(int)RaidObj.RaidInfo].transform.FindChild ("BadgeGauge/I_Circle" + (i + 1)).GetComponent<tk2dSprite> ();
				
								//消灯
								tkSprite.spriteId = tkSprite.GetSpriteIdByName ("UserStatus_BattleCircle_001");
								tkSprite2.spriteId = tkSprite2.GetSpriteIdByName ("UserStatus_BattleCircle_001");
				
								//点灯
								if (m_addSubjugatePoint > i) {
										tkSprite.spriteId = tkSprite.GetSpriteIdByName ("UserStatus_BattleCircle_003");
										tkSprite2.spriteId = tkSprite2.GetSpriteIdByName ("UserStatus_BattleCircle_003");
								}
						}
			
						//討伐ポイントがMAXの場合は表示を変更する
						if (m_userStatus.GetSubdueTime () <= 0.0f) {
								// A recovery time of 0 or less switches both gauges from the
								// countdown to the S_BattleMax label, and any positive time
								// switches them back.
								m_eventTopRaidObj [(int)EventTopRaidObj.BadgeGauge].transform.FindChild ("BattleTime").gameObject.SetActive (false);
								m_eventTopRaidObj [(int)EventTopRaidObj.BadgeGauge].transform.FindChild ("S_BattleMax").gameObject.SetActive (true);
				
								m_raidObj [(int)RaidObj.RaidInfo].transform.FindChild ("BadgeGauge/BattleTime").gameObject.SetActive (false);
								m_raidObj [(int)RaidObj.RaidInfo].transform.FindChild ("BadgeGauge/S_BattleMax").gameObject.SetActive (true);
						} else {
								m_eventTopRaidObj [(int)EventTopRaidObj.BadgeGauge].transform.FindChild ("BattleTime").gameObject.SetActive (true);
								m_eventTopRaidObj [(int)EventTopRaidObj.BadgeGauge].transform.FindChild ("S_BattleMax").gameObject.SetActive (false);
				
								m_raidObj [(int)RaidObj.RaidInfo].transform.FindChild ("BadgeGauge/BattleTime").gameObject.SetActive (true);
								m_raidObj [(int)RaidObj.RaidInfo].transform.FindChild ("BadgeGauge/S_BattleMax").gameObject.SetActive (false);
						}
				}
		}

		/// <summary>
		/// Runs once LoadEndCheck has finished and fills the top page from m_eventResponse. The
		/// period text takes 11 characters from index 5 of eresSt and eresEt, so each of those
		/// strings must be at least 16 characters long or Substring throws. It then sets up the
		/// user status and menu, and in raid mode starts the result effects before choosing the
		/// page.
		/// </summary>
		private void init ()
		{

				//ランキング point情報
				m_eventTopObj [(int)EventTopObj.EventInfo].transform.FindChild ("F_Ranking").GetComponent<TextMesh> ().text = string.Empty + m_eventResponse.eresEr + CommonTextData.TextData [32];
				// Each value is joined to a suffix from CommonTextData; the ranking uses entry 32
				// and the points use entry 18.
				m_eventTopObj [(int)EventTopObj.EventInfo].transform.FindChild ("F_Point").GetComponent<TextMesh> ().text = string.Empty + m_eventResponse.eresEp + CommonTextData.TextData [18];

				//看板アイテム情報
				var obj = (GameObject)Resources.Load ("Prefabs/Icon/PR_ItemIcon");
				// Creates a new item icon under ExchangeInfo/IconObject each time init runs; init
				// is reached only through LoadEndCheck.
				var objClone = Instantiate (obj) as GameObject;
				objClone.transform.SetParent (m_eventTopObj [(int)EventTopObj.ExchangeInfo].transform.FindChild ("IconObject").transform);
				objClone.transform.localPosition = new Vector3 (0, 0, 0);
				objClone.name = "icon";

				objClone.transform.GetComponent<ItemIconManager> ().Init (false);
				// The icon is set up with Init(false) first and then loads its picture from
				// eresEijs.
				objClone.transform.GetComponent<ItemIconManager> ().LoadIcon (m_eventResponse.eresEijs, 2, null);

				m_eventTopObj [(int)EventTopObj.ExchangeInfo].transform.FindChild ("F_ItemName").GetComponent<TextMesh> ().text = string.Empty + m_eventResponse.eresEgin;
				m_eventTopObj [(int)EventTopObj.ExchangeInfo].transform.FindChild ("F_ItemNumber").GetComponent<TextMesh> ().text = string.Empty + m_eventResponse.eresEgi;

				//期間
				m_eventTopObj [(int)EventTopObj.Period].transform.FindChild ("F_PeriodText").GetComponent<TextMesh> ().text = string.Empty + m_eventResponse.eresSt.Substring (5, 11) + "〜" + m_eventResponse.eresEt.Substring (5, 11);

				//討伐サポートシーンへと移行する条件Trueの場合
				if (m_eventResponse.eresSf != 0) {
						m_eventTopObj [(int)EventTopObj.S_SubNew].SetActive (true);
				} 

				//期日切れだったら終了表示
				Debug.Log ("イベント期間の時間 = " + SingletonMonoBehaviour<GlobalManager>.Instance.getSecMainas (m_eventResponse.cresSt, m_eventResponse.eresEt));
				// EventEnd is hidden first and shown again only when getSecMainas from server time
				// cresSt to end time eresEt is negative. The same test in ChangeState hides
				// B_EventStage.
				m_rightObj.transform.FindChild ("EventTop/EventEnd").gameObject.SetActive (false);
				// getSecMainas is called once for the debug log and again here.
				if (SingletonMonoBehaviour<GlobalManager>.Instance.getSecMainas (m_eventResponse.cresSt, m_eventResponse.eresEt) < 0.0f) {
						m_rightObj.transform.FindChild ("EventTop/EventEnd").gameObject.SetActive (true);
			  }

				//ユーザーステータス初期化
				m_userStatus.init (true);
				// init(true) has to come before setUserData, and the recovery times read by Update
				// come from this user data.
				m_userStatus.setUserData (m_eventResponse.gcresUd, m_eventResponse.cresSt);

				//メニューUI初期化
				m_menuUi.init (3);
				// Mode 3 is passed to the menu init, and then the menu flags come from the user
				// data's udMnf.
				m_menuUi.SetMenuFlg (m_eventResponse.gcresUd.udMnf);

				// RaidEffect is started before the page is drawn. StartCoroutine runs it up to its
				// first yield at once, so any cut-in is started within this call.
				if (m_raidFlg) {
						StartCoroutine ("RaidEffect");

						// The reply's unit is exposed to other scenes as the only entry of a new
						// GlobalManager.g_unitData array, which replaces whatever array was there
						// before.
						UnitData tmpUnit = m_eventResponse.eresUd;

						SingletonMonoBehaviour<GlobalManager>.Instance.g_unitData = new UnitData[1];
						SingletonMonoBehaviour<GlobalManager>.Instance.g_unitData [0] = tmpUnit;

				  	// InitRaid has to run before the raid page is shown, because it sets
				  	// m_raidTime and the boss texts that DrawRaid's page relies on.
				  	if (m_eventResponse.eresRd.rdRt != 0) {
								//０ではない場合がレイド中
								InitRaid ();
								// A raid that is not in progress still goes to the top page, where
								// DrawTopRaid shows the boss search button instead of the battle
								// button.
								ChangeState ((int)PAGE_STATE.RAID);
						} else {
								ChangeState ((int)PAGE_STATE.EVENT_TOP);
						}
				} else {
						ChangeState ((int)PAGE_STATE.EVENT_TOP);
				}
				FadeInOut.SceneChangeWaitFlagSetting (false);
		}

		/// <summary>
		/// Sets the timer and fills the boss and unit panels from eresRd and eresUd. The top-page
		/// battle button's boss name is also written here, so it is set only when init finds rdRt
		/// non-zero.
		/// </summary>
		private void InitRaid ()
		{
				m_raidEffectDialog = false;
				// The remaining raid time is derived by getSec from server time cresSt and the
				// raid's rdRet, and Update counts it down from here.
				m_raidTime = SingletonMonoBehaviour<GlobalManager>.Instance.getSec (m_eventResponse.cresSt, m_eventResponse.eresRd.rdRet);

				int maxHp = m_eventResponse.eresRd.rdRmhp;
				int hp = m_eventResponse.eresRd.rdRhp;

				// The gauge gets the HP ratio as a float; for example, hp 300 of maxHp 1200 gives
				// 0.25 and the label reads "300/1200".
				m_raidObj [(int)RaidObj.BossObject].transform.FindChild ("Gauge").GetComponent<tk2dUIProgressBar> ().Value = (float)hp / maxHp;
				m_raidObj [(int)RaidObj.BossObject].transform.FindChild ("F_HitPoint").GetComponent<tk2dTextMesh> ().text = string.Empty + hp + "/" + maxHp;

				//ポイント情報
				m_raidObj [(int)RaidObj.RaidInfo].transform.FindChild ("F_Point").GetComponent<TextMesh> ().text = string.Empty + m_eventResponse.eresEp + CommonTextData.TextData [18];
				// The boss label is rdRn followed by "Lv" and rdRlv, so name "X" at level 12 shows
				// as "XLv12".
				m_raidObj [(int)RaidObj.BossObject].transform.FindChild ("F_BossCharacter").GetComponent<TextMesh> ().text = m_eventResponse.eresRd.rdRn + "Lv" + m_eventResponse.eresRd.rdRlv;
				m_eventTopRaidObj [(int)EventTopRaidObj.B_RaidBossBattle].transform.FindChild ("F_BossCharacter").GetComponent<TextMesh> ().text = m_eventResponse.eresRd.rdRn + "Lv" + m_eventResponse.eresRd.rdRlv;

				//アイドルステータス情報
				UnitData tmpUnit = m_eventResponse.eresUd;

				// Appeal and charm bonus come straight from the unit's udItap and udItcb.
				m_raidObj [(int)RaidObj.UnitInfo].transform.FindChild ("F_AppealPoint").GetComponent<TextMesh> ().text = string.Empty + tmpUnit.udItap;
				m_raidObj [(int)RaidObj.UnitInfo].transform.FindChild ("F_CharmBonus").GetComponent<TextMesh> ().text = string.Empty + tmpUnit.udItcb;
		}

		/// <summary>
		/// All four raid buttons on the top page are hidden first, so exactly one of search or
		/// battle ends up visible, plus at most one support button.
		/// </summary>
		private void DrawTopRaid ()
		{
				m_eventTopRaidObj [(int)EventTopRaidObj.B_SupportRequest].SetActive (false);
				m_eventTopRaidObj [(int)EventTopRaidObj.B_SupportRequestComplet].SetActive (false);
				m_eventTopRaidObj [(int)EventTopRaidObj.B_RaidBossSearch].SetActive (false);
				m_eventTopRaidObj [(int)EventTopRaidObj.B_RaidBossBattle].SetActive (false);
				Debug.Log ("レイドボス発生状態 = " + m_eventResponse.eresRd.rdRt);
				//レイドボス退却 or 出現していない場合
				if (m_eventResponse.eresRd.rdRt == 0 || m_eventResponse.eresRd.rdRt == 3) {
						// rdRt of 0 or 3 offers only the boss search; any other value shows the
						// battle button.
						m_eventTopRaidObj [(int)EventTopRaidObj.B_RaidBossSearch].SetActive (true);
				} else {
						m_eventTopRaidObj [(int)EventTopRaidObj.B_RaidBossBattle].SetActive (true);
						// rdRsf 0 offers the support request and 1 shows the already-sent button;
						// any other value shows neither.
						if (m_eventResponse.eresRd.rdRsf == 0) {
								m_eventTopRaidObj [(int)EventTopRaidObj.B_SupportRequest].SetActive (true);
						} else if (m_eventResponse.eresRd.rdRsf == 1) {
								m_eventTopRaidObj [(int)EventTopRaidObj.B_SupportRequestComplet].SetActive (true);
						}
				}

		}

		/// <summary>
		/// 0 until the raid guide has been shown once; read from and saved to the FirstRaidHelpFlg
		/// PlayerPrefs key.
		/// </summary>
		int m_firstRaidHelpFlg;
		/// <summary>
		/// Filled only when a returning battle result has a non-zero rdEsp, and shown as the first
		/// value in RaidEffect's point dialog.
		/// </summary>
		int m_suportEventPoint;

		/// <summary>
		/// Works like DrawTopRaid but for the raid page. Both attack buttons replace the battle
		/// button, and the first visit with a live boss also opens the guide dialog.
		/// </summary>
		private void DrawRaid ()
		{
				// Everything toggled below is hidden first so that ChangeState can redraw the page
				// repeatedly, for example after a support request.
				m_raidObj [(int)RaidObj.B_SupportRequest].SetActive (false);
				m_raidObj [(int)RaidObj.B_SupportRequestComplet].SetActive (false);
				m_raidObj [(int)RaidObj.B_NormalAttack].SetActive (false);
				m_raidObj [(int)RaidObj.B_QuadrupleAttack].SetActive (false);
				m_raidObj [(int)RaidObj.B_BoosSearch].SetActive (false);
				//レイドボス退却 or 出現していない場合
				if (m_eventResponse.eresRd.rdRt == 0 || m_eventResponse.eresRd.rdRt == 3) {
						m_raidObj [(int)RaidObj.B_BoosSearch].SetActive (true);
				} else {
						m_raidObj [(int)RaidObj.B_NormalAttack].SetActive (true);
						m_raidObj [(int)RaidObj.B_QuadrupleAttack].SetActive (true);
						if (m_eventResponse.eresRd.rdRsf == 0) {
								m_raidObj [(int)RaidObj.B_SupportRequest].SetActive (true);
						} else if (m_eventResponse.eresRd.rdRsf == 1) {
								m_raidObj [(int)RaidObj.B_SupportRequestComplet].SetActive (true);
						}
						// The guide opens only on the first raid page with a live boss; the flag
						// is saved at once, so later visits and later sessions skip it.
						if (m_firstRaidHelpFlg == 0) {
							//ガイド用
							Sprite[] tmpSprite = new Sprite[m_guidSprite.Length];
							// Reads sprites that LoadEndCheck already waited for, since this path
							// is reached only through init or a later button press.
							for (int i = 0; i < tmpSprite.Length; i++) {
								tmpSprite[i] = m_guidSprite[i].GetSprite();
								Debug.Log("spriteName = " + tmpSprite[i]);
							}
							m_dialogEvent.GetComponent<TutorialDialog> ().DrawEvent (tmpSprite, DialogTextData.TextData [202]);
							// The field and the PlayerPrefs key are both updated so the check
							// above and the next Start agree.
							m_firstRaidHelpFlg = 1;
							PlayerPrefs.SetInt ("FirstRaidFlg", 1);
						}
				}
		}
	
		/// <summary>
		/// Dispatches the top-page buttons by the string passed from the Start delegates. Each
		/// branch plays sound effect 2 first, and a name with no matching branch does nothing.
		/// </summary>
		private void ButtonClick (string name)
		{
				// Plain string comparisons, so a renamed button string must be changed both here
				// and in Start.
				if (name == "B_Ranking") {
						m_soundManager.EffectAudioPlayName (SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename (2), false, 100, 0);
			
						//ランキングダイアログ描画
						m_eventRankingDialog.EventRankingDrawDialog ();
				} else if (name == "B_Reward") {
						m_soundManager.EffectAudioPlayName (SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename (2), false, 100, 0);
			
						//報酬一覧ダイアログ描画
						m_eventRewardDialog.EventRewardDrawDialog ();
				} else if (name == "B_Trend") {
						m_soundManager.EffectAudioPlayName (SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename (2), false, 100, 0);
			
			// Builds a fresh Sprite array from the trend loaders every time the button is pressed,
			// and passes it with text 203 to the shared tutorial dialog.
			Sprite[] tmpSprite = new Sprite[m_trendSprite.Length];
			for (int i = 0; i < tmpSprite.Length; i++) {
				tmpSprite[i] = m_trendSprite[i].GetSprite();
			}


						//イベント説明ダイアログ描画
						m_dialogEvent.GetComponent<TutorialDialog> ().DrawEvent (tmpSprite, DialogTextData.TextData [203]);
				} else if (name == "B_Help") {
						m_soundManager.EffectAudioPlayName (SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename (2), false, 100, 0);
			
			// Help shows the same guide pages and text 202 as the first-raid guide in DrawRaid.
			Sprite[] tmpSprite = new Sprite[m_guidSprite.Length];
			for (int i = 0; i < tmpSprite.Length; i++) {
				tmpSprite[i] = m_guidSprite[i].GetSprite();
				Debug.Log("spriteName = " + tmpSprite[i]);
			}
						
						//ヘルプ説明ダイアログ描画
						m_dialogEvent.GetComponent<TutorialDialog> ().DrawEvent (tmpSprite, DialogTextData.TextData [202]);
				} else if (name == "B_EventStage") {
						m_soundManager.EffectAudioPlayName (SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename (2), false, 100, 0);
			
						//イベント限定アイテム画面へ遷移
						if (m_eventResponse.eresEij == 1) {
								// eresEij picks the target scene: 1 and 2 each go to a different
								// MoveSceneChange pair, and any other value only plays the sound.
								SingletonMonoBehaviour<GlobalManager>.Instance.MoveSceneChange (2, 3);
						} else if (m_eventResponse.eresEij == 2) {
								// The same MoveSceneChange(2, 3) pair used here for eresEij 1 is
								// also used by the boss search buttons.
								SingletonMonoBehaviour<GlobalManager>.Instance.MoveSceneChange (13, 0);
						}
						

				} else if (name == "B_EventStory") {
						m_soundManager.EffectAudioPlayName (SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename (2), false, 100, 0);
			
						//イベントストーリーへ遷移
						SingletonMonoBehaviour<GlobalManager>.Instance.MoveSceneChange (5, 4);
				} else if (name == "B_Exchange") {
						m_soundManager.EffectAudioPlayName (SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename (2), false, 100, 0);
						
						//交換所へ飛ぶ
						//戻るボタン対策
						SingletonMonoBehaviour<GlobalManager>.Instance.g_oldScene.Add (SceneDataList.GetSceneID (SceneDataList.SCENE_ID.Event));
						// Unlike the other branches, this one sets the exchange flag and calls
						// FadeInOut directly to load the Idol scene after the history entry is
						// pushed.
						SingletonMonoBehaviour<GlobalManager>.Instance.g_exchangeFlag = true;
						// The wait flag is set before the fade starts. It is released again by
						// init on this screen, after its loads finish.
						FadeInOut.SceneChangeWaitFlagSetting (true);
      			FadeInOut.LoadSceneFade ("Idol", 0.5f, Color.white);
				}
		}

		/// <summary>
		/// Dispatches the raid buttons from both the top page and the raid page by name.
		/// B_SupportList and B_SupportRequest are bound on both pages, so they share one branch
		/// here.
		/// </summary>
		private void RaidButtonClick (string name)
		{
				// The history and support list share m_dialog0416, drawn in the modes 2 and 1 that
				// Start initialised.
				if (name == "B_EventHistory") {
						m_soundManager.EffectAudioPlayName (SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename (2), false, 100, 0);
			
						//イベント履歴ダイアログ描画
						m_dialog0416.GetComponent<ScrollBaseDialog> ().Draw (2);
				} else if (name == "B_SupportList") {
						m_soundManager.EffectAudioPlayName (SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename (2), false, 100, 0);
			
						//イベントサポートダイアログ描画
						m_dialog0416.GetComponent<ScrollBaseDialog> ().Draw (1);
			
				} else if (name == "B_SupportRequest") {
						// Sends the support request for raid rdRi. The page changes only when
						// EventRaidSupportUpdateMethodConnectEnd runs after the reply.
						m_soundManager.EffectAudioPlayName (SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename (2), false, 100, 0);
			
						//リクエストデータ設定
						m_eventRaidSupportUpdateMethodConnect.m_data.creqUi = SingletonMonoBehaviour<GlobalManager>.Instance.UserId;
						m_eventRaidSupportUpdateMethodConnect.m_data.creqSi = SingletonMonoBehaviour<GlobalManager>.Instance.SessionId;
						m_eventRaidSupportUpdateMethodConnect.m_data.creqWi = SingletonMonoBehaviour<GlobalManager>.Instance.WorldId;
						// Only the raid id is added to the session fields; it comes from the
						// current eresRd, which may be the battle result data.
						m_eventRaidSupportUpdateMethodConnect.m_data.erreqRi = m_eventResponse.eresRd.rdRi;
			
						//通信開始
						m_eventRaidSupportUpdateMethodConnect.connect (new BaseConnect.onComplete (EventRaidSupportUpdateMethodConnectEnd), true);
				} else if (name == "B_SupportRequestComplet") {
						// This button appears only once rdRsf is 1, so it only shows the
						// already-sent message (text 208) with no callbacks.
						m_soundManager.EffectAudioPlayName (SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename (2), false, 100, 0);
			
						//すでに送信済みのメッセージ
						m_dialog0002.GetComponent<MessageDialog> ().DrawDialog (DialogTextData.TextData [208], null, null);
				} else if (name == "B_RaidBossSearch" || name == "B_BoosSearch") {
						// The top-page B_RaidBossSearch and the raid-page B_BoosSearch share this
						// branch and both leave the scene.
						m_soundManager.EffectAudioPlayName (SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename (2), false, 100, 0);
			
						//ボス探索
						SingletonMonoBehaviour<GlobalManager>.Instance.MoveSceneChange (2, 3);
				} else if (name == "B_RaidBossBattle") {
						// Switches page without contacting the server, so the raid page shows
						// whatever InitRaid last wrote.
						m_soundManager.EffectAudioPlayName (SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename (2), false, 100, 0);
			
						//レイド画面へ遷移
						ChangeState ((int)PAGE_STATE.RAID);
				} else if (name == "B_NormalAttack") {
						m_soundManager.EffectAudioPlayName (SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename (2), false, 100, 0);
			
						//戦闘用通信クラス引き渡し
						BattleStartConnectStart (1);
				} else if (name == "B_QuadrupleAttack") {
						m_soundManager.EffectAudioPlayName (SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename (2), false, 100, 0);
			
						//戦闘用通信クラス引き渡し
						BattleStartConnectStart (2);
				} else if (name == "B_EventPage") {
						m_soundManager.EffectAudioPlayName (SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename (2), false, 100, 0);
			
						// After a battle result replaced eresRd, going back to the top page
						// restores the reply's original raid data. m_battleRaidData itself is not
						// cleared, so every later press restores again.
						if (m_battleRaidData != null) {
							//レイド情報初期化
							m_eventResponse.eresRd = m_eventRaidData;
						}
			
						//イベントトップへ遷移
						ChangeState ((int)PAGE_STATE.EVENT_TOP);
				}
		}
	
		/// <summary>
		/// Hides all eight layout roots and the user status, then enables the set for the requested
		/// state. Any value other than the two PAGE_STATE cases leaves everything hidden.
		/// </summary>
		private void ChangeState (int state)
		{
				// Stored before drawing so that a later ChangeState(m_state) redraws the same
				// page.
				m_state = state;
		
				//パーツ初期化
				m_centerObj.SetActive (false);
				// The top-page raid roots are hidden as well, so a switch to the raid page never
				// leaves them on screen.
				m_leftObj.SetActive (false);
				m_rightObj.SetActive (false);
				m_eventTopRaidLeftObj.SetActive (false);
				m_eventTopRaidRightObj.SetActive (false);
				m_raidCenterObj.SetActive (false);
				m_raidLeftObj.SetActive (false);
				m_raidRightObj.SetActive (false);
				m_userStatus.SetActive (false);
		
				// The user status bar is turned back on only for the top page; the raid page shows
				// its own gauge inside RaidInfo.
				switch (m_state) {
				case (int)PAGE_STATE.EVENT_TOP:
						m_centerObj.SetActive (true);
						m_leftObj.SetActive (true);
						m_rightObj.SetActive (true);
						m_userStatus.SetActive (true);
						// B_EventStage is turned on first and then turned off when the event has
						// ended or when a raid is running.
						m_eventTopObj [(int)EventTopObj.B_EventStage].SetActive (true);

						//イベント期間終了時期か？
						if (SingletonMonoBehaviour<GlobalManager>.Instance.getSecMainas (m_eventResponse.cresSt, m_eventResponse.eresEt) < 0.0f)
						{
							// Same end-of-event test as in init: a negative getSecMainas from
							// cresSt to eresEt means the end time has passed.
							m_eventTopObj [(int)EventTopObj.B_EventStage].SetActive (false);
						}

						// In raid mode the raid roots replace the stage button and DrawTopRaid
						// picks which raid buttons are shown.
						if (m_raidFlg) {
								m_eventTopRaidLeftObj.SetActive (true);
								m_eventTopRaidRightObj.SetActive (true);
								m_eventTopObj [(int)EventTopObj.B_EventStage].SetActive (false);
				  			DrawTopRaid ();
						}
						break;
				case (int)PAGE_STATE.RAID:
						m_raidCenterObj.SetActive (true);
						m_raidLeftObj.SetActive (true);
						m_raidRightObj.SetActive (true);
						// DrawRaid can open the first-time guide dialog, so each switch into this
						// state may trigger it until the flag is saved.
						DrawRaid ();
						break;
				}
		}

		/////////////////////////////////////////////////////////////////
		
		//【通信関連】通信終了後

		//イベントメソッド
		private void EventMethodConnectEnd ()
		{
				//レスポンスデータ初期化
				m_eventResponse = new EventResponse ();
				// Builds the reply object, starts the event background load, and creates one
				// loader per guide and trend page. Then it settles the raid data, prepares the
				// raid assets when a raid is on, and hands over to LoadEndCheck. Every load
				// started here is waited for there before init reads any of it.
				m_eventResponse.setData (m_eventMethodConnect.resultData);
		
				//アセットバンドル
				m_eventTopObj [(int)EventTopObj.S_BG].GetComponent<LoadAssetSpriteManager> ().Load (SingletonMonoBehaviour<GlobalManager>.Instance.GetAssetFileName (48, m_eventResponse.eresEi), SingletonMonoBehaviour<GlobalManager>.Instance.GetPrefabFilename (48, m_eventResponse.eresEi), 0);

				//ここでガイド初期化
				m_guidSprite = new LoadAssetSprite[SingletonMonoBehaviour<GlobalManager>.Instance.g_configData.eventGuidPageNum[m_eventResponse.eresEi]];
				// Page counts come from the config arrays indexed by the event id eresEi, so that
				// id must be a valid index into both arrays.
				m_trendSprite = new LoadAssetSprite[SingletonMonoBehaviour<GlobalManager>.Instance.g_configData.eventTrendPageNum[m_eventResponse.eresEi]];

				// Page numbers passed to the asset lookups are 1-based (i+1), so three guide pages
				// ask for pages 1, 2 and 3.
				for (int i = 0; i < m_guidSprite.Length; i++) {
					m_guidSprite[i] = new LoadAssetSprite();
					// LoadNoCache starts the load; completion is checked later through LoadCheck
					// in LoadEndCheck.
					m_guidSprite[i].LoadNoCache(SingletonMonoBehaviour<GlobalManager>.Instance.GetAssetFileName (50, m_eventResponse.eresEi, i+1), SingletonMonoBehaviour<GlobalManager>.Instance.GetPrefabFilename (50, m_eventResponse.eresEi, i+1), 1);
				}

				for (int i = 0; i < m_trendSprite.Length; i++) {
					m_trendSprite[i] = new LoadAssetSprite();
					m_trendSprite[i].LoadNoCache(SingletonMonoBehaviour<GlobalManager>.Instance.GetAssetFileName (51, m_eventResponse.eresEi, i+1), SingletonMonoBehaviour<GlobalManager>.Instance.GetPrefabFilename (51, m_eventResponse.eresEi, i+1), 1);
				}

				//レイドデータを初期化
				m_eventRaidData = m_eventResponse.eresRd;
				// Cleared on every reply, so only a battle result handled in this call can make
				// B_EventPage restore the original raid data.
				m_battleRaidData = null;

				// A battle result left in GlobalManager by the battle scene is merged into the
				// fresh reply here, and the global is then set to null so it is used only once.
				if (SingletonMonoBehaviour<GlobalManager>.Instance.g_battleRaidData != null) {
						// An rdEsp of 0 replaces the whole raid data with the battle result; any
						// other value copies only rdRbl and rdEsp and keeps rdEp as the support
						// points.
						if (SingletonMonoBehaviour<GlobalManager>.Instance.g_battleRaidData.rdEsp == 0) {
								//勝利
								m_battleRaidData = SingletonMonoBehaviour<GlobalManager>.Instance.g_battleRaidData;
								// From here on, every reader of eresRd (InitRaid, the Draw
								// methods, RaidEffect) sees the battle result, while
								// m_eventRaidData still holds the reply's data.
								m_eventResponse.eresRd = m_battleRaidData;
						} else {
								//途中終了・敗北
								m_eventResponse.eresRd.rdRbl = SingletonMonoBehaviour<GlobalManager>.Instance.g_battleRaidData.rdRbl;
				  			// The copied rdEsp is what later makes RaidEffect open the point
				  			// dialog.
				  			m_eventResponse.eresRd.rdEsp = SingletonMonoBehaviour<GlobalManager>.Instance.g_battleRaidData.rdEsp;
				  			// The battle's rdEp is kept separately because the reply's own raid
				  			// data supplies rdEp for the reward gacha dialog.
				  			m_suportEventPoint = SingletonMonoBehaviour<GlobalManager>.Instance.g_battleRaidData.rdEp;
						}
						SingletonMonoBehaviour<GlobalManager>.Instance.g_battleRaidData = null;
				}

				//レイド開催しているかチェック
				m_raidFlg = false;
				// Any non-zero udRbf in the user data turns raid mode on; zero skips all the raid
				// setup below.
				if (m_eventResponse.gcresUd.udRbf != 0) {
						m_raidFlg = true;
				}

				// The raid page assets are loaded only in raid mode, which matches LoadEndCheck
				// waiting on them only when m_raidFlg is true.
				if (m_raidFlg) {
						//アイドルアイコン初期化
						UnitData tmpUnit = m_eventResponse.eresUd;
						// Reads udId[0] to udId[2], so the unit must carry at least IDOL_ICON_MAX
						// ids, each cast to IdolData.
						for (var i = 0; i < IDOL_ICON_MAX; i++) {
								// LoadIcon takes a null callback, and LoadEndCheck instead polls
								// GetLoadFlg for each icon.
								m_idolIcon [i].transform.GetComponent<IdolIconManager> ().LoadIcon ((IdolData)tmpUnit.udId [i], null);
								m_idolIcon [i].transform.GetComponent<IdolIconManager> ().DrawIcon ();
						}

						//レイド中の場合
						if (m_eventResponse.eresRd.rdRt != 0) {
								//2Dキャラクター初期化
								m_char2DManager.Init (m_eventResponse.eresRd.rdRc, m_eventResponse.eresRd.rdRcs, (int)RaidObj.Character2D);
						}

						//レイド背景
						m_raidObj [(int)RaidObj.S_BG_Raid].GetComponent<LoadAssetSpriteManager> ().Load ( SingletonMonoBehaviour<GlobalManager>.Instance.GetAssetFileName (59, m_eventResponse.eresEi), SingletonMonoBehaviour<GlobalManager>.Instance.GetPrefabFilename (59, m_eventResponse.eresEi), 0);
				}

				//ロード終了チェック開始
				StartCoroutine ("LoadEndCheck");

		}

		//イベントレイドサポートメソッド
		private void EventRaidSupportUpdateMethodConnectEnd ()
		{
				//サポートを送信済みに変更
				m_eventResponse.eresRd.rdRsf = 1;

				// Redraws the current page so that DrawTopRaid or DrawRaid swaps the request
				// button for the completed one, now that rdRsf is 1.
				ChangeState (m_state);
		}

		//ロード終了待ち
		private IEnumerator LoadEndCheck ()
		{
				//イベント背景のロード確認
				while (!m_eventTopObj [(int)EventTopObj.S_BG].GetComponent<LoadAssetSpriteManager> ().LoadCheck ()) {
						// Each wait yields one frame at a time, in a fixed order: event
						// background, guide pages, trend pages, ranking prefabs, then in raid mode
						// the idol icons, 2D character and raid background. A load that never
						// finishes keeps the screen from ever calling init.
						yield return null;
				}
				//ガイドスプライトのロード確認
				for (int i = 0; i < m_guidSprite.Length; i++) {
					// Each loader is polled in turn until it finishes; an empty page array skips
					// the wait.
					while (!m_guidSprite[i].LoadCheck()) {
						yield return null;
					}
				}

				//傾向スプライトのロード確認
				for (int i = 0; i < m_trendSprite.Length; i++) {
					// Same per-loader wait for the trend pages that the B_Trend button reads.
					while (!m_trendSprite[i].LoadCheck()) {
						yield return null;
					}
				}

				//ランキングプレファブロード終わるまで待つ
				m_eventRankingDialog.SetRankingPrefabInit (100);
				// The ranking prefabs are set up with 100 here, and the loop waits until the
				// dialog reports that its prefab loading is done.
				while (!m_eventRankingDialog.GetPrefabLoadingFlag()) {
						yield return null;
				}

				// Matches the raid-only loads started in EventMethodConnectEnd, so a top-page-only
				// event does not wait for assets it never requested.
				if (m_raidFlg) {
						//アイドルアイコンのロード確認
						for (var i = 0; i < IDOL_ICON_MAX; i++) {
								// Waits on each of the three icons in order; a slow icon holds up
								// the later checks.
								while (!m_idolIcon [i].transform.GetComponent<IdolIconManager> ().GetLoadFlg ()) {
										yield return null;
								}
						}

						//2Dキャラクターのロード確認
						while (m_eventResponse.eresRd.rdRt != 0 && !m_char2DManager.m_settingFlag) {
								// The 2D character is only set up when rdRt is non-zero, so this
								// wait is skipped when no raid is in progress.
								yield return null;
						}

						//レイド背景
						while (!m_raidObj [(int)RaidObj.S_BG_Raid].GetComponent<LoadAssetSpriteManager> ().LoadCheck ()) {
								// The raid background is waited for even when no boss is present,
								// because EventMethodConnectEnd always starts it in raid mode.
								yield return null;
						}
				}

				// A short fixed pause after all loads, before init fills the screen.
				yield return new WaitForSeconds (0.3f);

				//画面初期化
				init ();
		}

		//イベントレイド演出
		private IEnumerator RaidEffect ()
		{
				// Plays the outcome cut-in, waits about a second, then opens each result dialog
				// that applies in a fixed order: support points, reward gacha, level-up rewards,
				// story unlock, the retreat message, and the subdue rewards. Each dialog waits
				// until RaidEffectDialogCallback and DialogClose clear m_raidEffectDialog.
				Debug.Log ("ダメージを与えたか = " + m_eventResponse.eresRd.rdRbl);
				// rdRt 3 plays the success cut-in, 4 or 5 the failure cut-in, and any other value
				// plays none.
				if (m_eventResponse.eresRd.rdRt == 3) {
						//カットイン再生 レイド討伐完了
						m_raidCutinObj.GetComponent<Animator> ().Play ("RaidSuccessCutIn_AN");
				} else if (m_eventResponse.eresRd.rdRt == 4 || m_eventResponse.eresRd.rdRt == 5) {
						//カットイン再生 逃走
						m_raidCutinObj.GetComponent<Animator> ().Play ("RaidFailureCutIn_AN");
				}

				//1秒ウエイト
				int time = 0;
				// The wait counts elapsed milliseconds instead of using WaitForSeconds. Each frame
				// adds deltaTime*1000 truncated to an int, so at 60 fps about 16 is added per
				// frame and the loop ends after 63 frames (1008 ms).
				int endTime = 1000;

				// The test is <=, so the loop needs to pass 1000 before it ends.
				while (time <= endTime) {
						time = time + (int)(Time.deltaTime * 1000);

						yield return 0;
				}

				//討伐サポートポイント取得モーダル呼び出し
				Debug.Log ("サポートポイント = " + m_eventResponse.eresRd.rdEsp);
				// The points dialog opens only when rdEsp is non-zero, showing m_suportEventPoint
				// and rdEsp under texts 210 and 211.
				if (m_eventResponse.eresRd.rdEsp != 0) {
						m_raidEffectDialog = true;
						// The flag is set before Draw, so the wait below holds until the dialog
						// closes and DialogClose clears it.
						m_dialog0907.GetComponent<PointGetDialog> ().Draw (1, new string[]{DialogTextData.TextData [210],DialogTextData.TextData [211]}	, new int[]{m_suportEventPoint,m_eventResponse.eresRd.rdEsp}, new int[]{0,0}, new int[]{1,1}, RaidEffectDialogCallback);

						while (m_raidEffectDialog) {
								yield return 0;
						}
				}

				//イベント報酬ガチャ演出モーダル呼び出し
				if (m_eventResponse.eresRd.rdRdr != null) {
						// The reward gacha dialog is shown only when rdRdr is non-null, using draw
						// type 1 with the items from rdRdr and rdEp.
						m_raidEffectDialog = true;
						m_dialog0415.GetComponent<EventGetItemDialog> ().DrawType (1, m_eventResponse.eresRd.rdRdr, m_eventResponse.eresRd.rdEp, RaidEffectDialogCallback);
				
						while (m_raidEffectDialog) {
								yield return 0;
						}
				}

				//レベルアップバトル報酬モーダル呼び出し
				if (m_eventResponse.eresRd.rdErrls != null) {
						// rdErrls is a two-dimensional array with one row per dialog; a 2×3 array,
						// for example, opens two dialogs with three items each.
						int index = 0;
						int indexMax = m_eventResponse.eresRd.rdErrls.GetLength (0);
			
						while (index < indexMax) {
								// The wait at the end of each pass clears the flag, so each row
								// gets exactly one dialog.
								if (!m_raidEffectDialog) {
										// The row length is the array's second dimension, so every
										// dialog gets the same number of slots, whatever each
										// ItemData holds.
										ItemData[] tmpItem = new ItemData[m_eventResponse.eresRd.rdErrls.GetLength (1)];
										for (int i = 0; i < tmpItem.Length; i++) {
												tmpItem [i] = m_eventResponse.eresRd.rdErrls [index, i];
										}

										m_raidEffectDialog = true;
										m_dialog0415.GetComponent<EventGetItemDialog> ().DrawType (0, tmpItem, 0, RaidEffectDialogCallback);
								}
				
								while (m_raidEffectDialog) {
										yield return 0;
								}
				
								// index moves on only after the dialog for the current row has
								// closed.
								index++;
						}
				}
		
				//イベントストーリー解禁演出モーダル呼び出し
				if (m_eventResponse.eresRd.rdEsf != 0) {
						// rdEsf is passed to the unlock dialog as is, and any non-zero value
						// triggers it.
						m_raidEffectDialog = true;
						m_dialog0412.GetComponent<UnitStoryUnlockDialog> ().DrawEventStory (m_eventResponse.eresRd.rdEsf, RaidEffectDialogCallback);
			
						while (m_raidEffectDialog) {
								yield return 0;
						}
				}


				//退却した場合表示
				if (m_eventResponse.eresRd.rdRt == 5) {
						// rdRt 5 also shows server error text 130, the same message
						// BattleStartConnectStart shows when the timer has run out.
						m_raidEffectDialog = true;
						m_dialog0002.GetComponent<MessageDialog> ().DrawDialog (ServerErrorText.GetErrorText (130), RaidEffectDialogCallback, null);
			
						while (m_raidEffectDialog) {
								yield return 0;
						}
				}

				//レイド討伐報酬
				if (m_eventResponse.eresSel != null) {
						// The subdue reward list comes from the top-level reply fields eresSep and
						// eresSel rather than from the raid data, so it is not replaced by a
						// battle result.
						m_raidEffectDialog = true;
						m_dialog0905.GetComponent<supportSubdueSuccessDialog> ().Draw (m_eventResponse.eresSep, m_eventResponse.eresSel, RaidEffectDialogCallback);

						while (m_raidEffectDialog) {
								yield return 0;
						}
				}
		}

		//演出ダイアログ閉じるコールバック
		private void RaidEffectDialogCallback ()
		{
				// The delay runs in its own coroutine so that the dialog's close callback returns
				// at once.
				StartCoroutine (DialogClose ());
		}
		
		private IEnumerator DialogClose ()
		{
				// The 0.33 s delay keeps RaidEffect from opening the next dialog while the
				// previous one is still closing.
				yield return new WaitForSeconds (0.33f);
				m_raidEffectDialog = false;
		}

		//専用攻撃シーンへ進むため
		private void BattleStartConnectStart (int atkType)
		{
				//レイドは一時退却中
				if (m_raidTime <= 0.0f) {
						// When the timer has run out, the retreat message is shown and nothing is
						// sent or charged.
						m_dialog0002.GetComponent<MessageDialog> ().DrawDialog (ServerErrorText.GetErrorText (130), null, null);
						return;
				}
		
				//スタミナが足りているかチェック
				int needStamina = 0;
		
				// Attack type 1 costs 1 point and type 2 costs 3, and any other type leaves the
				// cost at 0. For example, with 2 points a normal attack goes ahead while a
				// quadruple attack opens the stamina shop.
				if (atkType == 1) {
						//通常攻撃
						needStamina = 1;
				} else if (atkType == 2) {
						//４倍攻撃 ポイント３つ消費
						needStamina = 3;
				}
		
				// The cost is only compared against the points and is not deducted here.
				if (m_userStatus.GetSubduePoint () >= needStamina) {
						//ゲームに渡すデータを代入
						SingletonMonoBehaviour<GlobalManager>.Instance.g_battleUserId = 0;
						// The battle user and unit type are reset to 0 before the raid start data
						// is stored in GlobalManager for the battle scene to read.
						SingletonMonoBehaviour<GlobalManager>.Instance.g_battleUnitType = 0;
			
						var battleStartRaidData = new GlobalManager.BattleStartRaidData ();
						// The raid data carries the flag 1, raid id rdRi and the attack type
						// chosen above.
						battleStartRaidData.m_raidFlg = 1;
						battleStartRaidData.m_raidId = m_eventResponse.eresRd.rdRi;
						battleStartRaidData.raidAtkType = atkType;
			
						// The battle scene returns its outcome through g_battleRaidData, which
						// EventMethodConnectEnd merges and then clears when this screen loads
						// again.
						SingletonMonoBehaviour<GlobalManager>.Instance.g_battleStartRaidData = battleStartRaidData;
			
						//バトルシーンへ
						FadeInOut.SceneChangeWaitFlagSetting (true);
      					// The wait flag is raised before the fade into BattleGame2, the same way
      					// the exchange button does before loading the Idol scene.
      					FadeInOut.LoadSceneFade ("BattleGame2", 0.5f, Color.white);
				} else {
						//スタミナが足りなかったらスタミナプラスへ
						m_userStatus.StaminaPlusShopMove ();
				}
		}
}
