/*
 * Runs a Unity screen with four tabs: the friend list, sent requests, received requests and an ID
 * search, all fed by three server connections on the "Connect" object. Start fetches the list.
 * FriendMethodConnectEnd then parses the response, copies its three arrays into lists, rebuilds a
 * pool of row objects sized to the largest list, and opens the first tab. A tab click plays the
 * out animation and starts the ChangeViewState coroutine, which waits m_animationTime, redraws
 * through ChangeFriendListView and plays the in animation. Row actions from SubButtonClick open
 * FriendRequestDialog with FriendUpdateMethodConnectEnd as callback, which refetches everything
 * and replays m_friendUpdateType to decide whether to redraw.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Utility;

public class FriendScene : MonoBehaviour
{
	private MenuUI m_menuUi;

	// 友達リスト
	private Dictionary<int, GameObject> m_friendListObj;
	/// <summary>
	/// Size of the row pool. InitFriendListObj sets it to the largest of m_maxFriend and the three
	/// response array lengths, and it bounds every loop over m_friendListObj.
	/// </summary>
	private int m_maxFriendListObjNumber;
	/// <summary>
	/// Friend cap taken from the list response (fresFm). SetFriendEntry shows it as the
	/// denominator, and approvals are refused once m_friendData.Count reaches it.
	/// </summary>
	private int m_maxFriend;
	/// <summary>
	/// Data for the FRIEND, SEND and RECEPTION tabs. ChangeFriendListView replaces these with
	/// sorted lists, and SubButtonClick indexes them by row number, so row i must show element i of
	/// the current tab's list.
	/// </summary>
	private List<UserLiveProfileData> m_friendData;
	private List<UserLiveProfileData> m_sendData;
	private List<UserLiveProfileData> m_receptionData;
	/// <summary>
	/// Current search result. Null means there is nothing to show, and SetTabButtonOn clears it on
	/// every tab change.
	/// </summary>
	private UserProfileData m_searchData;

	/// <summary>
	/// Holds a FriendState value. It is -1 before the first view, so the first ChangeViewState call
	/// never matches it and always runs.
	/// </summary>
	private int m_state = -1;
	public enum FriendState { FRIEND, SEND, RECEPTION, SEARCH }

	public enum FriendListViewType { COMMENT, LOGIN }
	/// <summary>
	/// Seconds that ChangeViewState waits after an out animation starts before it redraws. It waits
	/// the same time again before clearing the scene-change wait on first entry.
	/// </summary>
	private float m_animationTime = 0.3f;
	/// <summary>
	/// Indexed by FriendState. SearchViewSetting reads the RECEPTION slot to choose the row layout.
	/// </summary>
	private bool[] m_listViewFlag = new bool[4];

	private bool[] m_sortViewFlag = new bool[4];

	/// <summary>
	/// Set once, after the first view has played its in animation. Until then the FadeInOut
	/// scene-change wait stays on.
	/// </summary>
	private bool m_startFlag = false;
	/// <summary>
	/// True only after OK in the sort dialog. While false, the sort button shows SortType1[0]
	/// instead of the dialog's sort type, and SetAnimationOut resets it on every tab change.
	/// </summary>
	private bool m_sortDialogOKFlag = false;

	private friendMethodConnect m_friendConnect;
	private friendUpdateMethodConnect m_friendUpdateConnect;
	private friendSearchMethodConnect m_friendSearchConnect;
	/// <summary>
	/// Last parsed list response, replaced after each fetch. The item pool size and every tab's
	/// data come from it.
	/// </summary>
	private FriendResponse m_friendResPonse;
	/// <summary>
	/// Last parsed search response. SubButtonClick case 4 reads its status field, and
	/// FriendSendButtonEvent reads its user id.
	/// </summary>
	private FriendSearchResponse m_friendSearchResponse;

	// 選択中のプレイヤー
	private int m_selectIndex = -1;

	// 処理の種類
	private int m_friendUpdateType;

	// チュートリアルダイアログ
	private GameObject m_dialog0902;

	// tk2d
	public GameObject[] m_tabButtonObj;
	/// <summary>
	/// One highlight object per tab, indexed by FriendState. SetTabButtonOn turns on exactly the
	/// one whose index matches.
	/// </summary>
	public GameObject[] m_tabButtonOnObj;
	public GameObject[] m_rightViewObj;
	public TextMesh[] m_sortBtnTm;
	public GameObject m_contentObj;
	public TextMesh[] m_titleTm;
	public tk2dUIScrollableArea m_scrollableArea;
	public tk2dUIScrollbar m_scrollbar;

	/// <summary>
	/// Indexes the clip-name arrays below, so animator n plays, for example, CenterAni[IN] or
	/// LeftAni[OUT].
	/// </summary>
	private enum AnimatorInOut { IN, OUT, WAIT, OFF }
	private enum AnimatorType { CENTER_ANI, LEFT_ANI, RIGHT_ANI }
	public Animator[] m_animator;			// 0:CENTER_ANI 1:LEFT_ANI 2:RIGHT_ANI
	private string[] CenterAni = { "DownObjectIn_AN", "DownObjectOut_AN", "DownObjectWait_AN", "DownObjectOff_AN" };
	private string[] LeftAni = { "SubTitleIn_AN", "SubTitleOut_AN", "SubTitleWait_AN", "SubTitleOff_AN" };
	private string[] RightAni = { "LiveStoryIn_AN", "LiveStoryOut_AN", "LiveStoryWait_AN", "LiveStoryOff_AN" };

	/// <summary>
	/// Positions in m_rightViewObj. SetRightViewObj toggles entries by these positions and leaves
	/// SEARCH_BTN untouched.
	/// </summary>
	private enum RightViewObjType { SOART_TYPE, ASCENDING, FRIEND_ENTRY, ID_SEARCH, SEARCH_BTN }
	public TextMesh[] m_searchText;

	public tk2dTextMesh m_friendEntryTkTm;

	public MessageDialog m_messageDialog;
	public FriendRequestDialog m_friendRequestDialog;

	/// <summary>
	/// The first four values equal the FriendState values. This lets ButtonClick compare a tab
	/// button's type directly with m_state and pass it straight to SetTabButtonOn.
	/// </summary>
	private enum ButtonType { MAIN_BTN, SEND_BTN, RECEPTION_BTN, SEARCH_BTN, SOART_TYPE_BTN, ASCENDING_BTN, RIGHT_SEARCH_BTN, BACK_BTN }
	public GameObject m_hideObj;
	public TextMesh m_hideTm;

	/// <summary>
	/// Sent to the server as fureqUt and kept in m_friendUpdateType, so FriendMethodConnectEnd
	/// knows which action just finished. NON (0) marks the first load.
	/// </summary>
	private enum FRIEND_UPDATE_TYPE { NON, APPLICATION, APPLICATION_CANSEL, APPROVAL, DENIAL, RELEASE, FAVORITE, FAVORITE_RELEASE }

	public UITextInputManager m_uiTextInputManager;

	public tk2dUIItem m_backButton;
	public TextMesh m_myID;

	public SortDialog m_dialogSort;

	/********
	 * SE.BGM
	 *******/
	private BGMEffectManager m_soundManager;

	/// <summary>
	/// Copied from GlobalManager in Start so the first load opens SEARCH instead of FRIEND. It is
	/// cleared once used.
	/// </summary>
	private bool m_searchJumpFlag = false;

	private void Awake()
	{
		// The lists and connection components are set up here, before Start, because the fetch
		// callback that Start registers writes into them.
		m_friendData = new List<UserLiveProfileData>();
		m_sendData = new List<UserLiveProfileData>();
		m_receptionData = new List<UserLiveProfileData>();

		m_friendData.Clear();
		m_sendData.Clear();
		m_receptionData.Clear();

		// All three connection components must sit on the single object named "Connect".
		m_friendConnect = GameObject.Find("Connect").GetComponent<friendMethodConnect>();
		m_friendUpdateConnect = GameObject.Find("Connect").GetComponent<friendUpdateMethodConnect>();
		m_friendSearchConnect = GameObject.Find("Connect").GetComponent<friendSearchMethodConnect>();
	}

	private void Start()
	{
		m_menuUi = GameObject.Find("UIScripts").transform.GetComponent<MenuUI>();
		m_menuUi.init(0);
		m_menuUi.SetMenuFlg(GlobalManager.Instance.g_menuFlgs);

		// Panels are sent out before any content exists, so the first ChangeViewState can animate
		// them in. The FRIEND highlight is set now, but rows are drawn only after the fetch
		// returns.
		InitButtonObj();
		SetAnimationOut();
		SetTabButtonOn((int)FriendState.FRIEND);

		m_searchText[0].text = string.Empty;
		m_searchText[1].text = FriendTextData.TextData[12];
		m_uiTextInputManager.SetEntryMessage(FriendTextData.TextData[12]);

		// The global flag is consumed here and reset, so a later visit to this scene opens the
		// friend tab again.
		m_searchJumpFlag = GlobalManager.Instance.g_friendSearchJumpFlag;
		GlobalManager.Instance.g_friendSearchJumpFlag = false;

		// 友達一覧を取得する
		m_friendConnect.m_data.creqUi = GlobalManager.Instance.UserId;
		m_friendConnect.m_data.creqSi = GlobalManager.Instance.SessionId;
		m_friendConnect.m_data.creqWi = GlobalManager.Instance.WorldId;
		// Passing 0 (FRIEND_UPDATE_TYPE.NON) tells FriendMethodConnectEnd this is the first load,
		// so it opens a view instead of just redrawing.
		m_friendConnect.connect(() =>
		{
			FriendMethodConnectEnd(0);
		}, true);

		/******
		 * BGM
		 *****/
		m_soundManager = GameObject.Find("SoundManager").GetComponent<BGMEffectManager>();

		//BGM再生
		m_soundManager.BGMAudioDownloadAndPlayOfURL(GlobalManager.Instance.assetUrl, GlobalManager.Instance.GetAssetFileName(28, 2), GlobalManager.Instance.GetPrefabFilename(28, 2), true, 1);

		// The tutorial dialog is optional. It is drawn only when the object exists in the scene
		// and the global tutorial state is 0.
		if (GameObject.Find("UICamera/Anchor/Dialog/Dialog_0902") != null)
		{
			m_dialog0902 = GameObject.Find("UICamera/Anchor/Dialog/Dialog_0902");

			if (GlobalManager.Instance.g_tutorialState == 0)
			{
				m_dialog0902.GetComponent<TutorialDialog>().Draw(12, null);
			}
		}
	}

	private void Update()
	{

	}

	private void InitButtonObj()
	{
		// Tab buttons 0 to 3 map to ButtonType values 0 to 3, which are also the FriendState
		// values.
		m_tabButtonObj[0].GetComponent<tk2dUIItem>().OnClick += delegate ()
		{
			ButtonClick((int)ButtonType.MAIN_BTN);
		};
		m_tabButtonObj[1].GetComponent<tk2dUIItem>().OnClick += delegate ()
		{
			ButtonClick((int)ButtonType.SEND_BTN);
		};
		m_tabButtonObj[2].GetComponent<tk2dUIItem>().OnClick += delegate ()
		{
			ButtonClick((int)ButtonType.RECEPTION_BTN);
		};
		m_tabButtonObj[3].GetComponent<tk2dUIItem>().OnClick += delegate ()
		{
			ButtonClick((int)ButtonType.SEARCH_BTN);
		};

		m_rightViewObj[0].GetComponent<tk2dUIItem>().OnClick += delegate ()
		{
			ButtonClick((int)ButtonType.SOART_TYPE_BTN);
		};
		m_rightViewObj[1].GetComponent<tk2dUIItem>().OnClick += delegate ()
		{
			ButtonClick((int)ButtonType.ASCENDING_BTN);
		};
		// Index 4 is RightViewObjType.SEARCH_BTN. Right-panel entries 2 and 3 get no click handler
		// here.
		m_rightViewObj[4].GetComponent<tk2dUIItem>().OnClick += delegate ()
		{
			ButtonClick((int)ButtonType.RIGHT_SEARCH_BTN);
		};

		m_backButton.OnClick += delegate ()
		{
			ButtonClick((int)ButtonType.BACK_BTN);
		};

	}

	private void InitFriendListObj()
	{
		// Old rows are destroyed by keys 0 to Count-1, which matches how they are added below, and
		// then the dictionary is replaced.
		if (m_friendListObj != null)
		{
			for (int i = 0; i < m_friendListObj.Count; i++)
			{
				Destroy(m_friendListObj[i]);
			}

			m_friendListObj.Clear();
			m_friendListObj = null;
		}

		m_friendListObj = new Dictionary<int, GameObject>();
		// Pool size is the largest of the cap and the three list lengths, so any tab can fill one
		// row per entry. For example, a cap of 30 with 2 friends, 0 sent and 35 received gives 35
		// rows.
		m_maxFriendListObjNumber = m_maxFriend;
		if (m_friendResPonse.fresFl != null && m_maxFriendListObjNumber < m_friendResPonse.fresFl.Length)
		{
			m_maxFriendListObjNumber = m_friendResPonse.fresFl.Length;
		}
		if (m_friendResPonse.fresFrl != null && m_maxFriendListObjNumber < m_friendResPonse.fresFrl.Length)
		{
			m_maxFriendListObjNumber = m_friendResPonse.fresFrl.Length;
		}
		if (m_friendResPonse.fresFsl != null && m_maxFriendListObjNumber < m_friendResPonse.fresFsl.Length)
		{
			m_maxFriendListObjNumber = m_friendResPonse.fresFsl.Length;
		}
		for (int i = 0; i < m_maxFriendListObjNumber; i++)
		{
			m_friendListObj.Add(i, Instantiate((GameObject)Resources.Load("GameObject/PR_FriendList"), new Vector3(0, 0, 0), m_contentObj.transform.rotation) as GameObject);
			m_friendListObj[i].transform.SetParent(m_contentObj.transform);
			m_friendListObj[i].name = "PR_FriendList" + i;
			// Rows stack downward 1.2 units apart, so row 3 sits at y = -3.6. This matches the 1.2
			// per row used for ContentLength.
			m_friendListObj[i].transform.localPosition = new Vector3(0, -1.2f * i, 0);

			FriendListItem friendListItem = m_friendListObj[i].GetComponent<FriendListItem>();
			// Each row gets its own icon instance. The icon is parented under the row's icon
			// anchor and initialised before the row is used.
			friendListItem.m_idolIconObj = Instantiate((GameObject)Resources.Load("Prefabs/Icon/PR_IdolS"), new Vector3(0, 0, 0), m_contentObj.transform.rotation) as GameObject;
			friendListItem.m_idolIconObj.transform.SetParent(friendListItem.m_idolParentObj.transform);
			friendListItem.m_idolIconObj.name = "PR_IdolS";
			friendListItem.m_idolIconObj.transform.localPosition = new Vector3(-3.52f, -0.76f, -1.35f);
			friendListItem.m_idolIconObj.transform.localScale = new Vector3(0.9f, 0.9f, 1);
			friendListItem.m_idolIconScript = friendListItem.m_idolIconObj.GetComponent<IdolIconManager>();
			friendListItem.m_idolIconScript.Init();
			// コメント（デフォルト）
			friendListItem.SetViewType((int)FriendListViewType.COMMENT);
		}
	}

	// 友達リストの表示数をセット
	private void SetScrollableAreaLength(int argLength)
	{
		Debug.Log("Area Length : " + argLength);
		// Shows the first argLength rows and hides the rest. The loop runs over the pool size, so
		// a larger argLength simply shows every row.
		for (int i = 0; i < m_maxFriendListObjNumber; i++)
		{
			if (i < argLength)
			{
				m_friendListObj[i].SetActive(true);
			}
			else
			{
				m_friendListObj[i].SetActive(false);
			}
		}

		// Content length is rows × 1.2, so 4 visible rows give 4.8, the same spacing used when the
		// rows were placed.
		m_scrollableArea.ContentLength = (float)argLength * 1.2f;
	}

	// SEARCHの表示
	private void SearchViewSetting()
	{
		m_hideObj.SetActive(false);

		// A search result always goes into row 0 of the pool built by InitFriendListObj. It passes
		// 5 where list rows pass the dialog's sort type.
		FriendListItem friendListItem = m_friendListObj[0].GetComponent<FriendListItem>();
		friendListItem.SetUserData(0, m_state, m_searchData, 5);
		if (m_listViewFlag[(int)FriendState.RECEPTION] == false)
		{
			friendListItem.SetViewType((int)FriendListViewType.COMMENT);
		}
		else
		{
			friendListItem.SetViewType((int)FriendListViewType.LOGIN);
		}

		// Exactly one row is made visible for the result.
		SetScrollableAreaLength(1);
	}

	// 状態の切り替え
	private IEnumerator ChangeViewState(int argState)
	{
		// A request for the state already shown does nothing.
		if (argState != m_state)
		{
			// m_state is set before the wait, so a second click on the same tab during the 0.3 s
			// delay is already filtered out by ButtonClick.
			m_state = argState;

			switch (m_state)
			{
				case (int)FriendState.FRIEND:
					Debug.Log("Main State");
					// The wait lets the out animation, started by the caller, play before the
					// content changes underneath it.
					yield return new WaitForSeconds(m_animationTime);

					// 友達リストの描画
					ChangeFriendListView();

					m_titleTm[0].text = MenuTitleTextData.TitleText[15];
					m_titleTm[1].text = MenuTitleTextData.SubTitleText[15];
					SetRightViewObj();
					SetAnimationIn();

					break;

				case (int)FriendState.SEND:
					Debug.Log("Send State");
					yield return new WaitForSeconds(m_animationTime);

					// 友達リストの描画
					ChangeFriendListView();

					m_titleTm[0].text = MenuTitleTextData.TitleText[16];
					m_titleTm[1].text = MenuTitleTextData.SubTitleText[16];
					SetRightViewObj();
					SetAnimationIn();

					break;

				case (int)FriendState.RECEPTION:
					Debug.Log("Reception State");
					yield return new WaitForSeconds(m_animationTime);

					// 友達リストの描画
					ChangeFriendListView();

					m_titleTm[0].text = MenuTitleTextData.TitleText[17];
					m_titleTm[1].text = MenuTitleTextData.SubTitleText[17];
					SetRightViewObj();
					SetAnimationIn();

					break;

				case (int)FriendState.SEARCH:
					Debug.Log("Search State");
					yield return new WaitForSeconds(m_animationTime);

					// とりあえずリストを非表示
					SetScrollableAreaLength(0);

					m_titleTm[0].text = MenuTitleTextData.TitleText[18];
					m_titleTm[1].text = MenuTitleTextData.SubTitleText[18];
					Debug.Log("m_searchData : " + m_searchData);

					// After a tab click, SetTabButtonOn has just cleared m_searchData. The
					// placeholder text therefore shows unless a search finished during the wait.
					if (m_searchData == null)
					{
						m_hideObj.SetActive(true);
						m_hideTm.text = FriendTextData.TextData[11];
					}
					else
					{
						m_hideObj.SetActive(false);
					}

					SetRightViewObj(true);
					SetAnimationIn();
					break;

				default:
					break;
			}

			// 最初だけ開始待ちフラグをoff
			if (m_startFlag == false)
			{
				yield return new WaitForSeconds(m_animationTime);
				m_startFlag = true;
				FadeInOut.SceneChangeWaitFlagSetting(false);
				Debug.Log("Start");
			}
		}
	}

	// 右側観点の表示設定
	private void SetRightViewObj(bool argSearch = false)
	{
		// Same label logic as ChangeFriendListView. The default label is used until the sort
		// dialog has been confirmed.
		string t_sortTypeText = SortTextData.SortType1[m_dialogSort.GetSortType(6)];
		string t_orderTypeText = SortTextData.UpDown[m_dialogSort.GetUpDown(6)];
		if(m_sortDialogOKFlag == false)
		{
			t_sortTypeText = SortTextData.SortType1[0];
		}
		m_sortBtnTm[0].text = t_sortTypeText;
		m_sortBtnTm[1].text = t_orderTypeText;

		// SEARCHの状態のときは「表示切替」「昇順降順」のボタンを隠す
		if (argSearch == false)
		{
			for (int i = 0; i < m_rightViewObj.Length; i++)
			{
				if (i != (int)RightViewObjType.SEARCH_BTN)
				{
					if (i == (int)RightViewObjType.ID_SEARCH)
					{
						m_rightViewObj[i].SetActive(false);
					}
					else
					{
						m_rightViewObj[i].SetActive(true);
					}
				}
			}
		}
		else
		{
			for (int i = 0; i < m_rightViewObj.Length; i++)
			{
				if (i != (int)RightViewObjType.SEARCH_BTN)
				{
					if (i < (int)RightViewObjType.FRIEND_ENTRY)
					{
						m_rightViewObj[i].SetActive(false);
					}
					else
					{
						m_rightViewObj[i].SetActive(true);
					}
				}
			}
		}
	}

	// フレンドエントリー
	private void SetFriendEntry()
	{
		// With 12 friends and a cap of 30 this reads "12/30". It always counts m_friendData,
		// whichever tab is shown.
		m_friendEntryTkTm.text = m_friendData.Count + "/" + m_maxFriend;
	}

	// 下側ボタンの切り替え
	private void SetTabButtonOn(int argState)
	{
		// Any earlier search result is dropped on every tab switch, including a switch to SEARCH.
		m_searchData = null;
		for (int i = 0; i < m_tabButtonOnObj.Length; i++)
		{
			if (argState == i)
			{
				m_tabButtonOnObj[i].SetActive(true);
			}
			else
			{
				m_tabButtonOnObj[i].SetActive(false);
			}
		}
	}

	// アニメーションの指定
	private void SetAnimationIn()
	{
		m_animator[(int)AnimatorType.CENTER_ANI].Play(CenterAni[(int)AnimatorInOut.IN]);
		m_animator[(int)AnimatorType.LEFT_ANI].Play(LeftAni[(int)AnimatorInOut.IN]);
		m_animator[(int)AnimatorType.RIGHT_ANI].Play(RightAni[(int)AnimatorInOut.IN]);
	}

	// アニメーションの指定
	private void SetAnimationOut()
	{
		// Besides hiding the panels, it resets the sort label flag and clears the text input. Each
		// tab change therefore starts with the default sort label and an empty ID field.
		m_sortDialogOKFlag = false;
		m_uiTextInputManager.SetClear();
		m_animator[(int)AnimatorType.CENTER_ANI].Play(CenterAni[(int)AnimatorInOut.OUT]);
		m_animator[(int)AnimatorType.LEFT_ANI].Play(LeftAni[(int)AnimatorInOut.OUT]);
		m_animator[(int)AnimatorType.RIGHT_ANI].Play(RightAni[(int)AnimatorInOut.OUT]);
	}

	// ボタン押下イベント
	private void ButtonClick(int argType)
	{
		// Only tab buttons (types 0 to 3) can equal m_state, so a click on the active tab is
		// ignored while other buttons always pass.
		if (argType <= (int)ButtonType.SEARCH_BTN && argType == m_state)
		{
			return;
		}
		switch (argType)
		{
			case (int)ButtonType.MAIN_BTN:
				//SE
				m_soundManager.EffectAudioPlayName(GlobalManager.Instance.GetSeFilename(2), false, 100, 0);

				SetTabButtonOn(argType);
				// The scroll area is collapsed at once. The new length is set when ChangeViewState
				// draws the next view.
				m_scrollableArea.ContentLength = 0.0f;
				SetAnimationOut();
				StartCoroutine(ChangeViewState((int)FriendState.FRIEND));
				Debug.Log("Main Tab");
				break;
			case (int)ButtonType.SEND_BTN:
				//SE
				m_soundManager.EffectAudioPlayName(GlobalManager.Instance.GetSeFilename(2), false, 100, 0);

				SetTabButtonOn(argType);
				m_scrollableArea.ContentLength = 0.0f;
				SetAnimationOut();
				StartCoroutine(ChangeViewState((int)FriendState.SEND));
				Debug.Log("SeDIALOGnd Tab");
				break;
			case (int)ButtonType.RECEPTION_BTN:
				//SE
				m_soundManager.EffectAudioPlayName(GlobalManager.Instance.GetSeFilename(2), false, 100, 0);

				SetTabButtonOn(argType);
				m_scrollableArea.ContentLength = 0.0f;
				SetAnimationOut();
				StartCoroutine(ChangeViewState((int)FriendState.RECEPTION));
				Debug.Log("Reception Tab");
				break;
			case (int)ButtonType.SEARCH_BTN:
				//SE
				m_soundManager.EffectAudioPlayName(GlobalManager.Instance.GetSeFilename(2), false, 100, 0);

				SetTabButtonOn(argType);
				m_scrollableArea.ContentLength = 0.0f;
				SetAnimationOut();
				StartCoroutine(ChangeViewState((int)FriendState.SEARCH));
				Debug.Log("Search Tab");
				break;

			case (int)ButtonType.SOART_TYPE_BTN:
				//SE
				m_soundManager.EffectAudioPlayName(GlobalManager.Instance.GetSeFilename(2), false, 100, 0);

				// The sort dialog is opened for slot 6, the slot every sort query in this class
				// reads. Pressing OK calls SrotDialogOKEvent.
				m_dialogSort.Draw(6, SrotDialogOKEvent, 0);
				Debug.Log("Player level btn");
				break;
			case (int)ButtonType.ASCENDING_BTN:
				//SE
				m_soundManager.EffectAudioPlayName(GlobalManager.Instance.GetSeFilename(2), false, 100, 0);

				// Flips the order and redraws at once without the dialog. The label flag is
				// unchanged, so the sort type label stays as it was.
				m_dialogSort.ChangeUpDown(6);
				ChangeFriendListView();
				Debug.Log("Asending btn");
				break;
			case (int)ButtonType.RIGHT_SEARCH_BTN:
				//SE
				m_soundManager.EffectAudioPlayName(GlobalManager.Instance.GetSeFilename(2), false, 100, 0);

				Debug.Log("Right search btn");

				string messageString;
				// Input must pass a general check on the raw text. The text is then converted from
				// full-width to half-width, written back into the field, and must match the
				// half-width alphanumeric code pattern. Only then is the search sent.
				bool t_inputCheck = InputInspectManager.GeneralCheck(m_uiTextInputManager.m_inputLabel.text, out messageString);

				if (t_inputCheck == true)
				{
					// 全角英数文字を半角英数文字に変更する
					m_uiTextInputManager.m_inputLabel.text = ConvertString.ConvertEMToEN(m_uiTextInputManager.m_inputLabel.text);
					t_inputCheck = InputInspectManager.PatternCheck(m_uiTextInputManager.m_inputLabel.text, out messageString, RegexManager.SearchPattern.EN_ALPHANUMERIC_CODE);

					if (t_inputCheck == true)
					{
						// インスペクト済みテキストの入力
						m_friendSearchConnect.m_data.creqUi = GlobalManager.Instance.UserId;
						m_friendSearchConnect.m_data.creqWi = GlobalManager.Instance.WorldId;
						m_friendSearchConnect.m_data.creqSi = GlobalManager.Instance.SessionId;
						m_friendSearchConnect.m_data.fsreqFc = m_uiTextInputManager.m_inputLabel.text;
						m_friendSearchConnect.connect(FriendSearchMethodConnectEnd, true);
					}
				}

				// Either failed check leaves t_inputCheck false and shows the message that the
				// failing check returned in messageString.
				if (t_inputCheck == false)
				{
					m_messageDialog.DrawDialog(messageString, m_messageDialog.CloseDialog, null);
				}

				break;

			case (int)ButtonType.BACK_BTN:
				//SE
				m_soundManager.EffectAudioPlayName(GlobalManager.Instance.GetSeFilename(3), false, 100, 0);

				// The scene-change wait is set before fading to Home, mirroring the flag
				// ChangeViewState cleared on entry.
				FadeInOut.SceneChangeWaitFlagSetting(true);
				FadeInOut.LoadSceneFade("Home", 0.5f, Color.white);
				break;

			default:
				break;
		}
	}

	/*
	 * 共通ボタン押下イベント
	 * [argIndex] ボタンを押したエントリー番号
	 * [argButtonType] ボタンの種類
	 * [argName] エントリーの名前
	 */
	public void SubButtonClick(int argIndex, int argButtonType, string argName, int argUserID)
	{
		// 選択中のエントリー番号を入力
		switch (argButtonType)
		{
			// Opens the Profile scene for argUserID, pushing 12 onto g_oldScene before the load.
			case 0:		// 詳細ボタン
				//SE
				m_soundManager.EffectAudioPlayName(GlobalManager.Instance.GetSeFilename(2), false, 100, 0);

				//とりあえずプロフィールシーンに飛ばす
				GlobalManager.Instance.g_profileViewUserId = argUserID;
				FadeInOut.SceneChangeWaitFlagSetting(true);
				GlobalManager.Instance.g_oldScene.Add(12);
				FadeInOut.LoadSceneFade("Profile", 0.5f, Color.white);

				Debug.Log("DETIAL_BTN");
				break;
			case 1:		// お気に入り解除ボタン
				//SE
				m_soundManager.EffectAudioPlayName(GlobalManager.Instance.GetSeFilename(2), false, 100, 0);

				// Cases 1 to 3 and 5 to 7 share one pattern. argIndex picks the entry in that
				// tab's list, m_friendUpdateType records the action, and the dialog gets
				// FriendUpdateMethodConnectEnd as its callback. m_selectIndex is reset right after
				// Draw, so the selection does not outlive the call.
				m_selectIndex = argIndex;
				Debug.Log(argName + FriendTextData.TextData[15]);
				m_friendUpdateType = (int)FRIEND_UPDATE_TYPE.FAVORITE_RELEASE;
				m_friendRequestDialog.Draw(m_friendData[m_selectIndex], m_friendUpdateType, FriendUpdateMethodConnectEnd, null);
				m_selectIndex = -1;

				Debug.Log("FAVORITE_RELEASE_BTN");
				break;
			case 2:		// お気に入りボタン
				//SE
				m_soundManager.EffectAudioPlayName(GlobalManager.Instance.GetSeFilename(2), false, 100, 0);

				m_selectIndex = argIndex;
				Debug.Log(argName + FriendTextData.TextData[14]);
				m_friendUpdateType = (int)FRIEND_UPDATE_TYPE.FAVORITE;
				m_friendRequestDialog.Draw(m_friendData[m_selectIndex], m_friendUpdateType, FriendUpdateMethodConnectEnd, null);
				m_selectIndex = -1;

				Debug.Log("FAVORITE_BTN");
				break;
			case 3:		// フレンド解除ボタン
				//SE
				m_soundManager.EffectAudioPlayName(GlobalManager.Instance.GetSeFilename(2), false, 100, 0);

				m_selectIndex = argIndex;
				Debug.Log(argName + FriendTextData.TextData[13]);
				m_friendUpdateType = (int)FRIEND_UPDATE_TYPE.RELEASE;
				m_friendRequestDialog.Draw(m_friendData[m_selectIndex], m_friendUpdateType, FriendUpdateMethodConnectEnd, null);
				m_selectIndex = -1;

				Debug.Log("FRIEND_RELEASE_BTN");
				break;
			case 4:		// フレンドボタン
				//SE
				m_soundManager.EffectAudioPlayName(GlobalManager.Instance.GetSeFilename(2), false, 100, 0);

				// Reads the status of the last search response. Values 1 or 2 show message 24,
				// values 3 to 5 show message 23, and any other value opens the application dialog
				// for that profile.
				Debug.Log("FRIEND_BTN");
				// フレンド状態で、申請中、申請あり、フレンド、お気に入りのでは承認画面を表示しない
				if (m_friendSearchResponse.fsresFd.updFus == 1 ||
						m_friendSearchResponse.fsresFd.updFus == 2)
				{
					m_messageDialog.DrawDialog(FriendTextData.TextData[24], m_messageDialog.CloseDialog, null);
				}
				else if (m_friendSearchResponse.fsresFd.updFus == 3 ||
						m_friendSearchResponse.fsresFd.updFus == 4 ||
						m_friendSearchResponse.fsresFd.updFus == 5)
				{
					m_messageDialog.DrawDialog(FriendTextData.TextData[23], m_messageDialog.CloseDialog, null);
				}
				else
				{
					m_selectIndex = argIndex;
					m_friendUpdateType = (int)FRIEND_UPDATE_TYPE.APPLICATION;
					m_friendRequestDialog.DrawUserProfile(m_friendSearchResponse.fsresFd, m_friendUpdateType, FriendUpdateMethodConnectEnd, null);
					m_selectIndex = -1;
				}
				break;
			case 5:		// リクエストキャンセルボタン
				//SE
				m_soundManager.EffectAudioPlayName(GlobalManager.Instance.GetSeFilename(2), false, 100, 0);

				m_selectIndex = argIndex;
				Debug.Log(argName + FriendTextData.TextData[16]);
				m_friendUpdateType = (int)FRIEND_UPDATE_TYPE.APPLICATION_CANSEL;
				// Cancel applies to SEND rows, so the entry comes from m_sendData.
				m_friendRequestDialog.Draw(m_sendData[m_selectIndex], m_friendUpdateType, FriendUpdateMethodConnectEnd, null);
				m_selectIndex = -1;

				Debug.Log("REQUEST_CANCEL_BTN");
				break;
			case 6:		// リクエスト拒否ボタン
				//SE
				m_soundManager.EffectAudioPlayName(GlobalManager.Instance.GetSeFilename(2), false, 100, 0);

				m_selectIndex = argIndex;
				Debug.Log(argName + FriendTextData.TextData[18]);
				m_friendUpdateType = (int)FRIEND_UPDATE_TYPE.DENIAL;
				// Denial and approval apply to RECEPTION rows, so both read m_receptionData.
				m_friendRequestDialog.Draw(m_receptionData[m_selectIndex], m_friendUpdateType, FriendUpdateMethodConnectEnd, null);
				m_selectIndex = -1;

				Debug.Log("REQUEST_DENIAL_BTN");
				break;
			case 7:		// リクエスト承認ボタン
				//SE
				m_soundManager.EffectAudioPlayName(GlobalManager.Instance.GetSeFilename(2), false, 100, 0);

				// Approval is refused with message 19 once the friend count has reached the cap,
				// for example 30 of 30.
				if (m_friendData.Count >= m_maxFriend)
				{
					m_selectIndex = -1;
					m_messageDialog.DrawDialog(FriendTextData.TextData[19], m_messageDialog.CloseDialog, null);
				}
				else
				{
					m_selectIndex = argIndex;
					Debug.Log(argName + FriendTextData.TextData[17]);
					m_friendUpdateType = (int)FRIEND_UPDATE_TYPE.APPROVAL;
					m_friendRequestDialog.Draw(m_receptionData[m_selectIndex], m_friendUpdateType, FriendUpdateMethodConnectEnd, null);
					m_selectIndex = -1;
				}

				Debug.Log("REQUEST_APPROVAL_BTN");
				break;

			default:
				break;
		}
	}

	// Favoriteを行う処理
	private void FavoriteButtonEvent()
	{
		Debug.Log("FavoriteButtonEvent : " + m_selectIndex);

		// These handlers send the update directly, using m_selectIndex as an index into the named
		// list. A value of -1 means no selection, so nothing is sent, and the index is reset after
		// sending.
		if (m_selectIndex != -1)
		{
			m_friendUpdateType = (int)FRIEND_UPDATE_TYPE.FAVORITE;
			m_friendUpdateConnect.m_data.creqUi = GlobalManager.Instance.UserId;
			m_friendUpdateConnect.m_data.creqSi = GlobalManager.Instance.SessionId;
			m_friendUpdateConnect.m_data.creqWi = GlobalManager.Instance.WorldId;
			m_friendUpdateConnect.m_data.fureqUi = m_friendData[m_selectIndex].updUi;
			m_friendUpdateConnect.m_data.fureqUt = m_friendUpdateType;
			m_friendUpdateConnect.connect(FriendUpdateMethodConnectEnd, true);

			m_selectIndex = -1;
		}
	}

	// Favorite解除を行う処理
	private void FavoriteReleaseButtonEvent()
	{
		Debug.Log("FavoriteReleaseButtonEvent : " + m_selectIndex);

		if (m_selectIndex != -1)
		{
			m_friendUpdateType = (int)FRIEND_UPDATE_TYPE.FAVORITE_RELEASE;
			m_friendUpdateConnect.m_data.creqUi = GlobalManager.Instance.UserId;
			m_friendUpdateConnect.m_data.creqSi = GlobalManager.Instance.SessionId;
			m_friendUpdateConnect.m_data.creqWi = GlobalManager.Instance.WorldId;
			m_friendUpdateConnect.m_data.fureqUi = m_friendData[m_selectIndex].updUi;
			m_friendUpdateConnect.m_data.fureqUt = m_friendUpdateType;
			m_friendUpdateConnect.connect(FriendUpdateMethodConnectEnd, true);

			m_selectIndex = -1;
		}
	}

	// 解除を行う処理
	private void FriendReleaseButtonEvent()
	{
		if (m_selectIndex != -1)
		{
			m_friendUpdateType = (int)FRIEND_UPDATE_TYPE.RELEASE;
			m_friendUpdateConnect.m_data.creqUi = GlobalManager.Instance.UserId;
			m_friendUpdateConnect.m_data.creqSi = GlobalManager.Instance.SessionId;
			m_friendUpdateConnect.m_data.creqWi = GlobalManager.Instance.WorldId;
			m_friendUpdateConnect.m_data.fureqUi = m_friendData[m_selectIndex].updUi;
			m_friendUpdateConnect.m_data.fureqUt = m_friendUpdateType;
			m_friendUpdateConnect.connect(FriendUpdateMethodConnectEnd, true);

			m_selectIndex = -1;
		}
	}

	// 解除依頼を行う処理
	private void SendReleaseButtonEvent()
	{
		if (m_selectIndex != -1)
		{
			m_friendUpdateType = (int)FRIEND_UPDATE_TYPE.APPLICATION_CANSEL;
			m_friendUpdateConnect.m_data.creqUi = GlobalManager.Instance.UserId;
			m_friendUpdateConnect.m_data.creqSi = GlobalManager.Instance.SessionId;
			m_friendUpdateConnect.m_data.creqWi = GlobalManager.Instance.WorldId;
			// Cancel targets an entry of m_sendData rather than m_friendData.
			m_friendUpdateConnect.m_data.fureqUi = m_sendData[m_selectIndex].updUi;
			m_friendUpdateConnect.m_data.fureqUt = m_friendUpdateType;
			m_friendUpdateConnect.connect(FriendUpdateMethodConnectEnd, true);

			m_selectIndex = -1;
		}
	}

	// 拒否依頼を行う処理
	private void ReceptionReleaseButtonEvent()
	{
		if (m_selectIndex != -1)
		{
			m_friendUpdateType = (int)FRIEND_UPDATE_TYPE.DENIAL;
			m_friendUpdateConnect.m_data.creqUi = GlobalManager.Instance.UserId;
			m_friendUpdateConnect.m_data.creqSi = GlobalManager.Instance.SessionId;
			m_friendUpdateConnect.m_data.creqWi = GlobalManager.Instance.WorldId;
			// Denial and approval target entries of m_receptionData.
			m_friendUpdateConnect.m_data.fureqUi = m_receptionData[m_selectIndex].updUi;
			m_friendUpdateConnect.m_data.fureqUt = m_friendUpdateType;
			m_friendUpdateConnect.connect(FriendUpdateMethodConnectEnd, true);

			m_selectIndex = -1;
		}
	}

	// 承認依頼を行う処理
	private void ReceptionButtonEvent()
	{
		if (m_selectIndex != -1)
		{
			m_friendUpdateType = (int)FRIEND_UPDATE_TYPE.APPROVAL;
			m_friendUpdateConnect.m_data.creqUi = GlobalManager.Instance.UserId;
			m_friendUpdateConnect.m_data.creqSi = GlobalManager.Instance.SessionId;
			m_friendUpdateConnect.m_data.creqWi = GlobalManager.Instance.WorldId;
			m_friendUpdateConnect.m_data.fureqUi = m_receptionData[m_selectIndex].updUi;
			m_friendUpdateConnect.m_data.fureqUt = m_friendUpdateType;
			m_friendUpdateConnect.connect(FriendUpdateMethodConnectEnd, true);

			m_selectIndex = -1;
		}
	}

	// 申請を行う処理
	private void FriendSendButtonEvent()
	{
		if (m_selectIndex != -1)
		{
			m_friendUpdateType = (int)FRIEND_UPDATE_TYPE.APPLICATION;
			m_friendUpdateConnect.m_data.creqUi = GlobalManager.Instance.UserId;
			m_friendUpdateConnect.m_data.creqSi = GlobalManager.Instance.SessionId;
			m_friendUpdateConnect.m_data.creqWi = GlobalManager.Instance.WorldId;
			// The target is the search result instead of a list entry, and m_selectIndex is left
			// as it was.
			m_friendUpdateConnect.m_data.fureqUi = m_friendSearchResponse.fsresFd.updUi;
			m_friendUpdateConnect.m_data.fureqUt = m_friendUpdateType;
			m_friendUpdateConnect.connect(FriendUpdateMethodConnectEnd, true);
		}
	}

	private void ChangeFriendSortView()
	{
	}

	private void SrotDialogOKEvent()
	{
		// From now until the next tab change, the sort label shows the chosen sort type instead of
		// SortType1[0].
		m_sortDialogOKFlag = true;
		ChangeFriendListView();
	}

	// 友達リスト（表示）の変更
	private void ChangeFriendListView()
	{
		// Refreshes both sort button labels before the rows are redrawn.
		string t_sortTypeText = SortTextData.SortType1[m_dialogSort.GetSortType(6)];
		string t_orderTypeText = SortTextData.UpDown[m_dialogSort.GetUpDown(6)];
		if (m_sortDialogOKFlag == false)
		{
			t_sortTypeText = SortTextData.SortType1[0];
		}
		m_sortBtnTm[0].text = t_sortTypeText;
		m_sortBtnTm[1].text = t_orderTypeText;

		switch (m_state)
		{
			case (int)FriendState.FRIEND:

				// The old list is emptied and then replaced by a sorted list built from the
				// response array. If the response or the array is null, the list stays empty and
				// the placeholder text shows.
				m_friendData.Clear();
				if (m_friendResPonse != null && m_friendResPonse.fresFl != null)
				{
					m_friendData = m_dialogSort.SortFriendData(m_friendResPonse.fresFl, m_dialogSort.GetUpDown(6));

					if (m_friendData.Count == 0)
					{
						m_hideObj.SetActive(true);
						m_hideTm.text = FriendTextData.TextData[8];
					}
					else
					{
						m_hideObj.SetActive(false);
					}

					// Row i gets element i. The pool holds at least as many rows as each array,
					// and rows past Count are hidden by SetScrollableAreaLength.
					for (int i = 0; i < m_friendData.Count; i++)
					{
						FriendListItem friendListItem = m_friendListObj[i].GetComponent<FriendListItem>();
						friendListItem.SetUserData(i, m_state, m_friendData[i], m_dialogSort.GetSortType(6));

						// Sort type 10 switches rows to the LOGIN layout, and every other type
						// uses COMMENT.
						if (m_dialogSort.GetSortType(6) == 10)
						{
							friendListItem.SetViewType((int)FriendListViewType.LOGIN);
						}
						else
						{
							friendListItem.SetViewType((int)FriendListViewType.COMMENT);
						}
					}

					// The count label is refreshed on every tab and always uses the friend list.
					SetFriendEntry();
					SetScrollableAreaLength(m_friendData.Count);
				}
				else
				{
					m_hideObj.SetActive(true);
					m_hideTm.text = FriendTextData.TextData[8];
					SetFriendEntry();
					SetScrollableAreaLength(0);
				}
				break;

			case (int)FriendState.SEND:

				m_sendData.Clear();
				if (m_friendResPonse != null && m_friendResPonse.fresFsl != null)
				{
					m_sendData = m_dialogSort.SortFriendData(m_friendResPonse.fresFsl, m_dialogSort.GetUpDown(6));

					if (m_sendData.Count == 0)
					{
						m_hideObj.SetActive(true);
						m_hideTm.text = FriendTextData.TextData[9];
					}
					else
					{
						m_hideObj.SetActive(false);
					}

					for (int i = 0; i < m_sendData.Count; i++)
					{
						FriendListItem friendListItem = m_friendListObj[i].GetComponent<FriendListItem>();
						friendListItem.SetUserData(i, m_state, m_sendData[i], m_dialogSort.GetSortType(6));

						if (m_dialogSort.GetSortType(6) == 10)
						{
							friendListItem.SetViewType((int)FriendListViewType.LOGIN);
						}
						else
						{
							friendListItem.SetViewType((int)FriendListViewType.COMMENT);
						}
					}

					SetFriendEntry();
					SetScrollableAreaLength(m_sendData.Count);
				}
				else
				{
					m_hideObj.SetActive(true);
					m_hideTm.text = FriendTextData.TextData[9];
					SetFriendEntry();
					SetScrollableAreaLength(0);
				}
				break;

			case (int)FriendState.RECEPTION:

				m_receptionData.Clear();
				if (m_friendResPonse != null && m_friendResPonse.fresFrl != null)
				{
					m_receptionData = m_dialogSort.SortFriendData(m_friendResPonse.fresFrl, m_dialogSort.GetUpDown(6));

					if (m_receptionData.Count == 0)
					{
						m_hideObj.SetActive(true);
						m_hideTm.text = FriendTextData.TextData[10];
					}
					else
					{
						m_hideObj.SetActive(false);
					}

					for (int i = 0; i < m_receptionData.Count; i++)
					{
						FriendListItem friendListItem = m_friendListObj[i].GetComponent<FriendListItem>();
						friendListItem.SetUserData(i, m_state, m_receptionData[i], m_dialogSort.GetSortType(6));

						if (m_dialogSort.GetSortType(6) == 10)
						{
							friendListItem.SetViewType((int)FriendListViewType.LOGIN);
						}
						else
						{
							friendListItem.SetViewType((int)FriendListViewType.COMMENT);
						}
					}

					SetFriendEntry();
					SetScrollableAreaLength(m_receptionData.Count);
				}
				else
				{
					m_hideObj.SetActive(true);
					m_hideTm.text = FriendTextData.TextData[10];
					SetFriendEntry();
					SetScrollableAreaLength(0);
				}
				break;

			case (int)FriendState.SEARCH:
				// SEARCH rows are drawn by SearchViewSetting, not here.
				break;
			default:
				break;
		}

	}

	// 友達リストを取得し終わる時の呼び出し
	private void FriendMethodConnectEnd(int updateType)
	{
		// A fresh response object is parsed from the connection's result on every fetch.
		m_friendResPonse = new FriendResponse();
		m_friendResPonse.setData(m_friendConnect.resultData);

		// The cap feeds the pool size and approval check, and fresFc is shown as the player's own
		// ID.
		m_maxFriend = m_friendResPonse.fresFm;
        m_myID.text = m_friendResPonse.fresFc;

        // The lists are refilled in server order. ChangeFriendListView later replaces them with
        // sorted copies.
        m_friendData.Clear();
		if (m_friendResPonse.fresFl != null)
		{
			for (int i = 0; i < m_friendResPonse.fresFl.Length; i++)
			{
				m_friendData.Add(m_friendResPonse.fresFl[i]);
			}
		}
		m_sendData.Clear();
		if (m_friendResPonse.fresFsl != null)
		{
			for (int i = 0; i < m_friendResPonse.fresFsl.Length; i++)
			{
				m_sendData.Add(m_friendResPonse.fresFsl[i]);
			}
		}
		m_receptionData.Clear();
		if (m_friendResPonse.fresFrl != null)
		{
			for (int i = 0; i < m_friendResPonse.fresFrl.Length; i++)
			{
				m_receptionData.Add(m_friendResPonse.fresFrl[i]);
			}
		}

		Debug.Log("m_maxFriend = " + m_maxFriend);

		// The pool is rebuilt on every fetch to fit the new lengths, and all rows start hidden
		// until a view is drawn.
		InitFriendListObj();
		SetScrollableAreaLength(0);

		switch (updateType)
		{
			case (int)FRIEND_UPDATE_TYPE.NON:			// 最初の画面
				// On first load, the jump flag opens SEARCH with its tab highlight; otherwise
				// FRIEND opens.
				if (m_searchJumpFlag)
				{
					SetTabButtonOn((int)FriendState.SEARCH);
					m_scrollableArea.ContentLength = 0.0f;
					StartCoroutine(ChangeViewState((int)FriendState.SEARCH));
					m_searchJumpFlag = false;
				}
				else
				{
					StartCoroutine(ChangeViewState((int)FriendState.FRIEND));
				}

				break;
			case (int)FRIEND_UPDATE_TYPE.APPLICATION:		// 申請
				// After a friend application no redraw is made.
				break;
			case (int)FRIEND_UPDATE_TYPE.RELEASE:			// 解除
			case (int)FRIEND_UPDATE_TYPE.FAVORITE:			// お気に入り
			case (int)FRIEND_UPDATE_TYPE.FAVORITE_RELEASE:	// お気に入り解除
				// The other actions redraw the current tab from the newly fetched data.
				ChangeFriendListView();
				break;
			case (int)FRIEND_UPDATE_TYPE.APPLICATION_CANSEL:		// 申請の取り消し
				ChangeFriendListView();
				break;
			case (int)FRIEND_UPDATE_TYPE.APPROVAL:			// 承認
			case (int)FRIEND_UPDATE_TYPE.DENIAL:			// 拒否
				ChangeFriendListView();
				break;
			default:
				break;
		}

		Debug.Log(string.Empty + m_dialogSort.GetSortType(6));
		Debug.Log(SortTextData.SortType1[m_dialogSort.GetSortType(6)]);
		// Sort labels are set again after the dispatch so they match the current flag and dialog
		// state.
		string t_sortTypeText = SortTextData.SortType1[m_dialogSort.GetSortType(6)];
		string t_orderTypeText = SortTextData.UpDown[m_dialogSort.GetUpDown(6)];
		if (m_sortDialogOKFlag == false)
		{
			t_sortTypeText = SortTextData.SortType1[0];
		}
		m_sortBtnTm[0].text = t_sortTypeText;
		m_sortBtnTm[1].text = t_orderTypeText;
	}

	// ID検索したものを表示
	private void FriendSearchMethodConnectEnd()
	{
		if (m_friendSearchResponse != null)
		{
			m_friendSearchResponse = null;
			m_searchData = null;
		}

		// Each search replaces the previous response. Its profile becomes m_searchData and is
		// drawn into row 0.
		m_friendSearchResponse = new FriendSearchResponse();
		m_friendSearchResponse.setData(m_friendSearchConnect.resultData);
		m_searchData = m_friendSearchResponse.fsresFd;

		SearchViewSetting();
	}

	// 友達操作で通信が終わった時の処理
	private void FriendUpdateMethodConnectEnd()
	{
		// 友達一覧を取得する
		m_friendConnect.m_data.creqUi = GlobalManager.Instance.UserId;
		// After any dialog-confirmed action the whole list is fetched again. m_friendUpdateType is
		// set when the dialog opens and read when this fetch returns, so it must not change in
		// between.
		m_friendConnect.m_data.creqSi = GlobalManager.Instance.SessionId;
		m_friendConnect.m_data.creqWi = GlobalManager.Instance.WorldId;
		m_friendConnect.connect(() =>
		{
			FriendMethodConnectEnd(m_friendUpdateType);
		}, true);
	}
}
