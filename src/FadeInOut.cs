/*
 * A persistent singleton that runs the screen-transition overlay. It fades a full-screen
 * background image in and out, loads the next scene asynchronously behind it, and can show a
 * banner ad in rotating order plus a gauge driven by asset-bundle progress. It also offers a modal
 * dialog with OK, contact, cancel and retry buttons. The public static entry points reach the
 * component through Instance and start coroutines on it; the fading flag is set before each fade
 * coroutine and cleared at its normal end, so other fade requests are refused meanwhile. Callers
 * steer the sequences through shared state: WaitFlagSetting holds a plain fade at full opacity,
 * SceneChangeWaitFlagSetting holds the loading screen after the scene loads, and setAssetLoadMax
 * gives the gauge its total.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// パネルのフェードイン・フェードアウト
/// </summary>
public class FadeInOut : MonoBehaviour {

	// インスタンスを取得
	static FadeInOut m_instance = null;
	/// <summary>
	/// Returns the existing component, or builds a new object named "Scripts" with this component;
	/// that object has no children, so its Awake leaves the part arrays unset.
	/// </summary>
	public static FadeInOut Instance {
		get {
			if (m_instance == null) {
				m_instance = new GameObject("Scripts").AddComponent<FadeInOut>();
			}
			return m_instance;
		}
	}

	/// <summary>
	/// フェード中はコントローラーを受け付けないようフラグを付ける
	/// </summary>
	public static bool Fading
	{
		// Both accessors go through Instance, so reading or writing the flag creates the singleton
		// if none exists yet.
		get { return Instance.m_fading; }
		set { Instance.m_fading = value; }
	}

	/// <summary>
	/// 読込タイマー(120秒)
	/// </summary>
	const int LOAD_TIME_OUT = 2 * 60 * 1000;

	/// <summary>
	/// 読込中余白パーツ
	/// </summary>
	private enum LoadObj
	{
		/// <summary>
		/// Each value indexes m_loadObj and MAX is its length, so a new part needs a value before
		/// MAX and a lookup in SetHandle.
		/// </summary>
		S_BackGround	= 0,
		S_Loading		= 1,
		ADSprite		= 2,
		GaugeBack		= 3,
		Gauge			= 4,
		MAX				= 5,
	}

	/// <summary>
	/// ゲーム中コントローラー
	/// </summary>
	private enum GameObj
	{
		/// <summary>
		/// Values index m_gameObj; MAX sizes the array filled in SetHandle.
		/// </summary>
		GuideLeft		= 0,
		GuideRight	    = 1,
		S_NotesLine1	= 2,
		S_NotesLine2	= 3,
		NotesObjectUp	= 4,
		NotesObjectDown	= 5,
		MAX				= 6,
	}

	/// <summary>
	/// ゲーム中ダイアログ
	/// </summary>
	private enum DialogObj
	{
		/// <summary>
		/// Values index m_dialogObj; MAX sizes the array filled in SetDialog.
		/// </summary>
		Base			= 0,
		B_DialogOK	    = 1,
		F_DialogText	= 2,
		B_DialogContact	= 3,
		B_DialogCancel	= 4,
		B_DialogRetry	= 5,
		MAX				= 6,
	}

	// ゲーム中コントローラー
	private GameObject[] m_gameObj;

	// 読み込み画面余白パーツ
	private GameObject[] m_loadObj;

	// ゲーム中ダイアログ
	private GameObject[] m_dialogObj;

	// フェード中はコントローラーを受け付けない
	private bool m_fading;
	
	// フェードが終了して欲しくないときに立てるフラグ
	private bool m_waitFlag;

	// シーンが終了して欲しくないときに立てるフラグ
	private bool m_sceneChangeWaitFlag;

	// アセットバンドルマネージャー
	private AssetBundleManager m_assetBundleManager;
	/// <summary>
	/// Handle returned by BeginLoadNoCache; AdLoadEnd reads its asset and its id from it.
	/// </summary>
	private AssetBundleData m_adAssetData;
	// 広告画像ロード完了
	private bool m_loaded;
	// 広告画像配列
	private static int[] m_adIds = null;
	/// <summary>
	/// Next position in m_adIds for RandSelectAdId; it is not reset when m_adIds is replaced, so
	/// the rotation resumes at the same position in the new list.
	/// </summary>
	private int m_adCount = 0;

	// アセットの最大数
	private int m_assetLoadMax;

	// SoundManager
	private BGMEffectManager m_soundManager;

	//ダイアログボタン
	//OK
	public delegate void onComplete();
	/// <summary>
	/// Callbacks are static and each Draw method overwrites only the ones it uses; ButtonClick
	/// invokes them after closing the dialog.
	/// </summary>
	static onComplete m_dialogOkCallback;
	//キャンセル
	static onComplete m_dialogCanselCallback;
	//リトライ
	static onComplete m_dialogRetryCallback;

	/// <summary>
	/// A second copy destroys its own object and stops, so only the first instance wires parts; the
	/// first is kept across scene loads.
	/// </summary>
	void Awake () {
		if (m_instance != null)
		{
			if (m_instance != this)
			{
				Destroy(gameObject);
				return;
			}
		}
		else
		{
			m_instance = this;
			DontDestroyOnLoad(this);
		}
		// Reset to null so the Draw methods do nothing when the object has no child parts to wire.
		m_dialogObj = null;
		if(transform.childCount > 0){
			SetHandle();
			SetSceneChangeObjectActive(false);
			SetGameObjectActive(false);
			SetDialog();
		}
	}

	// パーツ関連をセットアップ
	void SetHandle() {
		// The sound manager is optional; ButtonClick checks for null before playing sounds.
		if(GameObject.Find("SoundManager") != null){
			m_soundManager = GameObject.Find("SoundManager").GetComponent<BGMEffectManager>();
		}

		// Requires an object named ResourceManager to exist when Awake runs, since the result is
		// used without a null check.
		m_assetBundleManager = GameObject.Find("ResourceManager").transform.GetComponent<AssetBundleManager>();
		
		m_loadObj = new GameObject[(int)LoadObj.MAX];

		// Each part must exist as a child with exactly this name, or reading gameObject on the
		// missing transform throws.
		m_loadObj[(int)LoadObj.S_BackGround]  = transform.FindChild("S_BackGround").gameObject;
		m_loadObj[(int)LoadObj.S_Loading]	  = transform.FindChild("S_Loading").gameObject;
		m_loadObj[(int)LoadObj.ADSprite]	  = transform.FindChild("ADSprite").gameObject;
		m_loadObj[(int)LoadObj.GaugeBack]	  = transform.FindChild("GaugeBack").gameObject;
		m_loadObj[(int)LoadObj.Gauge]		  = transform.FindChild("Gauge").gameObject;

		m_gameObj = new GameObject[(int)GameObj.MAX];

		m_gameObj[(int)GameObj.GuideLeft]	   = transform.FindChild("GuideLeft").gameObject;
		m_gameObj[(int)GameObj.GuideRight]	   = transform.FindChild("GuideRight").gameObject;
		m_gameObj[(int)GameObj.S_NotesLine1]   = transform.FindChild("S_NotesLine1").gameObject;
		m_gameObj[(int)GameObj.S_NotesLine2]   = transform.FindChild("S_NotesLine2").gameObject;
		// Assignment order does not matter because every slot is addressed by its enum value.
		m_gameObj[(int)GameObj.NotesObjectDown]= transform.FindChild("NotesObjectDown").gameObject;
		m_gameObj[(int)GameObj.NotesObjectUp]  = transform.FindChild("NotesObjectUp").gameObject;
	}

	// ダイアログ関連をセットアップ
	void SetDialog() {
		m_dialogObj = new GameObject[(int)DialogObj.MAX];

		// Slash paths look up the buttons and text under the Dialog_0011 child.
		m_dialogObj[(int)DialogObj.Base]			= transform.FindChild("Dialog_0011").gameObject;
		m_dialogObj[(int)DialogObj.B_DialogOK]		= transform.FindChild("Dialog_0011/B_DialogOK").gameObject;
		m_dialogObj[(int)DialogObj.F_DialogText]	= transform.FindChild("Dialog_0011/F_DialogText").gameObject;
		m_dialogObj[(int)DialogObj.B_DialogContact]	= transform.FindChild("Dialog_0011/B_DialogContact").gameObject;
		m_dialogObj[(int)DialogObj.B_DialogCancel]	= transform.FindChild("Dialog_0011/B_DialogCancel").gameObject;
		m_dialogObj[(int)DialogObj.B_DialogRetry]	= transform.FindChild("Dialog_0011/B_DialogRetry").gameObject;

		// The string keys passed here must match the comparisons in ButtonClick exactly, or the
		// click is only logged.
		m_dialogObj[(int)DialogObj.B_DialogOK].GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() => {ButtonClick("dialogOk");});
		m_dialogObj[(int)DialogObj.B_DialogContact].GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() => {ButtonClick("dialogContact");});
		m_dialogObj[(int)DialogObj.B_DialogCancel].GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() => {ButtonClick("dialogCansel");});
		m_dialogObj[(int)DialogObj.B_DialogRetry].GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() => {ButtonClick("dialogRetry");});

		// All buttons start hidden; each Draw method then turns on just its own set.
		m_dialogObj[(int)DialogObj.B_DialogOK].SetActive(false);
		m_dialogObj[(int)DialogObj.B_DialogContact].SetActive(false);
		m_dialogObj[(int)DialogObj.B_DialogCancel].SetActive(false);
		m_dialogObj[(int)DialogObj.B_DialogRetry].SetActive(false);
	}

	/// <summary>
	/// ダイアログ描画
	/// </summary>
	/// <param name="text">表示文章</param>
	public static void DrawDialog(string text, onComplete okCallback = null){
		// Does nothing when the dialog parts were never wired.
		if(Instance.m_dialogObj != null){
			// A null callback is allowed; ButtonClick checks before calling it.
			m_dialogOkCallback = okCallback;

			Instance.m_dialogObj[(int)DialogObj.B_DialogOK].SetActive(true);
			Instance.m_dialogObj[(int)DialogObj.B_DialogContact].SetActive(false);
			Instance.m_dialogObj[(int)DialogObj.B_DialogCancel].SetActive(false);
			Instance.m_dialogObj[(int)DialogObj.B_DialogRetry].SetActive(false);

			// Each open increments the shared count; OK, cancel and retry decrement it, the
			// contact button does not.
			SingletonMonoBehaviour<GlobalManager>.Instance.g_dialogOpenCount++;
			if(tk2dUIManager.Instance != null){
				tk2dUIManager.Instance.gameObject.SetActive(false);
			}
			if(Lean.LeanTouch.Instance != null){
				Lean.LeanTouch.Instance.gameObject.SetActive(false);
			}

			Instance.m_dialogObj[(int)DialogObj.Base].GetComponent<Animator>().Play("DialogIn_AN");
			Instance.m_dialogObj[(int)DialogObj.F_DialogText].GetComponent<UnityEngine.UI.Text>().text = text;
		}
	}

	/// <summary>
	/// リトライ用ダイアログ描画
	/// </summary>
	/// <param name="text">表示文言</param>
	/// <param name="retryCallback">リトライ時コールバック</param>
	/// <param name="canselCallback">キャンセル時コールバック</param>
	public static void DrawRetryDialog(string text, onComplete retryCallback, onComplete canselCallback){
		if(Instance.m_dialogObj != null){
			// The OK callback is left as it was; only retry and cancel are replaced.
			m_dialogRetryCallback   = retryCallback;
			m_dialogCanselCallback  = canselCallback;

			Instance.m_dialogObj[(int)DialogObj.B_DialogOK].SetActive(false);
			Instance.m_dialogObj[(int)DialogObj.B_DialogContact].SetActive(false);
			Instance.m_dialogObj[(int)DialogObj.B_DialogCancel].SetActive(true);
			Instance.m_dialogObj[(int)DialogObj.B_DialogRetry].SetActive(true);
			
			SingletonMonoBehaviour<GlobalManager>.Instance.g_dialogOpenCount++;
			if(tk2dUIManager.Instance != null){
				tk2dUIManager.Instance.gameObject.SetActive(false);
			}
			if(Lean.LeanTouch.Instance != null){
				Lean.LeanTouch.Instance.gameObject.SetActive(false);
			}

			Instance.m_dialogObj[(int)DialogObj.Base].GetComponent<Animator>().Play("DialogIn_AN");
			Instance.m_dialogObj[(int)DialogObj.F_DialogText].GetComponent<UnityEngine.UI.Text>().text = text;
		}
	}

	/// <summary>
	/// お問い合わせリダイアログ
	/// </summary>
	/// <param name="text">表示文言</param>
	public static void DrawContactDialog(string text){
			// No callback is stored, and the contact button only plays a sound, so this dialog
			// stays open and its count stays raised.
			if(Instance.m_dialogObj != null){
			Instance.m_dialogObj[(int)DialogObj.B_DialogOK].SetActive(false);
			Instance.m_dialogObj[(int)DialogObj.B_DialogContact].SetActive(true);
			Instance.m_dialogObj[(int)DialogObj.B_DialogCancel].SetActive(false);
			Instance.m_dialogObj[(int)DialogObj.B_DialogRetry].SetActive(false);

			SingletonMonoBehaviour<GlobalManager>.Instance.g_dialogOpenCount++;
			if(tk2dUIManager.Instance != null){
				tk2dUIManager.Instance.gameObject.SetActive(false);
			}
			if(Lean.LeanTouch.Instance != null){
				Lean.LeanTouch.Instance.gameObject.SetActive(false);
			}

			Instance.m_dialogObj[(int)DialogObj.Base].GetComponent<Animator>().Play("DialogIn_AN");
			Instance.m_dialogObj[(int)DialogObj.F_DialogText].GetComponent<UnityEngine.UI.Text>().text = text;
		}
	}

	/// <summary>
	/// 広告ID配列をセット
	/// </summary>
	/// <param name="ids">読み込み候補広告ID配列</param>
	public static void SetAdId(int[] ids) {
		// Copies the input so the caller's array is not reordered; ids must not be null.
		m_adIds = new int[ids.Length];
		ids.CopyTo(m_adIds, 0);
		// Fisher-Yates shuffle: Random.Range excludes its upper bound, so slot i swaps with a slot
		// from i to the end. For {4,7,9}, i=0 picks from 0..2 and i=1 from 1..2; the last slot
		// needs no pass. An empty array skips the loop.
		for(int i = 0; i < m_adIds.Length - 1; i++){
			int rnd = UnityEngine.Random.Range(i, m_adIds.Length);
			int temp = m_adIds[i];
			m_adIds[i] = m_adIds[rnd];
			m_adIds[rnd] = temp;
		}
	}

	/// <summary>
	/// 広告ID配列から読み込むIDを決定
	/// </summary>
	/// <returns>選択された広告ID</returns>
	private int RandSelectAdId() {
		// -1 means no ad: the list is unset or empty.
		if(m_adIds == null) return -1;
		if(m_adIds.Length <= 0) return -1;
		// Guards a position left over from a longer earlier list.
		if(m_adCount > m_adIds.Length - 1) m_adCount = 0;
		int id = m_adIds[m_adCount];
		// Walks the shuffled list and wraps: with three ids the position goes 0, 1, 2, 0.
		if(m_adCount < m_adIds.Length - 1) m_adCount++;
		else m_adCount = 0;
		return id;
	}

	// フェードコルーチン
	IEnumerator Fade (float argFadeOutTime, float argFadeInTime, Color argColor) {
		float t = 0f;
		
		Image _background = m_loadObj[(int)LoadObj.S_BackGround].GetComponent<Image>();
		// The tint is applied first and then its alpha zeroed, so the overlay starts transparent
		// in the requested colour.
		_background.color = argColor;
		Color _tmpInitColor = _background.color;
		_tmpInitColor.a = 0f;
		_background.color = _tmpInitColor;

		Instance.m_loadObj[(int)LoadObj.S_BackGround].SetActive(true);

		while (t < 1f) {
			yield return new WaitForEndOfFrame ();
			// Clamp01 makes t land exactly on 1. For example, 0.5 s at 60 fps adds about 0.033 per
			// frame, roughly 30 frames; a zero time with a positive deltaTime gives infinity,
			// which clamps to 1 in one frame.
			t = Mathf.Clamp01(t + Time.deltaTime / argFadeInTime);
			Color _tmp = _background.color;
			_tmp.a = t;
			_background.color = _tmp;
		}

		// Holds at full opacity for as long as another script keeps the wait flag set.
		while(Instance.m_waitFlag){
			yield return new WaitForEndOfFrame ();
		}

		// Loading text and ad are hidden before the background fades back.
		m_loadObj[(int)LoadObj.S_Loading].SetActive(false);
		m_loadObj[(int)LoadObj.ADSprite].SetActive(false);

		while (t > 0f) {
			yield return new WaitForEndOfFrame ();
			t = Mathf.Clamp01(t -  Time.deltaTime / argFadeOutTime);
			Color _tmp = _background.color;
			_tmp.a = t;
			_background.color = _tmp;
		}
		
		// The flag is cleared last, so new fade requests stay refused until the overlay is gone.
		SetSceneChangeObjectActive(false);
		m_fading = false;

	}
	
	/// <summary>
	/// The flag is set before the coroutine starts, so a second request in the same frame is
	/// refused.
	/// </summary>
	void StartFade (float argFadeOutTime, float argFadeInTime, Color argColor) {
		m_fading = true;
		StartCoroutine(Fade(argFadeOutTime, argFadeInTime, argColor));
	}

	public static void LoadFade (float argFadeOutTime, float argFadeInTime, Color argColor) {
		if (Fading) {
			return;
		}
		Instance.StartFade(argFadeOutTime, argFadeInTime, argColor);
	}

	// フェードが終了していいいかフラグをセットする
	public static void WaitFlagSetting(bool argWaitFlag){
		// While set, Fade never leaves full opacity and Fading stays true, so the caller must
		// clear it.
		Instance.m_waitFlag = argWaitFlag;
	}

	// シーン終了していいかフラグをセットする
	public static void SceneChangeWaitFlagSetting(bool argWaitFlag){
		// While set, both scene-change coroutines keep the loading screen up after the scene
		// loads, until it is cleared or the 120 s timeout fires.
		Instance.m_sceneChangeWaitFlag = argWaitFlag;
	}

	void SetSceneChangeObjectActive(bool argFlag) {
		// Covers all five loading parts, the background included.
		for (int i = 0; i < m_loadObj.Length; i++) {
			m_loadObj [i].SetActive (argFlag);
		}
	}

	void SetGaugeObjectActive(bool argFlag) {
		m_loadObj[(int)LoadObj.GaugeBack].SetActive(argFlag);
		m_loadObj[(int)LoadObj.Gauge].SetActive(argFlag);
	}

	void SetGameObjectActive(bool argFlag) {
		for(int i = 0; i < m_gameObj.Length; i++) {
			m_gameObj[i].SetActive(argFlag);
		}
	}

	/// <summary>
	/// 広告情報を取得
	/// </summary>
	/// <returns></returns>
	IEnumerator GetBannerInfo() {
		// The using block disposes the request on every exit path, the early yield break included.
		using (WWW www = new WWW(SingletonMonoBehaviour<GlobalManager>.Instance.mainUrl + "IdolIncident/LoadingBanner/LoadingBanner2.txt")) {
			yield return www;
			if (www.error != null) {
				Debug.LogError("CSVの読み込みに失敗しました:" + www.error);
				// On error an empty list is stored so the wait on m_adIds in FadeSceneChange still
				// ends; RandSelectAdId then returns -1 and no ad loads.
				SetAdId(new int[0]);
				yield break;
			}
			
			// Entries are separated by commas and fields by '@': id, then two time strings.
			string[] splitText = www.text.Split(',');
			Debug.Log(www.text + ":" + splitText.Length + ":" + www.text.Length);
			// The current time uses the same yyyy/MM/dd HH:mm:ss layout that is passed to
			// getSecMainas alongside each entry's fields.
			string nowTime = System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
			Debug.Log("nowTime--" + nowTime);
			List<int> list = new List<int>();
			int adId;
			for(var i = 0; i < splitText.Length; i++){
				string[] adText = splitText[i].Split('@');
				// An entry whose id is not a number is skipped like one with too few fields.
				if(adText.Length < 3 || !int.TryParse(adText[0], out adId)) continue;
				Debug.Log("[" + i + "]" + adText[0] + "--" + adText[1] + "--" + adText[2]);
				// An entry is kept only when getSecMainas(first time, now) is not negative and
				// getSecMainas(now, second time) is positive.
				if( SingletonMonoBehaviour<GlobalManager>.Instance.getSecMainas(adText[1], nowTime) >= 0 &&
				   	SingletonMonoBehaviour<GlobalManager>.Instance.getSecMainas(nowTime, adText[2]) > 0){
					Debug.Log("[" + i + "]OK");
					list.Add(adId);
				}

			}
			// Stores and shuffles the kept ids, which also signals FadeSceneChange that the list
			// is ready.
			SetAdId(list.ToArray());
		}
	}
	
	// シーンフェードコルーチン
	IEnumerator FadeSceneChange (string argSceneName, float argFadeTime, Color argColor) {
		int time = 0;
		int endTime = 1000;

		// Input objects are deactivated for the whole transition and re-enabled only after the
		// fade-out.
		SingletonMonoBehaviour<GlobalManager>.Instance.ResetDialogOpenData();
		if(tk2dUIManager.Instance != null){
			tk2dUIManager.Instance.gameObject.SetActive(false);
		}
		if(Lean.LeanTouch.Instance != null){
			Lean.LeanTouch.Instance.gameObject.SetActive(false);
		}

		// Cleared so the later waits see only results produced during this transition.
		m_loaded = false;
		m_adIds = null;

		// ゲージの今どの位置にいるか管理する
		float	gaugePer	= 0f;
		bool	loadBarFlg	= false;

		// Removes the previous ad so it cannot flash before the new one loads.
		m_loadObj[(int)LoadObj.ADSprite].GetComponent<UnityEngine.UI.Image>().sprite = null;

        // Looked up again because the object found in Awake may belong to a scene that has since
        // been unloaded.
        m_assetBundleManager = GameObject.Find("ResourceManager").transform.GetComponent<AssetBundleManager>();

		// The banner list is fetched while the background fades in.
		StartCoroutine(GetBannerInfo());

		float t = 0f;
		Image _bgImage = m_loadObj[(int)LoadObj.S_BackGround].GetComponent<Image>();
		_bgImage.color = argColor;
		Color _tmpInitColor = _bgImage.color;
		_tmpInitColor.a = 0f;
		_bgImage.color = _tmpInitColor;

		while (t < 1f) {
			yield return new WaitForEndOfFrame ();
			t = Mathf.Clamp01(t + Time.deltaTime / argFadeTime);
			Color _tmp = _bgImage.color;
			_tmp.a = t;
			_bgImage.color = _tmp;
		}

		// Ends once GetBannerInfo stores a list, on success or on error.
		while (m_adIds == null) {
			yield return null;
		}
		int adId = RandSelectAdId();
		// Only positive ids are loaded, so both -1 and 0 skip the ad.
		if (adId > 0) {
			m_adAssetData = m_assetBundleManager.BeginLoadNoCache(
				SingletonMonoBehaviour<GlobalManager>.Instance.assetUrl + SingletonMonoBehaviour<GlobalManager>.Instance.GetAssetFileName(36, adId), 
				SingletonMonoBehaviour<GlobalManager>.Instance.GetPrefabFilename(36, adId), 1,
			new Callback(() => AdLoadEnd()));
		}

		// All loading parts are turned on, then the gauge and ad are turned back off until they
		// are needed.
		SetSceneChangeObjectActive(true);

		SetGaugeObjectActive(false);
		m_loadObj[(int)LoadObj.ADSprite].SetActive(false);
		
		Slider _slider = m_loadObj[(int)LoadObj.S_Loading].GetComponent<Slider>();
		// Waits, with no time limit, for AdLoadEnd to set m_loaded before showing the ad.
		if (adId > 0) {
			while (!m_loaded) {
				yield return null;
			}
			m_loadObj[(int)LoadObj.ADSprite].SetActive(true);
		}
		
		m_loadObj[(int)LoadObj.GaugeBack].SetActive(false);
		m_loadObj[(int)LoadObj.Gauge].SetActive(false);
		// The gauge is shown only when the target scene is "Game".
		if(argSceneName == "Game"){
			loadBarFlg = true;

			m_loadObj[(int)LoadObj.GaugeBack].SetActive(true);
			m_loadObj[(int)LoadObj.Gauge].SetActive(true);

			m_loadObj[(int)LoadObj.Gauge].GetComponent<UnityEngine.UI.Image>().fillAmount = gaugePer;
		}
		
		// An empty scene name skips loading; the current scene name is recorded as the previous
		// one first.
		if (argSceneName != string.Empty) {
			SingletonMonoBehaviour<GlobalManager>.Instance.g_prevSceneName = Application.loadedLevelName;
			AsyncOperation _async = Application.LoadLevelAsync (argSceneName);
			while (!_async.isDone) {
				yield return null;
			}
		}
		
		yield return null;

		// Timing restarts here, so the 120 s limit counts only the post-load wait.
		time = 0;
		endTime = LOAD_TIME_OUT;
		m_assetBundleManager = GameObject.Find("ResourceManager").transform.GetComponent<AssetBundleManager>();
		while(Instance.m_sceneChangeWaitFlag){
			// The gauge updates only when a total is registered and bundles are still loading,
			// which avoids dividing by zero.
			if(loadBarFlg == true && m_assetLoadMax != 0 && m_assetBundleManager.GetLoadingNum() != 0){
				// Fraction already loaded: with a total of 40 and 10 still loading, 1 - 10/40 =
				// 0.75.
				float tmpPer = 1.0f - (float)m_assetBundleManager.GetLoadingNum() / (float)m_assetLoadMax;

				// The gauge only moves forward, even if the loading count rises again.
				if(gaugePer < tmpPer){
					gaugePer = tmpPer;
					m_loadObj[(int)LoadObj.Gauge].GetComponent<UnityEngine.UI.Image>().fillAmount = gaugePer;
				}
			}
			// Frame time is added in whole milliseconds, with fractions dropped.
			time += (int)(Time.deltaTime*1000);

			// On timeout an error dialog opens with TitleMove as its OK callback and the coroutine
			// ends at once, leaving the overlay up and the fading flag set.
			if (time >= endTime)
			{
				DrawDialog(ClientErrorText.GetErrorText((int)ClientErrorText.DefineNum.CANT_CONNECT_SERVER), TitleMove);

				yield break;
			}

			yield return new WaitForEndOfFrame ();
		}

		// The gauge is shown full for 0.2 s before the fade-out.
		if(loadBarFlg == true){
			m_loadObj[(int)LoadObj.Gauge].GetComponent<UnityEngine.UI.Image>().fillAmount = 1.0f;
			yield return new WaitForSeconds (0.2f);
		}

		// With no scene loaded, the loading screen is held for about one second.
		if (argSceneName == string.Empty) {
			time = 0;
			endTime = 1000;
			while(time <= endTime)
			{
				time += (int)(Time.deltaTime*1000);
				yield return 0;
			}
		}
		// Every loading part is hidden except the background, which must stay on for the fade-out.
		SetSceneChangeObjectActive(false);
		m_loadObj[(int)LoadObj.S_BackGround].SetActive(true);
		
		while (t > 0f) {
			yield return new WaitForEndOfFrame ();
			t = Mathf.Clamp01(t -  Time.deltaTime / argFadeTime);
			Color _tmp = _bgImage.color;
			_tmp.a = t;
			_bgImage.color = _tmp;
		}
		if(tk2dUIManager.Instance != null){
			tk2dUIManager.Instance.gameObject.SetActive(true);
		}
		if(Lean.LeanTouch.Instance != null){
			Lean.LeanTouch.Instance.gameObject.SetActive(true);
		}
		// The background is hidden only once its alpha has reached zero.
		SetSceneChangeObjectActive(false);
		m_fading = false;
	}

	// カットインフェードコルーチン	
	IEnumerator CutInSceneChange (string argSceneName) {
		// Follows FadeSceneChange but plays cut-in animations instead of the background fade, and
		// fetches no banner.
		int time = 0;
		int endTime = 1000;

		SingletonMonoBehaviour<GlobalManager>.Instance.ResetDialogOpenData();
		if(tk2dUIManager.Instance != null){
			tk2dUIManager.Instance.gameObject.SetActive(false);
		}
		if(Lean.LeanTouch.Instance != null){
			Lean.LeanTouch.Instance.gameObject.SetActive(false);
		}
		
		m_loaded = false;
		m_adIds = null;
		
		// ゲージの今どの位置にいるか管理する
		float	gaugePer	= 0f;
		bool	loadBarFlg	= false;
		
		// Both animated objects must exist under these child paths.
		GameObject CutInObject = transform.FindChild("CutInObject").gameObject;
		GameObject StarSet = transform.FindChild("CutInObject/StarObject/StarSet").gameObject;
		CutInObject.GetComponent<Animator>().Play("RaidLoadCutIn_AN");
		StarSet.GetComponent<Animator>().Play("RaidStarSetIn_AN");
        // The loop yields until layer 0 leaves the cut-in state or its normalized time reaches 1.
        AnimatorStateInfo stateInfo = CutInObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
		while(stateInfo.IsName("RaidLoadCutIn_AN") && stateInfo.normalizedTime < 1f){
			yield return null;
			stateInfo = CutInObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
		}

		// Unlike FadeSceneChange, the loading parts are not all turned on here; only the gauge is
		// shown, for "Game".
		SetGaugeObjectActive(false);
		m_loadObj[(int)LoadObj.ADSprite].SetActive(false);
		
		Slider _slider = m_loadObj[(int)LoadObj.S_Loading].GetComponent<Slider>();
		
		m_loadObj[(int)LoadObj.GaugeBack].SetActive(false);
		m_loadObj[(int)LoadObj.Gauge].SetActive(false);
		if(argSceneName == "Game"){
			loadBarFlg = true;
			
			m_loadObj[(int)LoadObj.GaugeBack].SetActive(true);
			m_loadObj[(int)LoadObj.Gauge].SetActive(true);
			
			m_loadObj[(int)LoadObj.Gauge].GetComponent<UnityEngine.UI.Image>().fillAmount = gaugePer;
		}
		
		if (argSceneName != string.Empty) {
			SingletonMonoBehaviour<GlobalManager>.Instance.g_prevSceneName = Application.loadedLevelName;
			AsyncOperation _async = Application.LoadLevelAsync (argSceneName);
			while (!_async.isDone) {
				yield return null;
			}
		}
		
		yield return null;
		
		time = 0;
		endTime = LOAD_TIME_OUT;
		// The post-load wait and gauge steps repeat the FadeSceneChange logic, with the same
		// timeout dialog.
		m_assetBundleManager = GameObject.Find("ResourceManager").transform.GetComponent<AssetBundleManager>();
		while(Instance.m_sceneChangeWaitFlag){
			if(loadBarFlg == true && m_assetLoadMax != 0 && m_assetBundleManager.GetLoadingNum() != 0){
				float tmpPer = 1.0f - (float)m_assetBundleManager.GetLoadingNum() / (float)m_assetLoadMax;
				
				if(gaugePer < tmpPer){
					gaugePer = tmpPer;
					m_loadObj[(int)LoadObj.Gauge].GetComponent<UnityEngine.UI.Image>().fillAmount = gaugePer;
				}
			}
			time += (int)(Time.deltaTime*1000);
			
			if (time >= endTime)
			{
				DrawDialog(ClientErrorText.GetErrorText((int)ClientErrorText.DefineNum.CANT_CONNECT_SERVER), TitleMove);
				yield break;
			}
			
			yield return new WaitForEndOfFrame ();
		}
		
		if(loadBarFlg == true){
			m_loadObj[(int)LoadObj.Gauge].GetComponent<UnityEngine.UI.Image>().fillAmount = 1.0f;
			yield return new WaitForSeconds (0.2f);
		}
		
		if (argSceneName == string.Empty) {
			time = 0;
			endTime = 1000;
			while(time <= endTime)
			{
				time += (int)(Time.deltaTime*1000);
				yield return 0;
			}
		}

        // The cut-out animation is played and waited on in the same way before input returns.
        CutInObject.GetComponent<Animator>().Play("RaidLoadCutOut_AN");
        StarSet.GetComponent<Animator>().Play("RaidStarSetOut_AN");
        stateInfo = CutInObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
        while (stateInfo.IsName("RaidLoadCutOut_AN") && stateInfo.normalizedTime < 1f) {
            yield return null;
            stateInfo = CutInObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
        }

		if(tk2dUIManager.Instance != null){
			tk2dUIManager.Instance.gameObject.SetActive(true);
		}
		if(Lean.LeanTouch.Instance != null){
			Lean.LeanTouch.Instance.gameObject.SetActive(true);
		}
		SetSceneChangeObjectActive(false);
		m_fading = false;
	}

	/// <summary>
	/// The loaded asset is cast to Texture2D and must be one.
	/// </summary>
	void AdLoadEnd() {
		Texture2D tex = (Texture2D)m_adAssetData._asset;
		// The sprite covers the full texture with a centred pivot.
		m_loadObj[(int)LoadObj.ADSprite].GetComponent<UnityEngine.UI.Image>().sprite = Sprite.Create(tex, 
		                                                                                             new Rect(0.0f, 0.0f, tex.width, tex.height), new Vector2(0.5f, 0.5f));
		// The asset is released through the manager once the sprite is made, and only then is the
		// wait in FadeSceneChange released.
		m_assetBundleManager.RemoveAsset(m_adAssetData._id);
		m_loaded = true;
	}
	
	/// <summary>
	/// The flag is set before the coroutine starts, as in StartFade.
	/// </summary>
	void StartFadeSceneChange (string argSceneName, float argFadeTime, Color argColor) {
		m_fading = true;
		StartCoroutine(FadeSceneChange (argSceneName, argFadeTime, argColor));
	}
	
	// フェードを開始する　エディタからとかはこの関数を使えばOK
	public static void LoadSceneFade (string argSceneName, float argFadeTime, Color argColor) {
		if (Fading) {
			return;
		}
		// The background is enabled right away, before the coroutine's first frame.
		Instance.m_loadObj [(int)LoadObj.S_BackGround].SetActive (true);
		Instance.StartFadeSceneChange(argSceneName, argFadeTime, argColor);
	}

	void StartCutInSceneChange (string argSceneName) {
		m_fading = true;
		StartCoroutine(CutInSceneChange (argSceneName));
	}
	
	// カットイン再生する、ボス戦用一旦ここに実装
	public static void CutInStart (string argSceneName) {
		// Returns while another fade or cut-in is running.
		if (Fading) {
			return;
		}
		// Starts the cut-in transition on the singleton, which sets the fading flag.
		Instance.StartCutInSceneChange(argSceneName);
	}

	// アセットの最大数を登録しておく
	public static void setAssetLoadMax(int num){
		// The denominator for gauge progress; zero turns gauge updates off.
		Instance.m_assetLoadMax = num;
	}

	// ボタンをクリックした時
	void ButtonClick(string name)
	{
		// The sound manager is looked up again on each click, because the scene may have changed
		// since Awake.
		if(GameObject.Find("SoundManager") != null){
			m_soundManager = GameObject.Find("SoundManager").GetComponent<BGMEffectManager>();
		}
		Debug.Log("buttonclick = " + name);
		// フラグを戻す
		if (name == "dialogOk") {
			// Restores the count and input and starts the close animation; the callback runs last,
			// after the dialog state is restored.
			SingletonMonoBehaviour<GlobalManager>.Instance.g_dialogOpenCount--;
			if(tk2dUIManager.Instance != null){
				tk2dUIManager.Instance.gameObject.SetActive(true);
			}
			if(Lean.LeanTouch.Instance != null){
				Lean.LeanTouch.Instance.gameObject.SetActive(true);
			}
			m_dialogObj[(int)DialogObj.Base].GetComponent<Animator>().Play("DialogOut_AN");
			if(m_soundManager != null){
				m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(2), false);
			}
			if(m_dialogOkCallback != null) m_dialogOkCallback();
		} else
		if (name == "dialogContact") {
			if(m_soundManager != null){
				m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(2), false);
			}
		} else
		if (name == "dialogCansel") {
			// Same close steps as OK, with a different sound id, then the cancel callback.
			SingletonMonoBehaviour<GlobalManager>.Instance.g_dialogOpenCount--;
			if(tk2dUIManager.Instance != null){
				tk2dUIManager.Instance.gameObject.SetActive(true);
			}
			if(Lean.LeanTouch.Instance != null){
				Lean.LeanTouch.Instance.gameObject.SetActive(true);
			}
			if(m_soundManager != null){
				m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(3), false);
			}
			m_dialogObj[(int)DialogObj.Base].GetComponent<Animator>().Play("DialogOut_AN");
			if(m_dialogCanselCallback != null) m_dialogCanselCallback();
		} else
		if (name == "dialogRetry") {
			// Same close steps as OK, then the retry callback.
			SingletonMonoBehaviour<GlobalManager>.Instance.g_dialogOpenCount--;
			if(tk2dUIManager.Instance != null){
				tk2dUIManager.Instance.gameObject.SetActive(true);
			}
			if(Lean.LeanTouch.Instance != null){
				Lean.LeanTouch.Instance.gameObject.SetActive(true);
			}
			if(m_soundManager != null){
				m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(2), false);
			}
			m_dialogObj[(int)DialogObj.Base].GetComponent<Animator>().Play("DialogOut_AN");
			if(m_dialogRetryCallback != null) m_dialogRetryCallback();
		}
	}

	/// <summary>
	/// タイトルへ移行
	/// </summary>
	void TitleMove() {
		// Used as the OK callback after a timeout. Fading is cleared so LoadSceneFade is not
		// refused, since the timed-out coroutine left it set. The scene wait flag is set, so the
		// title's loading screen holds until another script clears it. A zero fade time makes each
		// fade finish in a single frame.
		SceneChangeWaitFlagSetting(true);
		Fading = false;
		FadeInOut.LoadSceneFade("Title", 0.0f, Color.white);
	}
}
