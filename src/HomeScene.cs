/*
 * Runs the home screen. Start sends the home, room and news requests; HomeConnectEnd either leaves
 * for the login-bonus scene or calls Init, which builds the UI, banners, room items and three 3D
 * characters. Update waits in LOAD until those three loads have each raised m_assetLoadCheck and
 * the room, news and birthday cut-in report ready. In NORMAL it handles taps, the news ticker, the
 * talk bubble and the raid-boss display. Each character follows the m_homeCharAc table by position
 * id: ChangeCharAc picks a weighted walk or motion, and two characters meeting at positions 5 and
 * 11 start the TalkMode conversation coroutine.
 */
using System.Collections;
using UnityEngine;

// ホーム画面
public class HomeScene : MonoBehaviour
{
	/*
	///////////////// 列挙 /////////////////
	*/
	
    // バナー移動状態
	private enum BANNER_STATE
	{
		STAY,
		MOVE,
	}

    // 画面状態
	private enum HOME_STATE
	{
		/// <summary>
		/// LOAD is 0, the default of the int field m_homeState, so Update already runs its LOAD
		/// branch before Init. m_assetLoadCheck is still 0 then, so the &amp;&amp; chain stops at
		/// its first test and never reads the connections or the cut-in script.
		/// </summary>
		LOAD,
		NORMAL,
		ROOM,
		/// <summary>
		/// Any state other than NORMAL makes Update skip the home logic, makes SetMoveToWalk and
		/// SerihuDraw return at once, and makes TalkMode end at its next loop check.
		/// </summary>
		COORDINATE,
	}

    // ダウンロード内容
	private enum DL_TYPE
	{
		DL_3D,
		BANNER,
		ROOM,
		MAX,
	}

    // 非表示オブジェクト
	private enum HIDE_OBJ
	{
		/// <summary>
		/// Indices into the inspector array m_hideObj. HideChange, TwitterHideChange, MoveIn and
		/// MoveOut expect each entry to carry an Animator with the matching In and Out clips.
		/// </summary>
		MENU,
		USER_STATUS,
		HOME_LEFT,
		HOME_RIGHT,
	}

    // 移動ボタン
	private enum POP_BUTTON_TYPE
	{
		/// <summary>
		/// These indices are shared by m_popButton (click handlers in Init) and m_popNew (new-item
		/// badges), so both inspector arrays must list the buttons in this order.
		/// </summary>
		ROOM,
		FRIEND,
		PRESENT,
		IPIC,
		MAKE,
		COORDINATE,
		max,
	}

    // バナー移動方向
	private enum BANNER_MOVE_DIR
	{
		LEFT = 1,
		RIGHT,
	}

	// モーションデータ
	private enum MOTION_DATA
	{
		/// <summary>
		/// These are the column indices of each charAc row. MOTION_ID marks a MOVE or MOTION row,
		/// and MOTION_SCENE goes to MotionSelectScript.getMotionData. POSTION is the target
		/// position id plus one. MOVE_TIME is divided by 1000 and by CHAR_MOVE_SPEED to give the
		/// walk time. PROBABILITY is the row's weight for the running total in ChangeCharAc.
		/// CONDITIONS is the id handed to MotionCond, where 0 means none.
		/// </summary>
		MOTION_ID,
		MOTION_SCENE,
		POSTION,
		MOVE_TIME,
		PROBABILITY,
		CONDITIONS,
	}

    // セリフ管理
	private struct SerihuManageData
	{
		/// <summary>
		/// Milliseconds the talk bubble has been up; SerihuCheck adds Update's whole-millisecond
		/// frame time to it.
		/// </summary>
		public int serihuTime;
		/// <summary>
		/// Display limit in milliseconds, set to 5000 by InitSerihu.
		/// </summary>
		public int serihuEndTime;
		/// <summary>
		/// True while the bubble is shown; SerihuCheck and SerihuHide act only when it is set.
		/// </summary>
		public bool serihuStateFlg;
	}

	// ホームキャラ動作
	private struct HomeCharActionData
	{
		/// <summary>
		/// Holds one row per action possible from a single position, laid out by the MOTION_DATA
		/// columns; m_homeCharAc holds one of these per position id.
		/// </summary>
		public int[,] charAc;
	}
	
	// コーディネート画面状態
	private enum COODE_STATUS
	{
		/// <summary>
		/// IN loads the model and opens the coordinate screen; OUT reloads the home model and
		/// restarts the characters (see CoordeSetting).
		/// </summary>
		IN,
		OUT,
	}

    // ツイッターオブジェクト
	private enum TWITTER_OBJ
	{
		/// <summary>
		/// Indices into m_twitterObj, which Start fills by scene path; MAX gives the array length,
		/// so any new entry has to go before it.
		/// </summary>
		B_TwitterCombination,
		TwitterUtil,
		B_TwitterUp,
		B_Back,
		HomeShooting,
		HomeShooting_Left,
		HomeShooting_Right,
		MAX
	}

	private const int BANNER_MOVE_TIME = 10000;

	// キャラ最大値
	private const int CHAR_3D_MAX = 3;

    /*
	///////////////// フィールド /////////////////
	*/

	private bool m_reportVoiceAble = true;		// 報酬ボイス再生

    /*
	///////////////// unity上参照 /////////////////
	*/

    // タッチモーション可能時間
	[SerializeField]
	private float TOUCH_COOL_TIME;

    /*
	///////////////// private変数 /////////////////
	*/

    // ニュースレスポンスデータ
	private NewsResponse m_newsResponse;

    // ホームレスポンスデータ
	private HomeResponse m_homeResponse;

    // ホームコネクト
	private homeMethodConnect m_homeMethodConnect;

    // ホーム情報部屋取得コネクト
	private roomMethodConnect m_roomMethodConnect;

	// ニュースコネクト
	private newsMethodConnect m_newsMethodConnect;
	
	// ホームツイッターコネクト
	private homeTwitterMethodConnect m_homeTwitterMethodConnect;
    
    // サウンドマネージャー
	private BGMEffectManager m_soundManager;
    
    // 画面状態
	private int m_homeState;
    
    // ユーザーステータス
	private UserStatus m_userStatus;
    
    // メニューUI
	private MenuUI m_menuUi;

    // モーションボタン
	public GameObject[] m_popButton;

    // 新規ボタン
	public GameObject[] m_popNew;
    
    // アイドルニュース
	public GameObject m_idolNews;

    // ニュース文章
	private string[] m_newsText;

    // ニュース文章Index
	private int m_textIndex;

    // ニュース文章座標
	private Vector3 m_textStartPos;

    // リソースマネージャー
	public GameObject m_resouceManager;

    // バナー状態
	private int m_bannerState;

    // バナーデータロードデータ
	private AssetBundleData[] m_bannerAssetData;
	
	// バナースプライト
	private Sprite[] m_bannerSprite;
	
	// バナーページ
	private int m_bannerPage;
	
	// バナーページ最大値
	private int m_bannerPageMax;
	
	// バナー移動時間
	private int m_bannerMoveTime;
	
	// バナーオブジェクト
	public GameObject m_bannerSpriteObj;
	
	// 3Dキャラ *参照
	private ObjectManager3D m_objectManager3D;
	
	// 3Dキャラ座標
	private Vector4[] m_charPosRot;
	
	// 各キャラ位置Index
	public int[] m_charPosIndex;
	
	// 現在の各キャラ位置Index
	public int[] m_currentCharPosIndex;
	
	// 3Dキャラロード用Index
	private int m_loadCharIndex;
	
	// 3Dキャラ動作
	private HomeCharActionData[] m_homeCharAc;
	
	// 3Dキャラ動作開始時間
	private int[] m_startCharTime;
	
	// 3Dキャラ動作待機時間
	private int[] m_endCharTime;
	
	// 3Dキャラ行動形態
	[SerializeField]
	private int MOTION_WAIT_TIME = 5000;
	/// <summary>
	/// With the defaults a motion is held for MOTION_WAIT_TIME plus 0 to 2500 ms, so 5000 to 7500
	/// ms, before Update calls ChangeCharAc again.
	/// </summary>
	[SerializeField]
	private int MOTION_WAIT_RAND_TIME = 2500;
	
	// 会話待機時間
	[SerializeField]
	private int TALK_WAIT_TIME = 5000;
	/// <summary>
	/// TalkMode waits TALK_WAIT_TIME plus a random share of TALK_WAIT_RAND_TIME between exchanges,
	/// 5000 to 7500 ms with the defaults.
	/// </summary>
	[SerializeField]
	private int TALK_WAIT_RAND_TIME = 2500;
	
	// 3Dキャラモーション用ID
	private int[] m_charAnimeId;
	
	// 3Dキャラアダプター
	private Load3dCharAdapter[] m_load3dCharAdapter;
	
	// アセットロードチェック
	private int m_assetLoadCheck;
	
	// セリフオブジェクト
	public GameObject m_serihuObj;
	
	// セリフ管理
	private SerihuManageData m_serihuManageData;
	
	// 非表示ボタン
	public GameObject m_hideButton;
	
	// 非表示状態
	private bool m_hideFlg;
	
	// 非表示オブジェクト
	public GameObject[] m_hideObj;
	
	// ツイッターオブジェクト
	private GameObject[] m_twitterObj;

    // キャラ移動速度
	[SerializeField]
	[Range(1f, 64f)]
	private float CHAR_MOVE_SPEED = 1f;

    // パネルミッションのオブジェクト
    public GameObject m_panelMissionObj;
    
    // パネルミッションバナー
	private GameObject m_panelBanner;
    
    // イベントミッションのオブジェクト
	public GameObject m_eventMissionObj;
	
	// イベントミッションバナー
	private GameObject m_eventBanner;
	
	// ホームアイテムマネジャー
	private HomeItemManager m_homeItemManager;
	
	// ホームスクリプト
	private RoomScript m_roomScript;

    // チュートリアルダイアログ　9-2
	private GameObject m_dialog0902;
    
    // メッセージダイアログ　0-3
	private GameObject m_dialog0003;
	
	// キャラ表示切り替えフラグ
	private bool m_charHideFlg;

    // 前回モーションID-3人分
	private int[] m_prevMotionId;
	
	// キャラタッチによるモーション可能
	private bool[] m_touchCancelFlg;
	
	// キャラタッチフラグ
	private bool[] m_touchFlg;
	
	// キャラタッチパラメータ
	private int[] m_touchParam;
	
	// 特殊モーション再生中フラグ
	[SerializeField]
	private bool[] m_specialMotionFlg;

    // コーディネートスクリプト
	private CoordinateScript m_coordinate;   
	
    // ドレスリストスクリプト
	private DressListScript m_dressList;

    // ニュースダイアログ開いている状態
	private bool m_openNewsDialog;

    // ニュースダイアログチェック
	private bool m_newsCloseCheck;

    // 誕生日カットイン
	private BirthdayCutInScript m_birthdayCutInScript;

    // 誕生日ニュースID
	private int m_birthdayNewsId;
	
	// 会話モード　アイドルの会話数
	public int m_talkCount;

    // 会話モード　アイドルの参加数-2対1か3かを判定できる
	public int m_talkCharNum;

    // 会話モードかどうかのフラグ
	public bool m_talkModeFlg;
	
	/*
	///////////////// ユーティリティ /////////////////
	*/
	
