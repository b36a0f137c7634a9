/*
 * Shows one user's profile on a two-sided card that can be flipped, with a 3D preview of that
 * user's characters. Awake builds the hierarchy paths and caches scene objects in int-keyed
 * dictionaries whose keys follow the private enums. Start requests the profile, and its end event
 * fills both sides and begins the title-image download and the room-item load. Update waits for
 * both of those to report back, then loads three 3D characters. Once all three are loaded, the
 * lead character is placed in the 2D view and the scene-change wait is released. Taps and
 * horizontal drags go through MainButtonClick, which ignores input while any connection is loading
 * or a flip is running.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public class ProfileScene : MonoBehaviour
{
	/// <summary>
	/// Held as a raw int in m_state: 0 is the front of the card and 1 is the back.
	/// </summary>
	private enum SceneStateType
	{
		FRONT_SIDE,
		BACK_SIDE
	}

	/// <summary>
	/// Held as a raw int in m_mainViewState: 0 is the 2D card view and 1 is the full-screen 3D
	/// preview.
	/// </summary>
	private enum SceneMainViewType
	{
		MODE_2D,
		MODE_3D
	}

	/// <summary>
	/// Keys of m_frontSideObj. Keys 11 to 13 hold icon prefabs created at runtime under the slots
	/// at keys 8 to 10, and IDInfo is key 19.
	/// </summary>
	private enum FrontSideObjType
	{
		PARENTS_OBJ,
		CHAR3D_BASE_OBJ,
		TITLE_TM,
		TITLE_SP,
		P_RANK_TKSP,
		VS_RANK_TKSP,
		USER_NAME_TM,
		USER_LEVEL_TKTM,
		IDOL_ICON_PARENTS_OBJ1,
		IDOL_ICON_PARENTS_OBJ2,
		IDOL_ICON_PARENTS_OBJ3,
		IDOL_ICON_MANAGER1,
		IDOL_ICON_MANAGER2,
		IDOL_ICON_MANAGER3,
		UNIT_APPEAL_TKTM,
		UNIT_CHARM_TKTM,
		USER_COMMENT_TM,
		EVENT_RANKING_OBJ,
		EVENT_RANKING_TKTM,
		IDInfo
	}

	/// <summary>
	/// Keys of m_backSideObj, filled in the same order by InitBackSideObjectSetting.
	/// </summary>
	private enum BackSideObjType
	{
		PARENTS_OBJ,
		CLEAR_EASY_TKTM,
		CLEAR_NORMAL_TKTM,
		CLEAR_HARD_TKTM,
		CLEAR_INSIDENT_TKTM,
		COMBO_EASY_TKTM,
		COMBO_NORMAL_TKTM,
		COMBO_HARD_TKTM,
		COMBO_INSIDENT_TKTM,
		WEEK_SCORE_TKTM,
		NOW_SCORE_TKTM,
		WEEK_REPLAY_BTN,
		NOW_REPLAY_BTN,
		WEEK_NOT_REPLAY_OBJ,
		NOW_NOT_REPLAY_OBJ
	}

	/// <summary>
	/// Keys of m_mainObj. The button entries are also the argument values that MainButtonClick
	/// switches on.
	/// </summary>
	private enum MainObjType
	{
		TITLE_LIST,
		PROFILE_CHANGE,
		UNIT_PREVIEW,
		LEFT_BTN,
		RIGHT_BTN,
		TITLE_LIST_DIALOG,
		PROFILE_CHANGE_DIALOG,
		CHAR_BASE_3D,
		CAMERA_3D,
		BACK_BTN,
		GOOD_BTN,
		FRIEND_APPLY_BTN,
		FRIEND_APPLY_DIALOG
	}

	/// <summary>
	/// Indexes into m_animatorStr. A flip plays an OUT state on the current side and then the
	/// opposite-direction IN state.
	/// </summary>
	private enum AnimatorIndex
	{
		WAIT,
		LEFT_IN,
		LEFT_OUT,
		RIGHT_IN,
		RIGHT_OUT
	}

	/// <summary>
	/// Keys of both color dictionaries. SetLayoutColorChange maps a server color value n to index n
	/// - 1.
	/// </summary>
	private enum LayoutColorType
	{
		PINK,
		ORANGE,
		BLUE,
		GREEN,
		PURPLE
	}

	/// <summary>
	/// True when the viewed profile belongs to the local user. It gates the emblem update in
	/// TitleDialogCallbackEvent and is passed to the title dialog.
	/// </summary>
	private bool m_myFlag;

	/// <summary>
	/// Set once startup has finished, so the checks in Update stop running.
	/// </summary>
	private bool m_startFlag;

	/// <summary>
	/// Set by TitleImageDownloadEvent whether or not an image was loaded. Update waits on it.
	/// </summary>
	private bool m_connectEndFlag;

	/// <summary>
	/// Makes sure Update calls Load3DCharacters only once.
	/// </summary>
	private bool m_charDownFlag;

	/// <summary>
	/// True while ChangeMoveLeftRightView runs. MainButtonClick ignores every button while it is
	/// set, so flips cannot overlap.
	/// </summary>
	private bool m_LRFlag;

	/// <summary>
	/// Set by RoomLoadEndEvent when the room items have finished loading.
	/// </summary>
	private bool m_roomLoadFlag;

	/// <summary>
	/// Current card side, using SceneStateType values.
	/// </summary>
	private int m_state;

	/// <summary>
	/// Current view, using SceneMainViewType values. It starts at 0, the 2D view.
	/// </summary>
	private int m_mainViewState;

	private Dictionary<int, GameObject> m_mainObj;

	private Dictionary<int, GameObject> m_frontSideObj;

	private Dictionary<int, GameObject> m_backSideObj;

	private Dictionary<int, GameObject> m_frontSideColorObj;

	private Dictionary<int, GameObject> m_backSideColorObj;

	/// <summary>
	/// UI roots that are hidden while the 3D preview is shown and shown again on return to 2D.
	/// </summary>
	private List<GameObject> m_main2DViewObj;

	/// <summary>
	/// Server color value, which is one higher than the LayoutColorType index.
	/// </summary>
	private int m_colorNumber;

	/// <summary>
	/// Three character adapters, one for each idol slot. Only index 0 appears in the 2D card view;
	/// all three appear in the 3D preview.
	/// </summary>
	private Load3dCharAdapter[] m_load3dCharAdapter3DCamera;

	/// <summary>
	/// Position under 3DCharBase for each adapter index: the lead at center front, and the other
	/// two to the left and right, slightly further back in z.
	/// </summary>
	private Vector3[] m_3dCharPosition = new Vector3[3]
	{
		new Vector3(0f, 0f, 0.33f),
		new Vector3(-0.75f, 0f, 0.54f),
		new Vector3(0.75f, 0f, 0.54f)
	};

	private Animator m_animator;

	/// <summary>
	/// Animator state names, ordered to match AnimatorIndex.
	/// </summary>
	private string[] m_animatorStr = new string[5] { "FlickWait_AN", "FlickInLeft_AN", "FlickOutLeft_AN", "FlickInRight_AN", "FlickOutRight_AN" };

	/// <summary>
	/// Seconds the OUT animation plays before the card side is switched.
	/// </summary>
	private float m_animationWaitTime = 0.3f;

	/// <summary>
	/// Seconds after the IN animation starts before the lead character is shown again.
	/// </summary>
	private float m_animationCharWaitTime = 0.15f;

	private BGMEffectManager m_soundManager;

	private ObjectManager3D m_objectManager3D;

	private HomeItemManager m_homeItemManager;

	/// <summary>
	/// Counts completed 3D character loads. Startup finishes once it reaches the adapter count of
	/// 3.
	/// </summary>
	private int m_load3dCharCount;

	private AssetBundleManager m_assetBundleManager;

	/// <summary>
	/// Handle returned by BeginLoad for the title image. TitleImageDownloadEvent reads its asset.
	/// </summary>
	private AssetBundleData m_assetBundleData;

	private string m_userProfileBaseDir = "UICamera/Anchor/PR_UserProfile/DownObject";

	/// <summary>
	/// This and the next two paths are relative. Awake prefixes them with m_userProfileBaseDir
	/// exactly once before any lookups run.
	/// </summary>
	private string m_frontSideBaseDir = "/FlickObject/Table";

	private string m_backSideBaseDir = "/FlickObject/Back";

	private string m_buttonGroupBaseDir = "/ButtonGroup";

	/// <summary>
	/// Emblem id currently shown. It is passed to the title dialog so that the dialog can mark the
	/// current choice.
	/// </summary>
	private int m_titleID;

	/// <summary>
	/// Scene number popped from GlobalManager.g_oldScene in Awake. The back button uses it to
	/// choose which scene to load.
	/// </summary>
	private int m_backSceneNumber;

	private profileMethodConnect m_profileMethodConnect;

	private profileUpdateMethodConnect m_profileUpdateMethodConnect;

	private profileEmblemUpdateMethodConnect m_profileEmblemUpdateMethodConnect;

	private profileItemMethodConnect m_profileItemMethodConnect;

	private profileItemUseMethodConnect m_profileItemUseMethodConnect;

	private optionGoodMethodConnect m_optionGoodMethodConnect;

	/// <summary>
	/// Most recent profile response. It stays null until the first request completes, and most
	/// setters and the flip logic read it.
	/// </summary>
	private ProfileResponse m_profileResponse;

	private ProfileItemResponse m_profileItemResponse;

	private ProfileItemUseResponse m_profileItemUseResponse;

	private CommonResponse m_profileUpdateResponse;

	private CommonResponse m_profileEmblemUpdateResponse;

	private CommonResponse m_optionGoodMethodResponse;

	private GameObject m_dialog0902;

	private GameObject m_dialog0002;

	/// <summary>
	/// Sends a "good" request for the viewed user. The end event shows a result dialog and then
	/// requests the profile again.
	/// </summary>
	private void ProfileSceneGoodConnect()
	{
		m_optionGoodMethodConnect.m_data.creqUi = SingletonMonoBehaviour<GlobalManager>.Instance.UserId;
		m_optionGoodMethodConnect.m_data.creqSi = SingletonMonoBehaviour<GlobalManager>.Instance.SessionId;
		m_optionGoodMethodConnect.m_data.creqWi = SingletonMonoBehaviour<GlobalManager>.Instance.WorldId;
		m_optionGoodMethodConnect.m_data.greqUi = SingletonMonoBehaviour<GlobalManager>.Instance.g_profileViewUserId;
		m_optionGoodMethodConnect.connect(ProfileSceneGoodConnectEndEvent, true);
	}

	private void ProfileSceneGoodConnectEndEvent()
	{
		GoodResponse goodResponse = new GoodResponse();
		goodResponse.setData(m_optionGoodMethodConnect.resultData);
		string text = DialogTextData.TextData[110];
		// Fills the two placeholders of dialog text 110 from the good response, then requests the
		// profile again. That request re-runs ProfileSceneConnectEndEvent, which redraws the card
		// and re-evaluates button visibility from presGsf.
		m_dialog0002.GetComponent<MessageDialog>().DrawDialog(string.Format(text, goodResponse.gresFp, goodResponse.gresGn), null, null);
		ProfileSceneConnect();
	}

	/// <summary>
	/// Requests the profile of GlobalManager.g_profileViewUserId, using the local user's id,
	/// session and world as the common request fields.
	/// </summary>
	private void ProfileSceneConnect()
	{
		m_profileMethodConnect.m_data.creqUi = SingletonMonoBehaviour<GlobalManager>.Instance.UserId;
		m_profileMethodConnect.m_data.creqSi = SingletonMonoBehaviour<GlobalManager>.Instance.SessionId;
		m_profileMethodConnect.m_data.creqWi = SingletonMonoBehaviour<GlobalManager>.Instance.WorldId;
		m_profileMethodConnect.m_data.preqUi = SingletonMonoBehaviour<GlobalManager>.Instance.g_profileViewUserId;
		m_profileMethodConnect.connect(ProfileSceneConnectEndEvent, true);
	}

	/// <summary>
	/// Parses the profile and pushes every field into the card. MyViewSetting runs last because it
	/// reads presGsf and updFus from the response just stored.
	/// </summary>
	private void ProfileSceneConnectEndEvent()
	{
		Debug.Log("[ProfileSceneConnectEndEvent]");
		m_profileResponse = new ProfileResponse();
		m_profileResponse.setData(m_profileMethodConnect.resultData);
		// The title dialog is sized to the number of owned emblems, or to zero when the list is
		// null.
		if (m_profileResponse.presEi != null)
		{
			m_mainObj[5].GetComponent<ScrollDialog>().InitDialogSetting();
			m_mainObj[5].GetComponent<ScrollDialog>().InitPrefabSetting(m_profileResponse.presEi.Length);
		}
		else
		{
			m_mainObj[5].GetComponent<ScrollDialog>().InitDialogSetting();
			m_mainObj[5].GetComponent<ScrollDialog>().InitPrefabSetting(0);
		}
		// The color is applied before the text fields. It is stored so that the profile change
		// dialog can open with the current color.
		m_colorNumber = m_profileResponse.presPd.uapdBli;
		SetLayoutColorChange(m_colorNumber);
		SetTitleText(GetTitleToIndex());
		SetPlayerRank(m_profileResponse.presPd.updUr);
		SetVsRank(m_profileResponse.presPd.updBr, m_profileResponse.presPd.updBrb);
		SetUserName(m_profileResponse.presPd.updUn);
		SetUserLevel(m_profileResponse.presPd.updUl);
		SetIdolIcon(m_profileResponse.presPd.uapdUd.udId);
		// Unit appeal is the sum of three appeal fields of the first idol only. For example, 1200
		// + 300 + 50 shows as "1550pt".
		SetUnitAppeal(m_profileResponse.presPd.uapdUd.udId[0].idItap + m_profileResponse.presPd.uapdUd.udId[0].idItabp + m_profileResponse.presPd.uapdUd.udId[0].idItalp);
		SetUnitCharm(m_profileResponse.presPd.uapdUd.udId[0].idItch);
		SetUserComment(m_profileResponse.presPd.updUm);
		SetEventRanking(m_profileResponse.presPd.updEr);
		setFriendId(m_profileResponse.presPd.uapdFc);
		SetClearNumber(m_profileResponse.presPd.uadCf);
		SetComboNumber(m_profileResponse.presPd.uadFcf);
		SetWeekHiScoreNumber(m_profileResponse.presPd.uapdHs);
		SetNowHiScoreNumber(m_profileResponse.presPd.uapdThs);
		// Starts the room-item load. Its completion sets m_roomLoadFlag, which Update waits on.
		SetRoomItem(m_profileResponse.presPd.uapdRm);
		// Starts the title-image download. Its completion sets m_connectEndFlag, the other flag
		// Update waits on.
		SetTitleImageDownload(m_profileResponse.presPd.updEi);
		Debug.Log("Friend Code => " + m_profileResponse.presPd.uapdFc);
		MyViewSetting();
	}

	/// <summary>
	/// Searches presEi for the equipped emblem id updEi and returns the name at the same index of
	/// presEn. For example, presEi {3, 7, 9} with updEi 7 returns presEn[1]. It returns an empty
	/// string if presEi is null or has no match.
	/// </summary>
	private string GetTitleToIndex()
	{
		string result = string.Empty;
		for (int i = 0; m_profileResponse.presEi != null && i < m_profileResponse.presEi.Length; i++)
		{
			if (m_profileResponse.presPd.updEi == m_profileResponse.presEi[i])
			{
				result = m_profileResponse.presEn[i];
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Sends the edited color, name and comment for the local user.
	/// </summary>
	private void ProfileSceneProfileUpdateConnect(int argColor, string argUserName, string argUserComment)
	{
		m_profileUpdateMethodConnect.m_data.creqUi = SingletonMonoBehaviour<GlobalManager>.Instance.UserId;
		m_profileUpdateMethodConnect.m_data.creqSi = SingletonMonoBehaviour<GlobalManager>.Instance.SessionId;
		m_profileUpdateMethodConnect.m_data.creqWi = SingletonMonoBehaviour<GlobalManager>.Instance.WorldId;
		m_profileUpdateMethodConnect.m_data.pureqNa = argUserName;
		m_profileUpdateMethodConnect.m_data.pureqMe = argUserComment;
		m_profileUpdateMethodConnect.m_data.pureqPc = argColor;
		m_profileUpdateMethodConnect.connect(ProfileSceneProfileUpdateConnectEndEvent, true);
	}

	/// <summary>
	/// Reads the values shown on the card back from ProfileChangeDialog rather than from the
	/// response.
	/// </summary>
	private void ProfileSceneProfileUpdateConnectEndEvent()
	{
		m_profileUpdateResponse = new CommonResponse();
		ProfileChangeDialog component = m_mainObj[6].GetComponent<ProfileChangeDialog>();
		m_colorNumber = component.GetColor();
		SetLayoutColorChange(m_colorNumber);
		SetUserName(component.GetName());
		SetUserComment(component.GetComment());
	}

	/// <summary>
	/// Sends the emblem chosen in the title dialog as the user's new equipped emblem.
	/// </summary>
	private void ProfileScenePrifileEmblemUpdateConnect(int argTitleID)
	{
		m_profileEmblemUpdateMethodConnect.m_data.creqUi = SingletonMonoBehaviour<GlobalManager>.Instance.UserId;
		m_profileEmblemUpdateMethodConnect.m_data.creqSi = SingletonMonoBehaviour<GlobalManager>.Instance.SessionId;
		m_profileEmblemUpdateMethodConnect.m_data.creqWi = SingletonMonoBehaviour<GlobalManager>.Instance.WorldId;
		m_profileEmblemUpdateMethodConnect.m_data.peureqEi = argTitleID;
		m_profileEmblemUpdateMethodConnect.connect(ProfileScenePrifileEmblemUpdateConnectEndEvent, true);
	}

	/// <summary>
	/// Reads the selection from the title dialog. Its title number becomes m_titleID, and its index
	/// picks the name from presEn.
	/// </summary>
	private void ProfileScenePrifileEmblemUpdateConnectEndEvent()
	{
		m_profileEmblemUpdateResponse = new CommonResponse();
		m_profileEmblemUpdateResponse.setData(m_profileEmblemUpdateMethodConnect.resultData);
		m_titleID = m_mainObj[5].GetComponent<ScrollDialog>().GetTitleNumber();
		SetTitleImage(m_mainObj[5].GetComponent<ScrollDialog>().GetTitleSprite());
		SetTitleText(m_profileResponse.presEn[m_mainObj[5].GetComponent<ScrollDialog>().GetTitleIndex()]);
	}

	/// <summary>
	/// Pops the top entry of the scene stack. If the stack is empty, m_backSceneNumber stays 0, and
	/// the back button falls through to its default case and loads Home.
	/// </summary>
	private void Awake()
	{
		SingletonMonoBehaviour<GlobalManager>.Instance.g_dialogOpenFlg = false;
		if (SingletonMonoBehaviour<GlobalManager>.Instance.g_oldScene.Count > 0)
		{
			m_backSceneNumber = SingletonMonoBehaviour<GlobalManager>.Instance.g_oldScene[SingletonMonoBehaviour<GlobalManager>.Instance.g_oldScene.Count - 1];
			SingletonMonoBehaviour<GlobalManager>.Instance.g_oldScene.RemoveAt(SingletonMonoBehaviour<GlobalManager>.Instance.g_oldScene.Count - 1);
		}
		// The paths must be made absolute before InitProfileScene, because every GameObject.Find
		// in the init methods uses them.
		m_frontSideBaseDir = m_userProfileBaseDir + m_frontSideBaseDir;
		m_backSideBaseDir = m_userProfileBaseDir + m_backSideBaseDir;
		m_buttonGroupBaseDir = m_userProfileBaseDir + m_buttonGroupBaseDir;
		InitProfileScene();
	}

	/// <summary>
	/// Caches components and objects, then shows the side held in m_state, which is still 0, the
	/// front. The front and back dictionaries are built before ChangeViewSetting indexes them.
	/// </summary>
	private void InitProfileScene()
	{
		m_animator = GameObject.Find(m_userProfileBaseDir + "/FlickObject").GetComponent<Animator>();
		m_soundManager = GameObject.Find("SoundManager").GetComponent<BGMEffectManager>();
		m_load3dCharAdapter3DCamera = new Load3dCharAdapter[3];
		for (int i = 0; i < m_load3dCharAdapter3DCamera.Length; i++)
		{
			m_load3dCharAdapter3DCamera[i] = new Load3dCharAdapter();
			m_load3dCharAdapter3DCamera[i].Init();
		}
		m_objectManager3D = GameObject.Find("3DObject/ObjectManager3D").transform.GetComponent<ObjectManager3D>();
		m_assetBundleManager = GameObject.Find("ResourceManager").GetComponent<AssetBundleManager>();
		InitFrontSideObjectSetting();
		InitBackSideObjectSetting();
		InitMainSetting();
		InitConnectScripts();
		ChangeViewSetting(m_state);
	}

	/// <summary>
	/// Requests the profile, then starts the screen's BGM. Tutorial step 23 is drawn when
	/// GlobalManager.g_tutorialState is 0.
	/// </summary>
	private void Start()
	{
		ProfileSceneConnect();
		m_soundManager.BGMAudioDownloadAndPlayOfURL(SingletonMonoBehaviour<GlobalManager>.Instance.assetUrl, SingletonMonoBehaviour<GlobalManager>.Instance.GetAssetFileName(28, 8), SingletonMonoBehaviour<GlobalManager>.Instance.GetPrefabFilename(28, 8), true);
		if (GameObject.Find("UICamera/Anchor/Dialog/Dialog_0902") != null)
		{
			m_dialog0902 = GameObject.Find("UICamera/Anchor/Dialog/Dialog_0902");
		}
		if (SingletonMonoBehaviour<GlobalManager>.Instance.g_tutorialState == 0)
		{
			m_dialog0902.GetComponent<TutorialDialog>().Draw(23);
		}
		m_dialog0002 = GameObject.Find("UICamera/Anchor/Dialog/Dialog_0002");
	}

	/// <summary>
	/// All six connection components are taken from the single GameObject named Connect.
	/// </summary>
	private void InitConnectScripts()
	{
		m_profileMethodConnect = GameObject.Find("Connect").GetComponent<profileMethodConnect>();
		m_profileUpdateMethodConnect = GameObject.Find("Connect").GetComponent<profileUpdateMethodConnect>();
		m_profileEmblemUpdateMethodConnect = GameObject.Find("Connect").GetComponent<profileEmblemUpdateMethodConnect>();
		m_profileItemMethodConnect = GameObject.Find("Connect").GetComponent<profileItemMethodConnect>();
		m_profileItemUseMethodConnect = GameObject.Find("Connect").GetComponent<profileItemUseMethodConnect>();
		m_optionGoodMethodConnect = GameObject.Find("Connect").GetComponent<optionGoodMethodConnect>();
	}

	/// <summary>
	/// Builds the front-side lookup and the five front color layers. Keys 11 to 13 are added as
	/// null first and then replaced by the created icons.
	/// </summary>
	private void InitFrontSideObjectSetting()
	{
		m_frontSideObj = new Dictionary<int, GameObject>();
		m_frontSideObj.Clear();
		m_frontSideColorObj = new Dictionary<int, GameObject>();
		m_frontSideColorObj.Clear();
		m_frontSideObj.Add(0, GameObject.Find(m_frontSideBaseDir));
		// Key 1 is looked up by the bare name DownObject. Set2DCharData parents the lead character
		// under it.
		m_frontSideObj.Add(1, GameObject.Find("DownObject"));
		m_frontSideObj.Add(2, GameObject.Find(m_frontSideBaseDir + "/F_TitleName"));
		m_frontSideObj.Add(3, GameObject.Find(m_frontSideBaseDir + "/I_TitleIcon"));
		m_frontSideObj.Add(4, GameObject.Find(m_frontSideBaseDir + "/I_PlayerRank"));
		m_frontSideObj.Add(5, GameObject.Find(m_frontSideBaseDir + "/I_VSRank"));
		m_frontSideObj.Add(6, GameObject.Find(m_frontSideBaseDir + "/F_PlayerName"));
		m_frontSideObj.Add(7, GameObject.Find(m_frontSideBaseDir + "/F_PlayerLevel"));
		m_frontSideObj.Add(8, GameObject.Find(m_frontSideBaseDir + "/CharacterIcon1"));
		m_frontSideObj.Add(9, GameObject.Find(m_frontSideBaseDir + "/CharacterIcon2"));
		m_frontSideObj.Add(10, GameObject.Find(m_frontSideBaseDir + "/CharacterIcon3"));
		m_frontSideObj.Add(11, null);
		m_frontSideObj.Add(12, null);
		m_frontSideObj.Add(13, null);
		m_frontSideObj.Add(19, GameObject.Find(m_frontSideBaseDir + "/IDInfo"));
		// Each icon prefab is parented under its CharacterIcon slot with local z -1 and unit
		// scale, then initialized before SetIdolIcon loads data into it.
		m_frontSideObj[11] = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Icon/PR_IdolS"), Vector3.zero, m_frontSideObj[8].transform.rotation) as GameObject;
		m_frontSideObj[11].transform.SetParent(m_frontSideObj[8].transform);
		m_frontSideObj[11].name = "PR_IdolS";
		m_frontSideObj[11].transform.localPosition = new Vector3(0f, 0f, -1f);
		m_frontSideObj[11].transform.localScale = new Vector3(1f, 1f, 1f);
		m_frontSideObj[11].GetComponent<IdolIconManager>().Init();
		m_frontSideObj[12] = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Icon/PR_IdolS"), Vector3.zero, m_frontSideObj[9].transform.rotation) as GameObject;
		m_frontSideObj[12].transform.SetParent(m_frontSideObj[9].transform);
		m_frontSideObj[12].name = "PR_IdolS";
		m_frontSideObj[12].transform.localPosition = new Vector3(0f, 0f, -1f);
		m_frontSideObj[12].transform.localScale = new Vector3(1f, 1f, 1f);
		m_frontSideObj[12].GetComponent<IdolIconManager>().Init();
		m_frontSideObj[13] = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Icon/PR_IdolS"), Vector3.zero, m_frontSideObj[10].transform.rotation) as GameObject;
		m_frontSideObj[13].transform.SetParent(m_frontSideObj[10].transform);
		m_frontSideObj[13].name = "PR_IdolS";
		m_frontSideObj[13].transform.localPosition = new Vector3(0f, 0f, -1f);
		m_frontSideObj[13].transform.localScale = new Vector3(1f, 1f, 1f);
		m_frontSideObj[13].GetComponent<IdolIconManager>().Init();
		m_frontSideObj.Add(14, GameObject.Find(m_frontSideBaseDir + "/F_UnitAppeal"));
		m_frontSideObj.Add(15, GameObject.Find(m_frontSideBaseDir + "/F_UnitCharm"));
		m_frontSideObj.Add(16, GameObject.Find(m_frontSideBaseDir + "/F_PlayerComment"));
		m_frontSideObj.Add(17, GameObject.Find(m_frontSideBaseDir + "/EventRanking"));
		m_frontSideObj.Add(18, GameObject.Find(m_frontSideBaseDir + "/EventRanking/F_EventRankingNum"));
		m_frontSideColorObj.Add(0, GameObject.Find(m_frontSideBaseDir + "/BaseColor/Pink"));
		m_frontSideColorObj.Add(1, GameObject.Find(m_frontSideBaseDir + "/BaseColor/Orange"));
		m_frontSideColorObj.Add(2, GameObject.Find(m_frontSideBaseDir + "/BaseColor/Blue"));
		m_frontSideColorObj.Add(3, GameObject.Find(m_frontSideBaseDir + "/BaseColor/Green"));
		m_frontSideColorObj.Add(4, GameObject.Find(m_frontSideBaseDir + "/BaseColor/Purple"));
	}

	/// <summary>
	/// Builds the back-side lookup and the five back color layers. Only the two replay buttons,
	/// keys 11 and 12, get click handlers.
	/// </summary>
	private void InitBackSideObjectSetting()
	{
		m_backSideObj = new Dictionary<int, GameObject>();
		m_backSideObj.Clear();
		m_backSideColorObj = new Dictionary<int, GameObject>();
		m_backSideColorObj.Clear();
		m_backSideObj.Add(0, GameObject.Find(m_backSideBaseDir));
		m_backSideObj.Add(1, GameObject.Find(m_backSideBaseDir + "/F_ClearEasyNum"));
		m_backSideObj.Add(2, GameObject.Find(m_backSideBaseDir + "/F_ClearNormalNum"));
		m_backSideObj.Add(3, GameObject.Find(m_backSideBaseDir + "/F_ClearHardNum"));
		m_backSideObj.Add(4, GameObject.Find(m_backSideBaseDir + "/F_ClearInsidentNum"));
		m_backSideObj.Add(5, GameObject.Find(m_backSideBaseDir + "/F_ComboEasyNum"));
		m_backSideObj.Add(6, GameObject.Find(m_backSideBaseDir + "/F_ComboNormalNum"));
		m_backSideObj.Add(7, GameObject.Find(m_backSideBaseDir + "/F_ComboHardNum"));
		m_backSideObj.Add(8, GameObject.Find(m_backSideBaseDir + "/F_ComboInsidentNum"));
		m_backSideObj.Add(9, GameObject.Find(m_backSideBaseDir + "/F_WeekHiScoreNum"));
		m_backSideObj.Add(10, GameObject.Find(m_backSideBaseDir + "/F_UntikNowHiScoreNum"));
		m_backSideObj.Add(11, GameObject.Find(m_backSideBaseDir + "/B_WeekhiScoreReplay"));
		m_backSideObj.Add(12, GameObject.Find(m_backSideBaseDir + "/B_UntilNowhiScoreReplay"));
		m_backSideObj.Add(13, GameObject.Find(m_backSideBaseDir + "/S_WeekhiScoreNotPlay"));
		m_backSideObj.Add(14, GameObject.Find(m_backSideBaseDir + "/B_UntilNowhiScoreNotPlay"));
		m_backSideObj[11].GetComponent<tk2dUIItem>().OnClick += delegate
		{
			BackSideButtonClick(11);
		};
		m_backSideObj[12].GetComponent<tk2dUIItem>().OnClick += delegate
		{
			BackSideButtonClick(12);
		};
		m_backSideColorObj.Add(0, GameObject.Find(m_backSideBaseDir + "/BaseColor/Pink"));
		m_backSideColorObj.Add(1, GameObject.Find(m_backSideBaseDir + "/BaseColor/Orange"));
		m_backSideColorObj.Add(2, GameObject.Find(m_backSideBaseDir + "/BaseColor/Blue"));
		m_backSideColorObj.Add(3, GameObject.Find(m_backSideBaseDir + "/BaseColor/Green"));
		m_backSideColorObj.Add(4, GameObject.Find(m_backSideBaseDir + "/BaseColor/Purple"));
	}

	/// <summary>
	/// Builds the main lookup and attaches click handlers to the buttons only. Keys 5 to 8 and 12
	/// are dialogs and 3D objects that are driven directly.
	/// </summary>
	private void InitMainSetting()
	{
		m_mainObj = new Dictionary<int, GameObject>();
		m_mainObj.Clear();
		m_main2DViewObj = new List<GameObject>();
		m_main2DViewObj.Clear();
		m_mainObj.Add(0, GameObject.Find(m_buttonGroupBaseDir + "/B_TitleList"));
		m_mainObj.Add(1, GameObject.Find(m_buttonGroupBaseDir + "/B_ProfileChange"));
		m_mainObj.Add(2, GameObject.Find(m_buttonGroupBaseDir + "/B_UnitPreview"));
		m_mainObj.Add(3, GameObject.Find("UICamera/LeftAnchor/PR_UserProfile_Left/LeftObject/B_ChangeLeft"));
		m_mainObj.Add(4, GameObject.Find("UICamera/RightAnchor/PR_UserProfile_Right/RightObject/B_ChangeRight"));
		m_mainObj.Add(5, GameObject.Find("UICamera/Anchor/Dialog/Dialog_0701"));
		m_mainObj.Add(6, GameObject.Find("UICamera/Anchor/Dialog/Dialog_0702"));
		m_mainObj.Add(7, GameObject.Find("3DObject/3DCharBase"));
		m_mainObj.Add(8, GameObject.Find("3DObject/3DCamera"));
		m_mainObj.Add(9, GameObject.Find("UICamera/RightAnchor/PR_UserProfile_Right/UpObject/B_Back"));
		m_mainObj.Add(10, GameObject.Find(m_buttonGroupBaseDir + "/B_Fashionable"));
		m_mainObj.Add(11, GameObject.Find(m_buttonGroupBaseDir + "/B_ColleagueApplication"));
		m_mainObj.Add(12, GameObject.Find("UICamera/Anchor/Dialog/Dialog_0209"));
		m_mainObj[0].GetComponent<tk2dUIItem>().OnClick += delegate
		{
			MainButtonClick(0);
		};
		m_mainObj[1].GetComponent<tk2dUIItem>().OnClick += delegate
		{
			MainButtonClick(1);
		};
		m_mainObj[2].GetComponent<tk2dUIItem>().OnClick += delegate
		{
			MainButtonClick(2);
		};
		m_mainObj[3].GetComponent<tk2dUIItem>().OnClick += delegate
		{
			MainButtonClick(3);
		};
		m_mainObj[4].GetComponent<tk2dUIItem>().OnClick += delegate
		{
			MainButtonClick(4);
		};
		m_mainObj[9].GetComponent<tk2dUIItem>().OnClick += delegate
		{
			MainButtonClick(9);
		};
		m_mainObj[10].GetComponent<tk2dUIItem>().OnClick += delegate
		{
			MainButtonClick(10);
		};
		m_mainObj[11].GetComponent<tk2dUIItem>().OnClick += delegate
		{
			MainButtonClick(11);
		};
		m_mainObj[5].GetComponent<ScrollDialog>().SetCloseButtonTouchEvent();
		// These three UI roots are hidden for the 3D preview and shown again in the 2D view.
		m_main2DViewObj.Add(GameObject.Find("UICamera/Anchor"));
		m_main2DViewObj.Add(GameObject.Find("UICamera/LeftAnchor"));
		m_main2DViewObj.Add(GameObject.Find("UICamera/RightAnchor/PR_UserProfile_Right/RightObject"));
	}

	/// <summary>
	/// Startup gate. After the title image and room items are both done, the 3D characters are
	/// loaded once. When all three have reported, the lead is placed for the 2D view and the
	/// scene-change wait set elsewhere is cleared.
	/// </summary>
	private void Update()
	{
		if (!m_startFlag && m_connectEndFlag)
		{
			if (m_roomLoadFlag && !m_charDownFlag)
			{
				m_charDownFlag = true;
				Load3DCharacters();
			}
			if (m_roomLoadFlag && m_load3dCharCount >= m_load3dCharAdapter3DCamera.Length)
			{
				Set2DCharData();
				m_startFlag = true;
				FadeInOut.SceneChangeWaitFlagSetting(false);
			}
		}
	}

	/// <summary>
	/// Shows one card side and hides the other. Values other than 0 and 1 change nothing.
	/// </summary>
	private void ChangeViewSetting(int argSceneStateType)
	{
		switch (argSceneStateType)
		{
		case 0:
			m_frontSideObj[0].SetActive(true);
			m_backSideObj[0].SetActive(false);
			break;
		case 1:
			m_frontSideObj[0].SetActive(false);
			m_backSideObj[0].SetActive(true);
			break;
		}
	}

	/// <summary>
	/// The good button is shown only on the front side, only for another user's profile, and only
	/// while presGsf is 0.
	/// </summary>
	private void ChangeGoodSetting()
	{
		switch (m_state)
		{
		case 0:
			if (SingletonMonoBehaviour<GlobalManager>.Instance.UserId != SingletonMonoBehaviour<GlobalManager>.Instance.g_profileViewUserId)
			{
				if (m_profileResponse.presGsf == 0)
				{
					m_mainObj[10].SetActive(true);
				}
				else
				{
					m_mainObj[10].SetActive(false);
				}
			}
			else
			{
				m_mainObj[10].SetActive(false);
			}
			break;
		case 1:
			m_mainObj[10].SetActive(false);
			break;
		}
	}

	/// <summary>
	/// Waits 0.1 s, then switches views. The 2D view hides the 3D camera, shows the UI roots and
	/// moves the lead character back under DownObject. The 3D view shows the lead, moves it under
	/// 3DCharBase, plays motion 54 on all three characters, shows the camera and hides the UI.
	/// </summary>
	private IEnumerator ChangeMainViewSetting(int argSceneMainViewType)
	{
		yield return new WaitForSeconds(0.1f);
		m_mainViewState = argSceneMainViewType;
		switch (m_mainViewState)
		{
		case 0:
		{
			m_mainObj[8].SetActive(false);
			for (int i = 0; i < m_main2DViewObj.Count; i++)
			{
				m_main2DViewObj[i].SetActive(true);
			}
			Set2DCharData();
			// On the back side the lead character stays hidden after returning to 2D.
			if (m_state == 1)
			{
				m_load3dCharAdapter3DCamera[0].getGameCharacterManager().SetVisible(false);
			}
			break;
		}
		case 1:
		{
			m_load3dCharAdapter3DCamera[0].getGameCharacterManager().SetVisible(true);
			Set3DCharData();
			SetAll3dCharactersAnimation(1);
			m_mainObj[8].SetActive(true);
			for (int i = 0; i < m_main2DViewObj.Count; i++)
			{
				m_main2DViewObj[i].SetActive(false);
			}
			break;
		}
		}
	}

	/// <summary>
	/// Toggles between front and back and applies the new side. Only the values 0 and 1 are
	/// toggled.
	/// </summary>
	private void ChangeFrontBack()
	{
		switch (m_state)
		{
		case 0:
			m_state = 1;
			break;
		case 1:
			m_state = 0;
			break;
		}
		ChangeViewSetting(m_state);
	}

	/// <summary>
	/// For the local user's own profile, the change button is shown and the good and friend buttons
	/// are hidden. For other users, the change button is hidden, the good button follows presGsf,
	/// and the friend button is shown only when updFus is 0.
	/// </summary>
	private void MyViewSetting()
	{
		if (SingletonMonoBehaviour<GlobalManager>.Instance.UserId == SingletonMonoBehaviour<GlobalManager>.Instance.g_profileViewUserId)
		{
			m_myFlag = true;
			m_mainObj[1].SetActive(true);
			m_mainObj[10].SetActive(false);
			m_mainObj[11].SetActive(false);
			return;
		}
		m_myFlag = false;
		m_mainObj[1].SetActive(false);
		if (SingletonMonoBehaviour<GlobalManager>.Instance.UserId != SingletonMonoBehaviour<GlobalManager>.Instance.g_profileViewUserId)
		{
			if (m_profileResponse.presGsf == 0)
			{
				m_mainObj[10].SetActive(true);
			}
			else
			{
				m_mainObj[10].SetActive(false);
			}
		}
		else
		{
			m_mainObj[10].SetActive(false);
		}
		if (m_profileResponse.presPd.updFus == 0)
		{
			m_mainObj[11].SetActive(true);
		}
		else
		{
			m_mainObj[11].SetActive(false);
		}
	}

	/// <summary>
	/// Central input handler for taps and drags. It returns early while any of the six connections
	/// reports LOAD_STATE.LOAD or a flip is running, so a swipe during a profile refetch is
	/// dropped.
	/// </summary>
	private void MainButtonClick(int argMainObjType)
	{
		if (m_profileMethodConnect.GetLoadState() == (int)BaseConnect.LOAD_STATE.LOAD)
		{
			return;
		}
		if (m_profileUpdateMethodConnect.GetLoadState() == (int)BaseConnect.LOAD_STATE.LOAD)
		{
			return;
		}
		if (m_profileEmblemUpdateMethodConnect.GetLoadState() == (int)BaseConnect.LOAD_STATE.LOAD)
		{
			return;
		}
		if (m_profileItemMethodConnect.GetLoadState() == (int)BaseConnect.LOAD_STATE.LOAD)
		{
			return;
		}
		if (m_profileItemUseMethodConnect.GetLoadState() == (int)BaseConnect.LOAD_STATE.LOAD)
		{
			return;
		}
		if (m_optionGoodMethodConnect.GetLoadState() == (int)BaseConnect.LOAD_STATE.LOAD)
		{
			return;
		}
		if (!m_LRFlag)
		{
			switch (argMainObjType)
			{
			case 0:
				m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(2));
				// The title dialog opens only after its prefabs have been prepared by
				// InitPrefabSetting in the profile end event.
				if (m_mainObj[5].GetComponent<ScrollDialog>().GetPrefabLoadFlag())
				{
					m_mainObj[5].GetComponent<ScrollDialog>().DrawDialog(m_myFlag, m_titleID, m_profileResponse.presEi, m_profileResponse.presEn, m_profileResponse.presEt, TitleDialogCallbackEvent);
				}
				break;
			case 1:
				m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(2));
				// The dialog takes a zero-based color: server color 3 is passed as 2. The current
				// name and comment are read from the card's text meshes.
				m_mainObj[6].GetComponent<ProfileChangeDialog>().DrawDialog(m_colorNumber - 1, m_frontSideObj[6].GetComponent<TextMesh>().text, m_frontSideObj[16].GetComponent<TextMesh>().text, ProfileChangeOKEvent, ProfileChangeCancelEvent);
				break;
			case 2:
				m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(2));
				StartCoroutine(ChangeMainViewSetting(1));
				break;
			case 3:
				// The left flip plays FlickOutLeft here, and the coroutine then plays
				// FlickInRight. The lead character is hidden during the flip.
				if (!m_LRFlag)
				{
					m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(2));
					m_LRFlag = true;
					m_load3dCharAdapter3DCamera[0].getGameCharacterManager().SetVisible(false);
					m_animator.Play(m_animatorStr[2]);
					StartCoroutine(ChangeMoveLeftRightView(2));
				}
				break;
			case 4:
				if (!m_LRFlag)
				{
					m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(2));
					m_LRFlag = true;
					m_load3dCharAdapter3DCamera[0].getGameCharacterManager().SetVisible(false);
					m_animator.Play(m_animatorStr[4]);
					StartCoroutine(ChangeMoveLeftRightView(4));
				}
				break;
			// In the 2D view the back button leaves for the scene recorded in m_backSceneNumber,
			// and any unlisted number goes to Home. In the 3D view it only returns to the 2D view.
			case 9:
				m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(3));
				if (m_mainViewState == 0)
				{
					Debug.Log("Scene : " + m_backSceneNumber + " -> " + 6);
					switch (m_backSceneNumber)
					{
					case 6:
						FadeInOut.SceneChangeWaitFlagSetting(true);
						FadeInOut.LoadSceneFade("Menu", 0.5f, Color.white);
						break;
					case 12:
						FadeInOut.SceneChangeWaitFlagSetting(true);
						FadeInOut.LoadSceneFade("Friend", 0.5f, Color.white);
						break;
					case 15:
						FadeInOut.SceneChangeWaitFlagSetting(true);
						FadeInOut.LoadSceneFade("LiveStory", 0.5f, Color.white);
						break;
					case 16:
						FadeInOut.SceneChangeWaitFlagSetting(true);
						FadeInOut.LoadSceneFade("Battle", 0.5f, Color.white);
						break;
					case 17:
						FadeInOut.SceneChangeWaitFlagSetting(true);
						FadeInOut.LoadSceneFade("Event", 0.5f, Color.white);
						break;
					default:
						FadeInOut.SceneChangeWaitFlagSetting(true);
						FadeInOut.LoadSceneFade("Home", 0.5f, Color.white);
						break;
					}
				}
				else
				{
					StartCoroutine(ChangeMainViewSetting(0));
				}
				break;
			case 10:
				ProfileSceneGoodConnect();
				break;
			// Opens the friend request dialog with the viewed profile. Confirming it requests the
			// profile again so that the friend button state is refreshed.
			case 11:
				m_mainObj[12].GetComponent<FriendRequestDialog>().DrawUserAllProfile(m_profileResponse.presPd, 1, FriendOKEvent);
				break;
			}
		}
	}

	private void FriendOKEvent()
	{
		ProfileSceneConnect();
	}

	private void ProfileChangeOKEvent()
	{
		ProfileChangeDialog component = m_mainObj[6].GetComponent<ProfileChangeDialog>();
		Debug.Log("[ProfileChangeOKEvent] : " + component.GetName() + ", " + component.GetComment() + ", " + component.GetColor());
		ProfileSceneProfileUpdateConnect(component.GetColor(), component.GetName(), component.GetComment());
	}

	private void ProfileChangeCancelEvent()
	{
		Debug.Log("[ProfileChangeCancelEvent]");
	}

	/// <summary>
	/// Only the local user's own profile sends the chosen emblem. For other users, the dialog is
	/// view-only and its callback does nothing.
	/// </summary>
	private void TitleDialogCallbackEvent()
	{
		Debug.Log("[TitleDialogCallbackEvent] : " + m_titleID + ", " + m_mainObj[5].GetComponent<ScrollDialog>().GetTitleNumber());
		if (m_myFlag)
		{
			ProfileScenePrifileEmblemUpdateConnect(m_mainObj[5].GetComponent<ScrollDialog>().GetTitleNumber());
		}
	}

	/// <summary>
	/// Starts a replay in the Game scene at gameLevel 6. Key 11, the weekly best, uses replay type
	/// 1; key 12, the all-time best, uses type 0. The return target popped in Awake is pushed back
	/// onto the scene stack first.
	/// </summary>
	private void BackSideButtonClick(int argBackSideObjType)
	{
		switch (argBackSideObjType)
		{
		case 11:
			SingletonMonoBehaviour<GlobalManager>.Instance.gameLevel = 6;
			SingletonMonoBehaviour<GlobalManager>.Instance.g_ReplayType = 1;
			m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(2));
			SingletonMonoBehaviour<GlobalManager>.Instance.g_oldScene.Add(m_backSceneNumber);
			FadeInOut.SceneChangeWaitFlagSetting(true);
			FadeInOut.LoadSceneFade("Game", 0.5f, Color.white);
			break;
		case 12:
			SingletonMonoBehaviour<GlobalManager>.Instance.gameLevel = 6;
			SingletonMonoBehaviour<GlobalManager>.Instance.g_ReplayType = 0;
			m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(2));
			SingletonMonoBehaviour<GlobalManager>.Instance.g_oldScene.Add(m_backSceneNumber);
			FadeInOut.SceneChangeWaitFlagSetting(true);
			FadeInOut.LoadSceneFade("Game", 0.5f, Color.white);
			break;
		}
	}

	/// <summary>
	/// HomeItemManager calls RoomLoadEndEvent when the room items given in argRoomData have loaded.
	/// </summary>
	private void SetRoomItem(int[] argRoomData)
	{
		m_homeItemManager = m_objectManager3D.InitHomeItemManager(argRoomData, RoomLoadEndEvent);
	}

	private void SetTitleImage(Sprite argSprite)
	{
		m_frontSideObj[3].GetComponent<SpriteRenderer>().sprite = argSprite;
	}

	/// <summary>
	/// Records the emblem id. For ids of 0 or less the download is skipped and the end event runs
	/// at once with false, so startup is still released.
	/// </summary>
	private void SetTitleImageDownload(int argTitleNumber, int argVar = 1)
	{
		m_titleID = argTitleNumber;
		if (argTitleNumber > 0)
		{
			Debug.Log("[SetTitleImageDownload] : " + SingletonMonoBehaviour<GlobalManager>.Instance.assetUrl + SingletonMonoBehaviour<GlobalManager>.Instance.GetAssetFileName(27, argTitleNumber) + " -> " + SingletonMonoBehaviour<GlobalManager>.Instance.GetPrefabFilename(27, argTitleNumber));
			m_assetBundleData = m_assetBundleManager.BeginLoad(SingletonMonoBehaviour<GlobalManager>.Instance.assetUrl + SingletonMonoBehaviour<GlobalManager>.Instance.GetAssetFileName(27, argTitleNumber), SingletonMonoBehaviour<GlobalManager>.Instance.GetPrefabFilename(27, argTitleNumber), argVar, delegate
			{
				TitleImageDownloadEvent(true);
			});
		}
		else
		{
			TitleImageDownloadEvent(false);
		}
	}

	/// <summary>
	/// Builds a full-texture sprite with a centered pivot when the loaded asset is a Texture2D.
	/// Otherwise the title icon is cleared. m_connectEndFlag is set in both branches.
	/// </summary>
	private void TitleImageDownloadEvent(bool argFlag)
	{
		if (argFlag && m_assetBundleData._asset is Texture2D)
		{
			Debug.Log("[TitleImageDownloadEvent]: " + m_assetBundleData._error);
			Texture2D texture2D = (Texture2D)m_assetBundleData._asset;
			Sprite argSprite = Sprite.Create((Texture2D)m_assetBundleData._asset, new Rect(0f, 0f, texture2D.width, texture2D.height), new Vector2(0.5f, 0.5f));
			SetTitleImage(argSprite);
		}
		else
		{
			SetTitleImage(null);
		}
		m_connectEndFlag = true;
	}

	private void RoomLoadEndEvent()
	{
		m_roomLoadFlag = true;
	}

	/// <summary>
	/// Activates exactly one color layer on each side. For example, a value of 3 gives num 2 and
	/// shows BLUE. Values of 0 or below fall back to BLUE, and values above 5 match no layer, so
	/// all layers are hidden.
	/// </summary>
	private void SetLayoutColorChange(int argColorType)
	{
		Debug.Log("[SetLayoutColorChange data] : " + argColorType);
		int num = argColorType - 1;
		LayoutColorType[] array = (LayoutColorType[])Enum.GetValues(typeof(LayoutColorType));
		foreach (LayoutColorType layoutColorType in array)
		{
			Debug.Log("[SetLayoutColorChange] : " + (int)layoutColorType);
			if (num < 0)
			{
				if (layoutColorType == LayoutColorType.BLUE)
				{
					m_frontSideColorObj[(int)layoutColorType].SetActive(true);
					m_backSideColorObj[(int)layoutColorType].SetActive(true);
				}
				else
				{
					m_frontSideColorObj[(int)layoutColorType].SetActive(false);
					m_backSideColorObj[(int)layoutColorType].SetActive(false);
				}
			}
			else if (num == (int)layoutColorType)
			{
				m_frontSideColorObj[(int)layoutColorType].SetActive(true);
				m_backSideColorObj[(int)layoutColorType].SetActive(true);
			}
			else
			{
				m_frontSideColorObj[(int)layoutColorType].SetActive(false);
				m_backSideColorObj[(int)layoutColorType].SetActive(false);
			}
		}
	}

	private void SetTitleText(string argTitleText)
	{
		m_frontSideObj[2].GetComponent<TextMesh>().text = argTitleText;
	}

	/// <summary>
	/// The rank is zero-padded to three digits, so rank 7 selects the sprite "ProducerRank_007_I".
	/// </summary>
	private void SetPlayerRank(int argRank)
	{
		string argBaseText = "ProducerRank_{0:D3}_I";
		m_frontSideObj[4].GetComponent<tk2dSprite>().SetSprite(string.Format(argBaseText, argRank));
	}

	/// <summary>
	/// The Bonus child is hidden first and shown with a "Ranking_NNN_I" sprite only for a nonzero
	/// bonus. Bonus 12, for example, selects "Ranking_012_I".
	/// </summary>
	private void SetVsRank(int argRank, int bonus)
	{
		string argBaseText = "VersusRank_{0:D3}_I";
		GameObject gameObject = m_frontSideObj[5].transform.FindChild("Bonus").gameObject;
		m_frontSideObj[5].GetComponent<tk2dSprite>().SetSprite(string.Format(argBaseText, argRank));
		gameObject.SetActive(false);
		if (bonus != 0)
		{
			gameObject.SetActive(true);
			gameObject.GetComponent<tk2dSprite>().SetSprite(string.Format("Ranking_{0:D3}_I", bonus));
		}
	}

	private void SetUserName(string argUserName)
	{
		m_frontSideObj[6].GetComponent<TextMesh>().text = argUserName;
	}

	private void SetUserLevel(int argUserLevel)
	{
		m_frontSideObj[7].GetComponent<tk2dTextMesh>().text = string.Empty + argUserLevel;
	}

	/// <summary>
	/// Slot 11, under CharacterIcon1, receives idol 1; slot 12 receives idol 0; slot 13 receives
	/// idol 2. At least three idols are required. Each load reports to IconSettingEvent.
	/// </summary>
	private void SetIdolIcon(IdolAllData[] argIdolAllData)
	{
		m_frontSideObj[11].GetComponent<IdolIconManager>().LoadIcon(IdolAlldataToIdolData(argIdolAllData[1]), IconSettingEvent);
		m_frontSideObj[12].GetComponent<IdolIconManager>().LoadIcon(IdolAlldataToIdolData(argIdolAllData[0]), IconSettingEvent);
		m_frontSideObj[13].GetComponent<IdolIconManager>().LoadIcon(IdolAlldataToIdolData(argIdolAllData[2]), IconSettingEvent);
	}

	private void SetUnitAppeal(int argAppealPoint)
	{
		m_frontSideObj[14].GetComponent<tk2dTextMesh>().text = argAppealPoint + "pt";
	}

	private void SetUnitCharm(int argCharmPoint)
	{
		m_frontSideObj[15].GetComponent<tk2dTextMesh>().text = argCharmPoint + "pt";
	}

	/// <summary>
	/// Carriage returns and line feeds are removed before the text is passed, with 25, to
	/// GlobalManager.TextInputEnterString for display.
	/// </summary>
	private void SetUserComment(string argComment)
	{
		string text = Regex.Replace(argComment, "\r", string.Empty);
		text = Regex.Replace(text, "\n", string.Empty);
		m_frontSideObj[16].GetComponent<TextMesh>().text = SingletonMonoBehaviour<GlobalManager>.Instance.TextInputEnterString(text, 25);
	}

	/// <summary>
	/// A ranking of 0 hides the whole event-ranking group. Otherwise the number is written into its
	/// child text.
	/// </summary>
	private void SetEventRanking(int argRankingNumber)
	{
		if (argRankingNumber == 0)
		{
			m_frontSideObj[17].SetActive(false);
			return;
		}
		m_frontSideObj[17].SetActive(true);
		m_frontSideObj[18].GetComponent<tk2dTextMesh>().text = string.Empty + argRankingNumber;
	}

	/// <summary>
	/// Writes the friend code into the Base/F_Text child of the IDInfo object.
	/// </summary>
	private void setFriendId(string id)
	{
		m_frontSideObj[19].transform.FindChild("Base/F_Text").GetComponent<TextMesh>().text = id;
	}

	/// <summary>
	/// Writes the first four entries, in Easy, Normal, Hard and Insident order, to back keys 1 to
	/// 4. The array needs at least four entries.
	/// </summary>
	private void SetClearNumber(int[] argClearNumber)
	{
		for (int i = 0; i < 4; i++)
		{
			m_backSideObj[1 + i].GetComponent<tk2dTextMesh>().text = string.Empty + argClearNumber[i];
		}
	}

	/// <summary>
	/// Writes the first four entries to back keys 5 to 8, in the same difficulty order as the clear
	/// counts.
	/// </summary>
	private void SetComboNumber(int[] argComboNumber)
	{
		for (int i = 0; i < 4; i++)
		{
			m_backSideObj[5 + i].GetComponent<tk2dTextMesh>().text = string.Empty + argComboNumber[i];
		}
	}

	/// <summary>
	/// A weekly best of 0 hides replay button 11 and shows the not-played marker 13. The number is
	/// written in either case.
	/// </summary>
	private void SetWeekHiScoreNumber(int argWeekHiScore)
	{
		if (argWeekHiScore == 0)
		{
			m_backSideObj[11].SetActive(false);
			m_backSideObj[13].SetActive(true);
		}
		else
		{
			m_backSideObj[11].SetActive(true);
			m_backSideObj[13].SetActive(false);
		}
		m_backSideObj[9].GetComponent<tk2dTextMesh>().text = string.Empty + argWeekHiScore;
	}

	/// <summary>
	/// Same rule as the weekly score, using replay button 12 and marker 14 for the all-time best.
	/// </summary>
	private void SetNowHiScoreNumber(int argNowHiScore)
	{
		if (argNowHiScore == 0)
		{
			m_backSideObj[12].SetActive(false);
			m_backSideObj[14].SetActive(true);
		}
		else
		{
			m_backSideObj[12].SetActive(true);
			m_backSideObj[14].SetActive(false);
		}
		m_backSideObj[10].GetComponent<tk2dTextMesh>().text = string.Empty + argNowHiScore;
	}

	/// <summary>
	/// Called once per icon load. It draws all three icons with sort type 5 only after every icon
	/// reports loaded, so earlier callbacks do nothing.
	/// </summary>
	private void IconSettingEvent()
	{
		if (m_frontSideObj[11].GetComponent<IdolIconManager>().GetLoadFlg() && m_frontSideObj[12].GetComponent<IdolIconManager>().GetLoadFlg() && m_frontSideObj[13].GetComponent<IdolIconManager>().GetLoadFlg())
		{
			m_frontSideObj[11].GetComponent<IdolIconManager>().DrawSortType(5);
			m_frontSideObj[12].GetComponent<IdolIconManager>().DrawSortType(5);
			m_frontSideObj[13].GetComponent<IdolIconManager>().DrawSortType(5);
		}
	}

	/// <summary>
	/// Copies the subset of IdolAllData fields that the icon manager takes as IdolData.
	/// </summary>
	private IdolData IdolAlldataToIdolData(IdolAllData argIdolAllData)
	{
		IdolData idolData = new IdolData();
		idolData.idIi = argIdolAllData.idIi;
		idolData.idIr = argIdolAllData.idIr;
		idolData.idIl = argIdolAllData.idIl;
		idolData.idItap = argIdolAllData.idItap;
		idolData.idItabp = argIdolAllData.idItabp;
		idolData.idItalp = argIdolAllData.idItalp;
		idolData.idItch = argIdolAllData.idItch;
		idolData.idIap = argIdolAllData.idIap;
		idolData.idIabp = argIdolAllData.idIabp;
		idolData.idIalp = argIdolAllData.idIalp;
		idolData.idIch = argIdolAllData.idIch;
		idolData.idIuf = argIdolAllData.idIuf;
		idolData.idIst = argIdolAllData.idIst;
		idolData.idIsv = argIdolAllData.idIsv;
		return idolData;
	}

	/// <summary>
	/// Parents the lead character under DownObject at (-3, -2, -6) with scale 3.4, and applies the
	/// face and animation chosen from its personality value, then motion 53.
	/// </summary>
	private void Set2DCharData()
	{
		m_load3dCharAdapter3DCamera[0].setPosition(new Vector3(-3f, -2f, -6f), m_frontSideObj[1]);
		m_load3dCharAdapter3DCamera[0].getGameCharacterManager().SetCharacterScale(new Vector3(3.4f, 3.4f, 3.4f));
		int[] motionPersonalityData = MotionSelectScript.getMotionPersonalityData(1, m_profileResponse.presPd.uapdUd.udId[0].idMd.mdPi);
		m_load3dCharAdapter3DCamera[0].SetAnimationAndFace(motionPersonalityData[0], motionPersonalityData[1]);
		MotionSelectScript.Set3DCharMotion(m_load3dCharAdapter3DCamera[0], 53, m_profileResponse.presPd.uapdUd.udId[0].idMd.mdPi, m_profileResponse.presPd.uapdUd.udId[0].idMd.mdIi);
	}

	/// <summary>
	/// Moves the lead back to its front-center slot under 3DCharBase at scale 1. The motion is
	/// applied afterwards by SetAll3dCharactersAnimation.
	/// </summary>
	private void Set3DCharData()
	{
		m_load3dCharAdapter3DCamera[0].setPosition(m_3dCharPosition[0], m_mainObj[7]);
		m_load3dCharAdapter3DCamera[0].getGameCharacterManager().SetCharacterScale(new Vector3(1f, 1f, 1f));
		int[] motionPersonalityData = MotionSelectScript.getMotionPersonalityData(1, m_profileResponse.presPd.uapdUd.udId[0].idMd.mdPi);
		m_load3dCharAdapter3DCamera[0].SetAnimationAndFace(motionPersonalityData[0], motionPersonalityData[1]);
	}

	/// <summary>
	/// Adapter i loads idol i's model data at slot position i, so the response needs at least three
	/// idols.
	/// </summary>
	private void Load3DCharacters()
	{
		for (int i = 0; i < m_load3dCharAdapter3DCamera.Length; i++)
		{
			m_load3dCharAdapter3DCamera[i].Load(m_profileResponse.presPd.uapdUd.udId[i].idMd, m_3dCharPosition[i], m_mainObj[7], Load3DCharactersEndEvent);
		}
	}

	/// <summary>
	/// When the third load completes, the coroutine switches to the 2D view. Update sees the same
	/// count and finishes startup.
	/// </summary>
	private void Load3DCharactersEndEvent()
	{
		m_load3dCharCount++;
		if (m_load3dCharCount >= m_load3dCharAdapter3DCamera.Length)
		{
			StartCoroutine(ChangeMainViewSetting(0));
		}
	}

	/// <summary>
	/// Applies motion 54 to each of the three characters using each idol's own personality and id
	/// values.
	/// </summary>
	private void SetAll3dCharactersAnimation(int argAnimationNumber)
	{
		for (int i = 0; i < m_load3dCharAdapter3DCamera.Length; i++)
		{
			MotionSelectScript.Set3DCharMotion(m_load3dCharAdapter3DCamera[i], 54, m_profileResponse.presPd.uapdUd.udId[i].idMd.mdPi, m_profileResponse.presPd.uapdUd.udId[i].idMd.mdIi);
		}
	}

	/// <summary>
	/// Flip sequence. It hides the good button, waits 0.3 s for the OUT animation, switches sides,
	/// plays the opposite IN animation and waits 0.15 s. On the front side it then shows the lead
	/// with motion 53 and re-applies the good-button rule. Clearing m_LRFlag at the end lets input
	/// resume.
	/// </summary>
	private IEnumerator ChangeMoveLeftRightView(int argLRFlag)
	{
		switch (argLRFlag)
		{
		case 2:
			m_mainObj[10].SetActive(false);
			yield return new WaitForSeconds(m_animationWaitTime);
			ChangeFrontBack();
			m_animator.Play(m_animatorStr[3]);
			yield return new WaitForSeconds(m_animationCharWaitTime);
			if (m_state == 0)
			{
				m_load3dCharAdapter3DCamera[0].getGameCharacterManager().SetVisible(true);
				MotionSelectScript.Set3DCharMotion(m_load3dCharAdapter3DCamera[0], 53, m_profileResponse.presPd.uapdUd.udId[0].idMd.mdPi, m_profileResponse.presPd.uapdUd.udId[0].idMd.mdIi);
				if (SingletonMonoBehaviour<GlobalManager>.Instance.UserId != SingletonMonoBehaviour<GlobalManager>.Instance.g_profileViewUserId)
				{
					if (m_profileResponse.presGsf == 0)
					{
						m_mainObj[10].SetActive(true);
					}
					else
					{
						m_mainObj[10].SetActive(false);
					}
				}
				else
				{
					m_mainObj[10].SetActive(false);
				}
			}
			else
			{
				m_mainObj[10].SetActive(false);
			}
			m_LRFlag = false;
			break;
		case 4:
			m_mainObj[10].SetActive(false);
			yield return new WaitForSeconds(m_animationWaitTime);
			ChangeFrontBack();
			m_animator.Play(m_animatorStr[1]);
			yield return new WaitForSeconds(m_animationCharWaitTime);
			if (m_state == 0)
			{
				m_load3dCharAdapter3DCamera[0].getGameCharacterManager().SetVisible(true);
				MotionSelectScript.Set3DCharMotion(m_load3dCharAdapter3DCamera[0], 53, m_profileResponse.presPd.uapdUd.udId[0].idMd.mdPi, m_profileResponse.presPd.uapdUd.udId[0].idMd.mdIi);
				if (SingletonMonoBehaviour<GlobalManager>.Instance.UserId != SingletonMonoBehaviour<GlobalManager>.Instance.g_profileViewUserId)
				{
					if (m_profileResponse.presGsf == 0)
					{
						m_mainObj[10].SetActive(true);
					}
					else
					{
						m_mainObj[10].SetActive(false);
					}
				}
				else
				{
					m_mainObj[10].SetActive(false);
				}
			}
			else
			{
				m_mainObj[10].SetActive(false);
			}
			m_LRFlag = false;
			break;
		}
	}

	/// <summary>
	/// Subscribes to LeanTouch drags while enabled. OnDisable removes a delegate with the same
	/// target and method, which matches this one.
	/// </summary>
	protected virtual void OnEnable()
	{
		Lean.LeanTouch.OnFingerDrag = (Action<Lean.LeanFinger>)Delegate.Combine(Lean.LeanTouch.OnFingerDrag, new Action<Lean.LeanFinger>(OnFingerDrag));
	}

	protected virtual void OnDisable()
	{
		Lean.LeanTouch.OnFingerDrag = (Action<Lean.LeanFinger>)Delegate.Remove(Lean.LeanTouch.OnFingerDrag, new Action<Lean.LeanFinger>(OnFingerDrag));
	}

	/// <summary>
	/// Handles drags only when no dialog is open and the view is 2D. A per-frame x delta above 20
	/// triggers the right-button flip; a delta below -20 triggers the left.
	/// </summary>
	public void OnFingerDrag(Lean.LeanFinger finger)
	{
		if (SingletonMonoBehaviour<GlobalManager>.Instance.g_dialogOpenFlg)
		{
			return;
		}
		if (!m_mainObj[5].GetComponent<ScrollDialog>().GetOpenFlag() && !m_mainObj[6].GetComponent<ProfileChangeDialog>().GetOpenFlag() && m_mainViewState == 0)
		{
			if (finger.DeltaScreenPosition.x > 20f)
			{
				MainButtonClick(4);
			}
			else if (finger.DeltaScreenPosition.x < -20f)
			{
				MainButtonClick(3);
			}
		}
	}
}
