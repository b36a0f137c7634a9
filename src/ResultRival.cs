/*
 * Fills the rival section of the result screen from a GameResultResponse. Start caches the child
 * objects under Result4 into m_rivalObj, so Start must have run before Init is called. Init then
 * picks the title sprite from the rdRt outcome, writes the time, damage and remaining-HP values,
 * and creates a Char2DManager character. DrawCheck reports whether Init found an outcome it could
 * show, and Draw only raises the OK button.
 */
using UnityEngine;
public class ResultRival : MonoBehaviour
{

	/// <summary>UIオブジェクト</summary>
	private GameObject m_centerBaseObj;
	/// <summary>
	/// Indexed by the RivalObj values; its length is RivalObj.MAX, which is 6.
	/// </summary>
	private GameObject[] m_rivalObj;
	
	/// <summary>シーン間引継ぎ用データ</summary>	
	private GameObject m_2DcharObj;	
	private GameResultResponse m_gameResultResponse;

	/// <summary>
	/// Stays false until Init runs, and is also false when rdRt is neither 1 nor 2; DrawCheck
	/// returns it.
	/// </summary>
	private bool m_drawCheck;

	/// <summary>UIオブジェクト定義</summary>
	private enum RivalObj
	{
		Character2D, 
		F_ResultTitle, 
		F_TImeLimitNumber, 
		F_DamageNumber,
		F_RemainingNumber,
		RivalGauge,
		MAX
	}
	
	
	/***********************
		デフォルト関数
	***********************/	

	/// <summary>
	/// Start this instance.
	/// </summary>	
	private void Start () 
	{
		//変数初期化		
		m_centerBaseObj = GameObject.Find("UICamera/Anchor/Result/Result4").gameObject;
		
		//UIオブジェクトを取得	 	
		m_rivalObj = new GameObject[(int)RivalObj.MAX];
		// Each lookup is relative to Result4; if a child path is missing, FindChild yields null
		// and reading gameObject throws, which stops Start.
		m_rivalObj[(int)RivalObj.Character2D]	=m_centerBaseObj.transform.FindChild ("2DCharacter").gameObject;
		m_rivalObj[(int)RivalObj.F_ResultTitle]	=m_centerBaseObj.transform.FindChild ("F_ResultTitle").gameObject;
		m_rivalObj[(int)RivalObj.F_TImeLimitNumber]	=m_centerBaseObj.transform.FindChild ("TImeLimit/F_TImeLimitNumber").gameObject;
		m_rivalObj[(int)RivalObj.F_DamageNumber]=m_centerBaseObj.transform.FindChild ("Damage/F_DamageNumber").gameObject;
		m_rivalObj[(int)RivalObj.F_RemainingNumber]=m_centerBaseObj.transform.FindChild ("Remaining/F_RemainingNumber").gameObject;
		m_rivalObj[(int)RivalObj.RivalGauge]	=m_centerBaseObj.transform.FindChild ("Remaining/RivalGauge").gameObject;
	}
	
	
	/// <summary>
	/// Update this instance.
	/// </summary>	
	private void Update () 
	{
		
	}
		
	
	/// <summary>
	/// 初期処理.
	/// </summary>	
	public void Init(GameResultResponse gameResultResponse) 
	{
		m_gameResultResponse = gameResultResponse;

		RivalData resultRd = gameResultResponse.grresRd;

		// Set before the branch so that only the fall-through case below clears it.
		m_drawCheck = true;
		//リタイア失敗ならそのまま
		if(resultRd.rdRt == 2)
		{
			GlobalManager.Instance.setTk2dSprite(m_rivalObj[(int)RivalObj.F_ResultTitle].GetComponent<tk2dSprite>(), "Result_RivalRepelFailure_F", string.Empty);
		}
		//リタイア成功なら勝利
		else if (resultRd.rdRt == 1)
		{
			GlobalManager.Instance.setTk2dSprite(m_rivalObj[(int)RivalObj.F_ResultTitle].GetComponent<tk2dSprite>(), "Result_RivalRepelSuccess_F", string.Empty);
		}
		else
		{
			m_drawCheck = false;
			// Returning here leaves the number fields, the gauge and the character untouched.
			return;
		}

		m_rivalObj[(int)RivalObj.F_TImeLimitNumber].GetComponent<TextMesh>().text 
			= GlobalManager.Instance.getTimeText(m_gameResultResponse.cresSt, resultRd.rdRet);
		
		m_rivalObj[(int)RivalObj.F_DamageNumber].GetComponent<tk2dTextMesh>().text 
			= "100";

		// Shows current over maximum HP; for example, rdRhp 30 and rdRmhp 120 give "30/120".
		m_rivalObj[(int)RivalObj.F_RemainingNumber].GetComponent<tk2dTextMesh>().text 
			= "" + resultRd.rdRhp + "/" + resultRd.rdRmhp; 
		
		// Uses float division, so 30 of 120 fills the bar to 0.25; an rdRmhp of 0 gives infinity
		// or NaN instead of an exception.
		m_rivalObj[(int)RivalObj.RivalGauge].GetComponent<tk2dUIProgressBar>().Value
			= (float)resultRd.rdRhp / (float)resultRd.rdRmhp;

		m_2DcharObj = new GameObject();
		m_2DcharObj.transform.parent = m_rivalObj[(int)RivalObj.Character2D].transform;
		// Every Init call creates another child, placed at z -10 inside the Character2D frame.
		m_2DcharObj.transform.localPosition = new Vector3(0, 0, -10);
		m_2DcharObj.layer = LayerMask.NameToLayer("UI");
		m_2DcharObj.name = "Character";
		m_2DcharObj.AddComponent<Char2DManager>();
		
		//表情変更
		m_2DcharObj.GetComponent<Char2DManager>().Init(resultRd.rdRc, 1, 0);

	}
	
	/// <summary>
	/// 描画
	/// </summary>	
	public void Draw () 
	{
		//バナー表示削除
		GameObject banerObject = GameObject.Find("UICamera/Anchor/Result/B_OK");
		// B_OK is looked up by path on each call; no rival values are touched here.
		banerObject.GetComponent<Animator>().Play("ResultButtonUp_AN");
	}
	
	/// <summary>
	/// 初期処理が完了しているかを確認する関数
	/// </summary>
	public bool DrawCheck ()
	{
		return m_drawCheck;
	}

}
