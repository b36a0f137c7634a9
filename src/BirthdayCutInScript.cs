/*
 * Init stores the cut-in text, shows it with each <BR> turned into a line break, and sets the
 * birthday flag only when the text is not empty; LoadCheck reports whether Init has run, and
 * CutInStart plays the animation.
 */
using UnityEngine;

/// <summary>
/// 誕生日カットイン（PR_BirthdayCutIn）
/// ニュースの誕生日文字列を受け取り、空でなければホーム初回表示時にカットインを出す
/// </summary>
public class BirthdayCutInScript : MonoBehaviour
{
	//カットインの文字列
	private string m_text;

	//誕生日フラグ
	private bool m_birthdayFlg;

	//準備完了フラグ
	private bool m_loadFlg;

	/// <summary>
	/// 初期化（誕生日でなければ空文字）
	/// </summary>
	public void Init(string text)
	{
		m_text = text;
		m_birthdayFlg = !string.IsNullOrEmpty(text);
		// For empty or null text the label is cleared, so nothing shows even if CutInStart is
		// called.
		transform.FindChild("F_BirthdayText").GetComponent<TextMesh>().text = m_birthdayFlg ? m_text.Replace("<BR>", "\n") : string.Empty;
		m_loadFlg = true;
	}

	public bool LoadCheck()
	{
		return m_loadFlg;
	}

	public bool GetBirthdayFlg()
	{
		return m_birthdayFlg;
	}

	/// <summary>
	/// カットイン開始
	/// </summary>
	public void CutInStart()
	{
		GetComponent<Animator>().Play("BirthdayCutIn_AN");
	}
}
