/*
 * Start looks up the sibling sub-screen scripts and connectors, wires the four top buttons and the
 * back button, subscribes to swipes and requests the idol list. IdolMethodConnectEnd builds an
 * aligned profile and coordinate per idol. It then opens the exchange directly when g_exchangeFlag
 * is set, or the idol profile otherwise. ChangeBaseState is the single switch between the top and
 * the sub screens, and BackTop is the callback the sub screens use to come back. A swipe is kept
 * in m_nextFlickType and moved by Update into m_flickType for one frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Scene script of "Idol" (on "Scripts"). Fetches the player's idols, then opens the idol profile;
/// from the profile's back the top of the scene offers the sub screens again (profile, unit, dress
/// hub, rank-up test). Base state 1 is the top (or a sub screen being opened), 2 a sub screen
/// shown. Swipes are turned into a flick type for the profile's paging.
/// </summary>
public class IdolScene : MonoBehaviour
{
	// サブ画面
	private enum SUB_STATE
	{
		NONE = -1,
		PROFILE = 1,
		UNIT = 2,
		DRESS = 3,
		EXCHANGE = 4,
		IDOL_TEST = 5,
	}

	/// <summary>
	/// Public for other scripts; UpdateCharImage edits its iresId entries in place.
	/// </summary>
	public IdolResponse m_idolResponse;
	public FashionCoordinate[] m_fashonCoordinate;
	/// <summary>
	/// Both this array and m_fashonCoordinate are index-aligned with m_idolResponse.iresId and are
	/// built in IdolMethodConnectEnd.
	/// </summary>
	public CharacterProfile[] m_characterProfile;
	/// <summary>
	/// Set by UpdateCharImage and never cleared in this class.
	/// </summary>
	public bool m_profileChangeFlg;

	/// <summary>
	/// Starts at 0, so no top button responds before IdolMethodConnectEnd sets a state.
	/// </summary>
	private int m_baseState;
	private int m_subState = (int)SUB_STATE.NONE;
	private int m_flickType;
	/// <summary>
	/// Written by OnFingerSwipe and cleared every Update, so each swipe reaches GetFlickType for
	/// exactly one frame.
	/// </summary>
	private int m_nextFlickType;

	private idolMethodConnect m_idolMethodConnect;
	private idolRankupMethodConnect m_idolRankupMethodConnect;
	private IdolRankupResponse m_idolRankupResponse;
	private IdolProfileScene m_idolProfile;
	private ImproveScript m_improve;
	private IdolTestScript m_idolTest;
	private IdolChangeScript m_idolChange;
	private BGMEffectManager m_soundManager;
	private GameObject m_topObj;

	void Start()
	{
		m_idolProfile = GetComponent<IdolProfileScene>();
		m_improve = GetComponent<ImproveScript>();
		m_idolTest = GetComponent<IdolTestScript>();
		m_idolChange = GetComponent<IdolChangeScript>();
		m_soundManager = GameObject.Find("SoundManager").GetComponent<BGMEffectManager>();
		m_idolMethodConnect = GameObject.Find("Connect").GetComponent<idolMethodConnect>();
		m_idolRankupMethodConnect = GameObject.Find("Connect").GetComponent<idolRankupMethodConnect>();

		// トップのボタン
		m_topObj = GameObject.Find("UICamera/Anchor/IdolTop");
		TopButton("B_IdolProfile", (int)SUB_STATE.PROFILE);
		TopButton("B_Unit", (int)SUB_STATE.UNIT);
		TopButton("B_Dress", (int)SUB_STATE.DRESS);
		TopButton("B_IdolTest", (int)SUB_STATE.IDOL_TEST);
		// Back goes to Home whatever the current state.
		m_topObj.transform.FindChild("B_Back").GetComponent<tk2dUIItem>().OnClick += delegate()
		{
			m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(3), false, 100, 0);
			SingletonMonoBehaviour<GlobalManager>.Instance.MoveSceneChange((int)SceneDataList.SCENE_ID.Home, 0);
		};
		// Unsubscribed in OnDestroy so that the static event keeps no handler from a destroyed
		// scene.
		Lean.LeanTouch.OnFingerSwipe += OnFingerSwipe;

		m_idolMethodConnect.m_data.creqUi = SingletonMonoBehaviour<GlobalManager>.Instance.UserId;
		m_idolMethodConnect.m_data.creqSi = SingletonMonoBehaviour<GlobalManager>.Instance.SessionId;
		m_idolMethodConnect.m_data.creqWi = SingletonMonoBehaviour<GlobalManager>.Instance.WorldId;
		m_idolMethodConnect.connect(IdolMethodConnectEnd, false);
	}

	void OnDestroy()
	{
		Lean.LeanTouch.OnFingerSwipe -= OnFingerSwipe;
	}

	void Update()
	{
		// 1フレームだけフリックを有効にする
		m_flickType = m_nextFlickType;
		m_nextFlickType = 0;
		// The profile is updated only after it has reported itself shown with base state 2.
		if (m_baseState == 2 && m_subState == (int)SUB_STATE.PROFILE)
		{
			m_idolProfile.IdolProfUpdate();
		}
	}

	private void TopButton(string name, int sub)
	{
		m_topObj.transform.FindChild(name).GetComponent<tk2dUIItem>().OnClick += delegate()
		{
			// A button works only on the top itself; once ChangeBaseState has set a sub screen, a
			// second press is ignored.
			if (m_baseState == 1 && m_subState == (int)SUB_STATE.NONE)
			{
				m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(2), false, 100, 0);
				ChangeBaseState(1, sub);
			}
		};
	}

	private void OnFingerSwipe(Lean.LeanFinger finger)
	{
		// 左へのフリックで次 (1)、右へのフリックで前 (2)
		if (finger.SwipeDelta.x < 0.0f)
		{
			m_nextFlickType = 1;
		}
		else if (finger.SwipeDelta.x > 0.0f)
		{
			m_nextFlickType = 2;
		}
	}

	/// <summary>
	/// 1 = next idol, 2 = previous idol, 0 = no flick this frame.
	/// </summary>
	public int GetFlickType()
	{
		return m_flickType;
	}

	private void IdolMethodConnectEnd()
	{
		m_idolResponse = new IdolResponse();
		m_idolResponse.setData(m_idolMethodConnect.resultData);
		// The array is passed by ref, so the code below reads whatever array that call leaves in
		// iresId.
		SingletonMonoBehaviour<GlobalManager>.Instance.LocalIdolAllDataUpdate(ref m_idolResponse.iresId);

		int num = m_idolResponse.iresId.Length;
		m_fashonCoordinate = new FashionCoordinate[num];
		m_characterProfile = new CharacterProfile[num];
		for (int i = 0; i < num; i++)
		{
			IdolAllData idol = m_idolResponse.iresId[i];
			// プロフィールの文言（IdolProfTextData の1行、行の無いアイドルは0行目の空欄）
			if (idol.ipdresPt == null)
			{
				idol.ipdresPt = new string[(int)IdolProfTextData.PROF_ID.MAX];
				for (int j = 0; j < idol.ipdresPt.Length; j++)
				{
					// An idIi past the last row of IdolProfText uses row 0; for example, with 40
					// rows idIi 45 reads row 0 while idIi 12 reads row 12.
					idol.ipdresPt[j] = IdolProfTextData.IdolProfText[idol.idIi < IdolProfTextData.IdolProfText.GetLength(0) ? idol.idIi : 0, j];
				}
			}
			m_fashonCoordinate[i] = new FashionCoordinate();
			m_characterProfile[i] = new CharacterProfile();
			// idIi is also the IdolName index, and idMd has to be non-null here because of its
			// mdPi and mdIst.
			m_characterProfile[i].init(idol.idIi, IdolNameTextData.IdolName[idol.idIi], idol.idMd.mdPi, 1.0f, Vector3.one, Vector3.one, Vector3.one, idol.idMd.mdIst);
		}
		// Stored globally after the text fill, so the global copy carries the filled ipdresPt.
		SingletonMonoBehaviour<GlobalManager>.Instance.g_idolAllData = m_idolResponse.iresId;

		// 他のシーンから交換所へ来た場合は交換所だけを開き、戻るで元のシーンへ帰る
		if (SingletonMonoBehaviour<GlobalManager>.Instance.g_exchangeFlag)
		{
			SingletonMonoBehaviour<GlobalManager>.Instance.g_exchangeFlag = false;
			// The exchange is entered directly in state 2 with the top hidden, bypassing
			// ChangeBaseState.
			m_baseState = 2;
			m_subState = (int)SUB_STATE.EXCHANGE;
			m_topObj.SetActive(false);
			StartCoroutine(StartExchange());
			return;
		}
		ChangeBaseState(1, (int)SUB_STATE.PROFILE);
	}

	private IEnumerator StartExchange()
	{
		ExchangeOfficeScript exchange = GetComponent<ExchangeOfficeScript>();
		List<int> oldScene = SingletonMonoBehaviour<GlobalManager>.Instance.g_oldScene;
		// The last entry of g_oldScene is popped and given to the exchange as its back target;
		// when the list is empty, no back target is set.
		if (oldScene.Count > 0)
		{
			exchange.SetBackNumber(oldScene[oldScene.Count - 1]);
			oldScene.RemoveAt(oldScene.Count - 1);
		}
		exchange.MainConnect(false);
		// Polls once per frame until the exchange's request is done, then clears the fade wait
		// flag and shows the exchange's main view.
		while (!exchange.GetConnectCheckFlg())
		{
			yield return null;
		}
		FadeInOut.SceneChangeWaitFlagSetting(false);
		StartCoroutine(exchange.ChangeViewState(ExchangeOfficeScript.ExchangeOfficeState.MAIN));
	}

	/// <summary>
	/// baseState 1 with sub -1 shows the top; with a sub number it opens that sub screen. 2 means
	/// the sub screen has finished opening (the profile calls it after its load).
	/// </summary>
	public void ChangeBaseState(int baseState, int subState)
	{
		m_baseState = baseState;
		// State 2 keeps m_subState and the top object's visibility as they are.
		if (baseState == 2)
		{
			return;
		}
		m_subState = subState;
		// The top object is visible only for NONE.
		m_topObj.SetActive(subState == (int)SUB_STATE.NONE);
		switch (subState)
		{
		case (int)SUB_STATE.NONE:
			FadeInOut.SceneChangeWaitFlagSetting(false);
			break;
		case (int)SUB_STATE.PROFILE:
			// Unlike the other sub screens, this case leaves the base state at 1, so Update runs
			// the profile only once that state becomes 2.
			m_idolProfile.initIdolProf(0);
			break;
		case (int)SUB_STATE.UNIT:
			m_idolChange.initData(m_idolResponse.iresId, 0, BackTop);
			m_idolChange.MoveIn();
			m_baseState = 2;
			break;
		case (int)SUB_STATE.DRESS:
			m_improve.setData(BackTop);
			m_improve.MoveIn();
			m_baseState = 2;
			break;
		case (int)SUB_STATE.IDOL_TEST:
			m_idolRankupMethodConnect.m_data.creqUi = SingletonMonoBehaviour<GlobalManager>.Instance.UserId;
			m_idolRankupMethodConnect.m_data.creqSi = SingletonMonoBehaviour<GlobalManager>.Instance.SessionId;
			m_idolRankupMethodConnect.m_data.creqWi = SingletonMonoBehaviour<GlobalManager>.Instance.WorldId;
			m_idolRankupMethodConnect.connect(IdolRankupMethodConnectEnd, true);
			// The setData delegate reads m_idolRankupResponse, which only
			// IdolRankupMethodConnectEnd sets, so it depends on CallMove running it after that
			// connection has finished.
			StartCoroutine(SingletonMonoBehaviour<GlobalManager>.Instance.CallMove(300, null, delegate()
			{
				m_idolTest.setData(m_idolRankupResponse, BackTop);
			}, m_idolTest.checkLoad, m_idolTest.MoveIn, m_idolRankupMethodConnect));
			m_baseState = 2;
			break;
		}
	}

	private void IdolRankupMethodConnectEnd()
	{
		m_idolRankupResponse = new IdolRankupResponse();
		m_idolRankupResponse.setData(m_idolRankupMethodConnect.resultData);
	}

	private void BackTop()
	{
		// Sub screens call this to return to the top, which also clears the fade wait flag.
		ChangeBaseState(1, (int)SUB_STATE.NONE);
	}

	/// <summary>
	/// The list entry at index takes the new skin (type 1, a skin change) or, for another type, the idol and its skin.
	/// </summary>
	public void UpdateCharImage(int index, int idolId, int skinId, int type)
	{
		// For example, UpdateCharImage(3, 7, 2, 1) changes only entry 3's skin to 2, while type 0
		// also sets that entry's idIi to 7.
		if (type != 1)
		{
			m_idolResponse.iresId[index].idIi = idolId;
		}
		m_idolResponse.iresId[index].idIs = skinId;
		m_profileChangeFlg = true;
		// The edited entry is passed on to GlobalIdolAllDataUpdate as a one-element array.
		SingletonMonoBehaviour<GlobalManager>.Instance.GlobalIdolAllDataUpdate(new IdolAllData[] { m_idolResponse.iresId[index] });
	}
}
