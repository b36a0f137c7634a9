/*
 * Fills one reused friend list row from a profile and turns on the buttons that fit the friend
 * state. Awake looks up the child objects and wires each button's click to ButtonClick with its
 * ButtonType number. SetUserData stores the index and profile that later clicks report to
 * FriendScene. It also sets the texts, rank sprites and visible buttons, and loads the idol icon.
 * SetViewType chooses between the comment and the last-login parts of the row.
 */
using UnityEngine;

/// <summary>
/// フレンド一覧の1行（PR_FriendList）
/// 行は使い回すので、ボタンは最後に設定されたデータに対して働く
/// </summary>
public class FriendListItem : MonoBehaviour
{
	//アイドルアイコン
	public GameObject m_idolIconObj;

	//アイドルアイコンの親
	public GameObject m_idolParentObj;

	//アイドルアイコンスクリプト
	public IdolIconManager m_idolIconScript;

	//ボタンの種類（FriendScene.SubButtonClickの番号）
	private enum ButtonType
	{
		DETAIL,
		FAVORITE_RELEASE,
		FAVORITE,
		RELEASE,
		FRIEND,
		SEND_CANCEL,
		DENIAL,
		APPROVAL,
		MAX
	}

	//ボタンのオブジェクト名（ButtonTypeの順）
	private readonly string[] BUTTON_NAME = { "B_Detail", "B_FavoriteRelease", "B_Favorite", "B_Release", "B_Friend", "B_SendCancel", "B_Denial", "B_Approval" };

	//お気に入りのフレンド状態
	private const int FRIEND_STATE_FAVORITE = 4;

	private GameObject[] m_button;
	private GameObject m_commentObj;
	private GameObject m_loginObj;

	//表示中のデータ
	private int m_index;
	private UserProfileData m_userData;

	void Awake()
	{
		if(m_idolParentObj == null){
			m_idolParentObj = transform.FindChild("IdolIcon").gameObject;
		}
		m_commentObj = transform.FindChild("CommentObject").gameObject;
		m_loginObj = transform.FindChild("LoginObject").gameObject;
		// The array length comes from ButtonType.MAX, so BUTTON_NAME must list one object name per
		// type in the same order.
		m_button = new GameObject[(int)ButtonType.MAX];
		for(int i = 0; i < m_button.Length; i++){
			// The loop variable is copied because a C# for loop shares one variable across its
			// iterations. Without the copy, every lambda would see the final value, 8, instead of
			// its own button's type.
			int type = i;
			m_button[i] = transform.FindChild("ButtonGroup/" + BUTTON_NAME[i]).gameObject;
			m_button[i].GetComponent<tk2dUIItem>().OnClick += () => {
				ButtonClick(type);
			};
		}
	}

	/// <summary>
	/// 表示切り替え（FriendScene.FriendListViewType：0コメント、1最終ログイン）
	/// </summary>
	public void SetViewType(int viewType)
	{
		m_commentObj.SetActive(viewType == (int)FriendScene.FriendListViewType.COMMENT);
		m_loginObj.SetActive(viewType == (int)FriendScene.FriendListViewType.LOGIN);
	}

	/// <summary>
	/// データの設定（state：FriendScene.FriendState、sortType：アイコンに出すソート項目）
	/// </summary>
	public void SetUserData(int index, int state, UserProfileData userData, int sortType)
	{
		m_index = index;
		m_userData = userData;

		transform.FindChild("F_UserName").GetComponent<TextMesh>().text = userData.updUn;
		transform.FindChild("F_UserLevel").GetComponent<tk2dTextMesh>().text = string.Empty + userData.updUl;
		SingletonMonoBehaviour<GlobalManager>.Instance.setTk2dSprite(transform.FindChild("I_PlayerRank").GetComponent<tk2dSprite>(), string.Format("ProducerRank_{0:D3}_I", userData.updUr), string.Empty);
		SingletonMonoBehaviour<GlobalManager>.Instance.setTk2dSprite(transform.FindChild("I_VSRank").GetComponent<tk2dSprite>(), string.Format("VersusRank_{0:D3}_I", userData.updBr), string.Empty);
		m_commentObj.transform.FindChild("F_Comment").GetComponent<TextMesh>().text = userData.updUm;
		//最終ログインはライブプロフィールのみ
		UserLiveProfileData liveData = userData as UserLiveProfileData;
		m_loginObj.transform.FindChild("F_LoginTime").GetComponent<TextMesh>().text = (liveData != null) ? liveData.updLd : string.Empty;

		//状態ごとのボタン
		bool favorite = (userData.updFus == FRIEND_STATE_FAVORITE);
		// Every flag starts false, and only DETAIL is always on. For example, a FRIEND row with
		// updFus 4 shows DETAIL, FAVORITE_RELEASE and RELEASE, and hides FAVORITE. A state that no
		// case matches shows only DETAIL.
		bool[] buttonActive = new bool[(int)ButtonType.MAX];
		buttonActive[(int)ButtonType.DETAIL] = true;
		switch(state){
			case (int)FriendScene.FriendState.FRIEND:
				buttonActive[(int)ButtonType.FAVORITE_RELEASE] = favorite;
				buttonActive[(int)ButtonType.FAVORITE] = !favorite;
				buttonActive[(int)ButtonType.RELEASE] = true;
				break;
			case (int)FriendScene.FriendState.SEND:
				buttonActive[(int)ButtonType.SEND_CANCEL] = true;
				break;
			case (int)FriendScene.FriendState.RECEPTION:
				buttonActive[(int)ButtonType.DENIAL] = true;
				buttonActive[(int)ButtonType.APPROVAL] = true;
				break;
			case (int)FriendScene.FriendState.SEARCH:
				buttonActive[(int)ButtonType.FRIEND] = true;
				break;
		}
		// Each button is set on every call, so a reused row keeps no button from its previous
		// data.
		for(int i = 0; i < m_button.Length; i++){
			m_button[i].SetActive(buttonActive[i]);
		}

		//アイドルアイコン（読み込み後にソート項目を表示）
		if(liveData != null && liveData.ulpdCid != null){
			m_idolIconScript.LoadIcon(liveData.ulpdCid, delegate() {
				m_idolIconScript.DrawSortType(sortType);
			});
		}else{
			m_idolIconScript.LoadIcon(userData.updId, delegate() {
				m_idolIconScript.DrawIcon();
			});
		}
	}

	//ボタン押下
	private void ButtonClick(int type)
	{
		// A click before the first SetUserData has no profile to report and does nothing.
		// Otherwise the row's stored index, the button type, the user name and updUi go to the
		// FriendScene found in the scene.
		if(m_userData == null) {return;}
		FriendScene friendScene = (FriendScene)Object.FindObjectOfType(typeof(FriendScene));
		friendScene.SubButtonClick(m_index, type, m_userData.updUn, m_userData.updUi);
	}
}
