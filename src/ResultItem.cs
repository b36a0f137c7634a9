/*
 * Fills the second result page's three idol slots from the unit in the game result, hiding slots
 * with no idol, and sets the unit name only for battle results. Start finds the page root, so it
 * must have run before Draw, and Init must supply the response.
 */
using UnityEngine;

/// <summary>
/// リザルト2ページ目（詳しく見る）：ユニットのアイドルごとの詳細
/// </summary>
public class ResultItem : MonoBehaviour
{
	private const int IDOL_MAX = 3;

	private GameResultResponse	m_gameResultResponse;
	private bool				m_isBattle;
	private GameObject			m_baseObj;

	private void Start()
	{
		m_baseObj = GameObject.Find("UICamera/Anchor/Result/Result2").gameObject;
	}

	/// <summary>
	/// 初期化（isBattle: バトルからの遷移）
	/// </summary>
	public void Init(GameResultResponse gameResultResponse, bool isBattle)
	{
		m_gameResultResponse = gameResultResponse;
		m_isBattle = isBattle;
	}

	/// <summary>
	/// 表示：ユニットの各アイドルの名前・レベル・アピールポイント
	/// </summary>
	public void Draw()
	{
		UnitData unitData = m_gameResultResponse.grresUd;
		for(int i = 0; i < IDOL_MAX; i++)
		{
			GameObject idolObj = m_baseObj.transform.FindChild("Idol" + (i + 1)).gameObject;
			if(unitData == null || unitData.udId == null || i >= unitData.udId.Length)
			{
				idolObj.SetActive(false);
				continue;
			}
			IdolAllData idol = unitData.udId[i];
			idolObj.SetActive(true);
			// idIi indexes IdolNameTextData.IdolName directly, so it must be a valid index into
			// that table.
			idolObj.transform.FindChild("F_IdolName").GetComponent<TextMesh>().text = IdolNameTextData.IdolName[idol.idIi];
			idolObj.transform.FindChild("F_Level").GetComponent<tk2dTextMesh>().text = "Lv" + idol.idIl;
			// The appeal shown is the sum of three stats; e.g. 100, 200 and 300 display as 600.
			idolObj.transform.FindChild("F_Appeal").GetComponent<tk2dTextMesh>().text = string.Empty + (idol.idItap + idol.idItabp + idol.idItalp);
		}
		// バトルからの遷移ではユニット名を表示
		m_baseObj.transform.FindChild("F_UnitName").GetComponent<TextMesh>().text =
			(m_isBattle && unitData != null && unitData.udUn != null && unitData.udUn.Length > 0) ? unitData.udUn[0] : string.Empty;
	}
}
