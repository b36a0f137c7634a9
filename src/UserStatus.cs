/*
 * Draws the player's jewel, energy, coin and battle-point counts in the top bar from a UserData
 * kept in GlobalManager. It also runs the battle-point recovery countdown. setUserData starts the
 * timer when points are below VS_POINT_MAX. Each Update subtracts the frame time; when the timer
 * runs out, it adds a point, restarts the timer while still under the maximum, and redraws. The
 * timer is static, so a countdown in progress carries on in the next scene's instance.
 */
using UnityEngine;

/// <summary>
/// 画面上部のユーザーステータス表示(GameObject "UIScripts")
/// ジュエル、活力、コイン、バトルポイント(討伐ポイント)を表示する。
/// </summary>
public class UserStatus : MonoBehaviour {
	// バトルポイント(討伐ポイント)の最大値
	public static int VS_POINT_MAX = 5;

	// ユーザーデータ(シーンをまたいで GlobalManager に保持する)
	private UserData m_userData
	{
		get{ return SingletonMonoBehaviour<GlobalManager>.Instance.g_userData; }
		set{ SingletonMonoBehaviour<GlobalManager>.Instance.g_userData = value; }
	}
	// サーバー時刻
	private string m_serverTime;
	// バトルポイント表示フラグ
	private bool m_vsPointFlg;
	// 討伐ポイント回復までの時間(秒)：最大未満の間、1つ EventScene.m_addSubjugateTime 秒で数える(シーンをまたいで続く)
	private static float m_subdueTime = 0.0f;
	// レイドボスの残り時間(秒)：ホームの応答に無いので 0
	private float m_raidBossTime = 0.0f;

	/// <summary>
	/// 初期化(vsPointFlg：バトルポイントを表示するか)
	/// </summary>
	public void init(bool vsPointFlg)
	{
		m_vsPointFlg = vsPointFlg;
		transform.FindChild("UserStatus/BattlePoint").gameObject.SetActive(m_vsPointFlg);
	}

	/// <summary>
	/// ユーザーデータを設定して表示する
	/// </summary>
	public void setUserData(UserData userData, string serverTime)
	{
		m_userData = userData;
		m_serverTime = serverTime;
		if(m_userData.udBp >= VS_POINT_MAX){
			m_subdueTime = 0.0f;
		}else if(m_subdueTime <= 0.0f){
			// A running countdown is kept rather than restarted, so fresh data does not reset
			// progress toward the next point.
			m_subdueTime = EventScene.m_addSubjugateTime;
		}
		Draw();
	}

	/// <summary>
	/// 討伐ポイントの回復時間を数え、終わったら1つ回復する
	/// </summary>
	private void Update()
	{
		if(m_subdueTime <= 0.0f){
			return;
		}
		m_subdueTime -= Time.deltaTime;
		if(m_subdueTime <= 0.0f){
			m_userData.udBp++;
			if(m_userData.udBp < VS_POINT_MAX){
				// Adds to the leftover negative time rather than resetting, so a long frame's
				// overshoot counts toward the next point. For example, -0.2 s left with a 300 s
				// period gives 299.8 s.
				m_subdueTime += EventScene.m_addSubjugateTime;
			}
			Draw();
		}
	}

	public UserData GetUserData()
	{
		return m_userData;
	}

	/// <summary>
	/// コインを増減して表示する(delta：増減量)
	/// </summary>
	public void SetCoin(int delta)
	{
		m_userData.udPm += delta;
		Draw();
	}

	public float GetSubdueTime()
	{
		return m_subdueTime;
	}

	public float GetRaidBossTime()
	{
		return m_raidBossTime;
	}

	/// <summary>
	/// 討伐ポイント(バトルポイント)
	/// </summary>
	public int GetSubduePoint()
	{
		return Mathf.Min(m_userData.udBp, VS_POINT_MAX);
	}

	/// <summary>
	/// スタミナ(バトルポイント)回復のためショップへ
	/// </summary>
	public void StaminaPlusShopMove()
	{
		FadeInOut.SceneChangeWaitFlagSetting(true);
		FadeInOut.LoadSceneFade("Shop", 0.5f, Color.white);
	}

	public void SetActive(bool flg)
	{
		transform.FindChild("UserStatus").gameObject.SetActive(flg);
	}

	private void Draw()
	{
		if(m_userData == null){
			return;
		}
		transform.FindChild("UserStatus/F_Jewel").GetComponent<tk2dTextMesh>().text = (m_userData.udCj + m_userData.udCjs).ToString();
		transform.FindChild("UserStatus/F_Energy").GetComponent<tk2dTextMesh>().text = m_userData.udEp + "/" + m_userData.udEpm;
		transform.FindChild("UserStatus/F_Coin").GetComponent<tk2dTextMesh>().text = m_userData.udPm.ToString();
		transform.FindChild("UserStatus/BattlePoint/F_BattlePoint").GetComponent<tk2dTextMesh>().text = GetSubduePoint() + "/" + VS_POINT_MAX;
	}
}
