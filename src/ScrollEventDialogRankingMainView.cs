/*
 * Drives one row of an event ranking list. Awake caches child sprites and text meshes found by
 * fixed child paths, and callers then fill the row through the Set methods. The row's own
 * tk2dUIItem click is wired in Start. For a row whose user ID was set, a click records which scene
 * to return to and opens the Profile scene. SetClassNumber is a coroutine that waits until the
 * class image is cached, then shows either a class sprite or a plain number.
 */
using UnityEngine;
using System.Collections;

public class ScrollEventDialogRankingMainView : MonoBehaviour {

	// キャッシュ Cache
	private GameObject m_classImageObj;
	private tk2dSprite m_classImageTkSp;
	private tk2dTextMesh m_classNumberTkTm;
	private tk2dTextMesh m_rankNumberTkTm;
	private tk2dTextMesh m_scoreTkTm;
	private TextMesh m_userNameTm;
	private tk2dSprite m_pRankTkSp;
	private tk2dSprite m_vsRankTkSp;
	private SpriteRenderer m_titleIconSpRd;
	private tk2dSprite m_rankTextImageTkSp;
	private GameObject m_rankSpotObj;

	// タッチイベント
	private tk2dUIItem m_profileBtn;

	// ユーザーID
	private int m_userID = -1;

	private bool m_allIconSettingFlag = false;

	// クラス画像名
	private string m_classBaseStr = "Ranking_Class_{0:D3}";


	/// <summary>
	/// Awake this instance.
	/// </summary>
	private void Awake () {
		
        this.m_profileBtn = this.GetComponent<tk2dUIItem>();

		// InitAttaching ()
		this.m_classImageObj = this.gameObject.transform.FindChild("I_Class").gameObject;
		// Every child path here must exist in the row prefab. FindChild returns null for a missing
		// child, and the GetComponent or gameObject access that follows would then throw.
		this.m_classImageTkSp = this.gameObject.transform.FindChild("I_Class").GetComponent<tk2dSprite>();
		this.m_classNumberTkTm = this.gameObject.transform.FindChild("F_ClassNum").GetComponent<tk2dTextMesh>();
		this.m_rankNumberTkTm = this.gameObject.transform.FindChild("F_RankNumber").GetComponent<tk2dTextMesh>();
		this.m_scoreTkTm = this.gameObject.transform.FindChild("F_Score").GetComponent<tk2dTextMesh>();
		this.m_userNameTm = this.gameObject.transform.FindChild("F_UserName").GetComponent<TextMesh>();
		this.m_pRankTkSp = this.gameObject.transform.FindChild("I_PRank").GetComponent<tk2dSprite>();
		this.m_vsRankTkSp = this.gameObject.transform.FindChild("I_VSRank").GetComponent<tk2dSprite>();
		this.m_titleIconSpRd = this.gameObject.transform.FindChild("I_TitleIcon").GetComponent<SpriteRenderer>();
		this.m_rankTextImageTkSp = this.gameObject.transform.FindChild("Base/Score").GetComponent<tk2dSprite>();
		// m_rankSpotObj is toggled as a whole object by SetClassNumber. It is visible only for
		// class indices of 4 or more.
		this.m_rankSpotObj = this.gameObject.transform.FindChild("Base/Score (1)").gameObject;
	}
	
	private void Start () {
        // Subscribed in Start so that m_profileBtn, cached in Awake, is already set. Each click
        // goes to ButtonClickEvent.
        this.m_profileBtn.OnClick += delegate()
        {
            this.ButtonClickEvent();
        };
	}
	
