/*
 * Runs the rhythm-game tutorial: depending on a statically chosen mode it shows a
 * timing-calibration screen, the note game, or both in sequence. Start finds the scene objects,
 * hooks the pause button and begins an asset-bundle load for the lane line sprite, then picks the
 * path. The game path ends in TutorialGameStart, which binds the lane touch events and opens the
 * first explanation dialog. Update then drives a small state machine. Dialog callbacks set INIT,
 * INIT launches a coroutine that starts the music and the note clock, and PLAY feeds timestamped
 * presses, releases and flicks to NotesScript until 18 seconds pass. Each finished stage advances
 * a dialog index and a stage number until the last dialog returns to the stored back scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TutorialGameScene : MonoBehaviour {
	/// <summary>
	/// STOP stops BGM every frame, INIT starts one init coroutine, PLAY advances notes, and WAIT
	/// idles until a dialog callback changes the state.
	/// </summary>
	private enum TutorialState {
		STOP = 1,
		INIT,
		PLAY,
		WAIT
	};

	public enum SceneType {		// チュートリアル内でのシーンタイプ
		Full,					// タイミング合わせ＋ゲームの通しプレイ
		TimingOnly,				// タイミング合わせのみ
		GameOnly				// ゲームのみ
	};

	/// <summary>
	/// 実際のシーンのタイプ
	/// </summary>
	static SceneType m_sceneType;
	/// <summary>
	/// Static, so a value set through SetSceneType before this scene loads survives the load; if it
	/// is never set it reads Full, the enum's zero value.
	/// </summary>
	public static SceneType g_sceneType {
		get {
			return m_sceneType;
		}
		private set {
			m_sceneType = value;
		}
	}

	private TutorialState m_tutorialState;

	/// <summary>
	/// チュートリアル中断時に戻る画面
	/// </summary>
	private static SceneDataList.SCENE_ID m_backScene = SceneDataList.SCENE_ID.TutorialCharm;
	/// <summary>
	/// Scene that MoveScene fades to on quit or on finishing; TutorialCharm until SetSceneType
	/// replaces it.
	/// </summary>
	public static SceneDataList.SCENE_ID g_backScene {
		get {
			return m_backScene;
		}
		private set {
			m_backScene = value;
		}
	}

	/// <summary>
	/// Both values are static, so calling this before loading the scene chooses how Start proceeds
	/// and where MoveScene returns.
	/// </summary>
	public static void SetSceneType(SceneType sceneType, SceneDataList.SCENE_ID backScene) {
		g_sceneType = sceneType;
		g_backScene = backScene;
	}
	
	//Note Touch
	private enum NOTES_BUTTON_NUM
	{
		/// <summary>
		/// Lane indices: 0 is the left lane, 1 the right, and MAX (2) sizes every per-lane array;
		/// the same 0/1 is passed as the lane to NotesTimeList.SetList.
		/// </summary>
		BUTTON1 = 0,
		BUTTON2,
		MAX
	};
	public GameObject m_tapNotesLeft;
	public GameObject m_tapNotesRight;

	public enum MOUSE_MOVEFLG {
		none = 0,
		xPlus,
		xMinus,
		yPlus,
		yMinus
	}

	public enum NOTES_EVALUATE {
		NONE = -1,
		PERFECT = 0,
		GOOD,
		BAD,
		MISS,
		MAX
	};

	public enum NOTES_TYPE_EVALUATE {
		TAP = 1,
		HOLD,
		SLIDE,
		DOUBLE
	};
	
	private NotesScript m_notesScript;
		  
	/// <summary>
	/// Stage length on the note clock: once milliSec reaches 18000 (18 s) the stage stops and is
	/// judged.
	/// </summary>
	private int m_MusicEnd = 18000;

	/// <summary>
	/// Set by ButtonDown on a press and cleared at the end of each PLAY frame, so it is true only
	/// in the frame of the press; dragCheck uses it to tell a fresh press from a release.
	/// </summary>
	private bool[] m_tapFlg = new bool[(int)NOTES_BUTTON_NUM.MAX];

	/// <summary>
	/// Per-lane flick tracking: where the press started, which finger made it, whether the lane is
	/// still held, and whether this press already produced a flick.
	/// </summary>
	private struct SlideData {
		public Vector3 startMousePos;
		public bool mouseDragFlg;
		public bool mouseDownFlg;
		public int fingerId;
	}
	
	/// <summary>
	/// Minimum travel in screen pixels, on either axis, before a held touch counts as a flick.
	/// </summary>
	static float m_mouseMove = 10.0f;
	private SlideData[] m_slideData;
	private bool[] m_mouseUpFlg; //スライド処理を終了させる
	
	private bool m_doublLeftFlg = false;//左のフリックが反応している
	private bool m_doublRightFlg = false;
	private int m_doubleCount = 0;
		
	private float startTime;				// 開始時刻 
	private int milliSec;				// ゲーム内での経過時間
		
	public GameObject m_dialog0003;
	public GameObject m_dialog0902;

	/// <summary>
	/// Stage number handed to NotesScript.SetTutorialData; it starts at 1 and rises by one with
	/// each NextDialogDraw.
	/// </summary>
	private int m_notesState;

	private BGMEffectManager m_soundManager;
	/// <summary>
	/// Tutorial dialog page per stage, indexed by m_tutoriDialogIndex; the last entry is shown
	/// after the final stage, before leaving.
	/// </summary>
	private int[] m_tutoriDialogIndexArr = new int[] {1,2,3,4,33};
	private int m_tutoriDialogIndex;

    // アンカー取得
    public GameObject m_anchor;  
    public GameObject m_rightAnchor;
    public GameObject m_leftAnchor;

	//ゲームオブジェクト
	private GameObject m_holdNotes;
	private GameObject m_tapNotes;
	private GameObject m_slideNotes;
	private GameObject m_doubleNotes;
	private GameObject m_timeSetting;
	private GameObject m_pauseButton;

	//クラス
	private TimeSettingScene m_timeSettingScene;
	private IEnumerator m_timeSettingUpdate;

	// ノーツライン用
	private AssetBundleManager m_assetBundleManager;

	private List<AssetBundleData> m_notesLineList;
	private Sprite[] m_notesLineSprite;

	private GameObject[] m_touchBarEffect;
	private GameObject[] m_flickEffect;

	void Start () {
		m_notesTimeList = new NotesScript.NotesTimeList();
		// Multi-tap stays off during calibration and is turned on in TutorialGameStart.
		GlobalManager.Instance.setTk2dUIManagerUserMultiTap(false);

		m_soundManager = GameObject.Find("SoundManager").GetComponent<BGMEffectManager>();
		m_notesScript = GetComponent<NotesScript>();

		m_timeSettingScene = GetComponent<TimeSettingScene>();

		// WAIT keeps Update idle until a dialog callback sets INIT.
		ChangeState(TutorialState.WAIT);

		// object取得
		m_holdNotes = m_anchor.transform.FindChild("HoldNotes").gameObject;
		m_tapNotes = m_anchor.transform.FindChild("TapNotes").gameObject;
		m_slideNotes = m_anchor.transform.FindChild("SlideNotes").gameObject;
		m_doubleNotes = m_anchor.transform.FindChild("DobleNotes").gameObject;
		m_timeSetting = m_anchor.transform.FindChild("TimeSetting").gameObject;

		//一時停止ボタンの取得
		m_pauseButton = m_rightAnchor.transform.FindChild("AlwaysObject_Right/B_PracticeSkip").gameObject;
		tk2dUIItem pauseClick = m_pauseButton.GetComponent<tk2dUIItem>();
		pauseClick.OnClick += () =>		// OnClick が呼ばれたら ButtonClickメソッドを呼び出すように登録
		{
			ButtonClick("pause");
		};
		
		// アセットバンドル読み込み
		string[] fileName;

		fileName = new string[1];
		for (int i = 0; i < 1; ++i) {
			fileName[i] = GlobalManager.Instance.GetPrefabFilename(57, i + 1);
		}
		// ノーツライン
		Debug.Log("notesline url = " + GlobalManager.Instance.assetUrl + GlobalManager.Instance.GetAssetFileName(57, 1));
		m_assetBundleManager = GameObject.Find("ResourceManager").GetComponent<AssetBundleManager>();
		// Loading is asynchronous; NotesLineEnd reads m_notesLineList once the callback fires.
		m_notesLineList = m_assetBundleManager.BeginMultiLoad(GlobalManager.Instance.assetUrl + GlobalManager.Instance.GetAssetFileName(57, 1), fileName, 1, new Callback(NotesLineEnd));

		//effect
		m_touchBarEffect = new GameObject[(int)NOTES_BUTTON_NUM.MAX];

		m_touchBarEffect[(int)NOTES_BUTTON_NUM.BUTTON1] = m_leftAnchor.transform.FindChild("HideObject_Left/B_GuideLeft/BarEmission").gameObject;
		m_touchBarEffect[(int)NOTES_BUTTON_NUM.BUTTON2] = m_rightAnchor.transform.FindChild("HideObject_Right/B_GuideRight/BarEmission").gameObject;
		m_flickEffect = new GameObject[(int)NOTES_BUTTON_NUM.MAX];
		m_flickEffect[(int)NOTES_BUTTON_NUM.BUTTON1] = m_leftAnchor.transform.FindChild("HideObject_Left/B_GuideLeft/FrickDirection").gameObject;
		m_flickEffect[(int)NOTES_BUTTON_NUM.BUTTON2] = m_rightAnchor.transform.FindChild("HideObject_Right/B_GuideRight/FrickDirection").gameObject;

		// Cleared here and set again in MoveScene before the fade to the back scene.
		FadeInOut.SceneChangeWaitFlagSetting(false);

		// TimingOnly shows only calibration, started after one second; GameOnly skips it; Full
		// runs the calibration loop, which ends by calling TutorialGameStart.
		if (g_sceneType == SceneType.TimingOnly) {
			TimeSettingInit();
			StartCoroutine(GlobalManager.Instance.CallWaitSec(1, m_timeSettingScene.TimeSettingStartEx));
		} else if (g_sceneType == SceneType.GameOnly) {
			TutorialGameStart();
		} else {
			m_timeSettingUpdate = TimeSettingUpdate();
			StartCoroutine(m_timeSettingUpdate);
		}
	}

	void Update () {
		switch (m_tutorialState) {

		case TutorialState.STOP :
			// Runs every frame while stopped, keeping the music off between stages and during
			// dialogs.
			m_soundManager.BGMAudioStop();
			break;

		case TutorialState.INIT :			// 初期化
			// The coroutine is started once, because the state moves to WAIT in the same frame;
			// TutorialStateInit itself later sets PLAY.
			StartCoroutine(TutorialStateInit());
			ChangeState(TutorialState.WAIT);
			break;

		case TutorialState.PLAY :			// プレイ中
			//経過時間を精査
			milliSec = (int)((Time.time - startTime) * 1000);
			m_notesScript.NotesCheck(m_notesTimeList);
			bool endFlg = m_notesScript.NotesDraw(milliSec);
			
			// Cleared after the notes are judged, so a press flag lasts one frame and a later
			// release goes through the travel measurement in dragCheck.
			m_tapFlg[(int)NOTES_BUTTON_NUM.BUTTON1] = false;
			m_tapFlg[(int)NOTES_BUTTON_NUM.BUTTON2] = false;
			m_mouseUpFlg[(int)NOTES_BUTTON_NUM.BUTTON1] = false;
			m_mouseUpFlg[(int)NOTES_BUTTON_NUM.BUTTON2] = false;
			
			if (milliSec >= m_MusicEnd) {
				ChangeState(TutorialState.STOP);

				// A full combo moves on to the next stage; otherwise a dialog lets the player
				// retry the same stage or skip to the next.
				if (m_notesScript.GetComboNum() == m_notesScript.GetMaxComboNum()) {	//FULL　ｺﾝﾎﾞ
					NextDialogDraw();
				}
				else  {										// FULLｺﾝﾎﾞ失敗
					m_dialog0003.GetComponent<MessageDialog>().DrawDialog(DialogTextData.TextData[79], () => {
						ReplayDialogCallback("ok");
					}, () => {
						ReplayDialogCallback("cansel");
					});
				}
			}
			break;
			
		case TutorialState.WAIT :		// 処理を止める
			break;
		}
	}

	/// <summary>
	/// 初期化処理
	/// </summary>
	/// <returns>The state init.</returns>
	private IEnumerator TutorialStateInit() {
		// With a non-negative delay the music starts first and the note clock waits delay seconds.
		// With a negative one the clock starts at once and the music follows, since WaitSecond
		// returns at its first check when timer 0 already exceeds the time.
		if (GlobalManager.Instance.g_audioDelay >= 0)
		{
			m_soundManager.BGMAudioPlay(true);
			yield return StartCoroutine(WaitSecond(GlobalManager.Instance.g_audioDelay));
		}
		// Hands the current stage number to NotesScript before the clock starts.
		m_notesScript.SetTutorialData(m_notesState);
		startTime = Time.time;
		ChangeState(TutorialState.PLAY);

		if (GlobalManager.Instance.g_audioDelay < 0)
		{
			yield return StartCoroutine(WaitSecond(GlobalManager.Instance.g_audioDelay));
			m_soundManager.BGMAudioPlay(true);
		}
	}

	// 待ち時間
	private IEnumerator WaitSecond(float time)
	{
		// Counts scaled frame time, so the wait halts while timeScale is 0; the timer must exceed
		// time, e.g. 0.05 s with 0.02 s frames ends after three frames (0.06).
		if (time == 0)
		{
			yield break;
		}

		float timer = 0;
		while (true)
		{
			if (timer > time)
			{
				break;
			}
			yield return null;
			timer += Time.deltaTime;
		}
	}

	/// <summary>
	/// TutorialStateを変更
	/// </summary>
	/// <param name="state">State.</param>
	private void ChangeState(TutorialState state) {
		m_tutorialState = state;
	}

	private void ButtonClick(string name) {
		Debug.Log(name + ":Click");
		if (name == "pause") {			// 一時停止
			// The dialog is drawn first; PauseCheck freezes time and music one frame later.
			m_dialog0003.GetComponent<MessageDialog>().DrawDialogNoAnime(DialogTextData.TextData[131], PauseDialogOk, PauseDialogCansel);
			StartCoroutine(PauseCheck());		// ポーズ状態改め
		}
	}

	private IEnumerator PauseCheck() {
		yield return null;
		Time.timeScale = 0;
		m_soundManager.BGMAudioPause (true);
	}

	private void PauseDialogOk() {
		// timeScale is global and persists across scene loads, so it is restored before leaving.
		Time.timeScale = 1;
		MoveScene();
	}

	private void PauseDialogCansel() {
		m_soundManager.BGMAudioPause (false);
		Time.timeScale = 1;
		// If the calibration screen was running, it is stopped and restarted in the same mode the
		// scene was opened in.
		if (m_timeSettingScene.StartFlg) {
			m_timeSettingScene.TimeSettingStop ();
			if (m_sceneType == SceneType.TimingOnly) {
				m_timeSettingScene.TimeSettingStartEx ();
			}
			else {
				m_timeSettingScene.TimeSettingStart (null);
			}
		}
	}
	
	private void ButtonDown(string name) {
		Debug.Log(name);
		Debug.Log("down sec = " + milliSec);

		if (m_tutorialState == TutorialState.PLAY) {
			if (name == "tapLeft") {
					m_tapFlg[(int)NOTES_BUTTON_NUM.BUTTON1] = true;
					m_slideData [(int)NOTES_BUTTON_NUM.BUTTON1].mouseDownFlg = true;
				m_doublLeftFlg = true;
				m_touchBarEffect[(int)NOTES_BUTTON_NUM.BUTTON1].GetComponent<Animator>().Play("BarEmissionTouch_AN");

				// Logs a press (code 1) for lane 0 at the current note time; ButtonUp logs code 2
				// for a release.
				m_notesTimeList.SetList(0, milliSec, 1);

				dragCheck ((int)NOTES_BUTTON_NUM.BUTTON1);
			}
			if (name == "tapRight") {
					m_tapFlg[(int)NOTES_BUTTON_NUM.BUTTON2] = true;
					m_slideData [(int)NOTES_BUTTON_NUM.BUTTON2].mouseDownFlg = true;
					m_touchBarEffect[(int)NOTES_BUTTON_NUM.BUTTON2].GetComponent<Animator>().Play("BarEmissionTouch_AN");
				m_doublRightFlg = true;

				m_notesTimeList.SetList(1, milliSec, 1);

				dragCheck ((int)NOTES_BUTTON_NUM.BUTTON2);
			}
		}
	}

	/// <summary>
	/// 短押しと長押しで呼ばれる方が変わる
	/// </summary>
	/// <param name="name"> 送りたい場所となまえ</param>
	private void ButtonUp(string name) {

		Debug.Log ("upName = " + name);
		if (m_tutorialState == TutorialState.PLAY) {
			
			// dragCheck runs before mouseDownFlg is cleared, because it only measures travel while
			// the lane is still marked held.
			if (name == "upLeft") {
				dragCheck ((int)NOTES_BUTTON_NUM.BUTTON1);
				m_mouseUpFlg[(int)NOTES_BUTTON_NUM.BUTTON1] = true;
				
				m_slideData [(int)NOTES_BUTTON_NUM.BUTTON1].mouseDownFlg = false;
				
				m_touchBarEffect[(int)NOTES_BUTTON_NUM.BUTTON1].GetComponent<Animator>().Play("BarEmissionTouchOut_AN");

				m_notesTimeList.SetList(0, milliSec, 2);
			} else if (name == "upRight") {				// 指を離した
				dragCheck ((int)NOTES_BUTTON_NUM.BUTTON2);
				m_mouseUpFlg[(int)NOTES_BUTTON_NUM.BUTTON2] = true;
				m_slideData [(int)NOTES_BUTTON_NUM.BUTTON2].mouseDownFlg = false;

				m_touchBarEffect[(int)NOTES_BUTTON_NUM.BUTTON2].GetComponent<Animator>().Play("BarEmissionTouchOut_AN");

				m_notesTimeList.SetList(1, milliSec, 2);
			}
		}
	}
	
	/// <summary>
	/// Returns the MOUSE_MOVEFLG of a detected flick, or none. On a fresh press it stores the
	/// newest touch's finger and position. Otherwise, for a held lane with no flick yet, it
	/// measures that finger's travel.
	/// </summary>
	private int dragCheck(int buttonNum) {
		if (m_tapFlg [buttonNum]) {
			
			// The press is taken to be the most recent entry in Input.touches.
			m_slideData [buttonNum].fingerId = Input.touches [Input.touchCount - 1].fingerId;
			m_slideData [buttonNum].startMousePos = new Vector3 (Input.touches[Input.touchCount -1].position.x, Input.touches[Input.touchCount -1].position.y, Input.mousePosition.z);
			m_slideData [buttonNum].mouseDragFlg = false;
		} else if (m_slideData [buttonNum].mouseDownFlg && !m_slideData[buttonNum].mouseDragFlg) {
			Vector2 touchPos = new Vector2 (0, 0);
			// If no current touch has the stored fingerId, touchPos stays (0,0).
			for (int i = 0; i < Input.touchCount; i++) {
				if (m_slideData [buttonNum].fingerId == Input.touches [i].fingerId) {
					touchPos = Input.touches [i].position;
				}
			}
			int moveFlg = (int)MOUSE_MOVEFLG.none;
			Vector3 mouseMovePos;
			Vector3 mouseMove = new Vector3 (touchPos.x, touchPos.y, Input.mousePosition.z);
			mouseMovePos = mouseMove - m_slideData [buttonNum].startMousePos;
			int flagx = (int)MOUSE_MOVEFLG.xPlus;
			int flagy = (int)MOUSE_MOVEFLG.yPlus;
			float distx = mouseMovePos.x;
			float disty = mouseMovePos.y;
			if (distx < 0) {
				distx *= -1;
				flagx = (int)MOUSE_MOVEFLG.xMinus;
			}
			if (disty < 0) {
				disty *= -1;
				flagy = (int)MOUSE_MOVEFLG.yMinus;
			}
			
			// Example: start (100,200) and now (88,205) give distx 12 with xMinus and disty 5; 12
			// >= 10 and x dominates, so the result is xMinus. Equal distances pick the y
			// direction.
			if (distx >= m_mouseMove || disty >= m_mouseMove) {
				m_slideData [buttonNum].startMousePos = mouseMove;
				// Setting mouseDragFlg allows one flick per press; the next press clears it.
				m_slideData [buttonNum].mouseDragFlg = true;
				
				//最大移動距離(X)＞最大移動距離(Y)
				if (distx > disty) {
					Debug.Log("moveFlagX = " + flagx);
					moveFlg = flagx;
				}
				//最大移動距離(X)＜最大移動距離(Y)
				else {
					Debug.Log("moveFlagY = " + flagy);
					moveFlg = flagy;
				}

				int notesEvaluate = -1;
				
				//フリックノーツ
				if (moveFlg == (int)MOUSE_MOVEFLG.xMinus) {
					notesEvaluate = 3;
				} else if (moveFlg == (int)MOUSE_MOVEFLG.xPlus) {
					notesEvaluate = 4;
				} else if (moveFlg == (int)MOUSE_MOVEFLG.yPlus) {
					m_flickEffect[buttonNum].GetComponent<Animator>().Play("FrickDirectionUp_AN");
					notesEvaluate = 5;
				} else if (moveFlg == (int)MOUSE_MOVEFLG.yMinus) {
					m_flickEffect[buttonNum].GetComponent<Animator>().Play("FrickDirectionDown_AN");
					notesEvaluate = 6;
				}

				m_notesTimeList.SetList(buttonNum, milliSec, notesEvaluate);
				return moveFlg;
			}
			
		}
		return (int)MOUSE_MOVEFLG.none;
	}

	/// <summary>
	/// 時間合わせ用の画面初期化
	/// </summary>
	private void TimeSettingInit() {
		// Hides the pause button, every note group, the timing object and both lane anchors.
		m_pauseButton.SetActive(false);
		m_holdNotes.SetActive(false);
		m_tapNotes.SetActive (false);
		m_slideNotes.SetActive (false);
		m_doubleNotes.SetActive (false);
		m_timeSetting.SetActive (false);
		m_notesScript.m_leftAnchor.SetActive (false);
		m_notesScript.m_rightAnchor.SetActive (false);
	}
	
	/// <summary>
	/// Repeats calibration until TimeSettingScene reports completion without AgainFlg, then starts
	/// the game; a retry waits one extra frame before reinitialising.
	/// </summary>
	IEnumerator TimeSettingUpdate() {
		while (true) {
			TimeSettingInit();
			m_timeSettingScene.TimeSettingStart (TimeSettingEndCallback);
			while (!m_timeSettingScene.CompliteFlg) {
				yield return null;
			}
			
			if (m_timeSettingScene.AgainFlg) {
				yield return null;
			}
			else {
				break;
			}
		}
		TutorialGameStart();
	}

	/// <summary>
	/// 時間合わせ終了後のゲーム画面初期化
	/// </summary>
	private void TutorialGameStart() {
		// Reverses TimeSettingInit but leaves the timing object hidden.
		m_pauseButton.SetActive (true);
		m_holdNotes.SetActive (true);
		m_tapNotes.SetActive (true);
		m_slideNotes.SetActive (true);
		m_doubleNotes.SetActive (true);
		m_timeSetting.SetActive (false);
		m_notesScript.m_leftAnchor.SetActive (true);
		m_notesScript.m_rightAnchor.SetActive (true);
		// GameOnly skips calibration, so the stored values are kept. Otherwise the timing offset
		// is saved, and the audio delay only when it is nonzero, so a zero result keeps the
		// previous delay.
		if (m_sceneType != SceneType.GameOnly) {
			GlobalManager.Instance.g_timingNum = m_timeSettingScene.TimingNum;
			PlayerPrefs.SetInt ("timingNum", GlobalManager.Instance.g_timingNum);			// 時間合わせの補正値
			if (m_timeSettingScene.AudioDelay != 0) {
				GlobalManager.Instance.g_audioDelay = m_timeSettingScene.AudioDelay;
				PlayerPrefs.SetFloat("audioDelay", GlobalManager.Instance.g_audioDelay);	// 中途から入る場合の補正値
			}
			PlayerPrefs.Save ();
		}
		GlobalManager.Instance.setTk2dUIManagerUserMultiTap(true);
		// STOP keeps the music off until the first dialog's ok sets INIT.
		m_tutorialState = TutorialState.STOP;
		m_notesScript.TutorialInit();
		
		// Lane touch events are bound here, so presses are only handled once the game screen is
		// set up; ButtonDown and ButtonUp also ignore them outside PLAY.
		tk2dUIItem tapLeftDown = m_tapNotesLeft.transform.GetComponent<tk2dUIItem>();
		tapLeftDown.OnDown += () =>
		{
			ButtonDown("tapLeft");
		};
		
		tk2dUIItem tapLeftUp = m_tapNotesLeft.transform.GetComponent<tk2dUIItem>();
		tapLeftUp.OnUp += () =>
		{
				ButtonUp("upLeft");
		};
		
		tk2dUIItem tapRightDown = m_tapNotesRight.transform.GetComponent<tk2dUIItem>();
		tapRightDown.OnDown += () =>
		{
			ButtonDown("tapRight");
		};
		
		tk2dUIItem tapRightUp = m_tapNotesRight.transform.GetComponent<tk2dUIItem>();
		tapRightUp.OnUp += () =>
		{
				ButtonUp("upRight");
		};

		//初期化
		m_slideData = new SlideData[(int)NOTES_BUTTON_NUM.MAX];
		for (int i = 0; i < m_slideData.Length; i++) {
			m_slideData [i].startMousePos = new Vector3 (0, 0, 0);
			m_slideData [i].mouseDownFlg = false;
			m_slideData [i].mouseDragFlg = false;
		}

		m_mouseUpFlg = new bool[(int)NOTES_BUTTON_NUM.MAX];
		
		m_tutorialState = TutorialState.STOP;
		m_notesState = 1;
		// The first dialog's ok leads to stage 1; its cancel leaves the tutorial.
		m_dialog0003.GetComponent<MessageDialog>().DrawDialog(DialogTextData.TextData[78], () => {
			MessageDialogCallback("ok");
		}, () => {
			MessageDialogCallback("cansel");
		});
		m_tutoriDialogIndex = 0;
	}

	private void TimeSettingEndCallback() {
		
	}

	private void TutorialDialogCallback() {
		ChangeState(TutorialState.INIT);
	}

	/// <summary>
	/// 説明ダイアログ
	/// </summary>
	/// <param name="name">Name.</param>
	private void MessageDialogCallback(string name) {
		// When g_tutorialState is nonzero the first tutorial page is shown and its close starts
		// stage 1; otherwise the stage starts at once.
		if (name == "ok") {
			if (GlobalManager.Instance.g_tutorialState != 0) {
				m_dialog0902.GetComponent<TutorialDialog>().Draw(m_tutoriDialogIndexArr[m_tutoriDialogIndex], TutorialDialogCallback);
			}
			else {
				ChangeState(TutorialState.INIT);
			}
		} else if (name == "cansel") {
			MoveScene();
		}
	}

	/// <summary>
	///もう一回かどうかのダイアログ
	/// </summary>
	/// <param name="name">Name.</param>
	private void ReplayDialogCallback(string name) {
		// ok replays the same stage, since m_notesState is unchanged; cancel advances as a full
		// combo would.
		if (name == "ok") {
			ChangeState(TutorialState.INIT);
		} else if (name == "cansel") {
			NextDialogDraw();
		}
	}

	private void NextDialogDraw() {
		// Trace: stage 1 uses index 0, and each finish raises index and stage together. Indices 1
		// to 3 show a page, then start stages 2 to 4. Index 4, the last, shows its page (or none
		// when g_tutorialState is 0) and then leaves. Beyond the array nothing happens.
		m_tutoriDialogIndex++;
		m_notesState++;
		if (m_tutoriDialogIndex < m_tutoriDialogIndexArr.Length) {
			if (m_tutoriDialogIndex == m_tutoriDialogIndexArr.Length - 1) {
				Debug.Log("m_tutoriDialogIndex = " + m_tutoriDialogIndex);
				if (GlobalManager.Instance.g_tutorialState != 0) {
					m_dialog0902.GetComponent<TutorialDialog>().Draw(m_tutoriDialogIndexArr[m_tutoriDialogIndex], MoveScene);
				}
				else {
					MoveScene();
				}
			}
			else {
				m_dialog0902.GetComponent<TutorialDialog>().Draw(m_tutoriDialogIndexArr[m_tutoriDialogIndex], TutorialDialogCallback);
			}
		}
	}

	private void PauseDialog(){
		
	}

	
	private void MoveScene() {
		Debug.Log ("MoveScene");
		// A nonzero g_tutorialState is set to 4 on leaving; zero stays zero.
		if(GlobalManager.Instance.g_tutorialState != 0){
			GlobalManager.Instance.g_tutorialState = 4;
		}

		// Re-arms the flag cleared in Start, then fades to g_backScene over 0.5 s in white.
		FadeInOut.SceneChangeWaitFlagSetting(true);
		FadeInOut.LoadSceneFade(SceneDataList.GetSceneName(g_backScene), 0.5f, Color.white);
	}

	
	private void NotesLineEnd() {
		Debug.Log("NotesLineEnd ノーツリスト");
		m_notesLineSprite = new Sprite[1];
		// Turns each loaded texture into a full-size sprite with a centred pivot; a null asset
		// leaves its slot null.
		for (int i = 0; i < 1; ++i) {
			Texture2D texture = (Texture2D)m_notesLineList[i]._asset;
			Debug.Log("notesline Name = " + m_notesLineList[i]._asset_name);
			Debug.Log("asset = " + m_notesLineList[i]._asset);
			if (texture != null) {
				m_notesLineSprite[i] = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
			}
		}
		
		GameObject notesLine = m_leftAnchor.transform.FindChild("HideObject_Left/S_NotesLine").gameObject;
		GameObject notesLine2 = m_rightAnchor.transform.FindChild("HideObject_Right/S_NotesLine2").gameObject;
		// Both lanes share the first sprite.
		notesLine.GetComponent<SpriteRenderer>().sprite = m_notesLineSprite[0];
		notesLine2.GetComponent<SpriteRenderer>().sprite = m_notesLineSprite[0];
	}
	
	/// <summary>
	/// Created in Start; input handlers append (lane, milliSec, code) entries, and Update passes
	/// the list to NotesCheck every PLAY frame.
	/// </summary>
	private NotesScript.NotesTimeList m_notesTimeList;
}