	private void Start(){
        // multiTapフラグをfalseに
		SingletonMonoBehaviour<GlobalManager>.Instance.setTk2dUIManagerUserMultiTap(false);
		
		// m_newsCloseCheck gates the greeting and reward voices in Update. Only the LOAD-state
		// tutorial branch or NewsClose sets it.
		m_openNewsDialog = false;
		m_newsCloseCheck = false;
		
		/*
		Json通信
		*/
		
		// コネクト：ホーム
		m_homeMethodConnect = GameObject.Find("Connect").GetComponent<homeMethodConnect>();
		// Each request carries the user, world and session ids from GlobalManager. The three
		// requests are started one after another without waiting, and nothing here orders their
		// completion callbacks.
		m_homeMethodConnect.m_data.creqUi = SingletonMonoBehaviour<GlobalManager>.Instance.UserId;
		m_homeMethodConnect.m_data.creqWi = SingletonMonoBehaviour<GlobalManager>.Instance.WorldId;
		m_homeMethodConnect.m_data.creqSi = SingletonMonoBehaviour<GlobalManager>.Instance.SessionId;
		m_homeMethodConnect.m_data.hreqSf = 0;
		// HomeConnectEnd is the only path to Init, so nothing Init sets up exists until this
		// request has finished.
		m_homeMethodConnect.connect(new BaseConnect.onComplete(HomeConnectEnd), false);
		
		// コネクト：ホーム部屋情報
		m_roomMethodConnect = GameObject.Find("Connect").GetComponent<roomMethodConnect>();
		m_roomMethodConnect.m_data.creqUi = SingletonMonoBehaviour<GlobalManager>.Instance.UserId;
		m_roomMethodConnect.m_data.creqWi = SingletonMonoBehaviour<GlobalManager>.Instance.WorldId;
		m_roomMethodConnect.m_data.creqSi = SingletonMonoBehaviour<GlobalManager>.Instance.SessionId;
		// RoomMethodConnectEnd does nothing; Update instead polls this connection's GetLoadState
		// as part of the LOAD check.
		m_roomMethodConnect.connect(new BaseConnect.onComplete(RoomMethodConnectEnd), false);
		
		// コネクト：ホームニュース
		m_newsMethodConnect = GameObject.Find("Connect").GetComponent<newsMethodConnect>();
		m_newsMethodConnect.m_data.creqUi = SingletonMonoBehaviour<GlobalManager>.Instance.UserId;
		m_newsMethodConnect.m_data.creqWi = SingletonMonoBehaviour<GlobalManager>.Instance.WorldId;
		m_newsMethodConnect.m_data.creqSi = SingletonMonoBehaviour<GlobalManager>.Instance.SessionId;
		// NewsMethodConnectEnd fills m_newsResponse and initialises the birthday cut-in. Both the
		// news load state and the cut-in's LoadCheck are part of the LOAD check.
		m_newsMethodConnect.connect(new BaseConnect.onComplete(NewsMethodConnectEnd), false);
		
		// コネクト：ツイッター
		m_homeTwitterMethodConnect = GameObject.Find("Connect").GetComponent<homeTwitterMethodConnect>();
		
		// サウンドマネージャー
		m_soundManager = GameObject.Find("SoundManager").GetComponent<BGMEffectManager>();
		
		// ユーザーステータス
		m_userStatus = GameObject.Find("UIScripts").transform.GetComponent<UserStatus>();
		
		// メニューUI
		m_menuUi = GameObject.Find("UIScripts").transform.GetComponent<MenuUI>();

        // 誕生日カットインスクリプト取得
		m_birthdayCutInScript = GameObject.Find("UICamera/Anchor/PR_BirthdayCutIn").GetComponent<BirthdayCutInScript>();
		
        // 最大公約数ログ
		Debug.Log("最大公約数 = " + SingletonMonoBehaviour<GlobalManager>.Instance.getGcd(768, 1024));
		
		// ツイッター
		m_twitterObj = new GameObject[(int)TWITTER_OBJ.MAX];

        // パス探して各オブジェクト取得してるだけ。
		GameObject UICamera = GameObject.Find("UICamera");
		// These child paths must exist under UICamera. FindChild gives null for a missing path,
		// and reading .gameObject from null throws, so a renamed object stops Start here.
		m_twitterObj[(int)TWITTER_OBJ.B_TwitterCombination] = UICamera.transform.FindChild("LeftAnchor/Home_Left/B_TwitterCombination").gameObject;
		// TwitterUtil is found by name anywhere in the scene; ScreenShotToTweet calls
		// CaptureAndShareImage.Shoot on it.
		m_twitterObj[(int)TWITTER_OBJ.TwitterUtil] = GameObject.Find("TwitterUtil");
		m_twitterObj[(int)TWITTER_OBJ.B_TwitterUp] = UICamera.transform.FindChild("Anchor/HomeShooting/DownObject/B_TwitterUp").gameObject;
		m_twitterObj[(int)TWITTER_OBJ.B_Back] = UICamera.transform.FindChild("RightAnchor/HomeShooting_Right/UpObject/B_Back").gameObject;
		m_twitterObj[(int)TWITTER_OBJ.HomeShooting] = UICamera.transform.FindChild("Anchor/HomeShooting").gameObject;
		m_twitterObj[(int)TWITTER_OBJ.HomeShooting_Left] = UICamera.transform.FindChild("LeftAnchor/HomeShooting_Left").gameObject;
		m_twitterObj[(int)TWITTER_OBJ.HomeShooting_Right] = UICamera.transform.FindChild("RightAnchor/HomeShooting_Right").gameObject;
		
		Debug.Log("start = " + m_idolNews);
		
		// The dialog fields stay null when the objects are absent. Later uses of m_dialog0902
		// (LOAD tutorial, MAKE) and m_dialog0003 (TWEETUP) expect them to be present.
		if (GameObject.Find("UICamera/Anchor/Dialog/Dialog_0902") != null) {
			m_dialog0902 = GameObject.Find("UICamera/Anchor/Dialog/Dialog_0902");
		}
		
		if (GameObject.Find("UICamera/Anchor/Dialog/Dialog_0003") != null) {
			m_dialog0003 = GameObject.Find("UICamera/Anchor/Dialog/Dialog_0003");
		}

		// コーディネートスクリプト
		m_coordinate = GameObject.Find("CoordinateScript").GetComponent<CoordinateScript>();
		
		/*
		ミッション周り
		*/
		
		// バナー周り設定
		m_panelBanner = m_panelMissionObj.transform.FindChild("S_PanelMissionBanner").gameObject;
		// Init later calls Load on these LoadAssetSpriteManager components, so they have to be
		// added before Init runs.
		m_panelBanner.AddComponent<LoadAssetSpriteManager>();
		
		m_eventBanner = m_eventMissionObj.transform.FindChild("S_EventBanner").gameObject;
		m_eventBanner.AddComponent<LoadAssetSpriteManager>();

		// Starts the home BGM by download from assetUrl, with asset and prefab names built from
		// fixed arguments. It does not wait for any of the home data.
		m_soundManager.BGMAudioDownloadAndPlayOfURL(SingletonMonoBehaviour<GlobalManager>.Instance.assetUrl,
		                                            SingletonMonoBehaviour<GlobalManager>.Instance.GetAssetFileName(28,2),
		                                            SingletonMonoBehaviour<GlobalManager>.Instance.GetPrefabFilename(28,2),
		                                            true,1);
	}
	private void Update()
	{
		// Frame time in whole milliseconds, truncated. At 60 fps it is 16 rather than 16.67, and
		// this is the value SerihuCheck accumulates.
		int deltaTime = (int)(Time.deltaTime*1000f);
		
		// ロード待ち状態
		if(m_homeState == (int)HOME_STATE.LOAD){
            // ロードチェック
			if((m_assetLoadCheck >= 3)&&(m_roomMethodConnect.GetLoadState() == (int)FriendsResponse.LoadStateType.Load)&&(m_newsMethodConnect.GetLoadState() == (int)FriendsResponse.LoadStateType.Load)&&(m_birthdayCutInScript.LoadCheck())){
				// Loading ends once banners, characters and room items have each added one to
				// m_assetLoadCheck and the polled requests and cut-in report loaded. This clears
				// FadeInOut's scene-change wait flag, the same flag the scene buttons set to true.
				FadeInOut.SceneChangeWaitFlagSetting(false);
				m_homeState = (int)HOME_STATE.NORMAL;
				
                // NEWSチェック
				bool newsLoadFlg = false;
				// News counts as new when no id list is stored, when the counts differ, or when
				// any id differs at the same index. For example, stored [3,5] against received
				// [3,6] sets newsLoadFlg at i = 1. The stored list is then replaced by the
				// received ids.
				if(m_newsResponse.nresNi != null){
					if(SingletonMonoBehaviour<GlobalManager>.Instance.g_newsId != null){
						if(SingletonMonoBehaviour<GlobalManager>.Instance.g_newsId.Count != m_newsResponse.nresNi.Length){
							newsLoadFlg = true;
						}else{
							for(int i = 0;i < m_newsResponse.nresNi.Length;i++){
								if(m_newsResponse.nresNi[i] != SingletonMonoBehaviour<GlobalManager>.Instance.g_newsId[i]){
									newsLoadFlg = true;
									break;
								}
							}
						}
					}else{
						newsLoadFlg = true;
					}
					
					SingletonMonoBehaviour<GlobalManager>.Instance.g_newsId.Clear();
					SingletonMonoBehaviour<GlobalManager>.Instance.g_newsId.AddRange(m_newsResponse.nresNi);
				}
				
                // 開始時チュートリアルチェック
				if(SingletonMonoBehaviour<GlobalManager>.Instance.g_tutorialState == 0){
					// This runs only with tutorial state 0. When BitFlgCheck reports the HOME_NEWS
					// bit, changed news opens the dialogs through NewsDialogCheck, and unchanged
					// news sets m_newsCloseCheck at once. The HOME_NEWS tutorial dialog is drawn
					// in either case.
					int dialogIndex = (int)TutorialDialogTextData.DIALOG_TYPE.HOME_NEWS;
					if(SingletonMonoBehaviour<GlobalManager>.Instance.BitFlgCheck(SingletonMonoBehaviour<GlobalManager>.Instance.g_tutorialDialogFlg,TutorialDialogTextData.BitFlgBase[dialogIndex])){
						if(newsLoadFlg){
							StartCoroutine("NewsDialogCheck");
						}else{
							m_newsCloseCheck = true;
						}
					}
					
					m_dialog0902.GetComponent<TutorialDialog>().Draw(dialogIndex,null);
				}
			}
		}else if(m_homeState == (int)HOME_STATE.NORMAL){
            // 会話中判定
			int checkModelNum = -1;
			// Among characters tapped in the same frame, the one whose camera target's parent has
			// the smallest local z wins. Taps on characters at z 1.3 and 2.0 pick the 1.3 one.
			float checkModelZ = float.MaxValue;
			
			for(int i = 0;i < m_touchFlg.Length;i++){
                // ルームstate中
				if(m_charHideFlg == true){
					// While MoveOut has hidden the characters, the loop stops at once, so pending
					// touch flags are left as they are.
					break;
				}else{
					// タッチキャンセルフラグ
					if(m_touchCancelFlg[i]){
						// A cooldown from TouchCancelTime discards the tap. That coroutine sets
						// the cancel flag again every frame because this branch clears it.
						m_touchFlg[i] = false;
						m_touchCancelFlg[i] = false;
					}else{
                        // タッチフラグ
						if(m_touchFlg[i]){
							m_touchFlg[i] = false;
							if(m_load3dCharAdapter[i].getGameCharacterManager().GetCameraTarget().transform.parent.localPosition.z < checkModelZ){
								checkModelZ = m_load3dCharAdapter[i].getGameCharacterManager().GetCameraTarget().transform.parent.localPosition.z;
								checkModelNum = i;
							}
						}
					}
				}
			}
			
            // 2Dボタン押下の場合キャラレイキャスト不可
			if(checkModelNum != -1 && SingletonMonoBehaviour<GlobalManager>.Instance.g_dialogOpenFlg == false){				
				// Taps are ignored while GlobalManager reports an open dialog. The parameter is
				// whatever the character's click callback gave CharClickCallback.
				CharClickEvent(checkModelNum,m_touchParam[checkModelNum]);
			}
			
            // クリックで隠したボタンを戻す
			if(Input.GetKeyDown (KeyCode.Mouse0) && m_hideFlg == false){
				// m_hideFlg false means HIDE slid the UI out, so the next left mouse button press
				// plays sound 3 and slides it back in.
				m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(3),false,100,0);
				HideChange(true);
			}
			
			// ニュースの文章流れてる処理
			if(m_newsText != null){
				// The ticker moves 0.01 units left per frame. Once x is at or below minus 0.22 per
				// character of the current text, it restarts at 4.7 with the next text, wrapping
				// to the first. A 10-character text runs from 4.7 to -2.2, which takes 690 frames.
				m_textStartPos.x -= 0.01f;
				m_idolNews.transform.localPosition = m_textStartPos;
				if(m_textStartPos.x <= 0 - (m_newsText[m_textIndex].Length * 0.22)){
					m_textIndex++;
					if(m_textIndex >= m_newsText.Length){
						m_textIndex = 0;
					}
					m_textStartPos.x = 4.7f;
					m_idolNews.transform.localPosition = m_textStartPos;
					m_idolNews.transform.GetComponent<TextMesh>().text = m_newsText[m_textIndex];
				}
			}
			
			// キャラ登場セリフ
			SerihuCheck(deltaTime);
			
			// キャラ動作処理
			for(int i = 0;i < CHAR_3D_MAX;i++){
				// A start time of -1 means the timer is stopped, as during a walk or a
				// conversation. Otherwise milliseconds accumulate until m_endCharTime, and then
				// ChangeCharAc picks the next action.
				if(m_startCharTime[i] >= 0){
					m_startCharTime[i] += (int)(Time.deltaTime*1000f);
					if(m_startCharTime[i] >= m_endCharTime[i]){
						ChangeCharAc(i);
					}
				}
			}
			
            // ロード終了してたら
			if(SingletonMonoBehaviour<GlobalManager>.Instance.g_dialogOpenFlg == false && m_newsCloseCheck){
				// On the first home visit, once the news is closed and no dialog is open, the
				// birthday cut-in plays if GetBirthdayFlg is true. Otherwise a voice numbered one
				// above getTimeZone of the server time plays. Either way the reward voice below is
				// switched off for this scene.
				if(!SingletonMonoBehaviour<GlobalManager>.Instance.g_FirstHomeCameFlag){
					if(m_birthdayCutInScript.GetBirthdayFlg() == true){
						m_birthdayCutInScript.CutInStart();
					}else{
						SingletonMonoBehaviour<GlobalManager>.Instance.SerihuVoicePlay(m_soundManager,m_homeResponse.hresPid.idIi,(SingletonMonoBehaviour<GlobalManager>.Instance.getTimeZone(m_homeResponse.cresSt) + 1));
					}
					
					SingletonMonoBehaviour<GlobalManager>.Instance.g_FirstHomeCameFlag = true;
					m_reportVoiceAble = false;
				}
				
				//余った報酬ボイス再生
				if(m_reportVoiceAble){
					// At most one voice plays, checked in order: the PRESENT count above 0, then
					// the FRIEND value exactly 1, then the IPIC count above 0. These are the same
					// hresBf entries that drive Init's badges. The flag is cleared afterwards, so
					// this runs once per scene.
					int playBtn = -1;
					if(m_homeResponse.hresBf[0] > 0){
						playBtn = 67;
					}else if(m_homeResponse.hresBf[1] == 1){
						playBtn = 68;
					}else if(m_homeResponse.hresBf[2] > 0){
						playBtn = 69;
					}
					
					if(playBtn != -1){
						SingletonMonoBehaviour<GlobalManager>.Instance.SerihuVoicePlay(m_soundManager,m_homeResponse.hresPid.idIi,playBtn);
					}
					
					m_reportVoiceAble = false;
				}
			}
			
			//バナースライド
			m_bannerSpriteObj.transform.GetComponent<SlideBanner>().SlideUpdate();
			
			// レイドボス
			Transform t = m_eventMissionObj.transform.FindChild("RaidBossObject/BadgeGauge/BattleTime/F_Time");
			// The raid-boss timer texts are looked up by path and rewritten every frame, from the
			// subdue time and the raid boss time of UserStatus.
			t.GetComponent<TextMesh>().text = SingletonMonoBehaviour<GlobalManager>.Instance.getTimeStr((int)m_userStatus.GetSubdueTime());
			
			Transform t2 = m_eventMissionObj.transform.FindChild("RaidBossObject/BossState/F_TimeLimitNumber");
			t2.GetComponent<TextMesh>().text = SingletonMonoBehaviour<GlobalManager>.Instance.getTimeStr((int)m_userStatus.GetRaidBossTime());
			
			// Each gauge circle is reset to the 001 sprite and switched to 003 when its index is
			// below the subdue points. With 2 points, circles 1 and 2 show 003 and the rest show
			// 001.
			for(int i = 0;i < UserStatus.VS_POINT_MAX;i++){
				int loop = m_userStatus.GetSubduePoint();
				
				tk2dSprite sprite = m_eventMissionObj.transform.FindChild("RaidBossObject/BadgeGauge/I_Circle"+(i+1)).GetComponent<tk2dSprite>();
				sprite.spriteId = sprite.GetSpriteIdByName("UserStatus_BattleCircle_001");
				if(loop > i){
					sprite.spriteId = sprite.GetSpriteIdByName("UserStatus_BattleCircle_003");
				}
			}
			
			// When the subdue time has reached 0, the BattleTime countdown is swapped for
			// S_BattleMax.
			if(m_userStatus.GetSubdueTime() <= 0.0f){
				m_eventMissionObj.transform.FindChild("RaidBossObject/BadgeGauge/BattleTime").gameObject.SetActive(false);
				m_eventMissionObj.transform.FindChild("RaidBossObject/BadgeGauge/S_BattleMax").gameObject.SetActive(true);
			}else{
				m_eventMissionObj.transform.FindChild("RaidBossObject/BadgeGauge/BattleTime").gameObject.SetActive(true);
				m_eventMissionObj.transform.FindChild("RaidBossObject/BadgeGauge/S_BattleMax").gameObject.SetActive(false);
			}
		}
	}
	
	// 初期化する前のデータたち生成
	private void Init(){
		
		
		/*
		ホーム全般設定
		*/
		
		m_hideFlg = true;
		// Init returns to LOAD with the count at 0. InitBanner (null list or last banner),
		// LoadEnd3DChar (after all three models) and RoomLoadEnd each add one, and Update leaves
		// LOAD when the count reaches 3.
		m_homeState = (int)HOME_STATE.LOAD;
		m_assetLoadCheck = 0;
		
		/*
		ユーザーステータス設定
		*/
		m_userStatus.init(true);
		// Fills the status display from the home response's user data and server time.
		m_userStatus.setUserData(m_homeResponse.gcresUd,m_homeResponse.cresSt);
		
		/*
		ポップアップボタン
		*/
		m_menuUi.init(0);
		// Hands the udMnf flags to the menu; the event section below reads the same array for its
		// VERSUS and SUPPORT bits.
		m_menuUi.SetMenuFlg(m_homeResponse.gcresUd.udMnf);

        // 作成ボタンのクリックイベントセット
		m_popButton[(int)POP_BUTTON_TYPE.ROOM].transform.GetComponent<tk2dUIItem>().OnClick += delegate () {
			// Each pop button forwards a fixed name to ButtonClick, whose string comparison picks
			// the action. ROOM returns there without doing anything.
			ButtonClick("ROOM");
		};
		
		m_popButton[(int)POP_BUTTON_TYPE.FRIEND].transform.GetComponent<tk2dUIItem>().OnClick += delegate () {
			ButtonClick("FRIEND");
		};
		
		m_popButton[(int)POP_BUTTON_TYPE.PRESENT].transform.GetComponent<tk2dUIItem>().OnClick += delegate () {
			ButtonClick("PRESENT");
		};
		
		m_popButton[(int)POP_BUTTON_TYPE.IPIC].transform.GetComponent<tk2dUIItem>().OnClick += delegate () {
			ButtonClick("IPIC");
		};
		
		m_popButton[(int)POP_BUTTON_TYPE.MAKE].transform.GetComponent<tk2dUIItem>().OnClick += delegate () {
			ButtonClick("MAKE");
		};
		
		m_popButton[(int)POP_BUTTON_TYPE.COORDINATE].transform.GetComponent<tk2dUIItem>().OnClick += delegate () {
			ButtonClick("COORDINATE");
		};
		
		/*
		ニュース文章設定
		*/
		
		m_textStartPos = m_idolNews.transform.localPosition;
		// When hresNl is null, a single empty line is used so the ticker can still index
		// m_newsText[0]. An empty line is passed over as soon as x reaches 0.
		m_newsText = null;
		m_textIndex = 0;
		if(m_homeResponse.hresNl != null){
			m_newsText = m_homeResponse.hresNl;
		}else{
			m_newsText = new string[1];
			m_newsText[0] = string.Empty;
		}
		m_idolNews.transform.GetComponent<TextMesh>().text = m_newsText[m_textIndex];
		// Every text starts at x 4.7, the same restart point Update uses after each line.
		m_textStartPos.x = 4.7f;
		m_idolNews.transform.localPosition = m_textStartPos;

        // セリフ初期化
		InitSerihu();

		/*
		バナー設定
		*/
		
		InitBanner();

		/*
		3Dキャラ設定
		*/
		Init3DChar();
		
		/*
		ツイッター設定
		*/
		
		m_twitterObj[(int)TWITTER_OBJ.B_TwitterCombination].transform.GetComponent<tk2dUIItem>().OnClick += delegate () {
			// TWEET slides the menu out and the shooting controls in. TWEETUP opens a confirmation
			// dialog that leads to TwitterConnect. TWEETBACK slides everything back.
			ButtonClick("TWEET");
		};
		
		m_twitterObj[(int)TWITTER_OBJ.B_TwitterUp].transform.GetComponent<tk2dUIItem>().OnClick += delegate () {
			ButtonClick("TWEETUP");
		};
		
		m_twitterObj[(int)TWITTER_OBJ.B_Back].transform.GetComponent<tk2dUIItem>().OnClick += delegate () {
			ButtonClick("TWEETBACK");
		};

		/*
		非表示ボタン設定
		*/
		m_hideButton.transform.GetComponent<tk2dUIItem>().OnClick += delegate () {
			// HIDE slides the menu, status and side panels out and sets m_hideFlg false, which
			// Update watches in order to bring them back on the next click.
			ButtonClick("HIDE");
		};

        // 通常起動時は表示
		HideChange(true);
		
		// With GlobalManager.TGS_FLG set, the combined tweet button is hidden, so the tweet screen
		// cannot be opened from it.
		if(GlobalManager.TGS_FLG)
		{
			m_twitterObj[(int)TWITTER_OBJ.B_TwitterCombination].SetActive(false);
		}
		/*
		イベント・ミッション設定
		*/
        // ルームアイテム生成
		m_homeItemManager = m_objectManager3D.InitHomeItemManager(m_homeResponse.hresRm,new Callback(RoomLoadEnd));
		
		// RoomScript sits on this same object and receives the item manager built just above from
		// hresRm. That build uses m_objectManager3D, which Init3DChar assigned earlier in Init,
		// and RoomLoadEnd adds the room's share to the load count.
		m_roomScript = this.GetComponent<RoomScript>();
		m_roomScript.Init(m_homeItemManager);
		
		/*
		新規設定
		*/
		
		for(int i = 0 ;i < m_popNew.Length;i++){
			// All badges start hidden. hresBf[0] to hresBf[3] then enable the PRESENT, FRIEND,
			// IPIC and MAKE badges when above 0, and only PRESENT shows its number.
			m_popNew[i].SetActive(false);
		}
		
		if(m_homeResponse.hresBf[0] > 0){
			m_popNew[(int)POP_BUTTON_TYPE.PRESENT].SetActive(true);
			m_popNew[(int)POP_BUTTON_TYPE.PRESENT].transform.FindChild("F_NewNumber").GetComponent<tk2dTextMesh>().text = "" + m_homeResponse.hresBf[0];
		}
		
		if(m_homeResponse.hresBf[1] > 0){
			m_popNew[(int)POP_BUTTON_TYPE.FRIEND].SetActive(true);
		}
		
		if(m_homeResponse.hresBf[2] > 0){
			m_popNew[(int)POP_BUTTON_TYPE.IPIC].SetActive(true);
		}
		
		if(m_homeResponse.hresBf[3] > 0){
			m_popNew[(int)POP_BUTTON_TYPE.MAKE].SetActive(true);
		}
		
		/*
		ミッション・イベント設定
		*/
		
		m_panelMissionObj.SetActive(false);
		// Both mission blocks start hidden. A non-zero hresPmf shows the panel mission, and a
		// non-zero udEl shows the event.
		m_eventMissionObj.SetActive(false);
		
		if(m_homeResponse.hresPmf != 0){
			m_panelMissionObj.SetActive(true);
			
			m_panelBanner.GetComponent<tk2dUIItem>().OnClick += delegate () {
				ButtonClick("mission");
			};
			
			// The panel banner's asset and prefab names come from GlobalManager with a fixed first
			// argument and hresPmf. The clear marker shows when hresBf[4] is above 0.
			m_panelBanner.GetComponent<LoadAssetSpriteManager>().Load(SingletonMonoBehaviour<GlobalManager>.Instance.GetAssetFileName(37,m_homeResponse.hresPmf),SingletonMonoBehaviour<GlobalManager>.Instance.GetPrefabFilename(37,m_homeResponse.hresPmf),0);
			m_panelMissionObj.transform.FindChild("MissionClearInfo").gameObject.SetActive(false);
			if(m_homeResponse.hresBf[4] > 0){
				m_panelMissionObj.transform.FindChild("MissionClearInfo").gameObject.SetActive(true);
			}
			
			// Panel placement is y 0.2 without an event. With an event it is moved below to y
			// 1.18, or to y 1.72 when the raid boss block is shown as well.
			if(m_homeResponse.gcresUd.udEl == 0){
				Vector3 pos = m_panelMissionObj.transform.localPosition;
				pos.y = 0.2f;
				m_panelMissionObj.transform.localPosition = pos;
			}
		}
		
		if(m_homeResponse.gcresUd.udEl != 0){
			m_eventMissionObj.SetActive(true);
			
			m_eventBanner.GetComponent<tk2dUIItem>().OnClick += delegate () {
				ButtonClick("event");
			};
			
			// The VERSUS bit of the udMnf flags chooses the event banner; the two branches differ
			// only in the first argument of the name lookups.
			if(SingletonMonoBehaviour<GlobalManager>.Instance.BitFlgCheck(m_homeResponse.gcresUd.udMnf[(int)GlobalDefine.MenuStatusType.UdMnf],(int)GlobalDefine.UdMnfBaseParam.UD_MNF_1_VERSUS)){
				m_eventBanner.GetComponent<LoadAssetSpriteManager>().Load(SingletonMonoBehaviour<GlobalManager>.Instance.GetAssetFileName(61,m_homeResponse.gcresUd.udEl),SingletonMonoBehaviour<GlobalManager>.Instance.GetPrefabFilename(61,m_homeResponse.gcresUd.udEl),0);
			}else{
				m_eventBanner.GetComponent<LoadAssetSpriteManager>().Load(SingletonMonoBehaviour<GlobalManager>.Instance.GetAssetFileName(49,m_homeResponse.gcresUd.udEl),SingletonMonoBehaviour<GlobalManager>.Instance.GetPrefabFilename(49,m_homeResponse.gcresUd.udEl),0);
			}
			
			m_panelMissionObj.transform.localPosition = new Vector3(0,1.18f,0);
			m_eventMissionObj.transform.FindChild("RaidBossObject").gameObject.SetActive(false);
			// udRbf selects the raid boss block: 0 hides it, and 1 shows it without BossState. 2
			// shows the time limit with the emerge sprite, and 3 hides the time limit and shows
			// the completion sprite. Any other value shows BossState without changing its sprite.
			if(m_homeResponse.gcresUd.udRbf != 0){
				m_eventMissionObj.transform.FindChild("RaidBossObject").gameObject.SetActive(true);
				m_panelMissionObj.transform.localPosition = new Vector3(0,1.72f,0);
				
				// 開催中
				if(m_homeResponse.gcresUd.udRbf == 1){
					m_eventMissionObj.transform.FindChild("RaidBossObject/BossState").gameObject.SetActive(false);
				}else{
					m_eventMissionObj.transform.FindChild("RaidBossObject/BossState").gameObject.SetActive(true);
					
					if(m_homeResponse.gcresUd.udRbf == 2){
						m_eventMissionObj.transform.FindChild("RaidBossObject/BossState/F_TimeLimitNumber").gameObject.SetActive(true);
						
						SingletonMonoBehaviour<GlobalManager>.Instance.setTk2dSprite(m_eventMissionObj.transform.FindChild("RaidBossObject/BossState/S_State").GetComponent<tk2dSprite>(),"Event_RaidBossEmerge_S", string.Empty);
					}else if(m_homeResponse.gcresUd.udRbf == 3){
						m_eventMissionObj.transform.FindChild("RaidBossObject/BossState/F_TimeLimitNumber").gameObject.SetActive(false);
						
						SingletonMonoBehaviour<GlobalManager>.Instance.setTk2dSprite(m_eventMissionObj.transform.FindChild("RaidBossObject/BossState/S_State").GetComponent<tk2dSprite>(),"Event_SubdueCompletion_S", string.Empty);
					}
				}
				
				// The support mark is shown only when the SUPPORT bit of the udMnf flags is set.
				m_eventMissionObj.transform.FindChild("RaidBossObject/SupportState").gameObject.SetActive(false);
				if(SingletonMonoBehaviour<GlobalManager>.Instance.BitFlgCheck(m_homeResponse.gcresUd.udMnf[(int)GlobalDefine.MenuStatusType.UdMnf],(int)GlobalDefine.UdMnfBaseParam.UD_MNF_0_SUPPORT)){
					m_eventMissionObj.transform.FindChild("RaidBossObject/SupportState").gameObject.SetActive(true);
					
					SingletonMonoBehaviour<GlobalManager>.Instance.setTk2dSprite(m_eventMissionObj.transform.FindChild("RaidBossObject/SupportState/S_State").GetComponent<tk2dSprite>(),"Event_SupportRequestMark_F", string.Empty);
				}
			}
		}
	}
	
	////////////////// ボタンイベント //////////////////
	
	// ボタンイベント
	private void ButtonClick(string name){
		// キャラタッチイベント待ちキャンセル
		for(int i = 0; i < CHAR_3D_MAX;i++){
			// Pending click events on all three characters are cancelled before any button action,
			// including ROOM, which then returns.
			m_load3dCharAdapter[i].getObjectManager3D().CharacterClickEventCancel();
		}
		
        // ルームボタン
		if(name == "ROOM") {
			return;
        // 友達ボタン
		}else if(name == "FRIEND") {
			// Scene buttons share one sequence: sound 2, FadeInOut's scene-change wait flag set to
			// true, then a 0.5 s white fade to the named scene. The flag is the one this scene
			// clears in Update when its own loading ends.
			m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(2),false,100,0);
			
			//シーン移動 
			FadeInOut.SceneChangeWaitFlagSetting(true);
			FadeInOut.LoadSceneFade("Friend",0.5f,Color.white);
			return;
        // プレゼントボタン
		}else if(name == "PRESENT"){
			m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(2),false,100,0);
			FadeInOut.SceneChangeWaitFlagSetting(true);
			FadeInOut.LoadSceneFade("Report",0.5f,Color.white);
			return;
        // Ipicボタン
		}else if(name == "IPIC"){
			m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(2),false,100,0);
			FadeInOut.SceneChangeWaitFlagSetting(true);
			FadeInOut.LoadSceneFade("Ipic",0.5f,Color.white);
			return;
        // 非表示ボタン
		}else if(name == "HIDE"){
			m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(2),false,100,0);
			HideChange(false);
			return;
        // ツイートボタン
		}else if(name == "TWEET"){
			m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(2),false,100,0);
			TwitterHideChange(false);
			return;
        // Tweetボタン
		}else if(name == "TWEETUP"){
			m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(2),false,100,0);
			// DrawDialog receives text 107, TwitterConnect, and a callback that slides the menu
			// back; TwitterConnect then checks the stored access-token state.
			m_dialog0003.GetComponent<MessageDialog>().DrawDialog(DialogTextData.TextData[107],TwitterConnect,delegate(){
				TwitterHideChange(true);
			});
			return;
        // 戻るボタン
		}else if(name == "TWEETBACK"){
			m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(3),false,100,0);
			TwitterHideChange(true);
			return;
        // 作成ボタン
		}else if(name == "MAKE") {
			// チュートリアルチェック
			if(SingletonMonoBehaviour<GlobalManager>.Instance.g_tutorialState == 0){
				// With tutorial state 0, the MAKE tutorial dialog is drawn before the room opens.
				m_dialog0902.GetComponent<TutorialDialog>().Draw((int)TutorialDialogTextData.DIALOG_TYPE.HOME_MAKE,null);
			}
			
			m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(2),false,100,0);
			
			m_serihuObj.transform.GetComponent<Animator>().Play("TalkWindowOut_AN");
			// CallMove receives 300, MoveOut, a step that passes this scene's MoveIn to RoomScript
			// through setData, and RoomScript.MoveIn. MoveOut sets m_charHideFlg, which keeps
			// Update from handling character taps while the room is open.
			StartCoroutine(SingletonMonoBehaviour<GlobalManager>.Instance.CallMove(300,MoveOut,delegate(){m_roomScript.setData(MoveIn);},null,m_roomScript.MoveIn,null));
			return;
        // パネルミッションボタン
		}else if(name == "mission") {
			m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(2),false,100,0);
			FadeInOut.SceneChangeWaitFlagSetting(true);
			FadeInOut.LoadSceneFade("PanelMission",0.5f,Color.white);
		}else if(name == "event"){
			m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(2),false,100,0);
			FadeInOut.SceneChangeWaitFlagSetting(true);
			FadeInOut.LoadSceneFade("Event",0.5f,Color.white);
		}else if(name == "COORDINATE") {
			m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(2),false,100,0);
            // コールバック解除しときます
			for(int i = 0;i < m_load3dCharAdapter.Length;i++){
				// Animation-end callbacks and queued actions are removed for every character. This
				// keeps the chains built by SetCharMotion and SetMoveToWalk from continuing while
				// the coordinate screen is open.
				m_load3dCharAdapter[i].getGameCharacterManager().SetAnimationEndCallback(null);
				m_load3dCharAdapter[i].getGameCharacterManager().GetActionManager().RemoveAction();
			}
			// COORDINATE stops Update's home logic and makes SetMoveToWalk return early until
			// CoordeSetting OUT sets NORMAL again.
			m_homeState = (int)HOME_STATE.COORDINATE;
			SerihuHide();
			StartCoroutine(CoordeSetting((int)COODE_STATUS.IN));
			return;
		}
	}
	
	// TWEET
	private IEnumerator ScreenShotToTweet(){
		// The shooting controls play their out animations and the talk bubble is hidden. After 0.2
		// s, sound 13 plays and Shoot is called; one frame later the menu and panels slide back
		// in.
		m_twitterObj[(int)TWITTER_OBJ.HomeShooting].transform.GetComponent<Animator>().Play("RoomButtonDown_AN");
		m_twitterObj[(int)TWITTER_OBJ.HomeShooting_Left].transform.GetComponent<Animator>().Play("LiveStoryOut_AN");
		m_twitterObj[(int)TWITTER_OBJ.HomeShooting_Right].transform.GetComponent<Animator>().Play("LiveStoryOut_AN");
		SerihuHide();
		yield return new WaitForSeconds(0.2f);
		m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(13),false,100,0);
		m_twitterObj[(int)TWITTER_OBJ.TwitterUtil].GetComponent<CaptureAndShareImage>().Shoot();
		yield return null;
		HideChange(true);
	}
	
	/*
	///////////////// モーション制御 /////////////////
	*/
	
	// キャラ動作作成
	private void Init3DCharAc(){
		// The table is indexed by position id 0 to 11, matching m_charPosRot. Every MOVE row's
		// target (POSTION minus 1) stays in the block of four of its source position (0–3, 4–7 or
		// 8–11), the blocks holding the start positions 0, 6 and 9. The trailing number on each
		// entry is its row count. For example, {MOVE,8,3,922,50,2} walks to position 2 in 922 ms,
		// with weight 50 and condition 2.
		m_homeCharAc = new HomeCharActionData[]
		{
			new HomeCharActionData{
				//4
				charAc = new int[,]{{(int)GlobalDefine.HomeCharAc.MOVE,8,3,922,50,2},{(int)GlobalDefine.HomeCharAc.MOVE,8,2,1000,20,1},{(int)GlobalDefine.HomeCharAc.MOVE,8,4,1063,20,0},{(int)GlobalDefine.HomeCharAc.MOTION,9,0,0,100,0}},
			},
			
			new HomeCharActionData{
				//3
				charAc = new int[,]{{(int)GlobalDefine.HomeCharAc.MOVE,8,1,1000,20,0},{(int)GlobalDefine.HomeCharAc.MOVE,8,4,1879,20,0},{(int)GlobalDefine.HomeCharAc.MOTION,12,0,0,100,0}},
			},
			
			new HomeCharActionData{
				//4
				charAc = new int[,]{{(int)GlobalDefine.HomeCharAc.MOVE,8,2,1746,20,1},{(int)GlobalDefine.HomeCharAc.MOVE,8,4,1503,20,0},{(int)GlobalDefine.HomeCharAc.MOVE,8,1,922,100,0},{(int)GlobalDefine.HomeCharAc.MOTION,13,0,0,100,0}},
			},
			
			new HomeCharActionData{
				//3
				charAc = new int[,]{{(int)GlobalDefine.HomeCharAc.MOVE,8,2,1879,10,1},{(int)GlobalDefine.HomeCharAc.MOVE,8,1,1063,20,0},{(int)GlobalDefine.HomeCharAc.MOTION,14,0,0,100,0}},
			},
			
			new HomeCharActionData{
				//4
				charAc = new int[,]{{(int)GlobalDefine.HomeCharAc.MOVE,8,6,1811,30,2},{(int)GlobalDefine.HomeCharAc.MOVE,8,7,2508,40,0},{(int)GlobalDefine.HomeCharAc.MOVE,8,8,5220,30,0},{(int)GlobalDefine.HomeCharAc.MOTION,15,0,0,100,0}},
			},
			
			new HomeCharActionData{
				//5
				charAc = new int[,]{{(int)GlobalDefine.HomeCharAc.MOVE,8,7,943,27,0},{(int)GlobalDefine.HomeCharAc.MOVE,8,5,1811,44,0},{(int)GlobalDefine.HomeCharAc.MOTION,16,0,0,100,0},{(int)GlobalDefine.HomeCharAc.MOTION,17,0,0,100,0},{(int)GlobalDefine.HomeCharAc.MOTION,18,0,0,100,0}},
			},
			
			new HomeCharActionData{
				//3
				charAc = new int[,]{{(int)GlobalDefine.HomeCharAc.MOVE,8,5,2508,20,0},{(int)GlobalDefine.HomeCharAc.MOVE,8,8,2720,20,0},{(int)GlobalDefine.HomeCharAc.MOTION,19,0,0,100,0}},
			},
			
			new HomeCharActionData{
				//3
				charAc = new int[,]{{(int)GlobalDefine.HomeCharAc.MOVE,8,5,5220,20,0},{(int)GlobalDefine.HomeCharAc.MOVE,8,7,2720,20,0},{(int)GlobalDefine.HomeCharAc.MOTION,22,0,0,100,0}},
			},
			
			new HomeCharActionData{
				//4
				charAc = new int[,]{{(int)GlobalDefine.HomeCharAc.MOVE,8,12,3569,30,2},{(int)GlobalDefine.HomeCharAc.MOVE,8,10,1655,40,0},{(int)GlobalDefine.HomeCharAc.MOVE,8,11,1803,30,0},{(int)GlobalDefine.HomeCharAc.MOTION,24,0,0,100,0}},
			},
			
			new HomeCharActionData{
				//3
				charAc = new int[,]{{(int)GlobalDefine.HomeCharAc.MOVE,8,9,1655,20,0},{(int)GlobalDefine.HomeCharAc.MOVE,8,11,671,20,0},{(int)GlobalDefine.HomeCharAc.MOTION,25,0,0,100,0}},
			},
			
			new HomeCharActionData{
				//4
				charAc = new int[,]{{(int)GlobalDefine.HomeCharAc.MOVE,8,12,1803,30,2},{(int)GlobalDefine.HomeCharAc.MOVE,8,9,1803,20,0},{(int)GlobalDefine.HomeCharAc.MOVE,8,10,671,20,0},{(int)GlobalDefine.HomeCharAc.MOTION,26,0,0,100,0}},
			},
			
			new HomeCharActionData{
				//5
				charAc = new int[,]{{(int)GlobalDefine.HomeCharAc.MOVE,8,9,3569,50,0},{(int)GlobalDefine.HomeCharAc.MOVE,8,11,1803,100,0},{(int)GlobalDefine.HomeCharAc.MOTION,29,0,0,100,0},{(int)GlobalDefine.HomeCharAc.MOTION,30,0,0,100,0},{(int)GlobalDefine.HomeCharAc.MOTION,31,0,0,100,0}},
			},
	  };
	}
	
	// キャラデータ生成
	private void Initialize3D(){
		// Restarts the characters after the coordinate screen. Timers, start positions {0,6,9} and
		// talk state are reset as in Init3DChar, but the existing adapters are reused and
		// ChangeCharAc runs at once instead of after a load.
		m_startCharTime = new int[]{-1,-1,-1};
		m_endCharTime = new int[]{1000,1000,1000};
		m_charAnimeId = new int[]{-1,-1,-1};
		m_prevMotionId = new int[]{-1,-1,-1};
		m_specialMotionFlg = new bool[3];
		
		m_talkCount = 0;
		m_talkCharNum = 0;
		m_talkModeFlg = false;
		
		// チャー座標配列をつくる
		m_charPosRot = new Vector4[]
		{
			new Vector4(0,0,0,0),
			new Vector4(0,0f,-1),
			new Vector4(0.7f,0f,0.6f,-152),
			new Vector4(-0.8f,0f,0.7f,-5),
			new Vector4(3f,0f,1),
			new Vector4(1.2f,0f,1.2f,90),
			new Vector4(0.7f,0f,2f,10),
			new Vector4(-1.9f,0f,2.8f,-25),
			new Vector4(-3,0f,2),
			new Vector4(-1.5f,0f,1.3f,-5),
			new Vector4(-1.2f,0f,1.9f,-16),
			new Vector4(0.5f,0f,1.3f,-80)
		};
		
		// キャラ3人分の位置ID配列
		m_charPosIndex = new int[]{0,6,9};
		
		// 現在のキャラ位置ID配列
		m_currentCharPosIndex = new int[m_charPosIndex.Length];
		
		// 現在のキャラ位置配列に位置Indexをコピー
		m_charPosIndex.CopyTo(m_currentCharPosIndex,0);

		// Each adapter is placed at its start position and turned about the up axis by the w
		// component. With m_charAnimeId at -1, ChangeCharAc skips MOVE rows and starts the
		// position's motion. The copied index gives each click callback its own character number,
		// because all closures share a for-loop variable.
		for(int i = 0; i < m_load3dCharAdapter.Length;i++){
			int index = i;
			m_load3dCharAdapter[i].setPosition(m_charPosRot[m_charPosIndex[i]],null);
			m_load3dCharAdapter[i].getGameCharacterManager().SetCharacterRotation(Vector3.up * m_charPosRot[m_charPosIndex[i]].w);
			ChangeCharAc(i);
			m_load3dCharAdapter[i].getGameCharacterManager().SetMouseClickCallback(delegate(int param){
				CharClickCallback(index,param);
			});
		}
	}
	
	// 3Dアイドル3人モデル生成
	private void Init3DChar(){
		// Builds the action table, creates three adapters and starts their model loads, which
		// LoadEnd3DChar counts. m_objectManager3D is found here, and Init uses it afterwards for
		// the room items.
		Init3DCharAc();
		m_loadCharIndex = 0;
		m_load3dCharAdapter = new Load3dCharAdapter[CHAR_3D_MAX];
		m_objectManager3D = GameObject.Find("3DObject/ObjectManager3D").transform.GetComponent<ObjectManager3D>();
		
		m_startCharTime = new int[]{-1,-1,-1};
		m_endCharTime = new int[]{1000,1000,1000};
		m_charAnimeId = new int[]{-1,-1,-1};
		m_prevMotionId = new int[]{-1,-1,-1};

		// Per-character tap state: CharClickCallback fills the touch flag and parameter, and
		// TouchCancelTime holds the cancel flag.
		m_touchFlg = new bool[3];
		m_touchCancelFlg = new bool[3];
		m_touchParam = new int[3];

		// A special flag marks a character in a tap-triggered walk or reaction; TalkMode's resume
		// wait does not go on while any participant has one.
		m_specialMotionFlg = new bool[3];

		// チャー座標配列をつくる
		m_charPosRot = new Vector4[]
		{
			new Vector4(0,0,0,0),
			new Vector4(0,0f,-1),
			new Vector4(0.7f,0f,0.6f,-152),
			new Vector4(-0.8f,0f,0.7f,-5),
			new Vector4(3f,0f,1),
			new Vector4(1.2f,0f,1.2f,90),
			new Vector4(0.7f,0f,2f,10),
			new Vector4(-1.9f,0f,2.8f,-25),
			new Vector4(-3,0f,2),
			new Vector4(-1.5f,0f,1.3f,-5),
			new Vector4(-1.2f,0f,1.9f,-16),
			new Vector4(0.5f,0f,1.3f,-80)
		};
		
		// キャラ3人分の位置ID配列
		m_charPosIndex = new int[]{0,6,9};
		
		// 現在のキャラ位置ID配列
		m_currentCharPosIndex = new int[m_charPosIndex.Length];
		
		// 現在のキャラ位置配列に位置Indexをコピー
		m_charPosIndex.CopyTo(m_currentCharPosIndex,0);

		// Positions are 12 Vector4 values: x, y and z for placement and w for the turn, with the
		// three-argument entries leaving w at 0. Both index arrays start with the same values, so
		// IsMoving starts false for every character.
		for(int i = 0; i < m_load3dCharAdapter.Length;i++){
			int index = i;
			m_load3dCharAdapter[i] = new Load3dCharAdapter();
			m_load3dCharAdapter[i].Init();
			// Each model comes from hresMd[i], so the home response needs at least three entries;
			// LoadEnd3DChar runs once per finished load.
			m_load3dCharAdapter[i].Load(m_homeResponse.hresMd[i],m_charPosRot[m_charPosIndex[i]],null,LoadEnd3DChar);
			
			m_load3dCharAdapter[i].getGameCharacterManager().SetMouseClickCallback(delegate(int param){
				CharClickCallback(index,param);
			});
		}
	}

	// ロード完了したら
	private void LoadEnd3DChar(){
		// Only when the third load finishes does every character get its idle motion and first
		// action, and the characters then add their one share to m_assetLoadCheck.
		m_loadCharIndex++;
		if(m_loadCharIndex >= m_load3dCharAdapter.Length){
			Debug.Log("loadend");
			for(int i = 0; i < m_load3dCharAdapter.Length;i++){
				SetWaitMotion(i);
				ChangeCharAc(i);
			}
			
			m_assetLoadCheck ++;
		}
	}
	
	// キャラ登録
	private void ChangeCharAc(int charNum) {
		// ランダム値取得
		int resultRnd = (int)(Random.value * 100f);
		
		// Rows are walked in order with a running total of their weights, and the first row whose
		// total reaches the roll is taken. After a walk or before the first action (MOVE or -1),
		// MOVE rows are skipped so a motion follows. Otherwise the row's MOTION_ID is stored and
		// the row is used. A conditional row runs only if MotionCond accepts it; otherwise the
		// loop moves on to the next row.
		int addPer = 0;
		int resultNextMot = 0;
		
		//次のモーション条件
		int checkMotionNext = 0;
		
		//posIdによって変更
		int nowPosId = m_charPosIndex[charNum];
		
		//モーションの後の条件取得
		int[,] controlData = null;
		
		// モーション条件
		for(int p = 0; p < m_homeCharAc[nowPosId].charAc.GetLength(0);p++) {
			// For position 0 the totals are 50, 70, 90 and 190. After a motion, a roll of 80 walks
			// character 0 to position 3 in 1.063 s at speed 1. After a walk, any roll skips the
			// three MOVE rows and lands on the motion row.
			addPer = addPer + m_homeCharAc[nowPosId].charAc[p,(int)MOTION_DATA.PROBABILITY];
			
			if(resultRnd <= addPer) {
				checkMotionNext = m_homeCharAc[nowPosId].charAc[p,(int)MOTION_DATA.CONDITIONS];
				
				// Trace for character 1 at position 4 with a roll of 10 after a motion. The walk
				// to 5 needs condition 2; if that fails, m_charAnimeId is already MOVE, so the
				// next rows come through this branch. The two remaining walks are then skipped and
				// the position's motion plays.
				if(m_charAnimeId[charNum] == (int)GlobalDefine.HomeCharAc.MOVE || m_charAnimeId[charNum] == -1) {
					if(m_homeCharAc[nowPosId].charAc[p,(int)MOTION_DATA.MOTION_ID] == (int)GlobalDefine.HomeCharAc.MOVE) {
						continue;
					}else {
						if(checkMotionNext > 0) {
							//次のモーションたち
							if(MotionCond(charNum,checkMotionNext,ref controlData) == true) {
								MotionControl(p,charNum,checkMotionNext,controlData);
								break;
							}else {
								continue;
							}
						}else {
							// SetCharMotion restarts the timer, so Update calls this method again
							// after the hold time.
							SetCharMotion(charNum, p);
							return;
						}
					}
				}else {
					// 歩くモーションの次に入ります
					m_charAnimeId[charNum] = m_homeCharAc[nowPosId].charAc[p,(int)MOTION_DATA.MOTION_ID];
					
					// Every conditional row in the table is a MOVE row, so a failed condition here
					// always leaves m_charAnimeId at MOVE for the following rows.
					if(checkMotionNext > 0) {
						//次のモーションたち
						if(MotionCond(charNum,checkMotionNext,ref controlData) == true) {
							MotionControl(p,charNum,checkMotionNext,controlData);
							break;
						}
					}else {
						if(m_charAnimeId[charNum] == (int)GlobalDefine.HomeCharAc.MOVE) {
							// A plain walk calls ChangeCharAc again on arrival, where the MOVE
							// state forces a motion.
							SetMoveToWalk(charNum, p, () => ChangeCharAc(charNum));
						}else if(m_charAnimeId[charNum] == (int)GlobalDefine.HomeCharAc.MOTION) {
							SetCharMotion(charNum, p);
						}
						break;
					}
				}
			}
		}
	}

	
	// キャラ移動の命令だす
	private void SetMoveToWalk(int charNum,int motionIndex, Callback callback) {
		// 通常状態以外は動かさない
		if(m_homeState != (int)HOME_STATE.NORMAL) {
			// Outside NORMAL nothing is changed and the callback never runs.
			return;
		}
		// Reads the table of the position the character stands on. The target is written to
		// m_charPosIndex at once and to m_currentCharPosIndex only on arrival, so IsMoving is true
		// for the whole walk.
		int nowPosId = m_currentCharPosIndex[charNum];
		int nextPosIndex = m_homeCharAc[nowPosId].charAc[motionIndex,(int)MOTION_DATA.POSTION] - 1;

		// 移動前現在Posを入れる
		m_prevMotionId[charNum] = -1;

        // 次のPOSを入れる
		m_charPosIndex[charNum] = nextPosIndex;
        
        // 移動中はモーション時間を止める
        m_startCharTime[charNum] = -1;

        // ここで最後はMOVEモーションだと格納しとく
		m_charAnimeId[charNum] = (int)GlobalDefine.HomeCharAc.MOVE;

        // コールバック解除しときます
		m_load3dCharAdapter[charNum].getGameCharacterManager().SetAnimationEndCallback(null);

        // Actionたちをリムーブ
        m_load3dCharAdapter[charNum].getGameCharacterManager().GetActionManager().RemoveAction();

        // 次のPOS分回転してから、移動
        m_load3dCharAdapter[charNum].getGameCharacterManager().SetCharacterRotation(Vector3.up * m_charPosRot[nextPosIndex].w);
        
        // 移動前処理
        float _positionMoveTime = 1.0f;
        // The walk lasts MOVE_TIME / 1000 / CHAR_MOVE_SPEED seconds: 922 gives 0.922 s at speed 1
        // and 0.461 s at speed 2. The two 1.0 values are passed to MoveToWalk unchanged.
        float _scaleTime = 1.0f;

        // WALK移動
		m_load3dCharAdapter[charNum].getGameCharacterManager().GetActionManager().MoveToWalk(m_charPosRot[nextPosIndex],m_homeCharAc[nowPosId].charAc[motionIndex,(int)MOTION_DATA.MOVE_TIME]/1000f/CHAR_MOVE_SPEED, _positionMoveTime,_scaleTime, () =>
        {
            // 現在の位置を次のIndexに更新
			m_currentCharPosIndex[charNum] = nextPosIndex;

		  // 移動完了コールバック
		  if(callback != null) {
			callback();
		  }
		});
	}

	// アニメーション終了時のコールバック登録
	private void SetMotionEnd(int charNum,Callback motionCallback = null){
		// Removes queued actions and arms a one-shot animation-end handler. The handler unhooks
		// itself before calling motionCallback, so a handler registered by that callback stays in
		// place.
		m_load3dCharAdapter[charNum].getGameCharacterManager().GetActionManager().RemoveAction();
		m_load3dCharAdapter[charNum].getGameCharacterManager().SetAnimationEndCallback(delegate () {
			// コールバック解除しときます
			m_load3dCharAdapter[charNum].getGameCharacterManager().SetAnimationEndCallback(null);

			// モーションコールバック
			if(motionCallback != null) {
			motionCallback();
			}
        });
	}
	
	// キャラ立ち状態モーション
	private void SetWaitMotion(int charNum,Callback motionCallback = null){
		// The idle animation comes from the personality data for the Nomal face and the model's
		// mdPi. Element 0 is the animation id compared with m_prevMotionId, and both elements go
		// to SetAnimationAndFace.
		int[] waitMot = MotionSelectScript.getMotionPersonalityData((int)GlobalDefine.AniCsFace.Nomal,m_homeResponse.hresMd[charNum].mdPi);
        
        // 前回と同じじゃなかったら
		if(m_prevMotionId[charNum] != waitMot[0]) {
			// An animation equal to the previous one is not restarted; only the end handler is
			// re-armed. The motion methods below follow the same rule.
			m_load3dCharAdapter[charNum].getGameCharacterManager().GetActionManager().RemoveAction();
			m_load3dCharAdapter[charNum].SetAnimationAndFace(waitMot[0],waitMot[1]);
		}
		
		m_prevMotionId[charNum] = waitMot[0];
        
        // コールバック登録
		m_load3dCharAdapter[charNum].getGameCharacterManager().SetAnimationEndCallback(delegate () {
            // コールバック解除しときます
			m_load3dCharAdapter[charNum].getGameCharacterManager().SetAnimationEndCallback(null);

            // モーションコールバック
			if(motionCallback != null) {
				motionCallback();
			}
        });
	}
	
	// キャラモーション再生 IDX CMOT CFACE
	private void SetCharMotion(int charNum,int motionIndex,bool waitFlg = true,Callback motionCallback = null,Callback waitMotionCallback = null) {
		// モーションデータ
        int[] ReturnData = MotionSelectScript.getMotionData(m_homeCharAc[m_charPosIndex[charNum]].charAc[motionIndex,(int)MOTION_DATA.MOTION_SCENE],m_homeResponse.hresMd[charNum].mdPi,m_homeResponse.hresMd[charNum].mdIi);
		
		// ホームキャラ動作をするために使う
		m_startCharTime[charNum] = 0;
		// Restarts the action timer; with the defaults, m_endCharTime becomes 5000 plus 0 to 2500
		// ms. Row data is read through m_charPosIndex, which matches the standing position
		// whenever the character is not walking.
		m_endCharTime[charNum] = ((int)(Random.value * MOTION_WAIT_RAND_TIME)) + MOTION_WAIT_TIME;
		
		// 最後に実行したモーションAnimationIDを入れとく
		m_charAnimeId[charNum] = (int)GlobalDefine.HomeCharAc.MOTION;
		
        // 前回と同じじゃなかったら
		if(m_prevMotionId[charNum] != ReturnData[0]) {
            // ホームキャラ動作ID更新
			m_charAnimeId[charNum] = m_homeCharAc[m_charPosIndex[charNum]].charAc[motionIndex,(int)MOTION_DATA.MOTION_ID];
			
            // Action予約
			m_load3dCharAdapter[charNum].getGameCharacterManager().GetActionManager().RemoveAction();
			
			//特殊な処理のないモーション
			m_load3dCharAdapter[charNum].SetAnimationAndFace(ReturnData[0],ReturnData[1]);
		}
        
        // 前回モーション番号更新
		m_prevMotionId[charNum] = ReturnData[0];

        // コールバック登録
		m_load3dCharAdapter[charNum].getGameCharacterManager().SetAnimationEndCallback(delegate () {
            // モーションコールバック
			if(motionCallback != null) {
				// At the first animation end, motionCallback runs. With waitFlg, SetMotionEnd then
				// replaces the handler so waitMotionCallback runs after the next end; otherwise
				// the handler is removed.
				motionCallback();
			}
			
			if(waitFlg) {
                // 終わったら
			    SetMotionEnd(charNum,waitMotionCallback);
			}else {
			    m_load3dCharAdapter[charNum].getGameCharacterManager().SetAnimationEndCallback(null);
			}
		});
	}

	// キャラモーション再生　待ち時間なしで動くよ
	private void SetCharMotionNoTime(int charNum,int motionIndex,bool waitFlg = true,Callback motionCallback = null,Callback waitMotionCallback = null) {
		// モーションデータ
		int[] ReturnData = MotionSelectScript.getMotionData(m_homeCharAc[m_charPosIndex[charNum]].charAc[motionIndex,(int)MOTION_DATA.MOTION_SCENE],m_homeResponse.hresMd[charNum].mdPi,m_homeResponse.hresMd[charNum].mdIi);
		
		// 最後に実行したモーションAnimationIDを入れとく
		m_charAnimeId[charNum] = (int)GlobalDefine.HomeCharAc.MOTION;
		
        // 前回と同じじゃなかったら
		if(m_prevMotionId[charNum] != ReturnData[0]) {
            // ホームキャラ動作ID更新
			m_charAnimeId[charNum] = m_homeCharAc[m_charPosIndex[charNum]].charAc[motionIndex,(int)MOTION_DATA.MOTION_ID];
			
            // Action予約
			m_load3dCharAdapter[charNum].getGameCharacterManager().GetActionManager().RemoveAction();
			
			//特殊な処理のないモーション
			m_load3dCharAdapter[charNum].SetAnimationAndFace(ReturnData[0],ReturnData[1]);
		}
        
        // 前回モーション番号更新
		m_prevMotionId[charNum] = ReturnData[0];
		
        // コールバック登録
		m_load3dCharAdapter[charNum].getGameCharacterManager().SetAnimationEndCallback(delegate () {
            // モーションコールバック
			if(motionCallback != null) {
				// Works like SetCharMotion but leaves m_startCharTime alone. TalkMode uses it on
				// characters whose timer is -1 after their walk, so Update's random cycle stays
				// paused for them.
				motionCallback();
			}
			
			if(waitFlg) {
			    SetMotionEnd(charNum,waitMotionCallback);
			}else {
			    m_load3dCharAdapter[charNum].getGameCharacterManager().SetAnimationEndCallback(null);
			}
		});
	}

	// 3Dタッチモーションだよ
	private void SetCharTouchMotion(int charNum,Callback motionCallback = null,bool waitFlg = true,Callback waitMotionCallback = null) {
		// モーションデータ
		int[] ReturnData = MotionSelectScript.getMotionData((int)GlobalDefine.HomeMotion.TOUCH_STANDBY,m_homeResponse.hresMd[charNum].mdPi,m_homeResponse.hresMd[charNum].mdIi);
		
		// ホームキャラ動作をするために使う
		m_startCharTime[charNum] = 0;
		// Uses the TOUCH_STANDBY scene with the model's mdPi and mdIi and restarts the timer, so
		// after a tap the character holds its motion before ChangeCharAc runs.
		m_endCharTime[charNum] = ((int)(Random.value * MOTION_WAIT_RAND_TIME)) + MOTION_WAIT_TIME;
		
		// 最後に実行したモーションAnimationIDを入れとく
		m_charAnimeId[charNum] = (int)GlobalDefine.HomeCharAc.MOTION;
		
		// 前回と同じじゃなかったら
		if(m_prevMotionId[charNum] != ReturnData[0]) {
			// Action予約
			m_load3dCharAdapter[charNum].getGameCharacterManager().GetActionManager().RemoveAction();
			
			//特殊な処理のないモーション
			m_load3dCharAdapter[charNum].SetAnimationAndFace(ReturnData[0],ReturnData[1]);
		}
		
		// 前回モーション番号更新
		m_prevMotionId[charNum] = ReturnData[0];
		
		// コールバック登録
		m_load3dCharAdapter[charNum].getGameCharacterManager().SetAnimationEndCallback(delegate () {
			
			// モーションコールバック
			if(motionCallback != null) {
				motionCallback();
			}
			
			if(waitFlg) {
			    SetMotionEnd(charNum,waitMotionCallback);
			}else {
			    m_load3dCharAdapter[charNum].getGameCharacterManager().SetAnimationEndCallback(null);
			}
		});
	}

	// 指定の顔の性格計算して再生
	private void SetCharPersonalityMotion(int charNum,int faceId,bool waitFlg = true,Callback motionCallback = null,Callback waitMotionCallback = null) {
		// Plays the personality motion for a face id instead of a table row, and restarts the
		// timer. SerihuDraw uses it with the motion id stored for the chosen line.
		int[] ReturnData = MotionSelectScript.getMotionPersonalityData(faceId,m_homeResponse.hresMd[charNum].mdPi);
		
		// ホームキャラ動作をするために使う
		m_startCharTime[charNum] = 0;
		m_endCharTime[charNum] = ((int)(Random.value * MOTION_WAIT_RAND_TIME)) + MOTION_WAIT_TIME;
		
		// 最後に実行したモーションAnimationIDを入れとく
		m_charAnimeId[charNum] = (int)GlobalDefine.HomeCharAc.MOTION;
		
		// 前回と同じじゃなかったら
		if(m_prevMotionId[charNum] != ReturnData[0]) {
			// Action予約
			m_load3dCharAdapter[charNum].getGameCharacterManager().GetActionManager().RemoveAction();
		
			//特殊な処理のないモーション
			m_load3dCharAdapter[charNum].SetAnimationAndFace(ReturnData[0],ReturnData[1]);
		}
	
		// 前回モーション番号更新
		m_prevMotionId[charNum] = ReturnData[0];
		
		// コールバック登録
		m_load3dCharAdapter[charNum].getGameCharacterManager().SetAnimationEndCallback(delegate () {
			
			// モーションコールバック
			if(motionCallback != null) {
			    motionCallback();
            }
			
			if(waitFlg) {
			    SetMotionEnd(charNum,waitMotionCallback);
			}else {
			    m_load3dCharAdapter[charNum].getGameCharacterManager().SetAnimationEndCallback(null);
			}
		});
	}
	
	// 指定の顔の性格計算して再生　タイマーなし
	private void SetCharPersonalityMotionNoTime(int charNum,int faceId,bool waitFlg = true,Callback motionCallback = null,Callback waitMotionCallback = null) {
		// Same lookup without touching the timer. TalkMode uses face 0 to resume a talk, and
		// CharClickEvent uses face 9 with waitFlg false to interrupt one.
		int[] ReturnData = MotionSelectScript.getMotionPersonalityData(faceId,m_homeResponse.hresMd[charNum].mdPi);
		
		// 最後に実行したモーションAnimationIDを入れとく
		m_charAnimeId[charNum] = (int)GlobalDefine.HomeCharAc.MOTION;
		
		// 前回と同じじゃなかったら
		if(m_prevMotionId[charNum] != ReturnData[0]) {
			// Action予約
			m_load3dCharAdapter[charNum].getGameCharacterManager().GetActionManager().RemoveAction();
		
			//特殊な処理のないモーション
			m_load3dCharAdapter[charNum].SetAnimationAndFace(ReturnData[0],ReturnData[1]);
		}
		
		// 前回モーション番号更新
		m_prevMotionId[charNum] = ReturnData[0];
		
		// コールバック登録
		m_load3dCharAdapter[charNum].getGameCharacterManager().SetAnimationEndCallback(delegate () {
			
			// モーションコールバック
			if(motionCallback != null) {
				motionCallback();
			}
			
			if(waitFlg) {
			    SetMotionEnd(charNum,waitMotionCallback);
			}else {
			    m_load3dCharAdapter[charNum].getGameCharacterManager().SetAnimationEndCallback(null);
			}
        });
	}

	// モーション後の条件
	private bool MotionCond(int charNum,int condId ,ref int[,] controlData) {
		// Condition 1 holds when mdLl of the first model is 20 or more.
		if(condId == 1) {
			if(m_homeResponse.hresMd[0].mdLl >= 20) {
				// An empty array, unlike null, lets MotionControl go ahead with no partner to
				// move.
				controlData = new int[0,0];
				return true;
			}
		}else if(condId == 2) {
			// Condition 2 lets character 0 walk to the talk spot only while a conversation runs.
			// Character 1 may walk when character 2 stands at 8 or 10, and pulls it to 11.
			// Character 2 may walk when character 1 stands at 5.
			if(charNum == 0) {
				if(m_talkModeFlg == true) {
					controlData = new int[0,0];
					return true;
				}
			}else if(charNum == 1) {
				// 会話位置への同期移動
				if(IsCurrentPosIndex(2,8) == true || IsCurrentPosIndex(2,10) == true) {
					// Each controlData row is a (character, target position) pair that
					// MotionControl walks in step with this one.
					controlData = new int[1,2];
					controlData[0,0] = 2;
					controlData[0,1] = 11;
					return true;
				}
			}else if(charNum == 2) {
				if(IsCurrentPosIndex(1,5) == true) {
					controlData = new int[1,2];
					controlData[0,0] = 1;
					controlData[0,1] = 5;
					return true;
				}
			}
		}
		//条件に合わなければfalse
		return false;
	}

	// モーション条件処理
	private void MotionControl(int motionIndex,int charNum,int condId ,int[,] controlData) {
		// Only a null array stops here; an empty one still performs the walk.
		if(controlData == null) {
			return;
		}
		if(condId == 1) {
			// Condition 1 is a plain walk followed by a new action.
			SetMoveToWalk(charNum, motionIndex, (() => ChangeCharAc(charNum)));
		}
		
		if(condId == 2) {
			// Condition 2 walks the character and, on arrival, idles it and starts TalkMode for it
			// by name.
			SetMoveToWalk(charNum, motionIndex, delegate() {
				SetWaitMotion(charNum);
				StartCoroutine("TalkMode",charNum);
			});
			
			// Synchronizedの処理
			for(int i = 0;i < controlData.GetLength(0);i++) {
				// Each partner follows the first row of its current position's table whose target
				// equals the wanted position, ignoring weight and condition. Character 2 at 10
				// going to 11 uses {MOVE,8,12,1803,...}, a 1.803 s walk at speed 1. With no
				// matching row, the partner stays where it is.
				int syncCharNum = controlData[i,0];
				int syncPos = controlData[i,1];
				
				// 現在の配列をもらっています
				int posId = m_currentCharPosIndex[syncCharNum];
				for(int p = 0; p < m_homeCharAc[posId].charAc.GetLength(0);p++) {
					
					// 次のポジションが
					if((m_homeCharAc[posId].charAc[p,(int)MOTION_DATA.POSTION] - 1) != syncPos) {
						continue;
					}else {
						// 移動処理
						SetMoveToWalk(syncCharNum, p, delegate() {
						    SetWaitMotion(syncCharNum);
				        });
						break;
					}
				}
			}
		}
	}
	
	// 会話モード
	private IEnumerator TalkMode(int charNum) {
		// Character 0 joining raises m_talkCharNum, normally from 2 to 3, idles, and blocks its
		// own taps for TOUCH_COOL_TIME. Its coroutine ends here.
		if(charNum == 0) {
			m_talkCount = 0;
			m_talkCharNum ++;
			
			SetWaitMotion(charNum);
			StartCoroutine(TouchCancelTime(charNum,TOUCH_COOL_TIME));
		}else {
			// Characters 1 and 2 share one routine, which waits frame by frame until character 2
			// stands at 11 and is not walking.
			if(charNum > 1) {
				charNum = 1;
			}
			Debug.Log("TalkWait");
			
			while(true) {
				if(IsCurrentPosIndex(2,11) == true) {
					yield return null;
					break;
				}
				yield return null;
			}
			
			Debug.Log("TalkStart");
			// Both talkers start their tap cooldown, the talk flag goes up and two participants
			// are counted. Participants are always the last m_talkCharNum characters, so the loops
			// start at CHAR_3D_MAX - m_talkCharNum.
			StartCoroutine(TouchCancelTime(1,TOUCH_COOL_TIME));
			StartCoroutine(TouchCancelTime(2,TOUCH_COOL_TIME));
			m_talkModeFlg = true;
			int[] talkMode = new int[3];
			int waitTime = 0;
			int phase = 0;
			int tmpMotionScene = 0;
			
			m_talkCharNum = 2;
			
			while(true) {
				// Leaving NORMAL ends the coroutine at this check; an exchange wait already in
				// progress finishes first.
				if(m_homeState != (int)HOME_STATE.NORMAL) {
					// ホームから出たらおわる
					yield break;
				}
				
				// This loop runs after a tap has cancelled the talk. It waits until no participant
				// has its special flag, then until 2 s have passed since entering the loop, with
				// the special wait counting toward them. Each participant then plays face 0 and
				// turns back to its position's angle.
				while(m_talkModeFlg == false) {
					// 2秒まで待つ
					float time = Time.time;
					bool endFlg = false;
					
					while(endFlg == false) {
						yield return null;
						// endFlg is set only when the scan reaches the last character without
						// meeting a special flag.
						for(int i = (CHAR_3D_MAX - m_talkCharNum);i < CHAR_3D_MAX;i++) {
							if(m_specialMotionFlg[i] == true) {
								break;
							}
							
							if(i == CHAR_3D_MAX - 1) {
								endFlg = true;
							}
						}
					}
					
					while((Time.time - time) < 2) {
						yield return null;
					}
					
					for(int i = (CHAR_3D_MAX - m_talkCharNum);i < CHAR_3D_MAX;i++) {
						SetCharPersonalityMotionNoTime(i,0);
						m_load3dCharAdapter[i].getGameCharacterManager().SetCharacterRotation(Vector3.up * m_charPosRot[m_currentCharPosIndex[i]].w);

					}
					m_talkModeFlg = true;
					yield return null;
				}
				
				// 会話ができる状態
				for(int i = (CHAR_3D_MAX - m_talkCharNum);i < CHAR_3D_MAX;i++) {
					// 当てはまる会話を移動する
					int posId = m_currentCharPosIndex[i];
					
					// Each participant takes the first MOTION row of its position's table whose
					// scene passes the filters below. If none passes, it plays nothing in this
					// exchange.
					for(int p = 0; p < m_homeCharAc[posId].charAc.GetLength(0);p++) {
						if(m_homeCharAc[posId].charAc[p,(int)MOTION_DATA.MOTION_ID] != (int)GlobalDefine.HomeCharAc.MOTION) {
							continue;
						}else {
							tmpMotionScene = m_homeCharAc[posId].charAc[p,(int)MOTION_DATA.MOTION_SCENE];
							
							// キャラ0
							if(i == (CHAR_3D_MAX - 3)) {
								// Character 0 only ever plays TALKMODE_KYON.
								if(tmpMotionScene != (int)GlobalDefine.HomeMotion.TALKMODE_KYON) {
									continue;
								}
							}else if(i == (CHAR_3D_MAX - 2)) {
								// キャラ1
								if(m_talkCharNum == 2) {
									// In a two-way talk, phase 0 skips the RIN_LOOK row half the
									// time. Phase 1 follows RIN_LOOK with RIN_SURPRISED and
									// RIN_SURPRISED with RIN_NOD. With three talkers only
									// RIN_SURPRISED is allowed.
									if(phase == 0) {
										if(tmpMotionScene == (int)GlobalDefine.HomeMotion.TALKMODE_RIN_LOOK && Random.value * 100f < 50f) {
											continue;
										}
									}else if(phase == 1) {
										if(talkMode[i] == (int)GlobalDefine.HomeMotion.TALKMODE_RIN_LOOK
										&& tmpMotionScene != (int)GlobalDefine.HomeMotion.TALKMODE_RIN_SURPRISED) {
											continue;
										}
										
										if(talkMode[i] == (int)GlobalDefine.HomeMotion.TALKMODE_RIN_SURPRISED
										&& tmpMotionScene != (int)GlobalDefine.HomeMotion.TALKMODE_RIN_NOD) {
											continue;
										}
									}
								}else if(m_talkCharNum == 3) {
									if(tmpMotionScene != (int)GlobalDefine.HomeMotion.TALKMODE_RIN_SURPRISED) {
										continue;
									}
								}
							}else if(i == (CHAR_3D_MAX - 1)) {
								// キャラ2
								if(m_talkCharNum == 2) {
									if(phase == 0) {
										
										// Character 2 answers the choice character 1 made earlier
										// in this same pass (talkMode[i - 1]): RIN_LOOK gets
										// MAKI_CROSSARM, and RIN_SURPRISED gets MAKI_ANGRY2. In
										// phase 1 its own MAKI_ANGRY2 leads to MAKI_CROSSARM, and
										// MAKI_CROSSARM leads to MAKI_ANGRY.
										if(talkMode[i - 1] == (int)GlobalDefine.HomeMotion.TALKMODE_RIN_LOOK
										&& tmpMotionScene != (int)GlobalDefine.HomeMotion.TALKMODE_MAKI_CROSSARM) {
											continue;
										}
										
										if(talkMode[i - 1] == (int)GlobalDefine.HomeMotion.TALKMODE_RIN_SURPRISED
										&& tmpMotionScene != (int)GlobalDefine.HomeMotion.TALKMODE_MAKI_ANGRY2) {
											continue;
										}
									}else if(phase == 1) {

										if(talkMode[i] == (int)GlobalDefine.HomeMotion.TALKMODE_MAKI_ANGRY2
										&& tmpMotionScene != (int)GlobalDefine.HomeMotion.TALKMODE_MAKI_CROSSARM) {
											continue;
										}
										
										if(talkMode[i] == (int)GlobalDefine.HomeMotion.TALKMODE_MAKI_CROSSARM
										&& tmpMotionScene != (int)GlobalDefine.HomeMotion.TALKMODE_MAKI_ANGRY) {
											continue;
										}
									}
								}else if(m_talkCharNum == 3) {
									if(tmpMotionScene != (int)GlobalDefine.HomeMotion.TALKMODE_MAKI_CROSSARM) {
										continue;
									}
								}
							}
							
							// Records the chosen scene so the next phase and the other character
							// can react to it.
							talkMode[i] = tmpMotionScene;
							SetCharMotionNoTime(i,p);
							break;
						}
					}
				}
				
				// 次の会話まで待つ
				waitTime = ((int)(Random.value * TALK_WAIT_RAND_TIME)) + TALK_WAIT_TIME;
				// WaitTime returns early if a tap clears m_talkModeFlg; the loop then goes back to
				// the resume wait above.
				yield return StartCoroutine(WaitTime(waitTime/1000f));
					
				// 会話中止してたら
				if(m_talkModeFlg == false) {
					continue;
				}
				
				//会話を調整
				phase ++;
				
				// A round ends after two phases in a two-way talk, or after every exchange with
				// three talkers; m_talkCount counts finished rounds.
				if(phase > 1 || m_talkCharNum == CHAR_3D_MAX) {
					yield return new WaitForEndOfFrame();
					phase = 0;
					
					m_talkCount ++;
					// While character 0 is still walking to the talk spot, no walk-off roll is
					// made.
					if(m_charPosIndex[0] == 2) {
						if(IsMoving(0) == true) {
							continue;
						}
					}
					
					// From the second round on, each round rolls against character 1's table, and
					// only a MOVE row ends the talk. At position 5 the totals are 27 and 71 for
					// the two walks. A roll of 71 or less walks character 1 away; 72 or more
					// reaches only motion rows and the talk goes on.
					if(m_talkCount > 1) {
						// 確率で移動判定
						int resultRnd = (int)(Random.value * 100f);
    					int addPer = 0;
						
						// キャラ1の移動先を決める
						for(int p = 0; p < m_homeCharAc[m_currentCharPosIndex[1]].charAc.GetLength(0);p++) {
							addPer = addPer + m_homeCharAc[m_currentCharPosIndex[1]].charAc[p,(int)MOTION_DATA.PROBABILITY];
							
							if(resultRnd <= addPer) {
								if(m_homeCharAc[m_currentCharPosIndex[1]].charAc[p,(int)MOTION_DATA.MOTION_ID] != (int)GlobalDefine.HomeCharAc.MOVE) {
									continue;
								}else {
                                    // MOVEのIndex番号を渡して移動
									m_prevMotionId[0] = -1;
									// Clearing all previous motion ids makes the next motions
									// restart their animations. Character 1 walks off and then
									// picks an action, characters 0 and 2 pick one at once, and
									// the talk counters are cleared.
									m_prevMotionId[1] = -1;
									m_prevMotionId[2] = -1;
									SetMoveToWalk(1, p, () => ChangeCharAc(1));
									ChangeCharAc(0);
									ChangeCharAc(2);
									
									m_talkCount = 0;
									m_talkCharNum = 0;
									m_talkModeFlg = false;

									yield break;
								}
							}
						}	
					}
				}
			}
		}
	}
	
	// 会話中断可能な待ち
	private IEnumerator WaitTime(float second) {
		// Counts frame time. It returns at once if the talk is already off, and stops after any
		// frame in which it is cleared.
		float timer = 0;
		
		if(m_talkModeFlg == false) {
			yield break;
		}
		
		while(timer < second) {
			yield return null;
			timer += Time.deltaTime;
			if(m_talkModeFlg == false) {
				break;
			}
		}
	}
	
	// タッチモーションキャンセル
	private IEnumerator TouchCancelTime(int charNum,float second) {
		// Holds the cancel flag for the given seconds. Update clears the flag every frame it sees
		// it, so it is set both at the end of each frame and at the start of the next. Each pass
		// spans one frame and adds that frame's deltaTime.
		float timer = 0;
		
		m_touchCancelFlg[charNum] = true;
		
		while(timer < second) {
			yield return new WaitForEndOfFrame();
			m_touchCancelFlg[charNum] = true;
			yield return null;
			timer += Time.deltaTime;
		}
	}
	
	// 指定の位置にいるか
	private bool IsCurrentPosIndex(int charNum,int posIndex) {
		// True only when the character stands at that position and is not walking; a character
		// already walking away from it fails.
		if(m_currentCharPosIndex[charNum] == posIndex && !IsMoving(charNum)) {
			return true;
		}
		return false;
	}
	
	// 移動中か
	private bool IsMoving(int charNum) {
		// A walk writes its target to m_charPosIndex when it starts and to m_currentCharPosIndex
		// on arrival, so the two differ only in between.
		return (m_charPosIndex[charNum] != m_currentCharPosIndex[charNum]) ;
	}
	
	/*
	///////////////// バナー /////////////////
	*/
	
	// バナー初期化
	private void InitBanner(){
		m_bannerMoveTime = 0;
		m_bannerState = (int)BANNER_STATE.STAY;
		
		m_bannerSpriteObj.SetActive(false);
		m_bannerPage = 0;
		// A null banner list leaves the banner hidden and counts as loaded, so the LOAD check
		// does not wait for banners.
		if(m_homeResponse.hresEbi != null){
			// Each banner id starts its own asset bundle load from assetUrl. The copied index
			// gives each completion callback its own slot in the sprite and asset arrays.
			m_bannerSpriteObj.SetActive(true);
			int[] tmpIndex = m_homeResponse.hresEbi;
			
			// The page count equals the number of ids received.
			m_bannerPageMax = tmpIndex.Length;
			m_bannerAssetData = new AssetBundleData[tmpIndex.Length];
			m_bannerSprite = new Sprite[tmpIndex.Length];
			for(int i = 0;i < tmpIndex.Length;i++){
				int index = i;
				m_bannerSprite[index] = new Sprite();
				m_bannerAssetData[index] = m_resouceManager.transform.GetComponent<AssetBundleManager>().BeginLoad(SingletonMonoBehaviour<GlobalManager>.Instance.assetUrl+SingletonMonoBehaviour<GlobalManager>.Instance.GetAssetFileName(45,tmpIndex[index]),SingletonMonoBehaviour<GlobalManager>.Instance.GetPrefabFilename(45,tmpIndex[index]),(int)AssetBundleManager.DownType.TEXTURE2D,delegate(){BannerLoadEnd(index);});
			}
		}else{
			m_assetLoadCheck ++;
		}
	}
	
	// バナー画像読み込み完了
	private void BannerLoadEnd(int index){
		// The texture becomes a sprite over its full size with a centred pivot. The bundle data is
		// then removed from AssetBundleManager.
		Texture2D tmpTexture = (Texture2D)m_bannerAssetData[index]._asset;
		m_bannerSprite[index] = Sprite.Create(tmpTexture,new Rect(0,0,tmpTexture.width,tmpTexture.height),new Vector2(0.5f,0.5f));
		
		m_resouceManager.transform.GetComponent<AssetBundleManager>().RemoveAsset(m_bannerAssetData[index]._id);
		
		//全部ダウンロードできた場合
		if(index == m_bannerPageMax - 1){
			//バナーに設置
			m_bannerSpriteObj.transform.GetComponent<SlideBanner>().Init(m_bannerSprite,m_homeResponse.hresEbl,m_homeResponse.hresEbls);

			// This method adds to m_assetLoadCheck only when the callback for the last id arrives;
			// SlideBanner then receives the whole sprite array with hresEbl and hresEbls.
			m_assetLoadCheck ++;
		}
	}
	
	/*
	///////////////// セリフ /////////////////
	*/

	// セリフ初期化
	private void InitSerihu(){
		// The bubble lasts 5000 ms and stays hidden until SerihuDraw, which calls this again so
		// each line gets the full time.
		m_serihuManageData.serihuTime = 0;
		m_serihuManageData.serihuEndTime = 5000;
		m_serihuManageData.serihuStateFlg = false;
		m_serihuObj.SetActive(false);
	}

	// セリフ状態チェック
	private void SerihuCheck(int time){
		// Update passes whole milliseconds: at 60 fps that is 16 per frame, so 5000 is reached on
		// frame 313, about 5.2 s of real time.
		if(m_serihuManageData.serihuStateFlg == true){
			m_serihuManageData.serihuTime += time;
			if(m_serihuManageData.serihuTime >= m_serihuManageData.serihuEndTime){
				m_serihuManageData.serihuTime = 0;
				m_serihuManageData.serihuStateFlg = false;
				m_serihuObj.transform.GetComponent<Animator>().Play("TalkWindowOut_AN");
			}
		}
	}
	
	private void SerihuHide(){
		// Ends the bubble at once with its out animation; used before the coordinate screen and
		// before a screenshot.
		if(m_serihuManageData.serihuStateFlg == true){
			m_serihuManageData.serihuTime = 0;
			m_serihuManageData.serihuStateFlg = false;
			m_serihuObj.transform.GetComponent<Animator>().Play("TalkWindowOut_AN");
		}
	}
	
	// セリフ表示
	private void SerihuDraw(){
		// Runs only in NORMAL, after a tap on character 0 at position 0 or after its walk back
		// there. Clearing m_prevMotionId[0] before and after the motion makes this motion restart
		// and lets the next one restart too.
		if(m_homeState == (int)HOME_STATE.NORMAL){
			// セリフ表示開始
			InitSerihu();
			m_serihuManageData.serihuStateFlg = true;
			m_serihuObj.SetActive(true);
			m_serihuObj.transform.GetComponent<Animator>().Play("TalkWindowIn_AN");
			
			// わちゃわちゃしないよう格納前を参照してみる
			m_prevMotionId[0] = -1;
			
			if(SingletonMonoBehaviour<GlobalManager>.Instance.g_serihuData != null) {
				// The line number is 12 plus the truncated roll times 25. The same number picks
				// the voice, and that number minus one picks the text and motion entries. A roll
				// of 0.5 gives 24, so voice 24 plays with Serihu[23].
				int tmpSerihuNum = 12 + (int)(Random.value * 25);
				
                // アイドルのIdを取る
				int tmpIdolID = m_homeResponse.hresMd[0].mdIi;
				
				//キャラセリフボイス
				SingletonMonoBehaviour<GlobalManager>.Instance.SerihuVoicePlay(m_soundManager,tmpIdolID,tmpSerihuNum);
				
                // 文章取る
				string tmpSerihu = SingletonMonoBehaviour<GlobalManager>.Instance.g_serihuData[tmpIdolID].Serihu[(tmpSerihuNum - 1)];
				// <BR> in the line data becomes a line break for the TextMesh.
				tmpSerihu = tmpSerihu.Replace("<BR>","\n");
				m_serihuObj.transform.FindChild("F_TalkText").GetComponent<TextMesh>().text = tmpSerihu;

                // セリフに合わせたモーション再生
				SetCharPersonalityMotion(0,SingletonMonoBehaviour<GlobalManager>.Instance.g_serihuData[tmpIdolID].MotionId[tmpSerihuNum - 1]);
				
				Debug.Log("Serihu" + SingletonMonoBehaviour<GlobalManager>.Instance.g_serihuData[tmpIdolID].MotionId[tmpSerihuNum] + "," + SingletonMonoBehaviour<GlobalManager>.Instance.g_serihuData[tmpIdolID].VoiceId[tmpSerihuNum]);
				
			}else {

                // データない場合
				m_serihuObj.transform.FindChild("F_TalkText").GetComponent<TextMesh>().text = "テスト";
				// Without loaded line data, a fixed text and the SERIHU_TEST motion are used.
				SetCharPersonalityMotion(0,(int)GlobalDefine.HomeMotion.SERIHU_TEST);
			}
			
			// わちゃわちゃしないよう格納後を参照してみる
			m_prevMotionId[0] = -1;
		}
	}
	
	/*
	///////////////// ボタン表示非表示 /////////////////
	*/
	
	// ボタン表示、非表示
	private void HideChange(bool flg){
		// true slides the menu, status and both side panels in. m_hideFlg records the choice, true
		// meaning shown, which Update uses to restore the UI after HIDE.
		if(flg == true){
			m_hideObj[(int)HIDE_OBJ.MENU].transform.GetComponent<Animator>().Play("PositionMenuIn_AN");
			m_hideObj[(int)HIDE_OBJ.USER_STATUS].transform.GetComponent<Animator>().Play("StatusIn_AN");
			m_hideObj[(int)HIDE_OBJ.HOME_LEFT].transform.GetComponent<Animator>().Play("PositionLeftIn_AN");
			m_hideObj[(int)HIDE_OBJ.HOME_RIGHT].transform.GetComponent<Animator>().Play("PositionRightIn_AN");
		}else{
			m_hideObj[(int)HIDE_OBJ.MENU].transform.GetComponent<Animator>().Play("PositionMenuOut_AN");
			m_hideObj[(int)HIDE_OBJ.USER_STATUS].transform.GetComponent<Animator>().Play("StatusOut_AN");
			m_hideObj[(int)HIDE_OBJ.HOME_LEFT].transform.GetComponent<Animator>().Play("PositionLeftOut_AN");
			m_hideObj[(int)HIDE_OBJ.HOME_RIGHT].transform.GetComponent<Animator>().Play("PositionRightOut_AN");
		}
		
		m_hideFlg = flg;
	}
	
	// ツイッターボタン表示、非表示
	private void TwitterHideChange(bool flg){
		// Moves the same four panels as HideChange and the three shooting controls the opposite
		// way. It leaves m_hideFlg unchanged, so Update's click-to-restore does not react to the
		// tweet screen.
		if(flg == true){
			m_hideObj[(int)HIDE_OBJ.MENU].transform.GetComponent<Animator>().Play("PositionMenuIn_AN");
			m_hideObj[(int)HIDE_OBJ.USER_STATUS].transform.GetComponent<Animator>().Play("StatusIn_AN");
			m_hideObj[(int)HIDE_OBJ.HOME_LEFT].transform.GetComponent<Animator>().Play("PositionLeftIn_AN");
			m_hideObj[(int)HIDE_OBJ.HOME_RIGHT].transform.GetComponent<Animator>().Play("PositionRightIn_AN");
			
			m_twitterObj[(int)TWITTER_OBJ.HomeShooting].transform.GetComponent<Animator>().Play("RoomButtonDown_AN");
			m_twitterObj[(int)TWITTER_OBJ.HomeShooting_Left].transform.GetComponent<Animator>().Play("LiveStoryOut_AN");
			m_twitterObj[(int)TWITTER_OBJ.HomeShooting_Right].transform.GetComponent<Animator>().Play("LiveStoryOut_AN");
		}else{
			m_hideObj[(int)HIDE_OBJ.MENU].transform.GetComponent<Animator>().Play("PositionMenuOut_AN");
			m_hideObj[(int)HIDE_OBJ.USER_STATUS].transform.GetComponent<Animator>().Play("StatusOut_AN");
			m_hideObj[(int)HIDE_OBJ.HOME_LEFT].transform.GetComponent<Animator>().Play("PositionLeftOut_AN");
			m_hideObj[(int)HIDE_OBJ.HOME_RIGHT].transform.GetComponent<Animator>().Play("PositionRightOut_AN");
			
			m_twitterObj[(int)TWITTER_OBJ.HomeShooting].transform.GetComponent<Animator>().Play("RoomButtonUp_AN");
			m_twitterObj[(int)TWITTER_OBJ.HomeShooting_Left].transform.GetComponent<Animator>().Play("LiveStoryIn_AN");
			m_twitterObj[(int)TWITTER_OBJ.HomeShooting_Right].transform.GetComponent<Animator>().Play("LiveStoryIn_AN");
		}
	}

	/*
	///////////////// ムーブ /////////////////
	*/
	
	// 3Dキャラ表示、非表示のムーブ
	public void MoveIn() {
		// Shows the status, side panels and all three characters, and clears m_charHideFlg so
		// Update handles character taps again; the menu panel is left as it is. RoomScript gets
		// this method through setData, and CoordeSetting calls it directly.
		m_charHideFlg = false;
		m_hideObj[(int)HIDE_OBJ.USER_STATUS].transform.GetComponent<Animator>().Play("StatusIn_AN");
		m_hideObj[(int)HIDE_OBJ.HOME_LEFT].transform.GetComponent<Animator>().Play("PositionLeftIn_AN");
		m_hideObj[(int)HIDE_OBJ.HOME_RIGHT].transform.GetComponent<Animator>().Play("PositionRightIn_AN");
		
		for(int i = 0;i < m_load3dCharAdapter.Length;i++){
			m_load3dCharAdapter[i].getGameCharacterManager().SetVisible(true);
		}
	}
	
	public void MoveOut() {
		// Counterpart of MoveIn: hides the same panels and characters, and sets m_charHideFlg so
		// Update stops handling taps.
		m_charHideFlg = true;
		m_hideObj[(int)HIDE_OBJ.USER_STATUS].transform.GetComponent<Animator>().Play("StatusOut_AN");
		m_hideObj[(int)HIDE_OBJ.HOME_LEFT].transform.GetComponent<Animator>().Play("PositionLeftOut_AN");
		m_hideObj[(int)HIDE_OBJ.HOME_RIGHT].transform.GetComponent<Animator>().Play("PositionRightOut_AN");
		
		for(int i = 0;i < m_load3dCharAdapter.Length;i++){
			m_load3dCharAdapter[i].getGameCharacterManager().SetVisible(false);
		}
	}
	
	/*
	///////////////// 3Dキャラクリック /////////////////
	*/
	private void CharClickCallback(int index,int param){
		// The click callback only records the tap. Update picks one tap per frame, after cooldown
		// filtering, and then calls CharClickEvent.
		m_touchFlg[index] = true;
		m_touchParam[index] = param;
	}
	
	// 3Dキャラクリックイベント
	private void CharClickEvent(int index,int param){
		// Taps on a walking character are ignored.
		if(IsMoving(index) == true) {
			return;
		}else {
			Debug.Log("Index:"+index+",CharClick:"+param);
			//0はタッチのみ
			if(index == 0){
				// If character 0 stands at talk spot 2, a tap makes it leave the talk: the talker
				// count drops, and it walks along {MOVE,8,1,922,...} to position 0 (0.922 s at
				// speed 1) with its special flag on. It then shows a line. m_talkModeFlg stays up,
				// so the other two keep talking.
				if(IsCurrentPosIndex(index,2)){
					m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(2),false,100,0);
					
					//0番の子の移動先をここで調整
					m_talkCharNum --;
					
					int posId = m_charPosIndex[index];
					// キャラ動作内の出口を取得
					for(int p = 0; p < m_homeCharAc[posId].charAc.GetLength(0);p++) {
						// キャラ動作内の出口が指定の位置だったら
						if((m_homeCharAc[posId].charAc[p,(int)MOTION_DATA.POSTION] - 1) != 0) {
							continue;
						}else {
							// モーションスペシャル
							m_specialMotionFlg[index] = true;
							
							// 移動処理
							SetMoveToWalk(index, p, delegate() {
								m_specialMotionFlg[index] = false;
								SerihuDraw();
							});
							break;
						}
					}
				}else{
					// Elsewhere, character 0 shows a line at once when at position 0, otherwise
					// walks back first; positions 1, 2 and 3 each have a row leading to 0.
					m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(2),false,100,0);
					
					// 定位置にいればそのままセリフ表示
					if(m_currentCharPosIndex[index] == 0) {
						SerihuDraw();
					}else {
						int posId = m_charPosIndex[index];
						
						// キャラ動作内の出口を取得
						for(int p = 0; p < m_homeCharAc[posId].charAc.GetLength(0);p++) {
							// キャラ動作内の出口が指定の位置だったら
							if((m_homeCharAc[posId].charAc[p,(int)MOTION_DATA.POSTION] - 1) != 0) {
								continue;
							}else {
								// モーションスペシャル
								m_specialMotionFlg[index] = true;
								
								// 移動処理
								SetMoveToWalk(index, p, delegate() {
									m_specialMotionFlg[index] = false;
									SerihuDraw();
								});
								break;
							}
						}
					}
				}
			}else if(index == 1 || index == 2){
				// With three talkers, a tap on character 1 or 2 is handled as a tap on character
				// 0, which then leaves. In a two-way talk the tap interrupts, unless character 0
				// is walking to the talk spot.
				if(m_talkModeFlg == true){
					//会話モード中
					if(m_talkCharNum == CHAR_3D_MAX){
						// 3人会話中はキャラ0のタッチとして処理
						CharClickEvent(0,param);
					}else{
						//何かうごいてたら無視
						if(m_charPosIndex[0] == 2 && IsMoving(0)){
							return;
						}

						// 会話キャンセル
						m_talkModeFlg = false;
						
						m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(2),false,100,0);
						// Both talkers turn to angle 0 and play face 9 once (waitFlg false) with
						// their special flag on. When that ends, the flag clears, which TalkMode's
						// resume wait watches for, and a tap cooldown starts.
						for (int i = 1; i <= 2; i++) {
							// キャラスペシャルモード
							int charNum = i;
							m_load3dCharAdapter[charNum].getGameCharacterManager().SetCharacterRotation(Vector3.zero);
							m_prevMotionId[charNum] = -1;
							m_specialMotionFlg[charNum] = true;
							SetCharPersonalityMotionNoTime(charNum,9,false,delegate() {
								m_prevMotionId[charNum] = -1;
								m_specialMotionFlg[charNum] = false;
								StartCoroutine(TouchCancelTime(charNum,TOUCH_COOL_TIME));
							});
						}
					}
					
				}else{
					// Outside a conversation, characters 1 and 2 play a touch motion unless they
					// stand at their talk spots 5 and 11.
					if(index == 1){
						// 指定位置以外ならタッチモーション
						if(IsCurrentPosIndex(index,5) == false){
							m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(2),false,100,0);
							SetCharTouchMotion(index);
						}
					}else{
						// 指定位置以外ならタッチモーション
						if(IsCurrentPosIndex(index,11) == false){
							m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(2),false,100,0);
							SetCharTouchMotion(index);
						}
					}
				}
			}
		}
	}

	// ルームデータロード完了
	private void RoomLoadEnd(){
		// The room items' share of the three load steps.
		m_assetLoadCheck ++;
	}
	
	/*
	///////////////// 通信 /////////////////
	*/
	
	// ホーム情報取得終了
	private void HomeConnectEnd(){
		// With a login bonus, the dialog leads to the login-bonus scene and Init is never called,
		// so the scene stays in LOAD with m_assetLoadCheck at 0.
		m_homeResponse = new HomeResponse();
		m_homeResponse.setData(m_homeMethodConnect.resultData);
		
		if(m_homeResponse.hresLf == (int)HomeResponse.LoginBonusOccurredType.Occurred){
			FadeInOut.DrawDialog(DialogTextData.TextData[174],() => StartCoroutine(MoveLoginBonusScene()));
		}else{
			Init();
		}
	}
	
	private IEnumerator MoveLoginBonusScene(){
		// After 0.3 s, FadeInOut.Fading is cleared and the login-bonus scene loads with a fade
		// time of 0.
		yield return new WaitForSeconds(0.3f);
		FadeInOut.SceneChangeWaitFlagSetting(true);
		FadeInOut.Fading = false;
		FadeInOut.LoadSceneFade(SceneDataList.GetSceneName(SceneDataList.SCENE_ID.LoginBonus),0.0f,Color.white);
	}
	
	// ルーム情報取得終了
	private void RoomMethodConnectEnd(){

	}
	
	// ニュース情報取得終了
	private void NewsMethodConnectEnd(){
		// Also fills the data that the LOAD check and NewsDialogCheck read later.
		m_newsResponse = new NewsResponse();
		m_newsResponse.setData(m_newsMethodConnect.resultData);
		
		// 誕生日をチェックしてIndexを格納 見つかったら抜ける
		string birthDayCutInString = string.Empty;
		// The first item with a non-empty nresNbt and the Open flag supplies the cut-in text and
		// news id. nresNbt and nresNpf are read at the same index as nresNi. With no match, the
		// cut-in is initialised with an empty string.
		for (int i = 0; i < m_newsResponse.nresNi.Length; i++) {
			// 誕生日カットインに含まれている場合
			if(!string.IsNullOrEmpty(m_newsResponse.nresNbt[i]) && m_newsResponse.nresNpf[i] == (int)NewsResponse.NpfType.Open){
				m_birthdayNewsId = m_newsResponse.nresNi[i];
                birthDayCutInString = m_newsResponse.nresNbt[i];
				break;
			}
		}
		
        // ニュースText渡して上げる
		m_birthdayCutInScript.Init(birthDayCutInString);
	}
	
	///////////////// ツイート /////////////////
	
	// ツイッター連携確認
	private void TwitterConnect() {
		// The stored token state decides the path: unclear asks the server first, existing goes
		// straight to the screenshot, and any other value does nothing.
		if(m_homeResponse.hresTrf == (int)HomeResponse.HresTResponse.AccessTokenExistenceFlgUnclear) {
			// アクセストークン確認通信
			m_homeTwitterMethodConnect.m_data.creqUi = SingletonMonoBehaviour<GlobalManager>.Instance.UserId;
			m_homeTwitterMethodConnect.m_data.creqSi = SingletonMonoBehaviour<GlobalManager>.Instance.SessionId;
			m_homeTwitterMethodConnect.m_data.creqWi = SingletonMonoBehaviour<GlobalManager>.Instance.WorldId;
			
			m_homeTwitterMethodConnect.connect(new BaseConnect.onComplete(TwitterConnectEnd), true);
			
		}else if(m_homeResponse.hresTrf == (int)HomeResponse.HresTResponse.AccessTokenExistenceFlgExistence) {
			// アクセストークンを持っている
			StartCoroutine(ScreenShotToTweet());
		}
	}
	
	// ツイッター連携通信終了
	private void TwitterConnectEnd(){
		// The common part of the reply refreshes the status display. Marking the token as existing
		// makes later tweets skip this request.
		GameCommonResponse general = new GameCommonResponse();
		general.setData(m_homeTwitterMethodConnect.resultData);
		
		// ステータス更新
		m_userStatus.setUserData(general.gcresUd,general.cresSt);
		m_homeResponse.hresTrf = (int)HomeResponse.HresTResponse.AccessTokenExistenceFlgExistence;
		StartCoroutine(ScreenShotToTweet());
	}
	
	/*
	///////////////// コーディネート /////////////////
	*/
	
	// コーデから帰ってくる
	private void backCoordinate(){
		// Given to CoordinateDraw as its return callback, so leaving the coordinate screen runs
		// the OUT branch.
		StartCoroutine(CoordeSetting((int)COODE_STATUS.OUT));
	}
	
	/*
	///////////////// ニュース系ダイアログ /////////////////
	*/
	
	private IEnumerator NewsDialogCheck(){
		// Opens the detail dialog for each Open item in order, one at a time. The loop yields a
		// frame per check until CallBackDialog's delayed reset lets the next item through. For
		// flags [Open, other, Open] it shows items 0 and 2, waits for the last one to close, then
		// opens the list dialog.
		int index = 0;
		int indexMax = 0;
		indexMax = m_newsResponse.nresNpf.Length;
		
		if(indexMax != 0){
			while(index < indexMax){
				if(m_newsResponse.nresNpf[index] == (int)NewsResponse.NpfType.Open){
					//ダイアログ開いていなかったら開く
					if(m_openNewsDialog == false){
						m_openNewsDialog = true;
						// The dialog object is looked up by name each time it is needed.
						GameObject.Find("Dialog_0101").GetComponent<NewsDialog>().OpenDetailDialog(m_newsResponse,index,CallBackDialog);
						index += 1;
					}
					yield return 0;
				}else{
					index += 1;
				}
			}
			
			//最後に表示したニュースが開いている状態だったら
			while(m_openNewsDialog){
				yield return 0;
			}
		}
		
		// The list dialog opens even when no item was Open; its close runs NewsClose.
		GameObject.Find("Dialog_0101").GetComponent<NewsDialog>().DrawDialog(m_newsResponse,NewsClose);
	}
	
	private void NewsClose(){
		// This unlocks the greeting and reward voices in Update.
		m_newsCloseCheck = true;
	}
	
	private void CallBackDialog(){
		Debug.Log("DialogClose");
		// The next detail dialog can open only 0.33 s after the previous one reports closed, when
		// DialogClose clears m_openNewsDialog.
		StartCoroutine(DialogClose());
	}
	
	private IEnumerator DialogClose(){
		yield return new WaitForSeconds(0.33f);
		m_openNewsDialog = false;
	}
	
	/*
	///////////////// コーデ移動系 /////////////////
	*/

	private IEnumerator CoordeSetting(int type){
		if(type == (int)COODE_STATUS.IN){
			// IN loads the hresPid.idMd model into adapter 0 at the origin and waits for it.
			// CallMove then gets 300, MoveOut, a step that opens the coordinate screen with
			// backCoordinate as its return, and CoordinateScript.LoadCheck and MoveIn.
			m_load3dCharAdapter[0].Load(m_homeResponse.hresPid.idMd,new Vector3(0,0,0),null,null);
			while(!m_load3dCharAdapter[0].LoadCheck()){
				yield return null;
			}

			// ロード終わったらMoveout
			StartCoroutine(SingletonMonoBehaviour<GlobalManager>.Instance.CallMove(300,MoveOut,delegate(){
				m_coordinate.CoordinateDraw(m_load3dCharAdapter[0],m_homeResponse.hresPid,backCoordinate);
			},m_coordinate.LoadCheck,m_coordinate.MoveIn,null));
		}else if(type == (int)COODE_STATUS.OUT){
            // ここで新しいモデルデータ取っとかないとバグるな
			if(m_coordinate.GetHomeModelData() != null){
				// Model data returned by the coordinate screen replaces hresMd[0]. The motion
				// methods read mdPi and mdIi from hresMd, so character 0 then uses the new data.
				m_homeResponse.hresMd[0] = m_coordinate.GetHomeModelData();
			}
			
			// モデル再ロード
			m_load3dCharAdapter[0].Load(m_homeResponse.hresMd[0],new Vector3(0,0,0),null,null);
			
			while(!m_load3dCharAdapter[0].LoadCheck()){
				yield return null;
			}
			
			// Only after the reload does the scene return to NORMAL. Initialize3D then places all
			// three characters at their start positions, and MoveIn shows them.
			m_homeState = (int)HOME_STATE.NORMAL;
			Initialize3D();
			MoveIn();
		}
	}
}
