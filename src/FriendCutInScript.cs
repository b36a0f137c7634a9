/*
 * Runs a two-step cut-in that fires on elapsed time: Init stores two millisecond thresholds, a
 * point value, a user-type index and two GameObjects, and hides both objects. CutStart and CutEnd
 * are then polled with the current elapsed milliseconds. Each fires at most once per Init,
 * re-showing its object and playing an Animator state chosen by the user type. CutEnd also writes
 * the points as "+N" into a child text. Init must run before either poll, since the objects and
 * thresholds are unset until then.
 */
using UnityEngine;

public class FriendCutInScript  {

	private GameObject	m_friendCutStart ;			// カットイン再始動
	private GameObject	m_friendCutEnd ;			// カットイン再終了
	private int			m_friendPoint ;				// 付与フレンドポイント
	private int			m_cutStartNum;				// カットイン再始動ミリ秒数
	private int			m_cutEndNum;				// カットイン再終了ミリ秒数
	private bool		m_catStartFlg;				// カットイン再始動フラグ
	private bool		m_catEndFlg;				// カットイン再終了フラグ
	/// <summary>
	/// Indexes both animation name arrays below, so it must be 0 to 3.
	/// </summary>
	private int			m_userType ;					// ユーザー種類　0：ユニット　1：フレンド

	//カットイン文字Anime名
	private string [] m_cutStartAnimeName = {
		"UnitAppealIn{0:D2}_AN" 	,			// UnitAppealIn01_AN
		"FriendAppealIn{0:D2}_AN" 	,			// FriendAppealIn01_AN
		"FriendAppealIn{0:D2}_AN"	, 			// 先輩
		"FriendAppealIn{0:D2}_AN"				// 相棒

	} ;
	//ポイント再生Anime名
	private string [] m_cutEndAnimeName = {
		"UnitAppealPoint01_AN" 		,			// UnitAppealPoint01_AN
		"FriendAppealPoint01_AN" 	,			// FriendAppealPoint01_AN
		"FriendAppealPoint01_AN" 	,			// FriendAppealPoint01_AN
		"FriendAppealPoint01_AN"					// FriendAppealPoint01_AN
	} ;

	public void Init(int start, int end, int point ,int userType ,GameObject cutStart, GameObject cutEnd)
	{
		this.m_cutStartNum = start;
		this.m_cutEndNum = end;
		this.m_catStartFlg = false;
		this.m_catEndFlg = false;
		this.m_friendPoint = point;
		this.m_friendCutStart = cutStart;
		this.m_friendCutEnd = cutEnd;
		this.m_userType		= userType ;

		this.m_friendCutStart.SetActive(false);
		this.m_friendCutEnd.SetActive(false);
	}

	public bool CutStart(int milliSec, int animeType) {
		// Fires once per Init. With start 1500, calls at 1000 return false, at 1600 return true,
		// and at 2000 return false because the flag is set.
		if (m_cutStartNum <= milliSec && !m_catStartFlg) {
			this.m_catStartFlg = true;

			// Turning the object off before on makes it go through activation even when it is
			// already active.
			m_friendCutStart.SetActive (false);
			m_friendCutStart.SetActive (true);

			// The format fills in animeType as two digits: userType 1 with animeType 3 plays
			// "FriendAppealIn03_AN".
			m_friendCutStart.transform.GetComponent<Animator> ().Play (string.Format (m_cutStartAnimeName[m_userType] , animeType));

			return true;	// 画像表示

		} else {
			return false;
		}

	}
	public bool CutEnd(int milliSec, int animeType) {

		if (m_cutEndNum <= milliSec && !m_catEndFlg) {
			this.m_catEndFlg = true;

			m_friendCutEnd.SetActive (false);
			m_friendCutEnd.SetActive (true);

			// Unlike CutStart, animeType is unused here and the state name is taken as it stands.
			m_friendCutEnd.transform.GetComponent<Animator> ().Play (m_cutEndAnimeName[m_userType] );

			// The child must exist by this name, or the lookup yields null and the chain throws. A
			// point of 20 shows "+20".
			m_friendCutEnd.transform.FindChild ("F_PointNumber").transform.GetComponent<tk2dTextMesh> ().text = "+" + m_friendPoint;

			return true;	// 画像表示

		} else {
			return false;
		}

	}

	public int GetFriendScore()
	{
		return m_friendPoint;
	}


}
