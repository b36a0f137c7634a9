/*
 * Shows the result of a tutorial gacha draw as lines of idol name and dress name, and passes the
 * player's choice to one of two callbacks. The buttons are wired on the first Draw. Each Draw
 * raises GlobalManager's g_dialogOpenCount. The first button press afterwards lowers the count,
 * plays a sound, starts the out animation and runs the matching callback.
 */
using UnityEngine;

/// <summary>
/// Tutorial gacha result dialog: lists the drawn dresses and offers "draw again" or "decide".
/// </summary>
public class TutorialGachaDialog : MonoBehaviour
{
	public delegate void onComplete();

	private onComplete m_againCallback;
	private onComplete m_decideCallback;
	private BGMEffectManager m_soundManager;
	private bool m_initFlag;
	private bool m_isOpen;

	private void InitObject()
	{
		if (m_initFlag)
		{
			return;
		}
		// The flag makes this run once, so repeated Draw calls do not attach the click handlers
		// twice.
		m_initFlag = true;
		m_soundManager = GameObject.Find("SoundManager").GetComponent<BGMEffectManager>();
		transform.FindChild("W_Dialog/B_Again").GetComponent<tk2dUIItem>().OnClick += delegate() { ButtonClick("again"); };
		transform.FindChild("W_Dialog/B_Decide").GetComponent<tk2dUIItem>().OnClick += delegate() { ButtonClick("decide"); };
	}

	public void Draw(DressGachaData[] argDressData, onComplete argAgainCallback, onComplete argDecideCallback)
	{
		InitObject();
		SingletonMonoBehaviour<GlobalManager>.Instance.g_dialogOpenCount++;
		m_isOpen = true;
		m_againCallback = argAgainCallback;
		m_decideCallback = argDecideCallback;

		string names = string.Empty;
		// A null array leaves the text empty.
		for (int i = 0; argDressData != null && i < argDressData.Length; i++)
		{
			names += IdolNameTextData.IdolName[argDressData[i].ddIi] + " " + argDressData[i].ddDn + "\n";
		}
		transform.FindChild("W_Dialog/F_DialogText").GetComponent<TextMesh>().text = names;
		transform.GetComponent<Animator>().Play("DialogIn_AN");
	}

	private void ButtonClick(string name)
	{
		if (!m_isOpen)
		{
			return;
		}
		// Cleared first, so a second press before the dialog is drawn again is ignored and the
		// count is lowered only once.
		m_isOpen = false;
		m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(2), false, 100, 0);
		SingletonMonoBehaviour<GlobalManager>.Instance.g_dialogOpenCount--;
		transform.GetComponent<Animator>().Play("DialogOut_AN");
		if (name == "again" && m_againCallback != null)
		{
			m_againCallback();
		}
		else if (name == "decide" && m_decideCallback != null)
		{
			m_decideCallback();
		}
	}
}
