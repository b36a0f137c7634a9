/*
 * Shows a confirmation dialog for a friend-list action on another user's profile and, on OK, sends
 * that action through the friendUpdateMethodConnect component on the same object. One of the three
 * Draw methods fills the labels, idol icon and rank sprites from a profile, records which action
 * and which data shape it was given, and raises the shared GlobalManager dialog-open counter.
 * ButtonClick then either closes at once or starts the connection, and ConnectEnd finishes the OK
 * path. Awake must have run before any Draw call, since the Draw methods use the child references
 * and animator it collects.
 */
using UnityEngine;
using System;

/*
 * @brief 申請ダイアログ用
 */ 
public class FriendRequestDialog : MonoBehaviour
{
	/// <summary>
	/// Signature shared by the OK-completion and cancel callbacks passed to the Draw methods.
	/// </summary>
	public delegate void onComplete();

	/// <summary>
	/// Run by ConnectEnd when the OK connection calls back; it is not run when OK is pressed with
	/// no profile data.
	/// </summary>
	private FriendRequestDialog.onComplete m_callback = null;
	/// <summary>
	/// Run by ButtonClick on cancel, before the out animation starts.
	/// </summary>
	private FriendRequestDialog.onComplete m_canselCallback = null;

	private friendUpdateMethodConnect m_friendUpdateMethodConnect = null;

	/// <summary>
	/// Indices into m_dialogObj, where MAX is the array length; a new entry also needs its own
	/// FindChild lookup in Awake.
	/// </summary>
	private enum DialogObj { B_DialogOk, B_DialogCancel, F_DialogText, F_WarningText, F_UserName, IdolIcon, F_RankNumber, I_VSRank, I_PRank, MAX };

	private UserLiveProfileData m_profileData = null;
	private UserProfileData m_userProfileData = null;
	private UserAllProfileData m_userAllProfileData = null;

	/// <summary>
	/// Holds a FRIEND_UPDATE_TYPE value as an int; it picks the warning text and is sent as fureqUt
	/// on OK.
	/// </summary>
	private int m_updateInfoType = (int)FRIEND_UPDATE_TYPE.APPLICATION;
	/// <summary>
	/// Records which Draw method was used last: 0 for Draw, 1 for DrawUserProfile, 2 for
	/// DrawUserAllProfile. ButtonClick switches on it to choose the stored profile that supplies
	/// the target user id.
	/// </summary>
	private int m_dataType = 0;

	/// <summary>
	/// The implicit values run from 0 for NON to 7 for FAVORITE_RELEASE. Callers pass them as ints
	/// and the same int goes into the request, so reordering the members changes what is sent.
	/// </summary>
	private enum FRIEND_UPDATE_TYPE {
		NON,
		APPLICATION,
		APPLICATION_CANSEL,
		APPROVAL,
		DENIAL,
		RELEASE,
		FAVORITE,
		FAVORITE_RELEASE
	};

	private GameObject[] m_dialogObj = null;

	private BGMEffectManager m_soundManager = null;
	private Animator m_animator = null;

	// Use this for initialization
	void Awake()
	{
		// Needs an object named SoundManager with a BGMEffectManager in the scene, or this line
		// throws.
		m_soundManager = GameObject.Find("SoundManager").GetComponent<BGMEffectManager>();

		m_animator = GetComponent<Animator>();

		m_dialogObj = new GameObject[(int)DialogObj.MAX];

		// Each path must exist under this object, because FindChild returns null for a missing
		// child and .gameObject then throws.
		m_dialogObj[(int)DialogObj.B_DialogOk] = this.transform.FindChild("W_Dialog/B_DialogOk").gameObject;
		m_dialogObj[(int)DialogObj.B_DialogCancel] = this.transform.FindChild("W_Dialog/B_DialogCancel").gameObject;
		m_dialogObj[(int)DialogObj.F_DialogText] = this.transform.FindChild("W_Dialog/F_DialogText").gameObject;
		m_dialogObj[(int)DialogObj.F_WarningText] = this.transform.FindChild("W_Dialog/F_WarningText").gameObject;
		m_dialogObj[(int)DialogObj.F_UserName] = this.transform.FindChild("W_Dialog/F_UserName").gameObject;

		m_dialogObj[(int)DialogObj.IdolIcon] = this.transform.FindChild("W_Dialog/IdolIcon").gameObject;

		m_dialogObj[(int)DialogObj.F_RankNumber] = this.transform.FindChild("W_Dialog/F_RankNumber").gameObject;

		m_dialogObj[(int)DialogObj.I_VSRank] = this.transform.FindChild("W_Dialog/I_VSRank").gameObject;
		m_dialogObj[(int)DialogObj.I_PRank] = this.transform.FindChild("W_Dialog/I_PRank").gameObject;

		// One idol icon prefab is made here and named IdolIcon so that every Draw method can reach
		// it through FindChild("IdolIcon") under the IdolIcon holder. Init runs only this once.
		GameObject Icon = GameObject.Instantiate(Resources.Load("Prefabs/Icon/PR_IdolS") as GameObject) as GameObject;
		Icon.name = "IdolIcon";
		Icon.transform.SetParent(m_dialogObj[(int)DialogObj.IdolIcon].transform);
		Icon.GetComponent<IdolIconManager>().Init();
		
		m_friendUpdateMethodConnect = GetComponent<friendUpdateMethodConnect>();
	}

