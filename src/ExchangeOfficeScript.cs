/*
 * Drives an exchange screen with three views: a top list of banners, a character list for a chosen
 * banner entry, and a dress list. The views are switched by a state value and animated by eight
 * Animators that play names from a table. Start gathers scene objects and hides the three base
 * roots. MainConnect then sends a request, and its completion handler builds one banner object per
 * elresEe entry, plays the OFF poses and raises m_mainConnectFlag. Update starts the navigator
 * character on its first frame; once that flag is set, it shows the banners and starts their
 * downloads. Button clicks run MoveOut and then the ChangeViewState coroutine, which waits
 * m_animationWaitTime before MoveIn shows the new view.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The public methods (MainConnect, ChangeViewState, SetCallback, SetBackNumber and the Get
/// methods) are the entry points for callers. Nothing in this class calls MainConnect itself, so
/// the screen stays hidden until a caller does.
/// </summary>
public class ExchangeOfficeScript : MonoBehaviour {
	// ========================================= 定数 ========================================= //

	private enum AnimatorObj{
		/// <summary>
		/// Each value indexes both m_animator and the first dimension of m_animationStr, so this
		/// order must match AnimatorInit and the rows of the table. MAX sizes the Animator array.
		/// </summary>
		LEFT_OBJ = 0,			// < 左のオブジェクト用
		RIGHT_OBJ,				// < 右のオブジェクト用
		MOVE_OBJ,				// < キャラ立ち絵オブジェクト用
		OBJECT_LIST,			// < 交換アイテム一覧
		OBJECT_TOP,				// < Top画面
		DRESS_LIST,				// < 衣装一覧
		CHANGE_LEFT,			// < 左のオブジェクト用(衣装一覧用)
		CHANGE_RIGHT,			// < 右のオブジェクト用(衣装一覧用)
		
		MAX
	}
	/// <summary>
	/// Values index the second dimension of m_animationStr, so OUT, OFF, IN and WAIT must stay in
	/// the same order as the four names in each table row.
	/// </summary>
	private enum AnimationType{
		OUT = 0,				// < 退場
		OFF,					// < 初期配置
		IN,						// < 登場
		WAIT,					// < 待機
	}
	/// <summary>
	/// Indexes m_mainTextTm, and MAX sizes that array in TextInit.
	/// </summary>
	private enum TextType{
		TITLE = 0,				// < タイトル
		SUB_TITLE,				// < サブタイトル
		
		NAVI,					// < ナビのコメント
		
		MAX,
	}
	/// <summary>
	/// ButtonClick switches on this value; only BACK is hooked to a button, in GameObjectInit.
	/// </summary>
	private enum ButtonType{
		BACK = 0,				// < 戻る
		
		MAX,
	}
	/// <summary>
	/// The current view is held in m_state, and MoveIn and MoveOut choose their animation sets from
	/// it. m_state is never initialised, so it starts as NON, which GetVisibleFlg treats as hidden.
	/// </summary>
	public enum ExchangeOfficeState{
		NON = 0,				// < 画面なし
		MAIN,					// < Top画面
		LIST,					// < 育成素材 アイテム
		DRESS,					// < 育成素材 衣装
	}
	/// <summary>
	/// Indexes m_dressGameObject, the Improve and Album children of the dress list, which
	/// SettingDressList hides while the dress view shows exchange content.
	/// </summary>
	private enum DressObjectNonViewType{
		IMPROVE = 0,			// < 強化
		ALBUM,					// < アルバム
		
		MAX,
	}
	
	// ------------------------ デリゲート ------------------------ //
	public delegate void onComplete ();
	
	// ========================================= 変数 ========================================= //
	
	// ------------------------ 基本システム ------------------------ //
	private onComplete					m_callback = null;
	
	/// <summary>
	/// Request component found on the Connect object. MainConnect fills its m_data fields, and the
	/// completion handlers read its resultData.
	/// </summary>
	private exchangListMethodConnect	m_exchangListMethodConnect;
	/// <summary>
	/// Parsed result of the latest request, rebuilt on every completion. It is null until the first
	/// completion, which GetMainConnectFlag checks.
	/// </summary>
	private ExchangListResponse			m_exchangListResponse;
	
	/// <summary>
	/// Plays the click sound effects in the button handlers.
	/// </summary>
	private BGMEffectManager			m_soundManager;
	
	/// <summary>
	/// Filled by AnimatorInit with one Animator per AnimatorObj value.
	/// </summary>
	private Animator[]					m_animator = null;
	
	/// <summary>
	/// Animation state names indexed [AnimatorObj, AnimationType]; for example [OBJECT_TOP, IN]
	/// gives StoryTopIn_AN. Some rows repeat the same names, but each row is played on its own
	/// Animator.
	/// </summary>
	private string[ , ] m_animationStr = new string[ , ]{
	                                                     { "DownObjectOut_AN", "DownObjectOff_AN", "DownObjectIn_AN", "DownObjectWait_AN" },		// < AnimatorObj.LEFT_OBJ
	                                                     { "BackButtonOut_AN", "BackButtonOff_AN", "BackButtonIn_AN", "BackButtonWait_AN" },		// < AnimatorObj.RIGHT_OBJ
	                                                     { "StoryCharaOut_AN", "StoryCharaOff_AN", "StoryCharaIn_AN", "StoryCharaWait_AN" },		// < AnimatorObj.MOVE_OBJ
	                                                     { "DownObjectOut_AN", "DownObjectOff_AN", "DownObjectIn_AN", "DownObjectWait_AN" },		// < AnimatorObj.OBJECT_LIST
	                                                     { "StoryTopOut_AN", "StoryTopOff_AN", "StoryTopIn_AN", "StoryTopWait_AN" },				// < AnimatorObj.OBJECT_TOP
	                                                     { "LiveStoryOut_AN", "LiveStoryOff_AN", "LiveStoryIn_AN", "LiveStoryWait_AN" },			// < AnimatorObj.DRESS_LIST
	                                                     { "LiveStoryOut_AN", "LiveStoryOff_AN", "LiveStoryIn_AN", "LiveStoryWait_AN" },			// < AnimatorObj.CHANGE_LEFT
	                                                     { "LiveStoryOut_AN", "LiveStoryOff_AN", "LiveStoryIn_AN", "LiveStoryWait_AN" },			// < AnimatorObj.CHANGE_RIGHT
	                                                     };
	
	/// <summary>
	/// Title, subtitle and navigator comment texts, rewritten whenever the MAIN view is requested.
	/// </summary>
	private TextMesh[]					m_mainTextTm = null;

	/// <summary>
	/// Seconds ChangeViewState waits before switching objects or playing MoveIn, so the exit
	/// animation started by the caller can play first.
	/// </summary>
	private float m_animationWaitTime = 0.33f;
	
	/// <summary>
	/// Written at the start of each ChangeViewState case, before its wait, so the MoveIn later in
	/// the same coroutine plays the new view.
	/// </summary>
	private ExchangeOfficeState			m_state;
	
	/// <summary>
	/// Replaced by the component added to the NaviChar object in Char2DObjectInit.
	/// GetMainConnectFlag waits on its m_settingFlag.
	/// </summary>
	private Char2DManager				m_char2DManager;					// < キャラ表示親
	/// <summary>
	/// Set on the first Update so that Init runs only once.
	/// </summary>
	private bool						m_naviCharDownloadFlag = false;		// < 2Dキャラダウンロード開始チェック

	private AssetBundleManager			m_assetBundleManager;
	/// <summary>
	/// Load handles keyed by the event id taken from elresEi. An id already present is never loaded
	/// again, and entries are not removed here, so Count is the number of distinct banner ids
	/// requested so far.
	/// </summary>
	private Dictionary<int, AssetBundleData> m_assetBundleData;
	
	/// <summary>
	/// One banner per elresEe entry, created by BannerObjInit and indexed the same way as elresEe
	/// and elresEi.
	/// </summary>
	private GameObject[]				m_bannerObj = null;
	/// <summary>
	/// Makes Update show the banners and start their downloads only once after the main request
	/// completes.
	/// </summary>
	private bool						m_bannerDownFlag = false;

	/// <summary>
	/// Character rows keyed 0..n-1, matching the keys of m_characterNumber. They are created in
	/// CharacterSelectSetting and removed by DeleteCharacterSetting.
	/// </summary>
	private Dictionary<int, GameObject>	m_characterPrefab;
	/// <summary>
	/// Counts icon draw callbacks received in DrawCharIconEvent, and is reset to zero whenever a
	/// new list is built.
	/// </summary>
	private int							m_characterSettingCount = 0;

	/// <summary>
	/// Index of the chosen banner entry, or -1 until a banner is clicked. The LIST and DRESS steps
	/// use it to index elresEl and elresEi, so they must not run before a click.
	/// </summary>
	private int							m_selectIndex = -1;
	
	// ------------------------ ここまで ------------------------ //
	
	// ------------------------ キャラクター選択 ------------------------ //
	private GameObject					m_scrollParents;
	/// <summary>
	/// Scroll area of the character list; its ContentLength is set to one unit per row.
	/// </summary>
	private tk2dUIScrollableArea		m_scrollArea;
	private tk2dUIScrollbar				m_scrollbar;
	
	/// <summary>
	/// Parent and scroll area for the banners. BannerObjInit sets ContentLength to 1.18 per banner,
	/// matching the row spacing.
	/// </summary>
	private GameObject					m_topScrollParents;
	private tk2dUIScrollableArea		m_topScrollArea;
	private tk2dUIScrollbar				m_topScrollbar;
	
	// ------------------------ ここまで ------------------------ //
	
	// ------------------------ 衣装 ------------------------ //
	private int							m_selectCharacterIndex;
	/// <summary>
	/// Character number from the last selection, passed to the dress list in the DRESS step. It
	/// keeps its old value when SelectCharacterEvent only clears a GlobalManager selection.
	/// </summary>
	private int							m_selectCharacterNumber;

	private GameObject[]				m_dressGameObject = null;
	
	/// <summary>
	/// Dress list component that InitDrawExchange fills when the DRESS view opens.
	/// </summary>
	private DressListScript				m_dressList;

	/// <summary>
	/// Returned by GetSubConnectFlag. It is true only between an extra request starting and its
	/// handler finishing.
	/// </summary>
	private bool 						m_subConnectFlag = false;
	
	// ------------------------ ここまで ------------------------ //
	
	// ------------------------ キャラクター選択時に使用 ------------------------ //
	private int							m_backSceneNumber = -1;			// < 戻るボタンを押した際に設定されているシーン
	
	/// <summary>
	/// Maps list position 0..n-1 to a distinct character number from eldIi, in first-seen order.
	/// </summary>
	public Dictionary<int, int>			m_characterNumber;
	
	// ------------------------ ここまで ------------------------ //
	
	//  接続確認用
	private bool	m_connectCheckFlg = false;
	
	/// <summary>
	/// Set once the main request has completed and the banners exist. Update waits on it, and
	/// GetMainConnectFlag returns it.
	/// </summary>
	private bool	m_mainConnectFlag = false;
	
	/// <summary>
	/// Roots of the centre, left and right UI. Start finds them while they are active and then
	/// disables them, and each request completion enables them again. GameObject.Find only finds
	/// active objects, so these lookups must come before the SetActive(false) calls.
	/// </summary>
	private GameObject m_baseCenterObj;
	private GameObject m_baseLeftObj;
	private GameObject m_baseRightObj;

	// ========================================= native関数 ========================================= //

	// ---------------------------------------------------------------- //
	// Use this for initialization
	// ---------------------------------------------------------------- //
	void Start () {
		// ================ 基本的に粗相のシステムに入れ込むもの ================ //
		m_soundManager = GameObject.Find("SoundManager").GetComponent<BGMEffectManager>();
		
		m_assetBundleData = new Dictionary<int, AssetBundleData>();
		m_assetBundleData.Clear();

		m_characterPrefab = new Dictionary<int, GameObject>();
		m_characterPrefab.Clear();
		
		m_characterNumber = new Dictionary<int, int>();
		m_characterNumber.Clear();
		
		// 最初に無効にしているオブジェクトの取得
		m_baseCenterObj = GameObject.Find ("UICamera/Anchor/ScrollObject");
		m_baseLeftObj = GameObject.Find ("UICamera/LeftAnchor/ScrollObject_Left");
		m_baseRightObj = GameObject.Find ("UICamera/RightAnchor/ScrollObject_Right");
		// ================---------------------------------------------------- //
		
		m_assetBundleManager = GameObject.Find("ResourceManager").GetComponent<AssetBundleManager>();
		
		// 衣装スクリプトの取得
		m_dressList = GameObject.Find("DressListScript").GetComponent<DressListScript>();
		
		// 画面表示オブジェクト
		GameObject.Find("UICamera/Anchor/ScrollObject/ObjectList").gameObject.SetActive(true);
		
		m_exchangListMethodConnect =  GameObject.Find("Connect").transform.GetComponent<exchangListMethodConnect>();
		
		// These lookups also use paths under the three base roots, so they must run before those
		// roots are disabled below.
		AnimatorInit();
		TextInit();
		Char2DObjectInit();
		GameObjectInit();
		
		// The roots stay hidden until a request completion turns them back on.
		m_baseCenterObj.SetActive (false);
		m_baseLeftObj.SetActive (false);
		m_baseRightObj.SetActive (false);
	}
	
	// ---------------------------------------------------------------- //
	// Update is called once per frame
	// ---------------------------------------------------------------- //
	void Update () {
		// The first frame starts the navigator character. Banners are handled on later frames,
		// once m_mainConnectFlag is set.
		if(!m_naviCharDownloadFlag){
			m_naviCharDownloadFlag = true;
			m_char2DManager.Init(0, 1, 0);
		}else if(m_mainConnectFlag && !m_bannerDownFlag){
			m_bannerDownFlag = true;
			
			// All banners are hidden first; only those with data are shown again below.
			for(int i = 0; i < m_bannerObj.Length; ++i){
				m_bannerObj[i].SetActive(false);
			}
			
			// HideObject is shown when there are no entries and hidden otherwise.
			if(m_exchangListResponse.elresEe != null && m_exchangListResponse.elresEe.Length > 0){

				GameObject.Find("UICamera/Anchor/ScrollObject/HideObject").gameObject.SetActive(false);
				
				// m_bannerObj was sized from this same elresEe length in the completion handler,
				// so index i is in range. Banner i uses elresEi[i] as its download id, which
				// requires elresEi to be at least as long as elresEe.
				for(int i = 0; i < m_exchangListResponse.elresEe.Length; ++i){
					int _index = i;
					m_bannerObj[i].SetActive(true);
					DownloadBanner(_index, m_exchangListResponse.elresEi[_index]);
				}
			}else{
				GameObject.Find("UICamera/Anchor/ScrollObject/HideObject").gameObject.SetActive(true);
			}
		}
	}
	
	// ------------------------ 基本システム ------------------------ //
	// ---------------------------------------------------------------- //
	// Animatorの取得をまとめたもの
	// ---------------------------------------------------------------- //
	private void AnimatorInit(){
		// Each slot comes from a fixed scene path. A missing object makes GameObject.Find return
		// null, and the GetComponent call then throws.
		m_animator = new Animator[(int)AnimatorObj.MAX];
		m_animator[(int)AnimatorObj.LEFT_OBJ] = GameObject.Find("UICamera/LeftAnchor/ScrollObject_Left").GetComponent<Animator>();
		m_animator[(int)AnimatorObj.RIGHT_OBJ] = GameObject.Find("UICamera/RightAnchor/ScrollObject_Right").GetComponent<Animator>();
		m_animator[(int)AnimatorObj.MOVE_OBJ] = GameObject.Find("UICamera/Anchor/ScrollObject/MoveObject").GetComponent<Animator>();
		m_animator[(int)AnimatorObj.OBJECT_LIST] = GameObject.Find("UICamera/Anchor/ScrollObject/ObjectList").GetComponent<Animator>();
		m_animator[(int)AnimatorObj.OBJECT_TOP] = GameObject.Find("UICamera/Anchor/ScrollObject/ObjectTop").GetComponent<Animator>();
		m_animator[(int)AnimatorObj.DRESS_LIST] = GameObject.Find("UICamera/Anchor/PR_DressList").GetComponent<Animator>();
		m_animator[(int)AnimatorObj.CHANGE_LEFT] = GameObject.Find("UICamera/LeftAnchor/PR_DressList_Left").GetComponent<Animator>();
		m_animator[(int)AnimatorObj.CHANGE_RIGHT] = GameObject.Find("UICamera/RightAnchor/PR_DressList_Right").GetComponent<Animator>();
	}
	
	// ---------------------------------------------------------------- //
	// Textの取得をまとめたもの
	// ---------------------------------------------------------------- //
	private void TextInit(){
		m_mainTextTm = new TextMesh[(int)TextType.MAX];
		m_mainTextTm[(int)TextType.TITLE] = GameObject.Find("UICamera/LeftAnchor/ScrollObject_Left/UpObject/SubtTitle/F_Title").GetComponent<TextMesh>();
		m_mainTextTm[(int)TextType.SUB_TITLE] = GameObject.Find("UICamera/LeftAnchor/ScrollObject_Left/UpObject/SubtTitle/F_SUbTitle").GetComponent<TextMesh>();
		m_mainTextTm[(int)TextType.NAVI] = GameObject.Find("UICamera/Anchor/ScrollObject/MoveObject/CharaComment/F_CharaComment").GetComponent<TextMesh>();
	}
	
	// ---------------------------------------------------------------- //
	// キャラ表示オブジェクトの初期化
	// ---------------------------------------------------------------- //
	private void Char2DObjectInit(){
		m_char2DManager = new Char2DManager();
		
		// The navigator character lives on a new NaviChar object under CharaObject, placed at its
		// local origin on the UI layer. m_char2DManager ends up as the component added to that
		// object.
		GameObject _tmpObj = new GameObject();
		_tmpObj.transform.parent = GameObject.Find("UICamera/Anchor/ScrollObject/MoveObject/CharaObject").transform;
		_tmpObj.transform.localPosition = Vector3.zero;
		_tmpObj.layer = LayerMask.NameToLayer("UI");
		_tmpObj.name = string.Format("NaviChar");
		_tmpObj.AddComponent<Char2DManager>();
		m_char2DManager = _tmpObj.GetComponent<Char2DManager>();
	}
	
	// ---------------------------------------------------------------- //
	// リストを元にオブジェクトを生成していく
	// ---------------------------------------------------------------- //
	private void BannerObjInit(int argMaxList){
		// An argMaxList of 0 gives an empty array and a ContentLength of 0.
		m_bannerObj = new GameObject[argMaxList];
		GameObject _tmpObj = (GameObject)Resources.Load("Prefabs/List/PR_TopList");

		for(int i = 0; i < m_bannerObj.Length; ++i){
			// _tmpIndex is a copy made per iteration, so each click handler captures its own index
			// rather than the shared loop variable.
			int _tmpIndex = i;
			
			m_bannerObj[_tmpIndex] = Instantiate(_tmpObj) as GameObject;
			m_bannerObj[_tmpIndex].transform.parent = m_topScrollParents.transform;
			m_bannerObj[_tmpIndex].name = "PR_TopList" + i;
			// Rows step down 1.18 units from y -0.64: banner 0 sits at -0.64, banner 1 at -1.82
			// and banner 2 at -3.00.
			m_bannerObj[_tmpIndex].transform.localPosition = new Vector3(0.0f, -0.64f + -1.18f * i, 0.0f);
			m_bannerObj[_tmpIndex].GetComponent<tk2dUIItem>().OnClick +=
			() =>
			{
				EventItemButtonClick(_tmpIndex);
			};
		}
		
		// The content length matches the row spacing: 5 banners give 5.9 units. The scrollbar is
		// then reset to the top.
		m_topScrollArea.ContentLength = m_bannerObj.Length * 1.18f;
		m_topScrollbar.Value = 0.0f;
	}

	// ---------------------------------------------------------------- //
	// GameObjectの取得をまとめたもの
	// ---------------------------------------------------------------- //
	private void GameObjectInit(){
		m_scrollParents = GameObject.Find("UICamera/Anchor/ScrollObject/ObjectList/DownObject/ScrollArea/Content").gameObject;
		m_scrollArea = GameObject.Find("UICamera/Anchor/ScrollObject/ObjectList/DownObject/ScrollArea").GetComponent<tk2dUIScrollableArea>();
		m_scrollbar = GameObject.Find("UICamera/Anchor/ScrollObject/ObjectList/DownObject/ScrollArea/Scrollbar").GetComponent<tk2dUIScrollbar>();
		
		m_topScrollParents = GameObject.Find("UICamera/Anchor/ScrollObject/ObjectTop/DownObject/ScrollArea/Content").gameObject;
		m_topScrollArea = GameObject.Find("UICamera/Anchor/ScrollObject/ObjectTop/DownObject/ScrollArea").GetComponent<tk2dUIScrollableArea>();
		m_topScrollbar = GameObject.Find("UICamera/Anchor/ScrollObject/ObjectTop/DownObject/ScrollArea/Scrollbar").GetComponent<tk2dUIScrollbar>();
		
		// 戻るボタン
		GameObject.Find("UICamera/RightAnchor/ScrollObject_Right/UpObject/B_Back").GetComponent<tk2dUIItem>().OnClick +=
		() =>
		{
			ButtonClick(ButtonType.BACK);
		};
		
		// ------------------------ 衣装 ------------------------ //
		
		m_dressGameObject = new GameObject[(int)DressObjectNonViewType.MAX];
		m_dressGameObject[(int)DressObjectNonViewType.IMPROVE] = GameObject.Find("UICamera/Anchor/PR_DressList/DownObject/Improve").gameObject;
		m_dressGameObject[(int)DressObjectNonViewType.ALBUM] = GameObject.Find("UICamera/Anchor/PR_DressList/DownObject/Album").gameObject;
	}
	
	// ------------------------ ここから通信関係処理一覧 ------------------------ //
	
	// ---------------------------------------------------------------- //
	// データ通信を行う(ここでは単純にメインの通信を行っている)
	// argFlag : true => 追加通信
	// ---------------------------------------------------------------- //
	public void MainConnect(bool argFlag = false){
		
		// Set only for an extra request (argFlag true); the extra-request handler clears it.
		m_subConnectFlag = argFlag;
		
		// Cleared so that GetConnectCheckFlg reports false until the matching handler runs.
		m_connectCheckFlg = false;
		
		// User, session and world ids from GlobalManager are copied into the request on every
		// call.
		m_exchangListMethodConnect.m_data.creqUi = SingletonMonoBehaviour<GlobalManager>.Instance.UserId;
		m_exchangListMethodConnect.m_data.creqSi = SingletonMonoBehaviour<GlobalManager>.Instance.SessionId;
		m_exchangListMethodConnect.m_data.creqWi = SingletonMonoBehaviour<GlobalManager>.Instance.WorldId;

		// The two handlers differ: the main one also builds the banners and raises
		// m_mainConnectFlag, while the extra one only refreshes the response and clears
		// m_subConnectFlag.
		if(argFlag){
			m_exchangListMethodConnect.connect(ExchangListResponseConnectEvent, argFlag);	
		}else{
			m_exchangListMethodConnect.connect(ExchangListResponseConnectEnd, argFlag);		
		}
	}
	
	// ---------------------------------------------------------------- //
	// 交換所通信を行っているものから抜けた際に行う処理
	// ---------------------------------------------------------------- //
	private void ExchangListResponseConnectEnd () {
		// The response is rebuilt each time from the connect component's resultData.
		m_exchangListResponse = new ExchangListResponse();
		m_exchangListResponse.setData (m_exchangListMethodConnect.resultData);
		m_connectCheckFlg = true;
		
		m_baseCenterObj.SetActive (true);
		m_baseLeftObj.SetActive (true);
		m_baseRightObj.SetActive (true);
		
		// _maxList stays 0 when elresEe is null, so BannerObjInit creates no banners and Update
		// later shows HideObject.
		int _maxList = 0;
		
		if(m_exchangListResponse.elresEe != null){
			_maxList = m_exchangListResponse.elresEe.Length;
		}
		BannerObjInit(_maxList);
		// Puts every animated object into its OFF pose before any view is shown.
		MoveOff();
		// The flag is raised last so that Update starts banner setup on a later frame, after the
		// banners exist.
		m_mainConnectFlag = true;
	}
	
	// ---------------------------------------------------------------- //
	// 追加で通信した場合の処理
	// ---------------------------------------------------------------- //
	private void ExchangListResponseConnectEvent () {
		m_exchangListResponse = new ExchangListResponse();
		m_exchangListResponse.setData (m_exchangListMethodConnect.resultData);
		m_connectCheckFlg = true;
		
		m_baseCenterObj.SetActive (true);
		m_baseLeftObj.SetActive (true);
		m_baseRightObj.SetActive (true);
		
		// Clearing this ends the pending state that GetSubConnectFlag reports for
		// MainConnect(true).
		m_subConnectFlag = false;
	}
	
	// ---------------------------------------------------------------- //
	// 通信で取得したメインのレスポンスを返す
	// ---------------------------------------------------------------- //
	public ExchangListResponse GetMainResponse () {
		// Null until the first completion handler runs.
		return m_exchangListResponse;
	}
	
	// ---------------------------------------------------------------- //
	// 追加通信中かどうかを返す
	// ---------------------------------------------------------------- //
	public bool GetSubConnectFlag () {
		// True only while an extra request started by MainConnect(true) is pending.
		return m_subConnectFlag;
	}
	
	// ------------------------ ここまで通信関係処理一覧 ------------------------ //
	
	// ---------------------------------------------------------------- //
	// 各画面の遷移を行っているもの
	//
	// 使用理由：遷移を行うときにいきなり遷移を行うと前の画面も取れなくなるため
	// ---------------------------------------------------------------- //
	public IEnumerator ChangeViewState(ExchangeOfficeState argState) {
		// Each case sets m_state before yielding, so the MoveIn after the wait plays the new view.
		// Callers run MoveOut first and start this with StartCoroutine; calling it directly only
		// creates the iterator and runs none of it.
		switch(argState){
		case ExchangeOfficeState.NON:
			m_state = argState;
			
			// With a callback, the screen snaps to OFF, waits, disables the centre root and hands
			// control back. Without one, the scene changes only if SetBackNumber gave a number
			// above 0, so the default -1 just leaves the state at NON.
			if(m_callback != null){	// < メインメニューなほうから読まれた場合
				MoveOff();
				
				yield return new WaitForSeconds(m_animationWaitTime);
				
				GameObject.Find("UICamera/Anchor/ScrollObject").gameObject.SetActive(false);
				m_callback();
			}else{					//  < このシーンから読まれた場合
				Debug.Log("======================== backNumber : " + m_backSceneNumber);
				if(m_backSceneNumber > 0){
					SingletonMonoBehaviour<GlobalManager>.Instance.MoveSceneChange(m_backSceneNumber, 0);
				}
			}
			break;
		
		case ExchangeOfficeState.MAIN:
			// The banner list is scrolled to the top whenever MAIN is requested.
			m_topScrollbar.Value = 0.0f;
			
			// Coming from another view, this waits for the exit animation, re-enables the centre
			// root, sets the texts and plays MoveIn. Requesting MAIN while already in it only
			// refreshes the texts and plays the WAIT poses.
			if (m_state != argState) {
				m_state = argState;
				
				yield return new WaitForSeconds(m_animationWaitTime);

				GameObject.Find("UICamera/Anchor/ScrollObject").gameObject.SetActive(true);
				
				m_mainTextTm[(int)TextType.TITLE].text = IdolTextData.TextData[3];
				m_mainTextTm[(int)TextType.SUB_TITLE].text = IdolTextData.TextData[4];
				m_mainTextTm[(int)TextType.NAVI].text = IdolTextData.TextData[5];
				
				MoveIn();
			}else{
				m_mainTextTm[(int)TextType.TITLE].text = IdolTextData.TextData[3];
				m_mainTextTm[(int)TextType.SUB_TITLE].text = IdolTextData.TextData[4];
				m_mainTextTm[(int)TextType.NAVI].text = IdolTextData.TextData[5];
				
				MoveWait();
			}
			break;

		case ExchangeOfficeState.LIST:
			m_state = argState;
			
			yield return new WaitForSeconds(m_animationWaitTime);
			
			// When the selected entry has eldIi data, the coroutine waits frame by frame until
			// there is one row per character, then plays MoveIn. This needs m_selectIndex to be
			// set.
			if(m_exchangListResponse.elresEl != null &&
			   m_exchangListResponse.elresEl[m_selectIndex].eldIi != null){
				while(m_characterPrefab.Count < m_characterNumber.Count){
					yield return null;
				}
			}

			MoveIn();
			
			break;

		case ExchangeOfficeState.DRESS:
			m_state = argState;
			
			// Improve and Album are hidden before the dress list is filled; ButtonClick shows them
			// again on back.
			SettingDressList(true);

			// 衣装スクリプトに交換物返還の衣装情報を設定
			m_dressList.InitDrawExchange(6, 
			                             m_selectIndex, 
			                             m_exchangListResponse.elresEi[m_selectIndex], 
			                             m_selectCharacterNumber,
			                             m_exchangListResponse.elresEl[m_selectIndex].eldEsi,
			                             m_exchangListResponse.elresEl[m_selectIndex].eldGi,
			                             m_exchangListResponse.elresEl[m_selectIndex].eldIf,
			                             m_exchangListResponse.elresEl[m_selectIndex].eldIi, null);

			// The dress list is filled before this wait, so it is ready when MoveIn plays.
			yield return new WaitForSeconds(m_animationWaitTime);
			
			MoveIn();
			break;
		}
	}
	
	// ---------------------------------------------------------------- //
	// 衣装一覧画面で使う画面外のオブジェクトを設定しているもの
	// ---------------------------------------------------------------- //
	private void SettingDressList(bool argFlag){
		// true hides every object in m_dressGameObject and false shows them all, so the flag is
		// the opposite of visibility.
		for(int i = 0; i < m_dressGameObject.Length; ++i){
			if(argFlag){
				m_dressGameObject[i].SetActive(false);
			}else{
				m_dressGameObject[i].SetActive(true);
			}
		}
	}
	
	// ------------------------ アニメーション関係一覧 ------------------------ //
	// ---------------------------------------------------------------- //
	// アニメーションの際に登場を行う場合
	// ---------------------------------------------------------------- //
	private void MoveIn(){
		// In each view, that view's objects play IN and all others snap to OFF; NON plays nothing.
		// LEFT_OBJ and RIGHT_OBJ play IN in every view, while MOVE_OBJ appears only in MAIN and
		// LIST.
		switch (m_state) {
		case ExchangeOfficeState.MAIN://Top
			m_animator[(int)AnimatorObj.LEFT_OBJ].Play (m_animationStr [(int)AnimatorObj.LEFT_OBJ, (int)AnimationType.IN]);
			m_animator[(int)AnimatorObj.RIGHT_OBJ].Play (m_animationStr [(int)AnimatorObj.RIGHT_OBJ, (int)AnimationType.IN]);
			m_animator[(int)AnimatorObj.MOVE_OBJ].Play(m_animationStr[(int)AnimatorObj.MOVE_OBJ, (int)AnimationType.IN]);
			m_animator[(int)AnimatorObj.OBJECT_LIST].Play(m_animationStr[(int)AnimatorObj.OBJECT_LIST, (int)AnimationType.OFF]);
			m_animator[(int)AnimatorObj.OBJECT_TOP].Play(m_animationStr[(int)AnimatorObj.OBJECT_TOP, (int)AnimationType.IN]);
			
			m_animator[(int)AnimatorObj.DRESS_LIST].Play(m_animationStr[(int)AnimatorObj.DRESS_LIST, (int)AnimationType.OFF]);
			m_animator[(int)AnimatorObj.CHANGE_LEFT].Play(m_animationStr[(int)AnimatorObj.CHANGE_LEFT, (int)AnimationType.OFF]);
			m_animator[(int)AnimatorObj.CHANGE_RIGHT].Play(m_animationStr[(int)AnimatorObj.CHANGE_RIGHT, (int)AnimationType.OFF]);
			break;
			
		case ExchangeOfficeState.LIST://リスト
			m_animator[(int)AnimatorObj.LEFT_OBJ].Play (m_animationStr [(int)AnimatorObj.LEFT_OBJ, (int)AnimationType.IN]);
			m_animator[(int)AnimatorObj.RIGHT_OBJ].Play (m_animationStr [(int)AnimatorObj.RIGHT_OBJ, (int)AnimationType.IN]);
			m_animator[(int)AnimatorObj.MOVE_OBJ].Play(m_animationStr[(int)AnimatorObj.MOVE_OBJ, (int)AnimationType.IN]);
			m_animator[(int)AnimatorObj.OBJECT_LIST].Play(m_animationStr[(int)AnimatorObj.OBJECT_LIST, (int)AnimationType.IN]);
			m_animator[(int)AnimatorObj.OBJECT_TOP].Play(m_animationStr[(int)AnimatorObj.OBJECT_TOP, (int)AnimationType.OFF]);

			m_animator[(int)AnimatorObj.DRESS_LIST].Play(m_animationStr[(int)AnimatorObj.DRESS_LIST, (int)AnimationType.OFF]);
			m_animator[(int)AnimatorObj.CHANGE_LEFT].Play(m_animationStr[(int)AnimatorObj.CHANGE_LEFT, (int)AnimationType.OFF]);
			m_animator[(int)AnimatorObj.CHANGE_RIGHT].Play(m_animationStr[(int)AnimatorObj.CHANGE_RIGHT, (int)AnimationType.OFF]);
			break;
			
		case ExchangeOfficeState.DRESS://衣装
			m_animator[(int)AnimatorObj.LEFT_OBJ].Play (m_animationStr [(int)AnimatorObj.LEFT_OBJ, (int)AnimationType.IN]);
			m_animator[(int)AnimatorObj.RIGHT_OBJ].Play (m_animationStr [(int)AnimatorObj.RIGHT_OBJ, (int)AnimationType.IN]);
			m_animator[(int)AnimatorObj.MOVE_OBJ].Play(m_animationStr[(int)AnimatorObj.MOVE_OBJ, (int)AnimationType.OFF]);
			m_animator[(int)AnimatorObj.OBJECT_LIST].Play(m_animationStr[(int)AnimatorObj.OBJECT_LIST, (int)AnimationType.OFF]);
			m_animator[(int)AnimatorObj.OBJECT_TOP].Play(m_animationStr[(int)AnimatorObj.OBJECT_TOP, (int)AnimationType.OFF]);
			
			m_animator[(int)AnimatorObj.DRESS_LIST].Play(m_animationStr[(int)AnimatorObj.DRESS_LIST, (int)AnimationType.IN]);
			m_animator[(int)AnimatorObj.CHANGE_LEFT].Play(m_animationStr[(int)AnimatorObj.CHANGE_LEFT, (int)AnimationType.IN]);
			m_animator[(int)AnimatorObj.CHANGE_RIGHT].Play(m_animationStr[(int)AnimatorObj.CHANGE_RIGHT, (int)AnimationType.IN]);
			break;
		}
	}
	
	// ---------------------------------------------------------------- //
	// アニメーションの際に退場を行う場合
	// ---------------------------------------------------------------- //
	private void MoveOut(){
		// Mirrors MoveIn with OUT. It reads m_state, so it must run before ChangeViewState changes
		// the state; every caller here calls it first. In DRESS, OBJECT_TOP is not played at all
		// and keeps its current pose.
		switch (m_state) {
		case ExchangeOfficeState.MAIN://Top
			m_animator[(int)AnimatorObj.LEFT_OBJ].Play (m_animationStr [(int)AnimatorObj.LEFT_OBJ, (int)AnimationType.OUT]);
			m_animator[(int)AnimatorObj.RIGHT_OBJ].Play (m_animationStr [(int)AnimatorObj.RIGHT_OBJ, (int)AnimationType.OUT]);
			m_animator[(int)AnimatorObj.MOVE_OBJ].Play(m_animationStr[(int)AnimatorObj.MOVE_OBJ, (int)AnimationType.OUT]);
			m_animator[(int)AnimatorObj.OBJECT_LIST].Play(m_animationStr[(int)AnimatorObj.OBJECT_LIST, (int)AnimationType.OFF]);
			m_animator[(int)AnimatorObj.OBJECT_TOP].Play(m_animationStr[(int)AnimatorObj.OBJECT_TOP, (int)AnimationType.OUT]);
			
			m_animator[(int)AnimatorObj.DRESS_LIST].Play(m_animationStr[(int)AnimatorObj.DRESS_LIST, (int)AnimationType.OFF]);
			m_animator[(int)AnimatorObj.CHANGE_LEFT].Play(m_animationStr[(int)AnimatorObj.CHANGE_LEFT, (int)AnimationType.OFF]);
			m_animator[(int)AnimatorObj.CHANGE_RIGHT].Play(m_animationStr[(int)AnimatorObj.CHANGE_RIGHT, (int)AnimationType.OFF]);
			break;
			
		case ExchangeOfficeState.LIST://リスト
			m_animator[(int)AnimatorObj.LEFT_OBJ].Play (m_animationStr [(int)AnimatorObj.LEFT_OBJ, (int)AnimationType.OUT]);
			m_animator[(int)AnimatorObj.RIGHT_OBJ].Play (m_animationStr [(int)AnimatorObj.RIGHT_OBJ, (int)AnimationType.OUT]);
			m_animator[(int)AnimatorObj.MOVE_OBJ].Play(m_animationStr[(int)AnimatorObj.MOVE_OBJ, (int)AnimationType.OUT]);
			m_animator[(int)AnimatorObj.OBJECT_LIST].Play(m_animationStr[(int)AnimatorObj.OBJECT_LIST, (int)AnimationType.OUT]);
			m_animator[(int)AnimatorObj.OBJECT_TOP].Play(m_animationStr[(int)AnimatorObj.OBJECT_TOP, (int)AnimationType.OFF]);

			m_animator[(int)AnimatorObj.DRESS_LIST].Play(m_animationStr[(int)AnimatorObj.DRESS_LIST, (int)AnimationType.OFF]);
			m_animator[(int)AnimatorObj.CHANGE_LEFT].Play(m_animationStr[(int)AnimatorObj.CHANGE_LEFT, (int)AnimationType.OFF]);
			m_animator[(int)AnimatorObj.CHANGE_RIGHT].Play(m_animationStr[(int)AnimatorObj.CHANGE_RIGHT, (int)AnimationType.OFF]);
			break;
			
		case ExchangeOfficeState.DRESS://衣装
			m_animator[(int)AnimatorObj.LEFT_OBJ].Play (m_animationStr [(int)AnimatorObj.LEFT_OBJ, (int)AnimationType.OUT]);
			m_animator[(int)AnimatorObj.RIGHT_OBJ].Play (m_animationStr [(int)AnimatorObj.RIGHT_OBJ, (int)AnimationType.OUT]);
			m_animator[(int)AnimatorObj.MOVE_OBJ].Play(m_animationStr[(int)AnimatorObj.MOVE_OBJ, (int)AnimationType.OFF]);
			m_animator[(int)AnimatorObj.OBJECT_LIST].Play(m_animationStr[(int)AnimatorObj.OBJECT_LIST, (int)AnimationType.OFF]);
			
			m_animator[(int)AnimatorObj.DRESS_LIST].Play(m_animationStr[(int)AnimatorObj.DRESS_LIST, (int)AnimationType.OUT]);
			m_animator[(int)AnimatorObj.CHANGE_LEFT].Play(m_animationStr[(int)AnimatorObj.CHANGE_LEFT, (int)AnimationType.OUT]);
			m_animator[(int)AnimatorObj.CHANGE_RIGHT].Play(m_animationStr[(int)AnimatorObj.CHANGE_RIGHT, (int)AnimationType.OUT]);
			break;
		}
	}
	
	// ---------------------------------------------------------------- //
	// アニメーションの中に行う処理
	// OFFアニメを行っているもの
	// ---------------------------------------------------------------- //
	private void MoveOff(){
		// Snaps all eight animators to their OFF pose whatever m_state is. It is used after the
		// main request completes and before the callback on close.
		m_animator[(int)AnimatorObj.LEFT_OBJ].Play (m_animationStr [(int)AnimatorObj.LEFT_OBJ, (int)AnimationType.OFF]);
		m_animator[(int)AnimatorObj.RIGHT_OBJ].Play (m_animationStr [(int)AnimatorObj.RIGHT_OBJ, (int)AnimationType.OFF]);
		m_animator[(int)AnimatorObj.MOVE_OBJ].Play(m_animationStr[(int)AnimatorObj.MOVE_OBJ, (int)AnimationType.OFF]);
		m_animator[(int)AnimatorObj.OBJECT_LIST].Play(m_animationStr[(int)AnimatorObj.OBJECT_LIST, (int)AnimationType.OFF]);
		m_animator[(int)AnimatorObj.OBJECT_TOP].Play(m_animationStr[(int)AnimatorObj.OBJECT_TOP, (int)AnimationType.OFF]);
		
		m_animator[(int)AnimatorObj.DRESS_LIST].Play(m_animationStr[(int)AnimatorObj.DRESS_LIST, (int)AnimationType.OFF]);
		m_animator[(int)AnimatorObj.CHANGE_LEFT].Play(m_animationStr[(int)AnimatorObj.CHANGE_LEFT, (int)AnimationType.OFF]);
		m_animator[(int)AnimatorObj.CHANGE_RIGHT].Play(m_animationStr[(int)AnimatorObj.CHANGE_RIGHT, (int)AnimationType.OFF]);
	}
	
	// ---------------------------------------------------------------- //
	// MoveWaitアニメを行っているもの
	// ---------------------------------------------------------------- //
	private void MoveWait(){
		// Holds the MAIN view in its WAIT poses and every other object OFF. Only the path that
		// re-enters MAIN uses it.
		m_animator[(int)AnimatorObj.LEFT_OBJ].Play (m_animationStr [(int)AnimatorObj.LEFT_OBJ, (int)AnimationType.WAIT]);
		m_animator[(int)AnimatorObj.RIGHT_OBJ].Play (m_animationStr [(int)AnimatorObj.RIGHT_OBJ, (int)AnimationType.WAIT]);
		m_animator[(int)AnimatorObj.MOVE_OBJ].Play(m_animationStr[(int)AnimatorObj.MOVE_OBJ, (int)AnimationType.WAIT]);
		m_animator[(int)AnimatorObj.OBJECT_LIST].Play(m_animationStr[(int)AnimatorObj.OBJECT_LIST, (int)AnimationType.OFF]);
		m_animator[(int)AnimatorObj.OBJECT_TOP].Play(m_animationStr[(int)AnimatorObj.OBJECT_TOP, (int)AnimationType.WAIT]);
		
		m_animator[(int)AnimatorObj.DRESS_LIST].Play(m_animationStr[(int)AnimatorObj.DRESS_LIST, (int)AnimationType.OFF]);
		m_animator[(int)AnimatorObj.CHANGE_LEFT].Play(m_animationStr[(int)AnimatorObj.CHANGE_LEFT, (int)AnimationType.OFF]);
		m_animator[(int)AnimatorObj.CHANGE_RIGHT].Play(m_animationStr[(int)AnimatorObj.CHANGE_RIGHT, (int)AnimationType.OFF]);
	}
	// ------------------------ ここまでアニメーション関係一覧 ------------------------ //
	
	// ------------------------------------------------------------------------ //
	// バナー(リストの包含画像)を落としているもの
	// ------------------------------------------------------------------------ //
	private void DownloadBanner(int argIndex, int argEventID, int argVar = 1){
		// Each event id is loaded at most once. A later banner whose id is already in
		// m_assetBundleData starts no download and gets no callback, so this path never sets its
		// sprite.
		if(!m_assetBundleData.ContainsKey(argEventID)){
			Debug.Log("[DownloadBanner] : " + SingletonMonoBehaviour<GlobalManager>.Instance.assetUrl + SingletonMonoBehaviour<GlobalManager>.Instance.GetAssetFileName(Convert.ToInt32(GlobalManager.ASSET_FILE_NAME.EXCHANGE_BANNER), argEventID));
			// The completion delegate captures these copies, so it passes this banner's index and
			// id on to BannerDownloadEvent.
			int _tmpIndex = argIndex, _tmpEventId = argEventID;
			// The handle returned by BeginLoad is stored under the event id before the load
			// finishes; BannerDownloadEvent later reads its _asset and _id through that key.
			// argVar is passed to BeginLoad unchanged.
			m_assetBundleData.Add(argEventID, m_assetBundleManager.BeginLoad(SingletonMonoBehaviour<GlobalManager>.Instance.assetUrl + SingletonMonoBehaviour<GlobalManager>.Instance.GetAssetFileName(Convert.ToInt32(GlobalManager.ASSET_FILE_NAME.EXCHANGE_BANNER), argEventID), SingletonMonoBehaviour<GlobalManager>.Instance.GetPrefabFilename(Convert.ToInt32(GlobalManager.ASSET_FILE_NAME.EXCHANGE_BANNER), argEventID), argVar, delegate { BannerDownloadEvent(_tmpIndex, _tmpEventId); }));
		}
	}
	
	/// <summary>
	/// Turns the loaded asset into a sprite that covers the whole texture with a centred pivot and
	/// puts it on the S_Banner child of banner argIndex. It then asks the manager to release the
	/// asset by id; the dictionary entry stays.
	/// </summary>
	private void BannerDownloadEvent(int argIndex, int argEventID){
		Debug.Log("[BannerDownloadEvent] : " + argEventID);
		Texture2D _tmpText = (Texture2D)m_assetBundleData[argEventID]._asset;
		Sprite _tmpSprite = Sprite.Create(_tmpText, new Rect(0, 0, _tmpText.width, _tmpText.height), new Vector2(0.5f, 0.5f));
		m_bannerObj[argIndex].transform.FindChild("S_Banner").GetComponent<SpriteRenderer>().sprite = _tmpSprite;
		
		m_assetBundleManager.RemoveAsset(m_assetBundleData[argEventID]._id);
	}
	
	// ========================================= ここまでnative関数 ========================================= //
	
	// ========================================= 関数 ========================================= //
	
	// ---------------------------------------------------------------- //
	// メイン部分の通信が完了したかを確認しているもの
	// ---------------------------------------------------------------- //
	public bool GetMainConnectFlag(){
		// Ready only when the navigator character reports m_settingFlag and the main request has
		// completed. With entries present, elresEe.Length must also be at least the number of load
		// handles, which counts requested ids, not finished loads; for example 3 entries with 3
		// distinct ids give 3 >= 3.
		if(m_char2DManager.m_settingFlag){
			if(m_exchangListResponse != null && m_exchangListResponse.elresEe != null){
				if(m_exchangListResponse.elresEe.Length >= m_assetBundleData.Count){
					return m_mainConnectFlag;
				}else{
					return false;
				}
			}else{
				// A null response or a null elresEe skips the count check and returns the flag
				// directly.
				return m_mainConnectFlag;
			}
		}else{
			return false;
		}
	}

	// ---------------------------------------------------------------- //
	// バナー経由で交換物側に移動する際のボタンの処理
	// ---------------------------------------------------------------- //
	private void EventItemButtonClick(int argButtonIndex, bool argSoundFlag = true){
		// argSoundFlag is false when back from the dress view re-enters the list, since that path
		// has already played its own sound.
		if(argSoundFlag){
			m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(2), false, 100, 0);
		}
		
		// MoveOut runs with the old m_state, before the selection and the LIST coroutine change
		// it.
		MoveOut();
		
		m_selectIndex = argButtonIndex;
		
		Debug.Log("[EventItemButtonClick] : " + m_selectIndex);
		
		// Rows are built synchronously here, so the LIST step of ChangeViewState normally finds
		// them already created.
		CharacterSelectSetting();
		
		StartCoroutine(ChangeViewState(ExchangeOfficeState.LIST));
	}

	// ---------------------------------------------------------------- //
	// キャラクター選択を表示する際に使うプレハブを生成し、アイコン用のスクリプトなどを生成しているもの
	// ---------------------------------------------------------------- //
	private void CharacterSelectSetting(){
		
		m_characterSettingCount = 0;
		Debug.Log("[CharacterSelectSetting] : " + m_selectIndex);
		
		// Only runs when the selected entry has eldIi. Otherwise ContentLength becomes 0, the list
		// scrolls to the top and m_characterNumber keeps its previous content.
		if(m_exchangListResponse.elresEl != null &&
		   m_exchangListResponse.elresEl[m_selectIndex].eldIi != null){
			m_characterNumber.Clear();
			
			// ------------------------ 対象者が多数いる場合はaddで加えていく ------------------------ //
			int _listIndex = 0;
			string _tmpIdolId = string.Empty;
			for(int i = 0; i < m_exchangListResponse.elresEl[m_selectIndex].eldIi.Length; ++i){
				// Duplicates are skipped, so keys stay 0..n-1 with no gaps; for example eldIi {5,
				// 7, 5, 9} gives {0:5, 1:7, 2:9}.
				if(!m_characterNumber.ContainsValue(m_exchangListResponse.elresEl[m_selectIndex].eldIi[i])){
					m_characterNumber.Add(_listIndex, m_exchangListResponse.elresEl[m_selectIndex].eldIi[i]);
					// Builds the comma list printed by the log below, for example 5,7,9, for the
					// case above.
					_tmpIdolId = _tmpIdolId + string.Empty + m_exchangListResponse.elresEl[m_selectIndex].eldIi[i] + ",";
					_listIndex++;
				}
			}
			
			Debug.Log("idolId = " + _tmpIdolId);
			
			for(int i = 0; i < m_characterNumber.Count; ++i){
				//  ここでアイコンに使用するプレハブを記憶し移動などの操作も行う
				m_characterPrefab.Add(i, Instantiate(((GameObject)Resources.Load("GameObject/PR_IdolStorySelect")), new Vector3(0.0f, 0.0f, 0.0f), m_scrollParents.transform.rotation) as GameObject);
				
				m_characterPrefab[i].transform.parent = m_scrollParents.transform;
				m_characterPrefab[i].name = "PR_IdolStorySelect" + i;
				// Rows step down 1.0 unit from y -1.29 at x -1.91: row 0 sits at -1.29 and row 2
				// at -3.29.
				m_characterPrefab[i].transform.localPosition = new Vector3(-1.91f, -1.29f + -1.0f * i, 0.0f);
				
				m_characterPrefab[i].AddComponent<StorySelectCharChose>();
			}
			
			// A second pass adds each row's icon child and hands DrawCharIconEvent and
			// SelectCharacterEvent to the row component as callbacks.
			for(int i = 0; i < m_characterPrefab.Count; ++i){
				StorySelectCharChose _tmpScript = m_characterPrefab[i].GetComponent<StorySelectCharChose>();
				_tmpScript.m_idolIconObj = Instantiate(((GameObject)Resources.Load("Prefabs/Icon/PR_IdolS")), new Vector3(0.0f, 0.0f, 0.0f), m_scrollParents.transform.rotation) as GameObject;
				_tmpScript.m_idolIconObj.transform.SetParent(m_characterPrefab[i].transform);
				_tmpScript.m_idolIconObj.name = "PR_IdolS";
				_tmpScript.m_idolIconObj.transform.localPosition = new Vector3(-0.126f, 0.77f, -0.02f);
				_tmpScript.m_idolIconObj.transform.localScale = new Vector3(0.9f, 0.9f, 1.0f);
				_tmpScript.m_idolIconScript = _tmpScript.m_idolIconObj.GetComponent<IdolIconManager>();
				
				_tmpScript.SetCallback(DrawCharIconEvent);
				_tmpScript.SetSelectCallback(SelectCharacterEvent);
				// The character number indexes the name table directly.
				_tmpScript.SetIdolName(IdolNameTextData.IdolName[m_characterNumber[i]]);
				
				_tmpScript.SetNewImage(false);
				_tmpScript.SetNotOpenImage(true);
				
				_tmpScript.SetStoryNumber(-1);

				_tmpScript.SetCharNumber(m_characterNumber[i]);
				
				_tmpScript.SetCharIconLoad(m_characterNumber[i]);
			}
			
			// One unit of scroll length per row, matching the 1.0 spacing above.
			m_scrollArea.ContentLength = m_characterNumber.Count * 1.0f;
			//  念の為強制的にスクロールを0位置に戻す
			m_scrollbar.Value = 0.0f;
		}else{
			m_scrollArea.ContentLength = 0.0f;
			//  念の為強制的にスクロールを0位置に戻す
			m_scrollbar.Value = 0.0f;
		}
	}
	
	// ---------------------------------------------------------------- //
	// キャラクター選択時にアイコンの表示を行う処理
	// ---------------------------------------------------------------- //
	public void DrawCharIconEvent(int argIndex){
		// argIndex is used as a key of m_characterPrefab, so this works only while the rows exist.
		// After DeleteCharacterSetting, the lookup throws KeyNotFoundException.
		StorySelectCharChose _tmpScript = m_characterPrefab[argIndex].GetComponent<StorySelectCharChose>();
		_tmpScript.m_idolIconScript.DrawIcon();
		
		m_characterSettingCount++;
	}
	
	// ---------------------------------------------------------------- //
	// キャラクターを選んだ際に遷移を行う処理
	// ---------------------------------------------------------------- //
	public void SelectCharacterEvent(int argIndexNumber, int argCharacterNumber){
		m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(2), false, 100, 0);
		
		// When GlobalManager already holds a story selection (both values above -1), this click
		// only clears it and keeps the previous selection fields. Otherwise the clicked values are
		// stored for the DRESS step.
		if(SingletonMonoBehaviour<GlobalManager>.Instance.g_storySelectCharacterIndex > -1 && SingletonMonoBehaviour<GlobalManager>.Instance.g_storySelectCharacterNumber > -1){
			SingletonMonoBehaviour<GlobalManager>.Instance.g_storySelectCharacterIndex = -1;
			SingletonMonoBehaviour<GlobalManager>.Instance.g_storySelectCharacterNumber = -1;
		}else{
			m_selectCharacterIndex = argIndexNumber;
			m_selectCharacterNumber = argCharacterNumber;
		}
		//  強制的にスクロールを0位置に戻す
		m_scrollbar.Value = 0.0f;
		
		// The LIST exit plays, the rows are destroyed, and then the DRESS coroutine starts.
		MoveOut();
		
		DeleteCharacterSetting();
		
		StartCoroutine(ChangeViewState(ExchangeOfficeState.DRESS));
	}
	
	// ---------------------------------------------------------------- //
	// プレハブを削除する処理
	// ---------------------------------------------------------------- //
	private void DeleteCharacterSetting(){
		// Keys run 0..Count-1, so indexing by i reaches every row. Unity carries out Destroy at
		// the end of the frame; the dictionary is cleared for the next list.
		for(int i = 0; i < m_characterPrefab.Count; ++i){
			Destroy(m_characterPrefab[i]);
			m_characterPrefab[i] = null;
		}
		m_characterPrefab.Clear();
	}
	
	// ---------------------------------------------------------------- //
	// ボタンを押した際の処理
	// ---------------------------------------------------------------- //
	private void ButtonClick(ButtonType argButtonType) {
		switch (argButtonType) {
		case ButtonType.BACK:
			// Back depends on the view: MAIN closes the screen, LIST returns to MAIN, and DRESS
			// returns to the same entry's character list. In NON, nothing happens.
			switch (m_state) {
			case ExchangeOfficeState.MAIN:
				m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(3), false, 100, 0);
				
				// Without a callback, the exit animation is skipped and ChangeViewState only
				// changes the scene.
				if(m_callback != null){//  メインメニューから読まれているかどうか
					MoveOut();
				}
				
				StartCoroutine(ChangeViewState(ExchangeOfficeState.NON));
				break;
				
			case ExchangeOfficeState.LIST:
				m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(3), false, 100, 0);
				
				MoveOut();
				
				// Rows are destroyed before returning to MAIN so the next banner click can rebuild
				// them with the same keys.
				DeleteCharacterSetting();
				
				StartCoroutine(ChangeViewState(ExchangeOfficeState.MAIN));
				break;
				
			case ExchangeOfficeState.DRESS:
				m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(3), false, 100, 0);
				
				// 衣装一覧側のObjectを戻す
				SettingDressList(false);
				EventItemButtonClick(m_selectIndex, false);
				break;
			}
			break;
		}
	}
	
	// ---------------------------------------------------------------- //
	// 遷移を行っているかどうか判断
	// ---------------------------------------------------------------- //
	public bool GetVisibleFlg(){
		// m_state starts as NON, so this returns false until a view is entered and again after the
		// screen closes.
		if(m_state == ExchangeOfficeState.NON){
			return false;
		}else{
			return true;
		}
	}
	
	// ---------------------------------------------------------------- //
	// メインメニューから読まれた際のデリゲート設定
	// ---------------------------------------------------------------- //
	public void SetCallback(onComplete argCallback){
		// A non-null callback moves close and back handling onto the in-menu path in
		// ChangeViewState and ButtonClick.
		m_callback = argCallback;
	}
	
	// ---------------------------------------------------------------- //
	// 設定されている戻るのシーン番号を記憶しているもの
	// ---------------------------------------------------------------- //
	public void SetBackNumber(int argNumber){
		Debug.Log("[SetBackNumber] : " + argNumber);
		// Only values above 0 cause a scene change when the screen closes without a callback.
		m_backSceneNumber = argNumber;
	}
	
	//  接続チェック用
	//      有効かのチェック
	public bool GetConnectCheckFlg(){
		// False from the start of MainConnect until either completion handler runs.
		return m_connectCheckFlg;
	}										

	// ========================================= ここまで関数 ========================================= //
}
