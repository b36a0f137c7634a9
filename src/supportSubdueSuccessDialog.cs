using UnityEngine;

/// <summary>
/// Pop-up after a raid boss that the player supported was defeated: the support points earned and
/// the names of the players who defeated the bosses. OK closes it and runs the callback.
/// </summary>
public class supportSubdueSuccessDialog : MonoBehaviour
{
	public delegate void onComplete();

	private onComplete m_callback;
	private BGMEffectManager m_soundManager;
	private bool m_initFlag;
	private bool m_isOpen;

	private void InitObject()
	{
		if (m_initFlag)
		{
			return;
		}
		m_initFlag = true;
		m_soundManager = GameObject.Find("SoundManager").GetComponent<BGMEffectManager>();
		transform.FindChild("W_Dialog/B_DialogOK").GetComponent<tk2dUIItem>().OnClick += delegate() { ButtonClick(); };
	}

	public void Draw(int argSupportPoint, string[] argSubdueList, onComplete argCallback)
	{
		InitObject();
		m_callback = argCallback;
		SingletonMonoBehaviour<GlobalManager>.Instance.g_dialogOpenCount++;
		m_isOpen = true;
		transform.FindChild("W_Dialog/F_Point").GetComponent<TextMesh>().text = DialogTextData.TextData[(int)DialogTextData.DialogTextIndex.DIALOG__CONTENT_GETSUPPORTPOINT] + " " + argSupportPoint;
		transform.FindChild("W_Dialog/F_NameList").GetComponent<TextMesh>().text = string.Join("\n", argSubdueList);
		transform.GetComponent<Animator>().Play("DialogIn_AN");
	}

	private void ButtonClick()
	{
		if (!m_isOpen)
		{
			return;
		}
		m_isOpen = false;
		m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(2), false, 100, 0);
		SingletonMonoBehaviour<GlobalManager>.Instance.g_dialogOpenCount--;
		transform.GetComponent<Animator>().Play("DialogOut_AN");
		if (m_callback != null)
		{
			m_callback();
		}
	}
}