	// Use this for initialization
	void Start()
	{
		// Handlers are attached in Start and pass the string keys that ButtonClick tests, "ok" and
		// "cansel".
		m_dialogObj[(int)DialogObj.B_DialogOk].GetComponent<tk2dUIItem>().OnClick += delegate() {
			ButtonClick("ok");
		};
		m_dialogObj[(int)DialogObj.B_DialogCancel].GetComponent<tk2dUIItem>().OnClick += delegate() {
			ButtonClick("cansel");
		};
	}
	
	// Update is called once per frame
	void Update()
	{
	}

	/// <summary>
	/// Each call counts as one open dialog, and the count is lowered again by cancel, by OK with
	/// null data, or by ConnectEnd. Unlike the other two Draw methods, this one passes the message
	/// through TextInputEnterString with 20 before showing it.
	/// </summary>
	public void Draw(UserProfileData profData, int updateInfo = (int)FRIEND_UPDATE_TYPE.APPLICATION, FriendRequestDialog.onComplete callback = null, FriendRequestDialog.onComplete canselCallback = null) {
		GlobalManager.Instance.g_dialogOpenCount += 1;

		m_updateInfoType = updateInfo;

		m_callback = callback;
		m_canselCallback = canselCallback;

		m_dataType = 0;

		m_animator.Play("DialogIn_AN");

		m_userProfileData = profData;

		// With null data the dialog still animates in, showing whatever the labels held before,
		// and OK will then just close it.
		if( m_userProfileData != null )
		{
			m_dialogObj[(int)DialogObj.F_DialogText].GetComponent<TextMesh>().text = GlobalManager.Instance.TextInputEnterString(profData.updUm, 20);
			m_dialogObj[(int)DialogObj.F_WarningText].GetComponent<TextMesh>().text = SetFwarningText();
			m_dialogObj[(int)DialogObj.F_UserName].GetComponent<TextMesh>().text = profData.updUn;

			// The icon is put back at its holder's origin on every draw.
			m_dialogObj[(int)DialogObj.IdolIcon].transform.FindChild("IdolIcon").localPosition = new Vector3(0.0f, 0.0f, 0.0f);
			m_dialogObj[(int)DialogObj.IdolIcon].transform.FindChild("IdolIcon").GetComponent<IdolIconManager>().LoadIcon(profData.updId,null);
			m_dialogObj[(int)DialogObj.IdolIcon].transform.FindChild("IdolIcon").GetComponent<IdolIconManager>().DrawSortType(5,0);

			m_dialogObj[(int)DialogObj.F_RankNumber].GetComponent<tk2dTextMesh>().text = ""+profData.updUl;
			
			Debug.Log ("vs = " + profData.updBr + " user = " + profData.updUr);
			// The rank sprite names zero-pad the rank to three digits, so an updBr of 7 gives
			// "VersusRank_007_I".
			GlobalManager.Instance.setTk2dSprite(m_dialogObj[(int)DialogObj.I_VSRank].GetComponent<tk2dSprite>(), "VersusRank_" + string.Format("{0:D3}", profData.updBr) + "_I", "");
			GlobalManager.Instance.setTk2dSprite(m_dialogObj[(int)DialogObj.I_PRank].GetComponent<tk2dSprite>(), "ProducerRank_" + string.Format("{0:D3}", profData.updUr) + "_I", "");
		}
	}

