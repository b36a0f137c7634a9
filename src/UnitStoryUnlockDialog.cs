using UnityEngine;

/// <summary>
/// Story unlock pop-up: tells that a new event story was opened; OK closes it and runs the
/// callback.
/// </summary>
public class UnitStoryUnlockDialog : MonoBehaviour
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

	/// <summary>
	/// argFlag is the event story flag of the reply (non-zero: a story was unlocked).
	/// </summary>
	public void DrawEventStory(int argFlag, onComplete argCallback)
	{
		InitObject();
		m_callback = argCallback;
		SingletonMonoBehaviour<GlobalManager>.Instance.g_dialogOpenCount++;
		m_isOpen = true;
		transform.FindChild("W_Dialog/F_DialogText").GetComponent<TextMesh>().text = DialogTextData.TextData[(int)DialogTextData.DialogTextIndex.DIALOG_EVENTSTORYOPEN];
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