	/// <summary>
	/// Sets the class number.
	/// </summary>
	/// <returns>The class number.</returns>
	/// <param name="argIndex">Argindex.</param>
	public IEnumerator SetClassNumber (int argIndex) {
		int tmpIndex = argIndex;

		// Indices below 4 get a class sprite named from m_classBaseStr, so 2 gives
		// Ranking_Class_002. Indices of 4 and above hide the image and show the number as text, so
		// 7 shows "7" with the rank spot visible.
		if (tmpIndex < 4) {
			// クラス画像有り
			while(this.m_classImageObj == null) { yield return null; }
			// The loop above yields one frame at a time until m_classImageObj has been cached, so
			// the coroutine can be started before the row is ready.
			this.m_classImageObj.SetActive(true);
			this.m_classNumberTkTm.text = string.Empty;
			this.m_rankSpotObj.SetActive(false);
			this.m_classImageTkSp.SetSprite(string.Format(this.m_classBaseStr, tmpIndex));
			
		} else {
			// クラス画像無し
			while(this.m_classImageObj == null) { yield return null; }
			this.m_rankSpotObj.SetActive(true);
			this.m_classImageObj.SetActive(false);
			this.m_classNumberTkTm.text = string.Empty + tmpIndex;
		}
		
		
	}

	/// <summary>
	/// Buttons the click event.
	/// </summary>
	private void ButtonClickEvent () {
		// -1 is the initial value, so a row whose SetUserID was never called ignores clicks.
		if (this.m_userID != -1) {
			Debug.Log("[ButtonClickEvent] : "+ this.m_userID);
			// The selected ID is handed over through the GlobalManager singleton. The current
			// scene is then pushed onto g_oldScene before the fade to Profile.
			SingletonMonoBehaviour<GlobalManager>.Instance.g_profileViewUserId = this.m_userID;
			FadeInOut.SceneChangeWaitFlagSetting(true);
			// Only LiveStory, Battle and Event are recognised by name. Any other active scene is
			// recorded as RANKING.
			if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "LiveStory") {
				SingletonMonoBehaviour<GlobalManager>.Instance.g_oldScene.Add((int)GlobalManagerData.SceneList.LIVE_STORY);
			}else if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Battle") {
				SingletonMonoBehaviour<GlobalManager>.Instance.g_oldScene.Add((int)GlobalManagerData.SceneList.BATTLE);		
			}else if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Event"){
				SingletonMonoBehaviour<GlobalManager>.Instance.g_oldScene.Add((int)GlobalManagerData.SceneList.EVENT);
			}else {
				SingletonMonoBehaviour<GlobalManager>.Instance.g_oldScene.Add((int)GlobalManagerData.SceneList.RANKING);
			}
			FadeInOut.LoadSceneFade("Profile", 0.5f, Color.white);
		}
	}

	/// <summary>
	/// Sets the rank number.
	/// </summary>
	/// <param name="argRankNumber">Argrank number.</param>
	public void SetRankNumber (int argRankNumber) {
		this.m_rankNumberTkTm.text = string.Empty + argRankNumber;
	}


	/// <summary>
	/// Sets the score.
	/// </summary>
	/// <param name="argScore">Argscore.</param>
	/// <param name="argPtFlag">If set to <c>true</c> arg point flag.</param>
	public void SetScore (int argScore, bool argPtFlag = false) {
		if (argPtFlag == false) {
			this.m_scoreTkTm.text = string.Empty + argScore;
		} else {
			// With argPtFlag set, entry 18 of CommonTextData.TextData is appended directly after
			// the number.
			this.m_scoreTkTm.text = string.Empty + argScore + CommonTextData.TextData[18];
		}
	}
	
	public void SetUserName (string argUserName) {
		this.m_userNameTm.text = argUserName;
	}

	public void SetUserID (int argUserID) {
		this.m_userID = argUserID;
	}

	public void SetPRank (int argRankNumber) {
		// The rank is zero-padded to three digits, so 5 becomes ProducerRank_005_I. SetVsRank uses
		// the same pattern with VersusRank.
		this.m_pRankTkSp.SetSprite(string.Format("ProducerRank_{0:D3}_I", argRankNumber));
	}
	public void SetVsRank (int argRankNumber) {
		this.m_vsRankTkSp.SetSprite(string.Format("VersusRank_{0:D3}_I", argRankNumber));
	}

	// 使用していない //
	public void SetTitleIcon (int argIconNumber) {
	}
}