	/// <summary>
	/// Same as Draw, except that it records data type 1, shows the message without
	/// TextInputEnterString, and logs the animator.
	/// </summary>
	public void DrawUserProfile(UserProfileData profData, int updateInfo = (int)FRIEND_UPDATE_TYPE.APPLICATION, FriendRequestDialog.onComplete callback = null, FriendRequestDialog.onComplete canselCallback = null) {
		GlobalManager.Instance.g_dialogOpenCount += 1;

		m_updateInfoType = updateInfo;

		m_callback = callback;
		m_canselCallback = canselCallback;

		m_dataType = 1;

		Debug.Log (m_animator);
		m_animator.Play("DialogIn_AN");

		m_userProfileData = profData;

		if( m_userProfileData != null )
		{
			m_dialogObj[(int)DialogObj.F_DialogText].GetComponent<TextMesh>().text = profData.updUm;
			m_dialogObj[(int)DialogObj.F_WarningText].GetComponent<TextMesh>().text = SetFwarningText();
			m_dialogObj[(int)DialogObj.F_UserName].GetComponent<TextMesh>().text = profData.updUn;
			
			m_dialogObj[(int)DialogObj.IdolIcon].transform.FindChild("IdolIcon").localPosition = new Vector3(0.0f, 0.0f, 0.0f);
			m_dialogObj[(int)DialogObj.IdolIcon].transform.FindChild("IdolIcon").GetComponent<IdolIconManager>().LoadIcon(profData.updId,null);
			m_dialogObj[(int)DialogObj.IdolIcon].transform.FindChild("IdolIcon").GetComponent<IdolIconManager>().DrawSortType(5,0);

			m_dialogObj[(int)DialogObj.F_RankNumber].GetComponent<tk2dTextMesh>().text = ""+profData.updUl;
			
			Debug.Log ("vs = " + profData.updBr + " user = " + profData.updUr);
			GlobalManager.Instance.setTk2dSprite(m_dialogObj[(int)DialogObj.I_VSRank].GetComponent<tk2dSprite>(), "VersusRank_" + string.Format("{0:D3}", profData.updBr) + "_I", "");
			GlobalManager.Instance.setTk2dSprite(m_dialogObj[(int)DialogObj.I_PRank].GetComponent<tk2dSprite>(), "ProducerRank_" + string.Format("{0:D3}", profData.updUr) + "_I", "");
		}
	}

	/// <summary>
	/// Stores into m_userAllProfileData and records data type 2. The other profile field is left as
	/// it was, and ButtonClick ignores it for this type.
	/// </summary>
	public void DrawUserAllProfile(UserAllProfileData profData, int updateInfo = (int)FRIEND_UPDATE_TYPE.APPLICATION, FriendRequestDialog.onComplete callback = null, FriendRequestDialog.onComplete canselCallback = null) {
		GlobalManager.Instance.g_dialogOpenCount += 1;

		m_updateInfoType = updateInfo;

		m_callback = callback;
		m_canselCallback = canselCallback;

		m_dataType = 2;

		m_animator.Play("DialogIn_AN");

		m_userAllProfileData = profData;

		if( m_userAllProfileData != null )
		{
			m_dialogObj[(int)DialogObj.F_DialogText].GetComponent<TextMesh>().text = profData.updUm;
			m_dialogObj[(int)DialogObj.F_WarningText].GetComponent<TextMesh>().text = SetFwarningText();
			m_dialogObj[(int)DialogObj.F_UserName].GetComponent<TextMesh>().text = profData.updUn;
			
			m_dialogObj[(int)DialogObj.IdolIcon].transform.FindChild("IdolIcon").localPosition = new Vector3(0.0f, 0.0f, 0.0f);
			m_dialogObj[(int)DialogObj.IdolIcon].transform.FindChild("IdolIcon").GetComponent<IdolIconManager>().LoadIcon(profData.updId,null);
			m_dialogObj[(int)DialogObj.IdolIcon].transform.FindChild("IdolIcon").GetComponent<IdolIconManager>().DrawSortType(5,0);

			m_dialogObj[(int)DialogObj.F_RankNumber].GetComponent<tk2dTextMesh>().text = ""+profData.updUl;
			
			Debug.Log ("vs = " + profData.updBr + " user = " + profData.updUr);
			GlobalManager.Instance.setTk2dSprite(m_dialogObj[(int)DialogObj.I_VSRank].GetComponent<tk2dSprite>(), "VersusRank_" + string.Format("{0:D3}", profData.updBr) + "_I", "");
			GlobalManager.Instance.setTk2dSprite(m_dialogObj[(int)DialogObj.I_PRank].GetComponent<tk2dSprite>(), "ProducerRank_" + string.Format("{0:D3}", profData.updUr) + "_I", "");
		}
	}

	/// <summary>
	/// Maps m_updateInfoType to one DialogTextData.TextData entry, and NON or any unlisted value
	/// yields an empty string. The Draw methods call it only after setting m_updateInfoType, so
	/// that order matters.
	/// </summary>
	private string SetFwarningText()
	{
		string ret = string.Empty;

		Debug.Log("Data Type : " + m_updateInfoType);

		switch(m_updateInfoType)
		{
		case (int)FRIEND_UPDATE_TYPE.APPLICATION:
			ret = DialogTextData.TextData[60];
			break;
		case (int)FRIEND_UPDATE_TYPE.APPLICATION_CANSEL:
			ret = DialogTextData.TextData[5];
			break;
		case (int)FRIEND_UPDATE_TYPE.APPROVAL:
			ret = DialogTextData.TextData[6];
			break;
		case (int)FRIEND_UPDATE_TYPE.DENIAL:
			ret = DialogTextData.TextData[7];
			break;
		case (int)FRIEND_UPDATE_TYPE.RELEASE:
			ret = DialogTextData.TextData[2];
			break;
		case (int)FRIEND_UPDATE_TYPE.FAVORITE:
			ret = DialogTextData.TextData[3];
			break;
		case (int)FRIEND_UPDATE_TYPE.FAVORITE_RELEASE:
			ret = DialogTextData.TextData[4];
			break;

		default:
			break;
		}

		return ret;
	}

