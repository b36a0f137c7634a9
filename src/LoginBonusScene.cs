/*
 * Plays a login bonus scene. It requests the day's bonus data through the connect component,
 * builds the room, three 3D characters, stamp cards, item icons, background sprites and dialogue
 * from the reply, and waits until every asynchronous load has reported back through shared flags
 * and counters. It then chains coroutines through the normal card and any special cards before
 * fading to the Home scene. During playback the tap handler and skip button write m_touchFlg and
 * m_skipFlg, which every wait coroutine checks each frame so it can end early. The nested classes
 * hold object references, icon layout and sprite loading.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class LoginBonusScene : MonoBehaviour {

	/// <summary>
	/// Number of 3D characters built; Make3dChar reads the first three entries of lbresMd, so the
	/// reply must hold at least that many.
	/// </summary>
	private const int CHAR_MAX = 3;

	/// <summary>
	/// Inspector switch. When true, the whole normal-plus-special sequence repeats in
	/// LoginBonusCheck and the scene leaves for Home only once the flag is cleared. When false, the
	/// sequence plays once and special screens remove the characters instead of hiding them.
	/// </summary>
	public bool m_loginBonusUpdateLoopFlg;
	public LoginBonusScreen m_loginBonusScreenData;
	/// <summary>
	/// Second card, used only when today is the last day of the card (m_nextLoginBonusFlg); it
	/// shows the following cycle built from lbdGni.
	/// </summary>
	public LoginBonusScreen m_nextLoginBonusScreenData;
	public LoginBonusEffect m_loginBonusEffectData;
	public LoginBonusTalk m_loginBonusTalkData;
	/// <summary>
	/// Parent of the front character (index 0), both at load time and again in LoadEnd3DChar.
	/// </summary>
	public GameObject m_rightAnchor;
	public GameObject m_leftAnchor;
	/// <summary>
	/// Parsed connect reply; it stays null until LoginBonusMethodConnectEnd, so nothing that reads
	/// it may run before Init.
	/// </summary>
	private LoginBonusResponse m_loginBonusResponse;
	private loginBonusMethodConnect m_loginBonusMethodConnect;
	/// <summary>
	/// One adapter per character, length CHAR_MAX; index i uses lbresMd[i] for its model and its
	/// motions.
	/// </summary>
	private Load3dCharAdapter[] m_load3dCharAdapter;
	private HomeItemManager m_homeItemManager;
	private BGMEffectManager m_soundManager;
	private ObjectManager3D m_objectManager3D;
	private GameObject m_tmpItemIcon;
	private GameObject m_tmpDressIcon;
	public GameObject m_tmpLoginIcon;
	/// <summary>
	/// GameCharacterManager of adapter 0, taken on the first character load callback; the skip
	/// states hang their animation-end callback on it.
	/// </summary>
	private GameCharacterManager m_forwardCharManager;
	/// <summary>
	/// Character id from lbresMd[0]; used as the row into the dialogue table and to pick the name
	/// plate sprite.
	/// </summary>
	private int m_forwardCharId;
	public IconMessageDialog m_dialog0004;
	private int m_loadCharCount;
	/// <summary>
	/// Number of icon load callbacks expected before m_loadLoginBonusIconFlg is set; computed in
	/// MakeLoginBonus.
	/// </summary>
	private int m_loginBonusIconMax;
	private int m_loadLoginBonusIconCount;
	/// <summary>
	/// The four load flags (char, icon, home, sprite) are each set once by their load callbacks and
	/// never cleared; LoginBonusDataLoadCompliteWait polls them before playback may start.
	/// </summary>
	private bool m_loadCharFlg;
	private bool m_loadLoginBonusIconFlg;
	private bool m_loadHomeFlg;
	private bool m_loadSpriteFlg;
	/// <summary>
	/// Set once playback begins. Until then, taps and the skip button are ignored and LateUpdate
	/// does not clear m_touchFlg.
	/// </summary>
	private bool m_startFlg;
	private bool m_loadCompliteFlg;
	/// <summary>
	/// Tap seen this frame. It is set in OnFingerTap and cleared in LateUpdate, so only code that
	/// runs in that same frame sees it.
	/// </summary>
	private bool m_touchFlg;
	private bool m_nextLoginBonusFlg;
	/// <summary>
	/// Set when lbresLbd holds any non-null entry after index 0.
	/// </summary>
	private bool m_specialLoginBonusFlg;
	/// <summary>
	/// Records that the skip button, not a tap, caused a skip. Unlike m_skipFlg, it stays set until
	/// LoginBonusCheck's next pass, and it changes how the special sequence opens.
	/// </summary>
	private bool m_skipButtonPushFlg;
	/// <summary>
	/// Shared skip signal: every wait helper returns as soon as it sees it, and the skip states
	/// clear it once they have jumped to the final layout.
	/// </summary>
	private bool m_skipFlg;
	/// <summary>
	/// Set by DialogCloseCallBack; WaitDialogClose consumes it and clears it.
	/// </summary>
	private bool m_dialogCloseFlg;
	/// <summary>
	/// Handle of the running AllScreenTouchSkip coroutine, kept so SpecialLoginBonusNextState and
	/// SpecialLoginBonusSkipState can stop it.
	/// </summary>
	private IEnumerator m_allScreenTouchSkip;
	private string[] m_loginBonusTalks;
	/// <summary>
	/// Index of the next line in m_loginBonusTalks. Each completed SetTalkMessage or
	/// SetTalkMessageOverwrite adds one, and LoginBonusCheck resets it on every pass.
	/// </summary>
	private int m_loginBonusTalkCount;
	/// <summary>
	/// When set, OnFingerTap drops the next tap and clears the flag.
	/// </summary>
	private bool m_touchLockFlg;
	private List<SpecialLoginBonusScreen> m_specialLoginBonusScreenDataList = new List<SpecialLoginBonusScreen>();
	private SpecialLoginBonusPosData m_specialLoginBonusPosData = new SpecialLoginBonusPosData();

	void Start() {
		SingletonMonoBehaviour<GlobalManager>.Instance.setTk2dUIManagerUserMultiTap(false);
		// The helper objects resolve their child references first, because InitSetting below and
		// everything after the reply use them.
		m_loginBonusScreenData.Init();
		m_nextLoginBonusScreenData.Init();
		m_loginBonusTalkData.Init();
		m_loginBonusEffectData.Init();
		InitSetting();
		m_loginBonusEffectData.skipButton.GetComponent<tk2dUIItem>().OnClick += () => {
			ButtonClick("skip");
		};
		// Fills the user, session and world ids into the request before sending it;
		// LoginBonusMethodConnectEnd runs when the result comes back and starts building the
		// scene.
		m_loginBonusMethodConnect = GameObject.Find("Connect").GetComponent<loginBonusMethodConnect>();
		m_loginBonusMethodConnect.m_data.creqUi = SingletonMonoBehaviour<GlobalManager>.Instance.UserId;
		m_loginBonusMethodConnect.m_data.creqSi = SingletonMonoBehaviour<GlobalManager>.Instance.SessionId;
		m_loginBonusMethodConnect.m_data.creqWi = SingletonMonoBehaviour<GlobalManager>.Instance.WorldId;
		m_loginBonusMethodConnect.connect(new BaseConnect.onComplete(LoginBonusMethodConnectEnd), false);
		// The sound manager, the 3D object manager, the asset bundle manager and the icon
		// templates found below are all used by Init and its helpers once the reply is in.
		m_soundManager = GameObject.Find("SoundManager").GetComponent<BGMEffectManager>();
		m_soundManager.BGMAudioDownloadAndPlayOfURL(SingletonMonoBehaviour<GlobalManager>.Instance.assetUrl, SingletonMonoBehaviour<GlobalManager>.Instance.GetAssetFileName(28, 1), SingletonMonoBehaviour<GlobalManager>.Instance.GetPrefabFilename(28, 1), true, 1);
		m_objectManager3D = GameObject.Find("3DObject/ObjectManager3D").transform.GetComponent<ObjectManager3D>();
		// Static field shared by every LoadAssetSpriteData, so it must be set before
		// LoadAssetSprite starts any load.
		LoadAssetSpriteData.assetBundleManager = GameObject.Find("ResourceManager").transform.GetComponent<AssetBundleManager>();
		m_tmpItemIcon = Resources.Load<GameObject>("Prefabs/Icon/PR_ItemIcon");
		m_tmpDressIcon = Resources.Load<GameObject>("Prefabs/Icon/PR_DressIcon");
	}

	void Update() {
	}

	/// <summary>
	/// Once playback has started, the tap flag is cleared at the end of every frame, giving each
	/// tap a one-frame lifetime.
	/// </summary>
	void LateUpdate() {
		if (!m_startFlg) {
			return;
		}
		m_touchFlg = false;
	}

	/// <summary>
	/// ログインボーナス繰り返し確認
	/// </summary>
	private IEnumerator LoginBonusCheck() {
		// Each pass replays the whole sequence. The skip flags and the dialogue index are reset
		// first, so a skip or the lines of the previous pass do not carry over.
		while (true) {
			m_skipFlg = false;
			m_skipButtonPushFlg = false;
			m_loginBonusTalkCount = 0;
			yield return StartCoroutine(LoginBonusUpdate());
			if (!m_loginBonusUpdateLoopFlg) {
				break;
			}
			// Special screens hide these objects and the characters, so they are shown again and
			// reset to their starting animations before the next pass.
			m_loginBonusScreenData.AllSetActive(true);
			m_nextLoginBonusScreenData.AllSetActive(true);
			m_loginBonusEffectData.AllSetActive(true);
			m_loginBonusTalkData.AllSetActive(true);
			InitSetting();
			for (int i = 0; i < m_load3dCharAdapter.Length; i++) {
				m_load3dCharAdapter[i].getGameCharacterManager().SetVisible(true);
			}
		}
		// Reached only after the loop flag is cleared during a pass.
		FadeInOut.SceneChangeWaitFlagSetting(true);
		FadeInOut.LoadSceneFade("Home", 0.5f, Color.white);
	}

	/// <summary>
	/// Build order matters here. m_forwardCharId must be set before MakeLoginBonusTalkData and
	/// LoadAssetSprite read it. MakeLoginBonus must run before both, because it fills the item
	/// data, m_nextLoginBonusFlg and the special screen list they use. The room, character, icon
	/// and sprite loads run in parallel, and SetUpWait waits for all of them.
	/// </summary>
	private void Init() {
		m_forwardCharId = m_loginBonusResponse.lbresMd[0].mdIi;
		MakeRoom();
		Make3dChar();
		MakeLoginBonus();
		StartCoroutine(LoadAssetSprite());
		MakeLoginBonusTalkData();
		StartCoroutine(SetUpWait());
	}

	/// <summary>
	/// Resets the scene to its pre-play state. Both cards shift 100 units to the right in local
	/// space, and the get-item, next-item, cut-in and white fade animators jump to their off
	/// states. The talk window and the event objects are hidden. Called from Start and before each
	/// repeated pass.
	/// </summary>
	private void InitSetting() {
		m_loginBonusScreenData.screen.transform.localPosition += Vector3.right * 100f;
		m_nextLoginBonusScreenData.screen.transform.localPosition += Vector3.right * 100f;
		PlayAnimation(m_loginBonusEffectData.getItemObj, "LoginItemOff_AN");
		PlayAnimation(m_loginBonusEffectData.nextGetItemObj, "LoginItemNextOff_AN");
		PlayAnimation(m_loginBonusEffectData.loginEventCutInObj, "LoginEventCutOff_AN");
		PlayAnimation(m_loginBonusEffectData.whiteInOut.transform.FindChild("S_White"), "LoginWhiteOff_AN");
		m_loginBonusTalkData.talkWindow.SetActive(false);
		m_loginBonusEffectData.loginEventObj.SetActive(false);
	}

	private IEnumerator SetUpWait() {
		yield return StartCoroutine(LoginBonusDataLoadCompliteWait());
		StartLoginBonus();
	}

	/// <summary>
	/// 読み込み完了待ち
	/// </summary>
	private IEnumerator LoginBonusDataLoadCompliteWait() {
		// The flags are checked one after the other; since none is ever cleared, waiting for them
		// in sequence is the same as waiting for all of them.
		while (!m_loadHomeFlg) {
			yield return null;
		}
		while (!m_loadCharFlg) {
			yield return null;
		}
		while (!m_loadLoginBonusIconFlg) {
			yield return null;
		}
		while (!m_loadSpriteFlg) {
			yield return null;
		}
		m_loadCompliteFlg = true;
	}

	/// <summary>
	/// Guards let it run only once, and only after loading is complete.
	/// </summary>
	private void StartLoginBonus() {
		if (!m_loadCompliteFlg) {
			return;
		}
		if (m_startFlg) {
			return;
		}
		FadeInOut.SceneChangeWaitFlagSetting(false);
		if (m_loginBonusUpdateLoopFlg) {
			StartCoroutine(LoginBonusCheck());
		} else {
			StartCoroutine(LoginBonusUpdate());
		}
		m_startFlg = true;
	}

	/// <summary>
	/// The special screens play only after the normal card; when not looping, the scene then fades
	/// to Home.
	/// </summary>
	private IEnumerator LoginBonusUpdate() {
		yield return StartCoroutine(NormalLoginBonusUpdate());
		if (m_specialLoginBonusFlg) {
			yield return StartCoroutine(SpecialLoginBonusUpdate());
		}
		if (!m_loginBonusUpdateLoopFlg) {
			FadeInOut.SceneChangeWaitFlagSetting(true);
			FadeInOut.LoadSceneFade("Home", 0.5f, Color.white);
		}
	}

	/// <summary>
	/// With no skip in the begin state, a last-day card first swaps to the next card. It then plays
	/// the next-day preview or, if the swap itself was skipped, the swap's skip layout. A skip
	/// during the begin state goes straight to LoginBonusSkipState.
	/// </summary>
	private IEnumerator NormalLoginBonusUpdate() {
		yield return StartCoroutine(LoginBonusBeginState());
		if (!m_skipFlg) {
			if (m_nextLoginBonusFlg) {
				yield return StartCoroutine(ChangeLoginBonusScreenState());
			}
			if (!m_skipFlg) {
				yield return StartCoroutine(LoginBonusNextState());
			} else {
				yield return StartCoroutine(ChangeLoginBonusScreenSkipState());
			}
		} else {
			yield return StartCoroutine(LoginBonusSkipState());
		}
	}

	/// <summary>
	/// A skip-button press during the normal card replaces the cut-in with a white fade-in. Then,
	/// for each special screen in turn, it lays out the screen and waits for the cut-in or white
	/// fade-out to reveal it. It also starts a tap watcher that turns any tap into a skip, stamps
	/// today, and shows the reward dialog through either the normal path or the skip path.
	/// </summary>
	private IEnumerator SpecialLoginBonusUpdate() {
		if (!m_skipButtonPushFlg) {
			yield return StartCoroutine(SpecialLoginBonusBeginState());
		} else {
			yield return StartCoroutine(WaitCompliteWhiteIn());
		}
		for (int i = 0; i < m_specialLoginBonusScreenDataList.Count; i++) {
			SpecialLoginBonusSetting(i);
			yield return StartCoroutine(SpecialLoginBonusWhiteOutWait(i));
			m_allScreenTouchSkip = AllScreenTouchSkip();
			StartCoroutine(m_allScreenTouchSkip);
			yield return StartCoroutine(SpecialLoginBonusNextState(i));
			if (m_skipFlg) {
				yield return StartCoroutine(SpecialLoginBonusSkipState(i));
			}
		}
	}

	/// <summary>
	/// LoginDay is zero-based: lbdGd 3 gives 2, so back cell 2 is highlighted, stamps 0 and 1 show
	/// as already stamped, and stamp 2 plays its stamping animation. Each stage checks m_skipFlg
	/// after its wait and stops early, so NormalLoginBonusUpdate can jump to the skip layout.
	/// </summary>
	private IEnumerator LoginBonusBeginState() {
		int loginDay = m_loginBonusScreenData.LoginDay;
		m_loginBonusEffectData.skipButton.SetActive(true);
		m_loginBonusEffectData.himo.SetActive(true);
		yield return StartCoroutine(WaitSecond(2f));
		if (m_skipFlg) {
			yield break;
		}
		// The front character (index 0) gets motion 2 and the others motion 7; each lbresMd entry
		// supplies mdPi and mdIi for the adapter with the same index.
		MotionSelectScript.Set3DCharMotion(m_load3dCharAdapter[0], 2, m_loginBonusResponse.lbresMd[0].mdPi, m_loginBonusResponse.lbresMd[0].mdIi);
		for (int i = 1; i < m_load3dCharAdapter.Length; i++) {
			MotionSelectScript.Set3DCharMotion(m_load3dCharAdapter[i], 7, m_loginBonusResponse.lbresMd[i].mdPi, m_loginBonusResponse.lbresMd[i].mdIi);
		}
		string tmpText = GetLoginBonusTalkText();
		// A tap while the text is typing shows the whole line at once; a further tap is then
		// needed to go on.
		yield return StartCoroutine(SetTalkMessageOverwriteOnTouchWait(tmpText, 0.1f, -1, true));
		if (m_skipFlg) {
			yield break;
		}
		yield return null;
		yield return null;
		PlayAnimation(m_loginBonusEffectData.himo, "String_AN");
		MotionSelectScript.Set3DCharMotion(m_load3dCharAdapter[0], 3, m_loginBonusResponse.lbresMd[0].mdPi, m_loginBonusResponse.lbresMd[0].mdIi);
		// Every back cell is switched off before today's cell is switched on, so only one stays
		// highlighted.
		PlayAnimation(m_loginBonusScreenData.screen, "LoginScreenIn_AN");
		for (int i = 0; i < m_loginBonusScreenData.backListObj.Length; i++) {
			PlayAnimation(m_loginBonusScreenData.backListObj[i], "LoginItemBackOff_AN");
		}
		PlayAnimation(m_loginBonusScreenData.backListObj[loginDay], "LoginItemBackOn_AN");
		for (int i = 0; i < m_loginBonusScreenData.stampListObj.Length; i++) {
			PlayAnimation(m_loginBonusScreenData.stampListObj[i], "LoginStampOff_AN");
		}
		for (int i = 0; i < loginDay; i++) {
			PlayAnimation(m_loginBonusScreenData.stampListObj[i], "LoginStampStay_AN");
		}
		SingletonMonoBehaviour<GlobalManager>.Instance.SerihuVoicePlay(m_soundManager, m_loginBonusResponse.lbresMd[0].mdIi, 64);
		tmpText = GetLoginBonusTalkText();
		// No touch wait here: the line stays up during the two-second pause and the stamp.
		yield return StartCoroutine(SetTalkMessageOverwrite(tmpText, 0.1f, -1));
		yield return StartCoroutine(WaitSecond(2f));
		if (m_skipFlg) {
			yield break;
		}
		yield return null;
		yield return null;
		PlayAnimation(m_loginBonusScreenData.stampListObj[loginDay], "LoginStampOn_AN");
		// Stamp sound effect 22, started together with the stamp animation.
		m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(22), false, 100, 0);
		yield return null;
		yield return StartCoroutine(WaitCompliteAnimtion(m_loginBonusScreenData.stampListObj[loginDay]));
		if (m_skipFlg) {
			yield break;
		}
		MotionSelectScript.Set3DCharMotion(m_load3dCharAdapter[0], 4, m_loginBonusResponse.lbresMd[0].mdPi, m_loginBonusResponse.lbresMd[0].mdIi);
		// The item description comes from the item's idId, wrapped by TextInputEnterString at 12.
		m_loginBonusEffectData.getItemDescriptText.text = SingletonMonoBehaviour<GlobalManager>.Instance.TextInputEnterString(m_loginBonusScreenData.loginItemData.idId, 12);
		PlayAnimation(m_loginBonusEffectData.getItemObj, "LoginItemIn_AN");
		tmpText = GetLoginBonusTalkText();
		yield return StartCoroutine(SetTalkMessageOverwriteOnTouchWait(tmpText, 0.1f, -1, true));
		if (m_skipFlg) {
			yield break;
		}
		yield return null;
		yield return null;
		PlayAnimation(m_loginBonusEffectData.getItemObj, "LoginItemOut_AN");
	}

	/// <summary>
	/// Used on the last day of a card. The current card slides out and must finish before the next
	/// card slides in, with all its cells and stamps cleared.
	/// </summary>
	private IEnumerator ChangeLoginBonusScreenState() {
		PlayAnimation(m_loginBonusScreenData.screen, "LoginScreenOut_AN");
		yield return StartCoroutine(WaitCompliteAnimtion(m_loginBonusScreenData.screen));
		PlayAnimation(m_loginBonusEffectData.himo, "String_AN");
		MotionSelectScript.Set3DCharMotion(m_load3dCharAdapter[0], 3, m_loginBonusResponse.lbresMd[0].mdPi, m_loginBonusResponse.lbresMd[0].mdIi);
		PlayAnimation(m_nextLoginBonusScreenData.screen, "LoginScreenIn_AN");
		for (int i = 0; i < m_nextLoginBonusScreenData.backListObj.Length; i++) {
			PlayAnimation(m_nextLoginBonusScreenData.backListObj[i], "LoginItemBackOff_AN");
		}
		for (int i = 0; i < m_nextLoginBonusScreenData.stampListObj.Length; i++) {
			PlayAnimation(m_nextLoginBonusScreenData.stampListObj[i], "LoginStampOff_AN");
		}
		yield return StartCoroutine(WaitCompliteAnimtion(m_nextLoginBonusScreenData.screen));
	}

	private IEnumerator LoginBonusNextState() {
		// On the last day the preview comes from the next card, where LoginDay and NextLoginDay
		// are both 0, so the same cell is switched off and back on. On other days NextLoginDay is
		// LoginDay + 1, unless the setter held it at LoginDay.
		LoginBonusScreen loginBonusScreen = m_nextLoginBonusFlg ? m_nextLoginBonusScreenData : m_loginBonusScreenData;
		int loginDay = loginBonusScreen.LoginDay;
		int nextLoginDay = loginBonusScreen.NextLoginDay;
		// The skip button is hidden here, so the preview part cannot be skipped with it.
		m_loginBonusEffectData.skipButton.SetActive(false);
		PlayAnimation(loginBonusScreen.backListObj[loginDay], "LoginItemBackOff_AN");
		PlayAnimation(loginBonusScreen.backListObj[nextLoginDay], "LoginItemBackOn_AN");
		yield return StartCoroutine(WaitSecond(2f));
		MotionSelectScript.Set3DCharMotion(m_load3dCharAdapter[0], 5, m_loginBonusResponse.lbresMd[0].mdPi, m_loginBonusResponse.lbresMd[0].mdIi);
		SingletonMonoBehaviour<GlobalManager>.Instance.SerihuVoicePlay(m_soundManager, m_loginBonusResponse.lbresMd[0].mdIi, 65);
		m_loginBonusEffectData.nextGetItemDescriptText.text = SingletonMonoBehaviour<GlobalManager>.Instance.TextInputEnterString(loginBonusScreen.nextLoginItemData.idId, 12);
		PlayAnimation(m_loginBonusEffectData.nextGetItemObj, "LoginItemNextIn_AN");
		string tmpText = GetLoginBonusTalkText();
		yield return StartCoroutine(SetTalkMessageOnTouchWait(tmpText, 0.1f, -1, true));
		yield return null;
		yield return null;
		PlayAnimation(m_loginBonusEffectData.nextGetItemObj, "LoginItemNextOut_AN");
	}

	/// <summary>
	/// Jumps straight to the card's end layout: today's get-item panel in its skip state, the card
	/// in place, and stamps 0 through loginDay inclusive shown as stamped, since today's stamp
	/// counts as done. The front character is set to switch to motion 1 when its current animation
	/// ends. m_skipFlg is cleared first, so TouchWait below waits for a tap instead of returning at
	/// once.
	/// </summary>
	private IEnumerator LoginBonusSkipState() {
		m_skipFlg = false;
		LoginBonusScreen loginBonusScreen = m_loginBonusScreenData;
		int loginDay = loginBonusScreen.LoginDay;
		m_forwardCharManager.SetAnimationEndCallback(new Callback(() => {
			Char3DAnimationEndWait(m_load3dCharAdapter[0], 0, null);
		}));
		m_loginBonusEffectData.skipButton.SetActive(false);
		m_loginBonusTalkData.AllSetActive(false);
		m_loginBonusEffectData.getItemDescriptText.text = SingletonMonoBehaviour<GlobalManager>.Instance.TextInputEnterString(loginBonusScreen.loginItemData.idId, 12);
		PlayAnimation(m_loginBonusEffectData.getItemObj, "LoginItemSkip_AN");
		PlayAnimation(loginBonusScreen.screen, "LoginScreenWait_AN");
		for (int i = 0; i < loginBonusScreen.backListObj.Length; i++) {
			PlayAnimation(loginBonusScreen.backListObj[i], "LoginItemBackOff_AN");
		}
		for (int i = 0; i < loginBonusScreen.stampListObj.Length; i++) {
			PlayAnimation(loginBonusScreen.stampListObj[i], "LoginStampOff_AN");
		}
		for (int i = 0; i <= loginDay; i++) {
			PlayAnimation(loginBonusScreen.stampListObj[i], "LoginStampStay_AN");
		}
		// Waits for a tap before closing the get-item panel.
		yield return StartCoroutine(TouchWait());
		PlayAnimation(m_loginBonusEffectData.getItemObj, "LoginItemOut_AN");
	}

	/// <summary>
	/// Skip layout for a swap that was skipped. The get-item text shows the next card's
	/// loginItemData, which MakeLoginBonus takes from lbdGni[0], and the next card's cells and
	/// stamps are all cleared.
	/// </summary>
	private IEnumerator ChangeLoginBonusScreenSkipState() {
		m_skipFlg = false;
		LoginBonusScreen loginBonusScreen = m_nextLoginBonusScreenData;
		m_forwardCharManager.SetAnimationEndCallback(new Callback(() => {
			Char3DAnimationEndWait(m_load3dCharAdapter[0], 0, null);
		}));
		m_loginBonusEffectData.skipButton.SetActive(false);
		m_loginBonusTalkData.AllSetActive(false);
		m_loginBonusEffectData.getItemDescriptText.text = SingletonMonoBehaviour<GlobalManager>.Instance.TextInputEnterString(loginBonusScreen.loginItemData.idId, 12);
		PlayAnimation(m_loginBonusEffectData.getItemObj, "LoginItemSkip_AN");
		for (int i = 0; i < loginBonusScreen.backListObj.Length; i++) {
			PlayAnimation(loginBonusScreen.backListObj[i], "LoginItemBackOff_AN");
		}
		for (int i = 0; i < loginBonusScreen.stampListObj.Length; i++) {
			PlayAnimation(loginBonusScreen.stampListObj[i], "LoginStampOff_AN");
		}
		yield return StartCoroutine(TouchWait());
		PlayAnimation(m_loginBonusEffectData.getItemObj, "LoginItemOut_AN");
	}

	/// <summary>
	/// Runs before the first special screen when the skip button was not used. The front character
	/// plays motion 6, and the talk window opens without the name plate. After a tap, the cut-in
	/// starts and runs for three seconds.
	/// </summary>
	private IEnumerator SpecialLoginBonusBeginState() {
		MotionSelectScript.Set3DCharMotion(m_load3dCharAdapter[0], 6, m_loginBonusResponse.lbresMd[0].mdPi, m_loginBonusResponse.lbresMd[0].mdIi);
		string tmpText = GetSpecialLoginBonusTalk();
		m_loginBonusTalkData.SetActiveTextWindowObjs(true);
		m_loginBonusTalkData.talkNameObj.SetActive(false);
		yield return StartCoroutine(SetOverwriteTextOnTouchWait(m_loginBonusTalkData.TalkText, tmpText, m_loginBonusTalkData.talkNext, 0.1f, -1, true));
		PlayAnimation(m_loginBonusEffectData.loginEventCutInObj, "LoginEventCutIn_AN");
		yield return StartCoroutine(WaitSecond(3f));
	}

	/// <summary>
	/// In loop mode the characters are only hidden, so LoginBonusCheck can show them again;
	/// otherwise they are removed. The normal cards, talk and item panels are hidden, and the event
	/// objects are shown with this screen's background sprite. The icons are placed at the
	/// positions computed by Deploy, and stamps before loginDay are shown as stamped.
	/// </summary>
	private void SpecialLoginBonusSetting(int index) {
		for (int i = 0; i < m_load3dCharAdapter.Length; i++) {
			if (!m_loginBonusUpdateLoopFlg) {
				m_load3dCharAdapter[i].Remove();
			} else {
				m_load3dCharAdapter[i].getGameCharacterManager().SetVisible(false);
			}
		}
		m_loginBonusScreenData.AllSetActive(false);
		m_nextLoginBonusScreenData.AllSetActive(false);
		m_loginBonusEffectData.himo.SetActive(false);
		m_loginBonusEffectData.SetActiveGetItemObjs(false);
		m_loginBonusEffectData.SetActiveNextGetItemObjs(false);
		m_loginBonusTalkData.AllSetActive(false);
		m_loginBonusEffectData.SetActiveLoginEventObjs(true);
		SpecialLoginBonusScreen screenData = m_specialLoginBonusScreenDataList[index];
		m_loginBonusEffectData.loginEventBackObj.GetComponent<SpriteRenderer>().sprite = screenData.backSprite;
		screenData.SetActiveScreenObjs(true);
		screenData.specialLoginBonusPosData.SetObjectPosData(screenData.itemListObj);
		for (int i = 0; i < screenData.stampListObj.Length; i++) {
			PlayAnimation(screenData.stampListObj[i], "LoginStampOff_AN");
		}
		for (int i = 0; i < screenData.loginDay; i++) {
			PlayAnimation(screenData.stampListObj[i], "LoginStampStay_AN");
		}
	}

	/// <summary>
	/// Stamps today two seconds after the screen appears, then stops the tap watcher after two more
	/// seconds. If no tap came, the reward dialog opens and the method waits for it to close.
	/// Between screens it then fades to white and hides this screen's icons, so the next screen's
	/// white fade-out reveals the new layout. After a tap, the dialog is left to
	/// SpecialLoginBonusSkipState.
	/// </summary>
	private IEnumerator SpecialLoginBonusNextState(int index) {
		int loginDay = m_specialLoginBonusScreenDataList[index].loginDay;
		yield return StartCoroutine(WaitSecond(2f));
		PlayAnimation(m_specialLoginBonusScreenDataList[index].stampListObj[loginDay], "LoginStampOn_AN");
		m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(22), false, 100, 0);
		yield return StartCoroutine(WaitSecond(2f));
		// The watcher is stopped before the dialog opens, so taps on the dialog cannot set
		// m_skipFlg.
		StopCoroutine(m_allScreenTouchSkip);
		if (!m_skipFlg) {
			SpecialLoginBonusDialogView(m_specialLoginBonusScreenDataList[index].loginItemData, new Callback(DialogCloseCallBack));
			yield return StartCoroutine(WaitDialogClose());
			if (index + 1 < m_specialLoginBonusScreenDataList.Count) {
				yield return StartCoroutine(WaitCompliteWhiteIn());
				m_specialLoginBonusScreenDataList[index].SetActiveScreenObjs(false);
			}
		}
	}

	/// <summary>
	/// Reached after a tap during a special screen. Today's stamp is set to its stamped state at
	/// once, then the reward dialog and the white fade between screens follow as in the normal
	/// path.
	/// </summary>
	private IEnumerator SpecialLoginBonusSkipState(int index) {
		m_skipFlg = false;
		int loginDay = m_specialLoginBonusScreenDataList[index].loginDay;
		StopCoroutine(m_allScreenTouchSkip);
		PlayAnimation(m_specialLoginBonusScreenDataList[index].stampListObj[loginDay], "LoginStampStay_AN");
		SpecialLoginBonusDialogView(m_specialLoginBonusScreenDataList[index].loginItemData, new Callback(DialogCloseCallBack));
		yield return StartCoroutine(WaitDialogClose());
		if (index + 1 < m_specialLoginBonusScreenDataList.Count) {
			yield return StartCoroutine(WaitCompliteWhiteIn());
			m_specialLoginBonusScreenDataList[index].SetActiveScreenObjs(false);
		}
	}

	/// <summary>
	/// The first frame is always waited out before counting starts, and the wait ends early on
	/// m_skipFlg. Example: 2 seconds at 60 frames per second takes about 121 frames.
	/// </summary>
	private IEnumerator WaitSecond(float time) {
		yield return null;
		float timer = 0f;
		while (!m_skipFlg && timer < time) {
			timer += Time.deltaTime;
			yield return null;
		}
	}

	/// <summary>
	/// The first yield skips the frame in which the caller finished. A tap that just completed the
	/// typing is therefore cleared by LateUpdate before this loop looks, and does not also count as
	/// the next tap. Ends on a tap or on m_skipFlg.
	/// </summary>
	private IEnumerator TouchWait() {
		yield return null;
		while (true) {
			if (m_skipFlg) {
				yield break;
			}
			if (m_touchFlg) {
				break;
			}
			yield return null;
		}
	}

	/// <summary>
	/// Clearing the flag after use lets the next dialog be waited for in the same way.
	/// </summary>
	private IEnumerator WaitDialogClose() {
		while (!m_dialogCloseFlg) {
			yield return null;
		}
		m_dialogCloseFlg = false;
	}

	/// <summary>
	/// The first special screen, when the skip button was not used, is revealed by the cut-in
	/// started in SpecialLoginBonusBeginState. Every other screen sits behind a white fade-in and
	/// is revealed by the white fade-out.
	/// </summary>
	private IEnumerator SpecialLoginBonusWhiteOutWait(int i) {
		if (i == 0 && !m_skipButtonPushFlg) {
			yield return StartCoroutine(WaitCompliteAnimtion(m_loginBonusEffectData.loginEventCutInObj));
		} else {
			yield return StartCoroutine(WaitCompliteWhiteOut());
		}
	}

	/// <summary>
	/// WhiteIn and WhiteOut play on the same "S_White" animator that InitSetting resets.
	/// </summary>
	private IEnumerator WaitCompliteWhiteIn() {
		WhiteIn();
		yield return StartCoroutine(WaitCompliteAnimtion(m_loginBonusEffectData.whiteInOut.transform.FindChild("S_White")));
	}

	private IEnumerator WaitCompliteWhiteOut() {
		WhiteOut();
		yield return StartCoroutine(WaitCompliteAnimtion(m_loginBonusEffectData.whiteInOut.transform.FindChild("S_White")));
	}

	private void WhiteIn() {
		PlayAnimation(m_loginBonusEffectData.whiteInOut.transform.FindChild("S_White"), "LoginWhiteIn_AN");
	}

	private void WhiteOut() {
		PlayAnimation(m_loginBonusEffectData.whiteInOut.transform.FindChild("S_White"), "LoginWhiteOut_AN");
	}

	/// <summary>
	/// Waits for a tap when touchWaitFlg is true; with it false, it still waits unless a tap was
	/// seen in the frame the text finished.
	/// </summary>
	private IEnumerator SetTextOnTouchWait(TextMesh text, string message, GameObject nextObj = null, float viewTime = 0.1f, int enterNum = -1, bool touchWaitFlg = true) {
		yield return StartCoroutine(SetText(text, message, nextObj, viewTime, enterNum));
		if (!m_touchFlg && !touchWaitFlg || touchWaitFlg) {
			yield return StartCoroutine(TouchWait());
		}
	}

	/// <summary>
	/// Appends message to whatever text is already shown, after a one-frame delay.
	/// </summary>
	private IEnumerator SetText(TextMesh text, string message, GameObject nextObj = null, float viewTime = 0.1f, int enterNum = -1) {
		yield return null;
		yield return StartCoroutine(DelayWriteText(text, message, text.text, nextObj, viewTime, enterNum));
	}

	private IEnumerator SetOverwriteTextOnTouchWait(TextMesh text, string message, GameObject nextObj = null, float viewTime = 0.1f, int enterNum = -1, bool touchWaitFlg = true) {
		yield return StartCoroutine(SetOverwriteText(text, message, nextObj, viewTime, enterNum));
		if (!m_touchFlg && !touchWaitFlg || touchWaitFlg) {
			yield return StartCoroutine(TouchWait());
		}
	}

	/// <summary>
	/// Clears the text and types message from empty, after a one-frame delay.
	/// </summary>
	private IEnumerator SetOverwriteText(TextMesh text, string message, GameObject nextObj = null, float viewTime = 0.1f, int enterNum = -1) {
		yield return null;
		yield return StartCoroutine(DelayWriteText(text, message, string.Empty, nextObj, viewTime, enterNum));
	}

	/// <summary>
	/// 一文字ずつ表示
	/// </summary>
	private IEnumerator DelayWriteText(TextMesh text, string message, string dstMessage, GameObject nextObj, float viewTime = 0.1f, int enterNum = -1) {
		// Types message one character at a time after dstMessage, with the next-arrow object
		// hidden while typing. A tap, or reaching the end, writes the full text and shows the
		// arrow. m_skipFlg returns at once, leaving partial text and the arrow hidden. An enterNum
		// above 0 first wraps the message with TextInputEnterString.
		int charCount = 0;
		float charTime = 0f;
		if (nextObj != null) {
			nextObj.SetActive(false);
		}
		text.text = dstMessage;
		if (enterNum > 0) {
			message = SingletonMonoBehaviour<GlobalManager>.Instance.TextInputEnterString(message, enterNum);
		}
		while (true) {
			if (m_skipFlg) {
				yield break;
			}
			if (m_touchFlg || charCount >= message.Length) {
				break;
			}
			// A frame that reveals a character adds no time, so each character takes viewTime plus
			// one frame: at 0.1 seconds and 60 frames per second, about 7 frames per character.
			if (charTime >= viewTime) {
				charCount++;
				text.text = dstMessage + message.Substring(0, charCount);
				charTime = 0f;
			} else {
				charTime += Time.deltaTime;
			}
			yield return null;
		}
		text.text = dstMessage + message;
		if (nextObj != null) {
			nextObj.SetActive(true);
		}
	}

	private IEnumerator SetTalkMessageOnTouchWait(string message, float viewTime = 0.1f, int enterNum = -1, bool touchWaitFlg = true) {
		yield return StartCoroutine(SetTalkMessage(message, viewTime, enterNum));
		if (!m_touchFlg && !touchWaitFlg || touchWaitFlg) {
			yield return StartCoroutine(TouchWait());
		}
	}

	/// <summary>
	/// The window is opened and the text appended. The line counter advances even when typing ended
	/// through a skip, so the next GetLoginBonusTalkText call moves on to the following line.
	/// </summary>
	private IEnumerator SetTalkMessage(string message, float viewTime = 0.1f, int enterNum = -1) {
		yield return null;
		m_loginBonusTalkData.SetActiveTextWindowObjs(true);
		yield return StartCoroutine(DelayWriteText(m_loginBonusTalkData.TalkText, message, m_loginBonusTalkData.TalkText.text, m_loginBonusTalkData.talkNext, viewTime, enterNum));
		m_loginBonusTalkCount++;
	}

	private IEnumerator SetTalkMessageOverwriteOnTouchWait(string message, float viewTime = 0.1f, int enterNum = -1, bool touchWaitFlg = true) {
		yield return StartCoroutine(SetTalkMessageOverwrite(message, viewTime, enterNum));
		if (!m_touchFlg && !touchWaitFlg || touchWaitFlg) {
			yield return StartCoroutine(TouchWait());
		}
	}

	/// <summary>
	/// Same as SetTalkMessage, but the window text is cleared before typing.
	/// </summary>
	private IEnumerator SetTalkMessageOverwrite(string message, float viewTime = 0.1f, int enterNum = -1) {
		yield return null;
		m_loginBonusTalkData.SetActiveTextWindowObjs(true);
		yield return StartCoroutine(DelayWriteText(m_loginBonusTalkData.TalkText, message, string.Empty, m_loginBonusTalkData.talkNext, viewTime, enterNum));
		m_loginBonusTalkCount++;
	}

	private IEnumerator WaitCompliteAnimtion(GameObject obj) {
		Animator animator = obj.GetComponent<Animator>();
		yield return StartCoroutine(WaitCompliteAnimtion(animator));
	}

	private IEnumerator WaitCompliteAnimtion(Transform trans) {
		Animator animator = trans.GetComponent<Animator>();
		yield return StartCoroutine(WaitCompliteAnimtion(animator));
	}

	/// <summary>
	/// アニメーション終了待ち
	/// </summary>
	private IEnumerator WaitCompliteAnimtion(Animator animator) {
		// Waits one frame so a Play just issued takes effect, then records the layer-0 state. Ends
		// when that state changes or its normalizedTime reaches 1, which is one full play of the
		// clip; returns at once on m_skipFlg.
		yield return null;
		AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);
		int lastStateHash = stateInfo.fullPathHash;
		while (true) {
			if (m_skipFlg) {
				yield break;
			}
			stateInfo = animator.GetCurrentAnimatorStateInfo(0);
			if (stateInfo.fullPathHash != lastStateHash || stateInfo.normalizedTime >= 1f) {
				break;
			}
			yield return null;
		}
	}

	/// <summary>
	/// Opens the shared icon dialog with text entry 63 and the item; closing it calls
	/// DialogCloseCallBack, which WaitDialogClose is polling.
	/// </summary>
	private void SpecialLoginBonusDialogView(ItemData itemData, Callback callback) {
		m_dialog0004.DrawIconItemData(DialogTextData.TextData[63], itemData, new IconMessageDialog.onComplete(DialogCloseCallBack));
	}

	/// <summary>
	/// Runs until stopped from outside; from the frame after it starts, any tap sets m_skipFlg.
	/// </summary>
	private IEnumerator AllScreenTouchSkip() {
		yield return null;
		while (true) {
			if (m_touchFlg) {
				m_skipFlg = true;
			}
			yield return null;
		}
	}

	/// <summary>
	/// Restarts stateName on layer 0 from time 0, even if that state is already playing.
	/// </summary>
	private void PlayAnimation(GameObject obj, string stateName) {
		obj.GetComponent<Animator>().Play(stateName, 0, 0f);
	}

	private void PlayAnimation(Transform trans, string stateName) {
		trans.GetComponent<Animator>().Play(stateName, 0, 0f);
	}

	private void PlayAnimation(Animator animator, string stateName) {
		animator.Play(stateName, 0, 0f);
	}

	/// <summary>
	/// -1 means use m_loginBonusTalkCount; any index outside the table gives an empty string
	/// instead of throwing.
	/// </summary>
	private string GetLoginBonusTalkText(int talkIndex = -1) {
		if (talkIndex == -1) {
			talkIndex = m_loginBonusTalkCount;
		}
		if (talkIndex < 0 || talkIndex >= m_loginBonusTalks.Length) {
			return string.Empty;
		}
		return m_loginBonusTalks[talkIndex];
	}

	/// <summary>
	/// 会話データ作成
	/// </summary>
	private void MakeLoginBonusTalkData() {
		// One row of lines per character id, and the front character's id is the row index. Lines 0
		// and 1 take the player name, line 2 the item name and count, line 3 tomorrow's item name
		// and starts on a new line because it is appended after the text already shown, and later
		// columns stay empty.
		m_loginBonusTalks = new string[LoginBonusSerihuTextData.SerihuText.GetLength(1)];
		for (int i = 0; i < m_loginBonusTalks.Length; i++) {
			string baseText = LoginBonusSerihuTextData.SerihuText[m_forwardCharId, i];
			string talk;
			switch (i) {
			case 0:
			case 1:
				talk = string.Format(baseText, SingletonMonoBehaviour<GlobalManager>.Instance.UserName);
				break;
			case 2:
				ItemData itemData = m_loginBonusScreenData.loginItemData;
				talk = string.Format(baseText, itemData.idIn, itemData.idIgu);
				break;
			case 3:
				ItemData nextItemData = m_nextLoginBonusFlg ? m_nextLoginBonusScreenData.loginItemData : m_loginBonusScreenData.nextLoginItemData;
				talk = "\n" + string.Format(baseText, nextItemData.idIn);
				break;
			default:
				talk = string.Empty;
				break;
			}
			m_loginBonusTalks[i] = talk;
		}
	}

	/// <summary>
	/// Called only when special screens exist, so the list has at least one entry. With exactly one
	/// entry, CommonText[0] is formatted with that bonus's lbdTi; with more, CommonText[1] is used
	/// unformatted.
	/// </summary>
	private string GetSpecialLoginBonusTalk() {
		string baseText = string.Empty;
		string talk = string.Empty;
		if (m_specialLoginBonusScreenDataList.Count <= 1) {
			baseText = LoginBonusSerihuTextData.CommonText[0];
			talk = string.Format(baseText, m_specialLoginBonusScreenDataList[0].loginBonusData.lbdTi);
		} else {
			baseText = LoginBonusSerihuTextData.CommonText[1];
			talk = baseText;
		}
		return talk;
	}

	/// <summary>
	/// RoomLoadEnd is the completion callback and sets m_loadHomeFlg.
	/// </summary>
	private void MakeRoom() {
		m_homeItemManager = m_objectManager3D.InitHomeItemManager(m_loginBonusResponse.lbresRm, new Callback(RoomLoadEnd));
	}

	private void Make3dChar() {
		// Fixed positions per character index; index 0 is parented to m_rightAnchor and the others
		// have no parent.
		Vector3[] charPos = new Vector3[] { new Vector3(-1.4f, -3.8f, 2f), new Vector3(-1.1f, 0f, 1.8f), new Vector3(-0.4f, 0f, 1.8f) };
		m_load3dCharAdapter = new Load3dCharAdapter[CHAR_MAX];
		// Each Load reports to LoadEnd3DChar, which counts completions.
		for (int i = 0; i < m_load3dCharAdapter.Length; i++) {
			GameObject parentObj = (i == 0) ? m_rightAnchor : null;
			m_load3dCharAdapter[i] = new Load3dCharAdapter();
			m_load3dCharAdapter[i].Init();
			m_load3dCharAdapter[i].Load(m_loginBonusResponse.lbresMd[i], charPos[i], parentObj, new Load3dCharAdapter.onComplete(LoadEnd3DChar));
		}
	}

	/// <summary>
	/// ログインボーナス作成
	/// </summary>
	private void MakeLoginBonus() {
		// Entry 0 of lbresLbd is the normal card; any non-null entry after it means special
		// screens will be played.
		if (m_loginBonusResponse.lbresLbd.Length > 1) {
			for (int i = 1; i < m_loginBonusResponse.lbresLbd.Length; i++) {
				if (m_loginBonusResponse.lbresLbd[i] != null) {
					m_specialLoginBonusFlg = true;
					break;
				}
			}
		}
		m_loginBonusScreenData.LoginBonusData = m_loginBonusResponse.lbresLbd[0];
		// lbdGd is one-based: lbdGd 1 gives LoginDay 0 and the item lbdGi[0]. NextLoginDay must be
		// set after LoginDay, because its setter falls back to LoginDay when the value is past the
		// card's ten cells.
		m_loginBonusScreenData.LoginDay = m_loginBonusScreenData.LoginBonusData.lbdGd - 1;
		m_loginBonusScreenData.loginItemData = m_loginBonusScreenData.LoginBonusData.lbdGi[m_loginBonusScreenData.LoginDay];
		m_loginBonusScreenData.NextLoginDay = m_loginBonusScreenData.LoginDay + 1;
		m_loginBonusScreenData.nextLoginItemData = m_loginBonusScreenData.LoginBonusData.lbdGi[m_loginBonusScreenData.NextLoginDay];
		if (m_specialLoginBonusFlg) {
			for (int i = 1; i < m_loginBonusResponse.lbresLbd.Length; i++) {
				if (m_loginBonusResponse.lbresLbd[i] == null) {
					continue;
				}
				// Null entries are skipped, so positions in the list need not match lbresLbd
				// indices.
				SpecialLoginBonusScreen screenData = new SpecialLoginBonusScreen();
				screenData.loginBonusData = m_loginBonusResponse.lbresLbd[i];
				screenData.loginDay = screenData.loginBonusData.lbdGd - 1;
				screenData.loginItemData = screenData.loginBonusData.lbdGi[screenData.loginDay];
				screenData.itemCount = screenData.loginBonusData.lbdGi.Length;
				screenData.specialLoginBonusPosData.Deploy(screenData.loginBonusData);
				m_specialLoginBonusScreenDataList.Add(screenData);
			}
			// Each special screen gets one PR_LoginIcon per item under the event object, hidden
			// until SpecialLoginBonusSetting; the icon's "Stamp" child serves as its stamp.
			for (int i = 0; i < m_specialLoginBonusScreenDataList.Count; i++) {
				int itemCount = m_specialLoginBonusScreenDataList[i].itemCount;
				m_specialLoginBonusScreenDataList[i].itemListObj = new GameObject[itemCount];
				m_specialLoginBonusScreenDataList[i].stampListObj = new GameObject[itemCount];
				for (int j = 0; j < itemCount; j++) {
					Transform parent = m_loginBonusEffectData.loginEventObj.transform;
					GameObject iconObj = Instantiate<GameObject>(m_tmpLoginIcon);
					iconObj.name = "PR_LoginIcon";
					iconObj.transform.SetParent(parent);
					iconObj.transform.localPosition = Vector3.zero;
					iconObj.transform.localScale = Vector3.one;
					iconObj.SetActive(false);
					m_specialLoginBonusScreenDataList[i].itemListObj[j] = iconObj;
					m_specialLoginBonusScreenDataList[i].stampListObj[j] = iconObj.transform.FindChild("Stamp").gameObject;
				}
			}
		}
		// Today is the last item on the card, so the next card is built from lbdGni starting at
		// day 0, with its next-day item equal to its first.
		if (m_loginBonusScreenData.LoginDay == m_loginBonusScreenData.LoginBonusData.lbdGi.Length - 1) {
			m_nextLoginBonusFlg = true;
			m_nextLoginBonusScreenData.LoginBonusData = m_loginBonusResponse.lbresLbd[0];
			m_nextLoginBonusScreenData.LoginDay = 0;
			m_nextLoginBonusScreenData.loginItemData = m_nextLoginBonusScreenData.LoginBonusData.lbdGni[0];
			m_nextLoginBonusScreenData.NextLoginDay = 0;
			m_nextLoginBonusScreenData.nextLoginItemData = m_nextLoginBonusScreenData.loginItemData;
		}
		// Total icon loads expected: 2 for the get-item and next-item icons, plus the normal
		// card's items, each special screen's items and, on the last day, the next card's items.
		// Example: a 7-item card with one 5-item special screen gives 2 + 7 + 5 = 14.
		m_loginBonusIconMax = 2;
		m_loginBonusIconMax += m_loginBonusScreenData.LoginBonusData.lbdGi.Length;
		for (int i = 0; i < m_specialLoginBonusScreenDataList.Count; i++) {
			m_loginBonusIconMax += m_specialLoginBonusScreenDataList[i].itemCount;
		}
		if (m_nextLoginBonusFlg) {
			m_loginBonusIconMax += m_nextLoginBonusScreenData.LoginBonusData.lbdGni.Length;
		}
		MakeIcon(m_loginBonusScreenData.iconListObj, m_loginBonusScreenData.LoginBonusData.lbdGi, false, false);
		for (int i = 0; i < m_specialLoginBonusScreenDataList.Count; i++) {
			for (int j = 0; j < m_specialLoginBonusScreenDataList[i].itemCount; j++) {
				// Special icons are made with frames and no text, and each dress icon is moved
				// 0.16 units down after it is created.
				MakeIcon(m_specialLoginBonusScreenDataList[i].itemListObj[j].transform.FindChild("IconObject").gameObject, m_specialLoginBonusScreenDataList[i].loginBonusData.lbdGi[j], false, true);
				m_specialLoginBonusScreenDataList[i].itemListObj[j].transform.FindChild("IconObject/PR_DressIcon").transform.localPosition += new Vector3(0f, -0.16f, 0f);
			}
		}
		// The get-item and next-item panels show framed icons with text.
		MakeIcon(m_loginBonusEffectData.getItemIcon, m_loginBonusScreenData.loginItemData, true, true);
		if (m_nextLoginBonusFlg) {
			MakeIcon(m_loginBonusEffectData.nextGetItemIcon, m_nextLoginBonusScreenData.loginItemData, true, true);
			MakeIcon(m_nextLoginBonusScreenData.iconListObj, m_nextLoginBonusScreenData.LoginBonusData.lbdGni, false, false);
		} else {
			MakeIcon(m_loginBonusEffectData.nextGetItemIcon, m_loginBonusScreenData.nextLoginItemData, true, true);
		}
	}

	/// <summary>
	/// スプライト読み込み
	/// </summary>
	private IEnumerator LoadAssetSprite() {
		// The first request loads the front character's name plate straight into the talk window's
		// name renderer. Each special screen's background is loaded by lbdLbs without a renderer
		// and matched back by asset name once all have loaded. m_loadSpriteFlg is set after that.
		List<LoadAssetSpriteData> loadAssetBackSpriteDataList = new List<LoadAssetSpriteData>();
		LoadAssetSpriteData assetData = new LoadAssetSpriteData();
		assetData.Load(m_loginBonusTalkData.talkNameObj, SingletonMonoBehaviour<GlobalManager>.Instance.GetAssetFileName(12, m_forwardCharId), SingletonMonoBehaviour<GlobalManager>.Instance.GetPrefabFilename(12, m_forwardCharId));
		loadAssetBackSpriteDataList.Add(assetData);
		if (m_specialLoginBonusFlg) {
			for (int i = 0; i < m_specialLoginBonusScreenDataList.Count; i++) {
				assetData = new LoadAssetSpriteData();
				assetData.Load(SingletonMonoBehaviour<GlobalManager>.Instance.GetAssetFileName(31, m_specialLoginBonusScreenDataList[i].loginBonusData.lbdLbs), SingletonMonoBehaviour<GlobalManager>.Instance.GetPrefabFilename(31, m_specialLoginBonusScreenDataList[i].loginBonusData.lbdLbs));
				loadAssetBackSpriteDataList.Add(assetData);
			}
		}
		yield return StartCoroutine(LoadAssetCompliteWait(loadAssetBackSpriteDataList));
		if (m_specialLoginBonusFlg) {
			for (int i = 0; i < m_specialLoginBonusScreenDataList.Count; i++) {
				for (int j = 0; j < loadAssetBackSpriteDataList.Count; j++) {
					if (loadAssetBackSpriteDataList[j].GetAssetName() == SingletonMonoBehaviour<GlobalManager>.Instance.GetPrefabFilename(31, m_specialLoginBonusScreenDataList[i].loginBonusData.lbdLbs)) {
						m_specialLoginBonusScreenDataList[i].backSprite = loadAssetBackSpriteDataList[j].GetSprite();
					}
				}
			}
		}
		loadAssetBackSpriteDataList.Clear();
		loadAssetBackSpriteDataList = null;
		m_loadSpriteFlg = true;
	}

	/// <summary>
	/// Returns at once for an empty list; otherwise it checks every frame and ends only when every
	/// entry has a sprite.
	/// </summary>
	private IEnumerator LoadAssetCompliteWait(List<LoadAssetSpriteData> list) {
		if (list.Count == 0) {
			yield break;
		}
		while (true) {
			yield return null;
			for (int i = 0; i < list.Count; i++) {
				if (list[i].GetSprite() == null) {
					break;
				}
				if (i == list.Count - 1) {
					yield break;
				}
			}
		}
	}

	/// <summary>
	/// Every icon slot gets both an item icon and a dress icon, both hidden; SetLoadIconImage later
	/// shows one of them by item type. Without a frame, the item icon's "IconFrame" and the dress
	/// icon's "S_DressBase" children are hidden. The names set here are the ones SetLoadIconImage
	/// and MakeLoginBonus search for.
	/// </summary>
	private void CreateIconObject(GameObject icon, bool isWantFrame = false) {
		Transform parent = icon.transform;
		GameObject iconObj = Instantiate<GameObject>(m_tmpItemIcon);
		iconObj.name = "PR_ItemIcon";
		iconObj.transform.SetParent(parent);
		iconObj.transform.localScale = Vector3.one;
		iconObj.transform.localPosition = Vector3.zero;
		if (!isWantFrame) {
			iconObj.transform.FindChild("IconFrame").gameObject.SetActive(false);
		}
		iconObj.SetActive(false);
		iconObj = Instantiate<GameObject>(m_tmpDressIcon);
		iconObj.name = "PR_DressIcon";
		iconObj.transform.SetParent(parent);
		iconObj.transform.localScale = Vector3.one;
		iconObj.transform.localPosition = Vector3.zero;
		if (!isWantFrame) {
			iconObj.transform.FindChild("S_DressBase").gameObject.SetActive(false);
		}
		iconObj.SetActive(false);
	}

	private void SetLoadIconImage(GameObject icon, ItemData item, bool textFlg = false, bool isWantFrame = false) {
		GameObject itemIconObj = icon.transform.FindChild("PR_ItemIcon").gameObject;
		GameObject dressIconObj = icon.transform.FindChild("PR_DressIcon").gameObject;
		// Items with idIt 3 use the dress icon and all others the item icon; either path reports
		// to LoadEndLoginBonusIcon when loaded.
		if (item.idIt == 3) {
			dressIconObj.SetActive(true);
			DressIconManager dressIconManager = dressIconObj.GetComponent<DressIconManager>();
			dressIconManager.Init(item);
			dressIconManager.LoadStartItemData(new DressIconManager.onComplete(LoadEndLoginBonusIcon));
			dressIconManager.DrawItem(true);
		} else {
			itemIconObj.SetActive(true);
			ItemIconManager itemIconManager = itemIconObj.GetComponent<ItemIconManager>();
			// ItemIconManager.Init gets the inverse of isWantFrame.
			if (!isWantFrame) {
				itemIconManager.Init(true);
			} else {
				itemIconManager.Init(false);
			}
			itemIconManager.LoadIcon(item, new ItemIconManager.onComplete(LoadEndLoginBonusIcon), textFlg);
		}
	}

	private void MakeIcon(GameObject icon, ItemData item, bool textFlg = false, bool isWantFrame = false) {
		CreateIconObject(icon, isWantFrame);
		SetLoadIconImage(icon, item, textFlg, isWantFrame);
	}

	/// <summary>
	/// Walks the icons array, so items must hold at least as many entries as icons.
	/// </summary>
	private void MakeIcon(GameObject[] icons, ItemData[] items, bool textFlg = false, bool isWantFrame = false) {
		for (int i = 0; i < icons.Length; i++) {
			CreateIconObject(icons[i], isWantFrame);
			SetLoadIconImage(icons[i], items[i], textFlg, isWantFrame);
		}
	}

	private void RoomLoadEnd() {
		m_loadHomeFlg = true;
	}

	/// <summary>
	/// Sets the flag when the count reaches m_loginBonusIconMax; further callbacks only raise the
	/// count.
	/// </summary>
	private void LoadEndLoginBonusIcon() {
		m_loadLoginBonusIconCount++;
		if (m_loadLoginBonusIconCount >= m_loginBonusIconMax) {
			m_loadLoginBonusIconFlg = true;
		}
	}

	/// <summary>
	/// The first completion callback, whichever character it came from, takes adapter 0's manager,
	/// parents it to m_rightAnchor and scales it by 4.7.
	/// </summary>
	private void LoadEnd3DChar() {
		if (m_loadCharCount == 0) {
			m_forwardCharManager = m_load3dCharAdapter[m_loadCharCount].getGameCharacterManager();
			m_forwardCharManager.SetCharacterParent(m_rightAnchor.transform);
			m_forwardCharManager.SetCharacterScale(Vector3.one * 4.7f);
		}
		m_loadCharCount++;
		if (m_loadCharCount >= m_load3dCharAdapter.Length) {
			m_loadCharFlg = true;
		}
	}

	/// <summary>
	/// Parses the connect result and starts building the scene.
	/// </summary>
	private void LoginBonusMethodConnectEnd() {
		m_loginBonusResponse = new LoginBonusResponse();
		m_loginBonusResponse.setData(m_loginBonusMethodConnect.resultData);
		Init();
	}

	private void DialogCloseCallBack() {
		m_dialogCloseFlg = true;
	}

	/// <summary>
	/// Used as a one-shot animation-end callback: it sets personality motion 1 from
	/// lbresMd[charNum] and then unregisters itself.
	/// </summary>
	private void Char3DAnimationEndWait(Load3dCharAdapter load3dChar, int charNum, Callback callback = null) {
		MotionSelectScript.Set3DCharPersonalityMotion(load3dChar, 1, m_loginBonusResponse.lbresMd[charNum].mdPi);
		load3dChar.getGameCharacterManager().SetAnimationEndCallback(null);
		if (callback != null) {
			callback();
		}
	}

	/// <summary>
	/// Only the "skip" name does anything: it plays sound effect 2 and sets both skip flags.
	/// </summary>
	private void ButtonClick(string name) {
		if (!m_startFlg) {
			return;
		}
		if (name == "skip") {
			m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(2), false, 100, 0);
			m_skipButtonPushFlg = true;
			m_skipFlg = true;
		}
	}

	/// <summary>
	/// Tap subscription follows the component's enabled state.
	/// </summary>
	protected virtual void OnEnable() {
		Lean.LeanTouch.OnFingerTap += OnFingerTap;
	}

	protected virtual void OnDisable() {
		Lean.LeanTouch.OnFingerTap -= OnFingerTap;
	}

	/// <summary>
	/// Taps before playback starts are ignored.
	/// </summary>
	public void OnFingerTap(Lean.LeanFinger finger) {
		if (!m_startFlg) {
			return;
		}
		if (!m_touchLockFlg) {
			m_touchFlg = true;
		}
		m_touchLockFlg = false;
	}

	/// <summary>
	/// One stamp card. screen, itemListObj and stampListObj are set in the Inspector, and Init
	/// builds the icon and back-cell arrays from the first ITEM_MAX item objects, so itemListObj
	/// needs at least ten entries. LoginDay and NextLoginDay are zero-based cell indices.
	/// </summary>
	[Serializable]
	public class LoginBonusScreen {
		private const int ITEM_MAX = 10;

		public GameObject	screen;
		public GameObject[]	itemListObj;
		[HideInInspector] public GameObject[]	iconListObj;
		public GameObject[]	stampListObj;
		[HideInInspector] public GameObject[]	backListObj;

        private LoginBonusData loginBonusData;	// ログインボーナスデータ
		private int loginDay;	// 今日
		private int nextLoginDay;	// 次の日
		[HideInInspector] public ItemData loginItemData;	// 今日のデータ
		[HideInInspector] public ItemData nextLoginItemData;	// 次の日のデータ

		public LoginBonusData LoginBonusData {
			get {return loginBonusData;}
			set {loginBonusData = value;}
		}

		public int LoginDay {
			get {return loginDay;}
			set {loginDay = value;}
		}

		/// <summary>
		/// Values at or beyond iconListObj.Length (ten after Init) fall back to LoginDay; for
		/// example, LoginDay 9 and value 10 stores 9. Init must run first, since iconListObj is
		/// built there.
		/// </summary>
		public int NextLoginDay {
			get {return nextLoginDay;}
			set {
				if (iconListObj.Length > value) {
					nextLoginDay = value;
				} else {
					nextLoginDay = LoginDay;
				}
			}
		}

		/// <summary>
		/// 参照取得
		/// </summary>
		public void Init(){
			// Each of the first ten item objects must have "Icon" and "Back" children.
			iconListObj = new GameObject[ITEM_MAX];
			backListObj = new GameObject[ITEM_MAX];

			for (int i = 0; i < ITEM_MAX; i++) {
				GameObject targetObj = itemListObj[i];
				iconListObj[i] = targetObj.transform.FindChild("Icon").gameObject;
				backListObj[i] = targetObj.transform.FindChild("Back").gameObject;
            }
        }

		public void AllSetActive(bool flg) {
			screen.SetActive(flg);
			for (int i = 0; i < itemListObj.Length; i++) {
				itemListObj[i].SetActive(flg);
			}
			for (int i = 0; i < iconListObj.Length; i++) {
				iconListObj[i].SetActive(flg);
			}
			for (int i = 0; i < stampListObj.Length; i++) {
				stampListObj[i].SetActive(flg);
			}
			for (int i = 0; i < backListObj.Length; i++) {
				backListObj[i].SetActive(flg);
			}
		}

		public void SetActiveScreenObjs(bool flg) {
			screen.SetActive(flg);
			for (int i = 0; i < itemListObj.Length; i++) {
				itemListObj[i].SetActive(flg);
			}
			for (int i = 0; i < iconListObj.Length; i++) {
				iconListObj[i].SetActive(flg);
			}
			for (int i = 0; i < stampListObj.Length; i++) {
				stampListObj[i].SetActive(flg);
			}
			for (int i = 0; i < backListObj.Length; i++) {
				backListObj[i].SetActive(flg);
			}
		}
	}

	/// <summary>
	/// Runtime-only card for one special bonus, filled by MakeLoginBonus. Its object arrays stay
	/// null until then, and the null checks let AllSetActive and SetActiveScreenObjs run earlier.
	/// </summary>
	public class SpecialLoginBonusScreen {
		public GameObject[]	itemListObj;
		public GameObject[]	stampListObj;

		[HideInInspector] public LoginBonusData loginBonusData;	// ログインボーナスデータ
		[HideInInspector] public SpecialLoginBonusPosData specialLoginBonusPosData;
		[HideInInspector] public Sprite backSprite;
		[HideInInspector] public int itemCount;
		[HideInInspector] public int loginDay;	// 今日
		[HideInInspector] public ItemData loginItemData;	// 今日のデータ

		/// <summary>
		/// Creates the layout object up front, so Deploy can be called right after construction.
		/// </summary>
		public SpecialLoginBonusScreen() {
			specialLoginBonusPosData = new SpecialLoginBonusPosData();
		}

		/// <summary>
		/// 参照取得
		/// </summary>
		public void Init() {
		}

		public void AllSetActive(bool flg) {
			if (itemListObj != null) {
				for (int i = 0; i < itemListObj.Length; i++) {
					itemListObj[i].SetActive(flg);
				}
			}
			if (stampListObj != null) {
				for (int i = 0; i < stampListObj.Length; i++) {
					stampListObj[i].SetActive(flg);
				}
			}
		}

		public void SetActiveScreenObjs(bool flg) {
			if (itemListObj != null) {
				for (int i = 0; i < itemListObj.Length; i++) {
					itemListObj[i].SetActive(flg);
				}
			}
			if (stampListObj != null) {
				for (int i = 0; i < stampListObj.Length; i++) {
					stampListObj[i].SetActive(flg);
				}
			}
		}
	}

	/// <summary>
	/// Lays out a special card's item icons in rows from the six values in lbdPd.
	/// </summary>
	public class SpecialLoginBonusPosData {
		private Vector2 standardPos;
		private Vector2[] pos;
		private Vector2 space = new Vector2();
		private int widthCount;
		public SpecialLoginBonusPosData() {
		}

		/// <summary>
		/// ログインボーナスデータ配置場所取得
		/// </summary>
		/// <param name="loginBonusData">Login bonus data.</param>
		public void Deploy(LoginBonusData loginBonusData) {
			// lbdPd holds, in hundredths of a unit, origin x and y (0, 1) and spacing x and y (2,
			// 3), then items per row (4) and the arrangement type (5). lbdPd[4] must be above 0
			// because it is an integer divisor. Items fill rows left to right, each row one
			// space.y lower. Type 2 centres every row on the origin; other types start each row at
			// the origin.
			int itemCount = loginBonusData.lbdGi.Length;
			int arrangementType = loginBonusData.lbdPd[5];
			this.standardPos = new Vector2(loginBonusData.lbdPd[0]/100f, loginBonusData.lbdPd[1]/100f);
			this.pos	= new Vector2[itemCount];
			this.space	= new Vector2(loginBonusData.lbdPd[2]/100f, loginBonusData.lbdPd[3]/100f);
			this.widthCount	= loginBonusData.lbdPd[4];
			int itemCountWork = itemCount;
			int lineCount = 0;
			float lineSpacePos = 0;
			float centerPos = 0;
			Vector2 work = Vector2.zero;
			centerPos = ((itemCount/widthCount)-1)*space.y/2f;
			if (itemCount%widthCount != 0) {
				centerPos += space.y;
			}
			for (int i = 0; i < itemCount; i++) {
				if (i%widthCount == 0) {
					if (i > 0) {
						lineCount++;
					}
					if (arrangementType == 1) {
						centerPos = 0;
					} else if (arrangementType == 2) {
						// Type 2 shift for a short row is (itemCountWork-1)*space.x/2; for a full row
						// it is (widthCount-1)*space.x/2. Example: space.x 1.0, 3 per row gives a
						// full-row shift of 1.0, and a last row of 2 items gets 0.5.
						if (itemCountWork < widthCount) {
							lineSpacePos = ((itemCountWork-1)*space.x)/2f;
						} else {
							lineSpacePos = ((widthCount-1)*space.x)/2f;
						}
					}
				}
				// Example, type 2, origin (0,0), space (1,1.2), 3 per row, 5 items: row 0 sits at
				// x -1, 0, 1 and y 0; row 1 shifts by 0.5, giving x -0.5, 0.5 at y -1.2.
				work.x = standardPos.x + ((i%widthCount)*space.x) - lineSpacePos;
				work.y = standardPos.y - (lineCount*space.y);
				pos[i] = work;
				itemCountWork--;
			}
		}

		/// <summary>
		/// ログインボーナスデータ配置場所設置
		/// </summary>
		/// <param name="objs">Objs.</param>
		public void SetObjectPosData(GameObject[] objs) {
			// Assigns positions by index. A Vector2 sets local z to 0, and objs must not be longer
			// than the item count given to Deploy.
			for (int i = 0; i < objs.Length; i++) {
				objs[i].transform.localPosition = pos[i];
			}
		}
	}

	/// <summary>
	/// Effect layer references. himo, skipButton and loginObj come from the Inspector; the rest are
	/// found by name under loginObj in Init, which must run before any other member is used.
	/// </summary>
	[Serializable]
	public class LoginBonusEffect {
		public GameObject	himo;
		public GameObject	skipButton;
		public GameObject	loginObj;
		[HideInInspector] public GameObject	whiteInOut;
		[HideInInspector] public GameObject	loginEventCutInObj;
		[HideInInspector] public GameObject	loginEventObj;
        [HideInInspector] public GameObject loginEventBackObj;
        [HideInInspector] public GameObject loginEventPeriodObj;
        [HideInInspector] public TextMesh loginEventPeriodText;
        [HideInInspector] public GameObject	getItemObj;
		[HideInInspector] public GameObject	getItemIcon;
		[HideInInspector] public GameObject getItemDescriptTextObj;
		[HideInInspector] public TextMesh getItemDescriptText;
		[HideInInspector] public GameObject	nextGetItemObj;
		[HideInInspector] public GameObject	nextGetItemIcon;
		[HideInInspector] public GameObject nextGetItemDescriptTextObj;
		[HideInInspector] public TextMesh nextGetItemDescriptText;

        /// <summary>
        /// 参照取得
        /// </summary>
        public void Init() {
			whiteInOut = loginObj.transform.FindChild("WhiteInOut").gameObject;
			loginEventCutInObj = loginObj.transform.FindChild("EventCutIn").gameObject;
			loginEventObj = loginObj.transform.FindChild("Event").gameObject;
			loginEventBackObj = loginEventObj.transform.FindChild("ADSprite").gameObject;
            loginEventPeriodObj = loginEventObj.transform.FindChild("F_Period").gameObject;
            loginEventPeriodText = loginEventPeriodObj.GetComponent<TextMesh>();
            getItemObj = loginObj.transform.FindChild("GetItem").gameObject;
			nextGetItemObj = loginObj.transform.FindChild("NextItem").gameObject;
			getItemIcon = getItemObj.transform.FindChild("ItemIcon").gameObject;
			getItemDescriptTextObj = getItemObj.transform.FindChild("F_ItemInfo").gameObject;
			getItemDescriptText = getItemDescriptTextObj.GetComponent<TextMesh>();
			nextGetItemIcon = nextGetItemObj.transform.FindChild("ItemIcon").gameObject;
			nextGetItemDescriptTextObj = nextGetItemObj.transform.FindChild("F_ItemInfo").gameObject;
			nextGetItemDescriptText = nextGetItemDescriptTextObj.GetComponent<TextMesh>();
		}

		public void AllSetActive(bool flg) {
			whiteInOut.SetActive(flg);
			loginEventCutInObj.SetActive(flg);
			loginEventObj.SetActive(flg);
            loginEventBackObj.SetActive(flg);
            loginEventPeriodObj.SetActive(flg);
            himo.SetActive(flg);
			skipButton.SetActive(flg);
			loginEventCutInObj.SetActive(flg);
			getItemObj.SetActive(flg);
			getItemIcon.SetActive(flg);
			getItemDescriptTextObj.SetActive(flg);
			nextGetItemObj.SetActive(flg);
			nextGetItemIcon.SetActive(flg);
			nextGetItemDescriptTextObj.SetActive(flg);
		}

		/// <summary>
		/// Used by SpecialLoginBonusSetting to hide the get-item panel; SetActiveNextGetItemObjs
		/// does the same for the next-item panel.
		/// </summary>
		public void SetActiveGetItemObjs(bool flg) {
			getItemObj.SetActive(flg);
			getItemDescriptTextObj.SetActive(flg);
			getItemIcon.SetActive(flg);
		}

		public void SetActiveNextGetItemObjs(bool flg) {
			nextGetItemObj.SetActive(flg);
			nextGetItemDescriptTextObj.SetActive(flg);
			nextGetItemIcon.SetActive(flg);
		}

		public void SetActiveLoginEventObjs(bool flg) {
			loginEventObj.SetActive(flg);
			loginEventBackObj.SetActive(flg);
            loginEventPeriodObj.SetActive(flg);
        }


	}

	/// <summary>
	/// Talk window references. talkWindow comes from the Inspector, and Init finds the text, name
	/// plate and next-arrow children under it; DelayWriteText types into TalkText.
	/// </summary>
	[Serializable]
	public class LoginBonusTalk {
		public GameObject	talkWindow;
		[HideInInspector] public GameObject	talkTextObj;
        private TextMesh talkText;
		[HideInInspector] public GameObject	talkNameObj;
		[HideInInspector] public GameObject	talkNext;

		public TextMesh TalkText {
			get {return talkText;}
			set {talkText = value;}
		}

        /// <summary>
        /// 参照取得
        /// </summary>
        public void Init(){
			talkTextObj = talkWindow.transform.FindChild("Text").gameObject;
			talkNameObj = talkWindow.transform.FindChild("CharacterName").gameObject;
			talkNext = talkWindow.transform.FindChild("S_Arrow").gameObject;
			talkText = talkTextObj.GetComponent<TextMesh>();
		}

		public void AllSetActive(bool flg) {
			talkTextObj.SetActive(flg);
			talkWindow.SetActive(flg);
			talkTextObj.SetActive(flg);
			talkNameObj.SetActive(flg);
			talkNext.SetActive(flg);
		}

		public void SetActiveTextWindowObjs(bool flg) {
			talkWindow.SetActive(flg);
			talkTextObj.SetActive(flg);
			talkNameObj.SetActive(flg);
			talkNext.SetActive(flg);
		}
	}

	/// <summary>
	/// Wraps one asset bundle load that becomes a Sprite. GetSprite stays null until the load
	/// callback runs, which LoadAssetCompliteWait relies on to detect completion. The static
	/// assetBundleManager is shared by all instances and set in Start.
	/// </summary>
	public class LoadAssetSpriteData {
        public static AssetBundleManager assetBundleManager;
        private AssetBundleData assetData;
		private Sprite sprite;
		private SpriteRenderer spriteRenderer;

		/// <summary>
		/// Reads the AssetBundleData returned by BeginLoad, so Load must have run first.
		/// </summary>
		public string GetAssetName() {
			return assetData._asset_name;
		}

		public Sprite GetSprite() {
			return sprite;
		}

		/// <summary>
		/// ロード開始
		/// </summary>
		public void Load(SpriteRenderer spriteRenderer, string fileName, string prefabName) {
			// Requests the bundle at the global asset URL plus fileName; on completion the sprite
			// is also placed on the given renderer.
			this.spriteRenderer = spriteRenderer;
			assetData = assetBundleManager.BeginLoad(SingletonMonoBehaviour<GlobalManager>.Instance.assetUrl + fileName, prefabName, 1, new Callback(LoadEndSetSprite));
		}

		/// <summary>
		/// ロード開始
		/// </summary>
		public void Load(GameObject spriteObj, string fileName, string prefabName) {
			this.spriteRenderer = spriteObj.GetComponent<SpriteRenderer>();
			assetData = assetBundleManager.BeginLoad(SingletonMonoBehaviour<GlobalManager>.Instance.assetUrl + fileName, prefabName, 1, new Callback(LoadEndSetSprite));
		}

		/// <summary>
		/// ロード開始
		/// </summary>
		public void Load(string fileName, string prefabName) {
			// No renderer here: the sprite is only kept for GetSprite.
			assetData = assetBundleManager.BeginLoad(SingletonMonoBehaviour<GlobalManager>.Instance.assetUrl + fileName, prefabName, 1, new Callback(LoadEnd));
		}

		/// <summary>
		/// ロード終了
		/// </summary>
		private void LoadEnd() {
			// Builds a sprite from the whole texture with its pivot in the centre, then removes
			// the asset from the manager.
			Texture2D tex = (Texture2D) assetData._asset;
			Vector2 vec = new Vector2(0.5f,0.5f);
			sprite = Sprite.Create(tex, new Rect(0,0,tex.width,tex.height), vec);
			assetBundleManager.RemoveAsset(assetData._id);
		}
		
		/// <summary>
		/// ロード終了時スプライト使用
		/// </summary>
		private void LoadEndSetSprite() {
			// Same as LoadEnd, but the new sprite is also assigned to the renderer given to Load.
			Texture2D tex = (Texture2D) assetData._asset;
			Vector2 vec = new Vector2(0.5f,0.5f);
			sprite = Sprite.Create(tex, new Rect(0,0,tex.width,tex.height), vec);
			spriteRenderer.sprite = sprite;
			assetBundleManager.RemoveAsset(assetData._id);
		}
	}
}
