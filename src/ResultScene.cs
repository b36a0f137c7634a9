/*
 * Drives the result screen shown after a live game or a battle. Start plays the result BGM, then
 * either sends the game's counts and replay data to the server or, when the last recorded scene
 * was Battle, waits briefly and reuses the stored JSON. Both paths end in
 * GameResultMethodConnectEnd, which builds the response, starts the character and album loads and
 * initialises the page components. LoadCheck waits for those loads, draws the first page and sets
 * m_nextSceneName, which unlocks the skip button. Each skip click then moves m_resultState through
 * the pages with timed out and in animations until MoveScene picks the next scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


///	<summary>
///	リザルトシーンクラス
///	</summary>

public class ResultScene : MonoBehaviour
{
	/// <summary>
	/// Parameterless callback type used for the out, in and draw steps handed to ChangeMove.
	/// </summary>
	public delegate void onComplete();

	// 結果セット用
	private gameResultMethodConnect		m_gameResultMethodConnect;

	private GameResultResponse			m_gameResultResponse;			//	ゲーム結果取得用
	private BattleResultResponse		m_battleResultResponse;		//	バトル結果取得用
	private LiveUnitResponse			m_liveUnitResponse;

	// リザルトオブジェクト
	public GameObject					m_Result;
	public GameObject					m_resultLeft;
	public GameObject					m_resultRight;
	
	public GameObject					m_resouceManager;

	/// <summary>
	/// Current page as a RESULT_STATE value; ButtonClick reads it to choose the next transition.
	/// </summary>
	private int							m_resultState;

	public GameObject					m_skip;


	List<AssetBundleData>				m_assetBundleDataList;

	AssetBundleData[]					m_bannerAssetData;
	string[]							m_assetUrl;
	string[]							m_assetName;
	int									m_loadIndex;
	

	private ResultScore					m_resultScore;				//	かんたんスコア表示用
	private ResultItem					m_resultItem;				//	詳しく見る用
	private ResultIdol					m_resultIdol;				//	アイドルカットイン
	private ResultReward				m_resultReward;				//	報酬画面
	private ResultBattleScore			m_resultBattleScore;			//	バトル画面

	//2Dキャラクター
	private GameObject					m_main2DChar;
	private GameObject					m_raival2DChar;

	/// <summary>
	/// Set by AlbumLoadEnd; LoadCheck waits on it only when the response names an album, that is
	/// when grresMi is nonzero.
	/// </summary>
	private bool						m_albumLoad							= false;
	private Sprite						m_albumSprite;

	
	private BGMEffectManager			m_soundManager;

	/// <summary>
	/// Stays null until LoadCheck finishes drawing, and ButtonClick ignores skip while it is null,
	/// so pages cannot advance before the data is ready; it then holds "Battle" or "LiveStory".
	/// </summary>
	private string						m_nextSceneName;
	
	/// <summary>
	/// MoveIn and MoveOut build animator state names from these numbers, so REWARD = 5 maps to
	/// "Result5In_AN" and renumbering would break those lookups.
	/// </summary>
	private enum RESULT_STATE
	{
		SCORE = 1,
		ITEM,
		IDOL,
		REWARD = 5,
	};

	/// <summary>
	/// Captured in Start because LoadCheck clears g_oldScene; MoveIn and MoveOut still need the
	/// source after that.
	/// </summary>
	private bool 						m_isBeforeBattleScene		= false;

	private enum RESULT_ASSET_NUM
	{
		CHAR = 0,
		ALBUM,
		MAX
	};

	///	<summary>
	///	開始処理
	///	</summary>
	private void Start()
	{
		//ゲームチェック
		PlayerPrefs.SetInt("GameCheck",0);

		GlobalManager.Instance.setTk2dUIManagerUserMultiTap( false );
		m_resultState = (int)RESULT_STATE.SCORE;

		//スキップボタンフック
		m_skip.transform.GetComponent<tk2dUIItem>().OnClick  += () => 
		{ 
			ButtonClick("skip");
		};

		// カウント用
		GlobalManager.ResultTopData data_tmp = GlobalManager.Instance.g_resultTopData;
		
		// The four judgement counts go to the server in perfect, good, bad, miss order, each cast
		// through byte first.
		int[] btn_count		= { (byte)data_tmp.perfectNum, (byte)data_tmp.goodNum, (byte)data_tmp.badNum, (byte)data_tmp.missNum };
		int[] btn1_count	= { (int)1, (int)1, (int)1, (int)1 };

		m_resultScore = GameObject.Find ("Scripts").GetComponent<ResultScore>();
		m_resultItem = GameObject.Find ("Scripts").GetComponent<ResultItem>();
		m_resultIdol = GameObject.Find ("Scripts").GetComponent<ResultIdol>();
		m_resultReward = GameObject.Find ("Scripts").GetComponent<ResultReward>();
		m_resultBattleScore = GameObject.Find ("Scripts").GetComponent<ResultBattleScore>();

		//リザルトBGM再生開始
		m_soundManager = GameObject.Find("SoundManager").GetComponent<BGMEffectManager>();
		m_soundManager.BGMAudioDownloadAndPlayOfURL(GlobalManager.Instance.assetUrl,
			GlobalManager.Instance.GetAssetFileName(28, 6),GlobalManager.Instance.GetPrefabFilename(28, 6), true, 1);


		//ゲームからの遷移か、バトルからの遷移かを分岐させる
		if(GlobalManager.Instance.g_oldScene.Count != 0 && GlobalManager.Instance.g_oldScene[GlobalManager.Instance.g_oldScene.Count -1] == (int)SceneDataList.SCENE_ID.Battle)
		{
			// The last entry of g_oldScene is the scene that led here; when it is Battle no
			// request is sent, and BattleInit hands over to GameResultMethodConnectEnd after a
			// short delay.
			m_isBeforeBattleScene = true;
			StartCoroutine("BattleInit");
			
		}
		else
		{
			//ライブ取得用JSONをレスポンスクラスにセットする

			if (GlobalManager.Instance.g_jsonData != null ) {
				m_liveUnitResponse	= new LiveUnitResponse();
				m_liveUnitResponse.setData( GlobalManager.Instance.g_jsonData );
			}


			// The request carries the session ids, counts, skill data, score, max combo, rank and
			// replay lists; connect later calls GameResultMethodConnectEnd, which reads the reply
			// from resultData.
			m_gameResultMethodConnect = GameObject.Find ("Connect").GetComponent<gameResultMethodConnect>();
			m_gameResultMethodConnect.m_data.creqUi = GlobalManager.Instance.UserId;
			m_gameResultMethodConnect.m_data.creqSi = GlobalManager.Instance.SessionId;
			m_gameResultMethodConnect.m_data.creqWi = GlobalManager.Instance.WorldId;
			m_gameResultMethodConnect.m_data.grreqId = btn_count;
			m_gameResultMethodConnect.m_data.grreqIcd = btn1_count;
			m_gameResultMethodConnect.m_data.grreqSf = GlobalManager.Instance.g_gameSkillMovement;
			m_gameResultMethodConnect.m_data.grreqSi = data_tmp.nowScoreNum;
			m_gameResultMethodConnect.m_data.grreqCf = data_tmp.maxCombo;
			m_gameResultMethodConnect.m_data.grreqCr = GlobalManager.Instance.g_resultTopData.rankNum;

			m_gameResultMethodConnect.m_data.grreqIu = GlobalManager.Instance.g_resultTopData.replayLine1.ToArray();
			m_gameResultMethodConnect.m_data.grreqId = GlobalManager.Instance.g_resultTopData.replayLine2.ToArray();
			m_gameResultMethodConnect.m_data.grreqIc = GlobalManager.Instance.g_resultTopData.replayCombo.ToArray();
			m_gameResultMethodConnect.m_data.grreqIcd = GlobalManager.Instance.g_resultTopData.replayCharm;

			m_gameResultMethodConnect.connect(GameResultMethodConnectEnd,true);
		}

	}
	
	///	<summary>
	///	更新処理
	///	</summary>
	private void Update()
	{
	}
	
	///	<summary>
	///	ボタンクリックイベント
	///	</summary>
	///	<param name="name">			ボタン名を入れる							</param>
	private void ButtonClick(string name)
	{
		// Pages run SCORE, ITEM, IDOL, then REWARD only when m_resultReward.DrawCheck() is true;
		// otherwise IDOL goes straight to MoveScene. The state is advanced before the transition
		// coroutine starts, so a click during the animation moves on from the new page.
		if( name == "skip" && m_nextSceneName != null )
		{
			m_soundManager.EffectAudioPlayName(GlobalManager.Instance.GetSeFilename((int)GlobalManager.SE_FILE_NAME.SE_002), false, 100, 0);
			switch (m_resultState)
			{
			case (int)RESULT_STATE.SCORE:
				m_resultState = (int)RESULT_STATE.ITEM;
				StartCoroutine( ChangeMove( () => { MoveOut ( (int)RESULT_STATE.SCORE ); }, () => { MoveIn ( (int)RESULT_STATE.ITEM); }, m_resultItem.Draw ) );
				break;
			case (int)RESULT_STATE.ITEM:
				m_resultState = (int)RESULT_STATE.IDOL;
				// The idol cut-in needs the 2D characters and album sprite built earlier, before
				// m_resultIdol.Draw runs at the end of the transition.
				m_resultIdol.GetResultCutIn().setObjData( m_main2DChar, m_raival2DChar, m_albumSprite );
				StartCoroutine( ChangeMove( () => { MoveOut ( (int)RESULT_STATE.ITEM ); }, () => { MoveIn ( (int)RESULT_STATE.IDOL); }, m_resultIdol.Draw ) );
				break;
			case (int)RESULT_STATE.IDOL:
				if( m_resultReward.DrawCheck() == false )
				{
					MoveScene();
				}
				else
				{
					m_resultState = (int)RESULT_STATE.REWARD;
					StartCoroutine( ChangeMove( () => { MoveOut ( (int)RESULT_STATE.IDOL ); }, () => { MoveIn ( (int)RESULT_STATE.REWARD); }, m_resultReward.Draw ) );
				}
				break;
			case (int)RESULT_STATE.REWARD:
				MoveScene();
				break;
			}
		}

		// The press animation plays on every click, including ones ignored above.
		m_skip.transform.GetComponent<Animator>().Play ("ResultButtonDown_AN");
	}

	private void MoveScene()
	{
		// An unfinished tutorial goes to Story and moves the tutorial state to COORDINATE;
		// otherwise a grresRbd of 0 loads m_nextSceneName and 1 plays the raid cut-in.
		FadeInOut.SceneChangeWaitFlagSetting(true);
		if( GlobalManager.Instance.g_tutorialState != (int)GlobalManager.TUTORIAL_STATE.END )
		{
			GlobalManager.Instance.g_tutorialState = (int)GlobalManager.TUTORIAL_STATE.COORDINATE;
			FadeInOut.LoadSceneFade("Story", 0.5f, Color.white);
		}
		else if( m_gameResultResponse.grresRbd == 0 )
		{
			FadeInOut.LoadSceneFade(m_nextSceneName, 0.5f, Color.white);
		}
		else if( m_gameResultResponse.grresRbd == 1 )
		{
			StartCoroutine( "RaidCutIn" );
		}
	}
	

	///<summary>
	///	詳細ページIN
	///	</summary>
	private void MoveIn( int state )
	{
		// Only game results, not battle ones, use the alternate ITEM animation: ITEM = 2 gives
		// "Result2_2In_AN", while other pages or a battle source give names such as
		// "Result3In_AN".
		if(!m_isBeforeBattleScene && state == (int)RESULT_STATE.ITEM)
		{
			m_Result.GetComponent<Animator>().Play ("Result" + state + "_2In_AN");
		}
		else
		{
			m_Result.GetComponent<Animator>().Play ("Result" + state + "In_AN");
		}
	}

	///<summary>
	///	ページOUT
	///	</summary>
	private void MoveOut( int state )
	{
		// Uses the same naming as MoveIn with Out in place of In.
		if(!m_isBeforeBattleScene && state == (int)RESULT_STATE.ITEM)
		{
			m_Result.GetComponent<Animator>().Play ("Result" + state + "_2Out_AN");
		}
		else
		{
			m_Result.GetComponent<Animator>().Play ("Result" + state + "Out_AN");
		}
	}
	

	/// <summary>
	/// バトル用アニメ処理
	/// </summary>
	IEnumerator BattleInit()
	{
		// Time is summed in whole milliseconds from each frame's deltaTime; at 30 fps each frame
		// adds 33, so the loop ends after 4 frames (132 > 100).
		int time = 0;
		int endTime = 100;

		while(time <= endTime)
		{
			time += (int)(Time.deltaTime * 1000.0f);
			yield return 0;
		}

		GameResultMethodConnectEnd();
	}
	

	///	<summary>
	///	移動モーション込みのコルーチン
	///	</summary>
	///	<param name="outMethod">			画面アウトの時に呼ぶ関数			</param>
	///	<param name="inMethod">				画面インの時に呼ぶ関数			</param>
	///	<param name="DrawMethod">			Drawメソッドを呼ぶ						</param>
	IEnumerator ChangeMove(onComplete outMethod,	onComplete inMethod, onComplete DrawMethod)
	{
		// Plays the out animation, waits past 300 ms, plays the in animation, waits past 500 ms,
		// then draws the new page; null callbacks are skipped.
		int time = 0;
		int endTime = 300;

		//Out
		if(outMethod != null)	outMethod();

		while(time <= endTime)
		{
			time += (int)(Time.deltaTime * 1000.0f);
			yield return 0;
		}

		//In
		if(inMethod != null)	inMethod();

		endTime = 500;

		time = 0;
		while(time <= endTime)
		{
			time += (int)(Time.deltaTime * 1000.0f);
			yield return 0;
		}

		if(DrawMethod != null)	DrawMethod();
	}


	/// <summary>
	/// レイドのカットイン
	/// </summary>
	IEnumerator RaidCutIn()
	{
		Debug.Log("RaidCutIn スタート");
		int time = 0;
		int endTime = 2000;

		// Plays the raid cut-in on the result's cut-in object and, after roughly 2000 ms, hands
		// off to the Event cut-in.
		GameObject cutInObj = GameObject.Find("UICamera/Anchor/Result/ResultCutIn").gameObject;
		cutInObj.GetComponent<Animator>().Play ("ResultCutIn4_AN");
		while(time <= endTime)
		{
			time += (int)(Time.deltaTime * 1000.0f);
			yield return 0;
		}
		
		FadeInOut.CutInStart("Event");
	}


	///	<summary>
	///	サーバーからの情報を受け取ったら呼んでもらうメソッド
	///	</summary>
	private void GameResultMethodConnectEnd()
	{
		// Reached from either the connect callback or BattleInit. On the battle path the
		// BattleResultResponse also stays in m_battleResultResponse for the battle score page.
		m_gameResultResponse = new GameResultResponse();

		if(GlobalManager.Instance.g_oldScene.Count != 0 && GlobalManager.Instance.g_oldScene[GlobalManager.Instance.g_oldScene.Count -1] == (int)SceneDataList.SCENE_ID.Battle)
		{
			m_battleResultResponse = new BattleResultResponse();
			m_battleResultResponse.setData(GlobalManager.Instance.g_jsonData);
			m_gameResultResponse = m_battleResultResponse;
			m_gameResultResponse.grresUd = GlobalManager.Instance.g_unitData[0];
		}
		else
		{
			m_gameResultResponse.setData( m_gameResultMethodConnect.resultData );
		}

		
		
		m_gameResultResponse.grresUd = GlobalManager.Instance.g_unitData[0];
		
		Debug.Log("a = " + m_gameResultResponse.grresUd.udUt[0] + " b = " + m_gameResultResponse.grresUd.udUt[1] + " c = " + m_gameResultResponse.grresUd.udUt[2]);

		//サーバーから取得した情報をセットする
		if(m_gameResultResponse.grresMi != 0)
		{
			string[] assetName = new string[]
			{ 
				GlobalManager.Instance.GetPrefabFilename(7,m_gameResultResponse.grresMi) 
			};
			
			//PrefabB読みこみ(AssetBundleManager.csに、コールバック用のメソッドを登録)
			m_assetBundleDataList = m_resouceManager.transform.GetComponent<AssetBundleManager>().BeginMultiLoad(GlobalManager.Instance.assetUrl + GlobalManager.Instance.GetAssetFileName(7,m_gameResultResponse.grresMi),
				assetName,
				1,
				AlbumLoadEnd);
		}

		// キャラクター2D
		{
			// Both characters are created hidden on the UI layer; LoadCheck polls each
			// Char2DManager's m_settingFlag before drawing.
			m_main2DChar = new GameObject();
			{
				m_main2DChar.layer = LayerMask.NameToLayer( "UI" );
				m_main2DChar.name = "IdolTest_Character";
				m_main2DChar.AddComponent<Char2DManager>();
				m_main2DChar.GetComponent<Char2DManager>().Init( m_gameResultResponse.grresUd.udId[0].idIi, m_gameResultResponse.grresUd.udId[0].idIs, 0);
				m_main2DChar.SetActive( false );
			}

			m_raival2DChar = new GameObject();
			{
				m_raival2DChar.layer = LayerMask.NameToLayer( "UI" );
				m_raival2DChar.name = "IdolTest_Character";
				m_raival2DChar.AddComponent<Char2DManager>();
				// The rival is initialised only when grresRd exists with a nonzero rdRc; LoadCheck
				// applies the same test so it never waits on an uninitialised rival.
				if( m_gameResultResponse.grresRd != null && m_gameResultResponse.grresRd.rdRc != 0 )
				{
					m_raival2DChar.GetComponent<Char2DManager>().Init( m_gameResultResponse.grresRd.rdRc, m_gameResultResponse.grresRd.rdRcs, 0);
				}
				m_raival2DChar.SetActive( false );
			}



		}

		// 曲名
		m_resultRight.transform.FindChild("MusicTitle").GetComponent<TextMesh>().text = m_gameResultResponse.grresMn;


		
		// Every page component receives the response up front; ButtonClick later draws them one
		// page at a time.
		m_resultScore.Init(m_gameResultResponse);
		m_resultItem.Init(m_gameResultResponse,m_isBeforeBattleScene);
		m_resultIdol.Init(m_gameResultResponse);
		m_resultReward.Init(m_gameResultResponse);


		// Receives the battle response, which is assigned only on the battle path.
		m_resultBattleScore.Init(m_battleResultResponse);

		StartCoroutine("LoadCheck");
	}

	///<summary>
	///	サーバーから取得したファイルがロードされるまで待つメソッド
	///	</summary>
	IEnumerator LoadCheck()
	{
		Debug.Log ("LoadCheck start");

		// キャラクター2D
		{
			// Waits in turn for the main character, the rival if initialised, the album if
			// requested and the idol page's load flag, yielding a frame while each is pending.
			while( !m_main2DChar.GetComponent<Char2DManager>().m_settingFlag )
			{
				yield return 0;
			}

			if( m_gameResultResponse.grresRd != null && m_gameResultResponse.grresRd.rdRc != 0 )
			{
				while( !m_raival2DChar.GetComponent<Char2DManager>().m_settingFlag )
				{
					yield return 0;
				}
			}
		}
		
		if(m_gameResultResponse.grresMi != 0)
		{
			while(!m_albumLoad)
			{
				yield return 0;
			}
		}

		while(!m_resultIdol.GetLoadFlg())
		{
			yield return 0;
		}
		
		//描画部分
		
		if(GlobalManager.Instance.g_oldScene.Count != 0 && GlobalManager.Instance.g_oldScene[GlobalManager.Instance.g_oldScene.Count -1] == (int)SceneDataList.SCENE_ID.Battle)
		{				
			// The source check has to run before g_oldScene is cleared below. Battle shows the
			// battle score page and returns to Battle; a game shows the score page with the album
			// sprite and continues to LiveStory.
			m_resultBattleScore.Draw(m_main2DChar);
			m_nextSceneName = "Battle";
		}
		else
		{
			m_resultScore.Draw(m_main2DChar,m_albumSprite);
			m_nextSceneName = "LiveStory";
		}

		
		if(GlobalManager.Instance.g_oldScene.Count != 0)
			GlobalManager.Instance.g_oldScene.Clear();


		// Releasing the wait flag together with setting m_nextSceneName marks the scene ready for
		// skip clicks.
		FadeInOut.SceneChangeWaitFlagSetting(false);

		Debug.Log ("LoadCheck end");
	}

	private void AlbumLoadEnd()
	{
		// The first entry of m_assetBundleDataList is the single requested asset; the sprite
		// covers the whole texture with a centred pivot.
		m_albumLoad = true;

		Texture2D texture = (Texture2D) m_assetBundleDataList[0]._asset;
		m_albumSprite = Sprite.Create(texture,new Rect(0, 0, texture.width, texture.height),new Vector2(0.5f, 0.5f));
	}
}