	/*
	 * @brief Button Click
	 */
	private void ButtonClick(string name)
	{
		if( name == "ok" )
		{
			// OK plays one sound effect whatever happens next.
			m_soundManager.EffectAudioPlayName(GlobalManager.Instance.GetSeFilename(2), false, 100, 0);

			// With profile data, OK sends the request to the server and closes later in
			// ConnectEnd, which also lowers the open count.
			switch(m_dataType)
			{
			case 0:
				if(m_userProfileData != null) {
					// The request carries this player's user, session and world ids from
					// GlobalManager, the action type, and the updUi of the shown profile.
					m_friendUpdateMethodConnect.m_data.creqUi = GlobalManager.Instance.UserId;
					m_friendUpdateMethodConnect.m_data.creqSi = GlobalManager.Instance.SessionId;
					m_friendUpdateMethodConnect.m_data.creqWi = GlobalManager.Instance.WorldId;
					m_friendUpdateMethodConnect.m_data.fureqUt = m_updateInfoType;
					m_friendUpdateMethodConnect.m_data.fureqUi = m_userProfileData.updUi;
					
					// ConnectEnd is passed as the completion, so the dialog stays open and counted
					// until the connection calls back.
					m_friendUpdateMethodConnect.connect(new BaseConnect.onComplete(this.ConnectEnd),true);
				} else {
					// With no profile data the dialog closes right away, sends no request and does
					// not run m_callback.
					GlobalManager.Instance.g_dialogOpenCount -= 1;
					m_animator.Play("DialogOut_AN");
				}
				break;
			// Same request as type 0, since both types read m_userProfileData.
			case 1:
				if(m_userProfileData != null) {
					m_friendUpdateMethodConnect.m_data.creqUi = GlobalManager.Instance.UserId;
					m_friendUpdateMethodConnect.m_data.creqSi = GlobalManager.Instance.SessionId;
					m_friendUpdateMethodConnect.m_data.creqWi = GlobalManager.Instance.WorldId;
					m_friendUpdateMethodConnect.m_data.fureqUt = m_updateInfoType;
					m_friendUpdateMethodConnect.m_data.fureqUi = m_userProfileData.updUi;
					
					m_friendUpdateMethodConnect.connect(new BaseConnect.onComplete(this.ConnectEnd),true);
				} else {
					GlobalManager.Instance.g_dialogOpenCount -= 1;
					m_animator.Play("DialogOut_AN");
				}
				break;
			case 2:
				// For this type the target id comes from m_userAllProfileData instead.
				if(m_userAllProfileData != null) {
					m_friendUpdateMethodConnect.m_data.creqUi = GlobalManager.Instance.UserId;
					m_friendUpdateMethodConnect.m_data.creqSi = GlobalManager.Instance.SessionId;
					m_friendUpdateMethodConnect.m_data.creqWi = GlobalManager.Instance.WorldId;
					m_friendUpdateMethodConnect.m_data.fureqUt = m_updateInfoType;
					m_friendUpdateMethodConnect.m_data.fureqUi = m_userAllProfileData.updUi;
					
					m_friendUpdateMethodConnect.connect(new BaseConnect.onComplete(this.ConnectEnd),true);
				} else {
					GlobalManager.Instance.g_dialogOpenCount -= 1;
					m_animator.Play("DialogOut_AN");
				}
				break;
			}
		} else if( name == "cansel" ) {
			// Cancel sends no request: it lowers the count, runs the cancel callback if one was
			// given, then animates out. Any other name passed to ButtonClick does nothing.
			m_soundManager.EffectAudioPlayName(GlobalManager.Instance.GetSeFilename(3), false, 100, 0);

			GlobalManager.Instance.g_dialogOpenCount -= 1;
			if(m_canselCallback != null)
			{
				m_canselCallback();
			}
			m_animator.Play("DialogOut_AN");
		}
	}

	/*
	 * @brief 通信終了
	 */
	private void ConnectEnd()
	{
		// Lowers the open count, runs the caller's completion callback, then plays the out
		// animation.
		GlobalManager.Instance.g_dialogOpenCount -= 1;
		if(m_callback != null)
		{
			m_callback();
		}

		m_animator.Play("DialogOut_AN");
    }
}
