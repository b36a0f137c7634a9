/*
 * Shows the battle result panel on the first result page: hides the live-clear panel, places the
 * given character object, then fills per-round win or lose sprites and scores, the total result
 * and the battle points from the response. Start must run before Draw, since it finds the panel
 * root.
 */
using UnityEngine;

/// <summary>
/// バトルからのリザルト1ページ目：各対決の勝敗とスコア、総合結果
/// </summary>
public class ResultBattleScore : MonoBehaviour
{
	private const int ROUND_MAX = 3;

	private BattleResultResponse	m_battleResultResponse;
	private GameObject				m_centerBaseObj;

	private void Start()
	{
		m_centerBaseObj = GameObject.Find("UICamera/Anchor/Result/Result1").gameObject;
	}

	/// <summary>
	/// ライブからの遷移ではnull
	/// </summary>
	public void Init(BattleResultResponse battleResultResponse)
	{
		m_battleResultResponse = battleResultResponse;
	}

	public void Draw(GameObject charObj)
	{
		m_centerBaseObj.transform.FindChild("LiveClear").gameObject.SetActive(false);
		GameObject battleObj = m_centerBaseObj.transform.FindChild("BattleResult").gameObject;
		battleObj.SetActive(true);

		//キャラ表示
		charObj.transform.parent = battleObj.transform.FindChild("2DCharacter").transform;
		charObj.transform.localPosition = new Vector3(0, 0, 0.1f);
		charObj.SetActive(true);

		// With no response only the panel and the character are shown.
		if(m_battleResultResponse == null)
		{
			return;
		}

		// 対決ごとの勝敗（brresBor の行0が自分のユニット、列はアイドルの枠：対決は枠1,2,0の順、BattleGameScene2.order）
		for(int r = 0; r < ROUND_MAX && r < m_battleResultResponse.brresBor.GetLength(1); r++)
		{
			// Display round r uses slot (r+1)%3, so rounds 1, 2, 3 show slots 1, 2, 0.
			int i = (r + 1) % ROUND_MAX;
			GameObject roundObj = battleObj.transform.FindChild("Round" + (r + 1)).gameObject;
			// Only a value of 1 counts as a win; anything else shows the lose sprite.
			bool win = m_battleResultResponse.brresBor[0, i] == 1;
			SingletonMonoBehaviour<GlobalManager>.Instance.setTk2dSprite(roundObj.transform.FindChild("S_Result").GetComponent<tk2dSprite>(), win ? "Battle_Win_F" : "Battle_Lose_F", string.Empty);
			// Scores are optional; row 0 fills this player's score and row 1 the opponent's.
			if(m_battleResultResponse.brresBos != null && i < m_battleResultResponse.brresBos.GetLength(1))
			{
				roundObj.transform.FindChild("F_MyScore").GetComponent<tk2dTextMesh>().text = string.Empty + m_battleResultResponse.brresBos[0, i];
				roundObj.transform.FindChild("F_EnemyScore").GetComponent<tk2dTextMesh>().text = string.Empty + m_battleResultResponse.brresBos[1, i];
			}
		}

		// 総合結果（1:勝利 2:敗北）
		if(m_battleResultResponse.brresBr != null && m_battleResultResponse.brresBr.Length > 0)
		{
			// Only the first element is used, and any value other than 1 shows the total-lose
			// sprite.
			SingletonMonoBehaviour<GlobalManager>.Instance.setTk2dSprite(battleObj.transform.FindChild("S_TotalResult").GetComponent<tk2dSprite>(), m_battleResultResponse.brresBr[0] == 1 ? "Battle_TotalWin_F" : "Battle_TotalLose_F", string.Empty);
		}
		// 対戦ポイント
		if(m_battleResultResponse.brresBs != null && m_battleResultResponse.brresBs.Length > 0)
		{
			battleObj.transform.FindChild("F_BattlePoint").GetComponent<tk2dTextMesh>().text = string.Empty + m_battleResultResponse.brresBs[0];
		}
	}
}
