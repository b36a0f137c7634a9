/*
 * Shows a text input dialog from DialogS_0006 and copies the entered text into a caller's
 * TextMesh. init must run before draw: it instantiates the prefab, finds the labels, buttons and
 * input text, wires both buttons and hides the dialog. draw resets the buttons, clears every
 * field, remembers the target TextMesh and raises the shared open-dialog count. Yes copies the
 * InputField value into that TextMesh and No leaves it unchanged; both lower the count and play
 * the out animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class InputDialog : MonoBehaviour {

	/// <summary>
	/// draw handles UserName differently from the others; the remaining types share the default
	/// layout.
	/// </summary>
	public enum DialogType {
		UserName		= 1,
		UserNameProf	= 2,
		UnitName		= 3,
		Message			= 4,
	}

	private enum InputObjData {
		F_Title,
		F_Sub,
		F_ErrorText,
		B_DialogNo,
		B_DialogYes,
		InputField,
		max,
	}

	private GameObject[]	m_inputObj;
	private GameObject		m_base;
	private TextMesh		m_textMesh;
	private int[]			m_maxStrNum = new int[]{8, 8, 12, 10};

	private BGMEffectManager	m_soundManager;

	/// <summary>
	/// Set in draw and cleared by the first click, so a second click neither plays a sound nor
	/// lowers the count again.
	/// </summary>
	private bool			m_isOpen;

	public delegate void onComplete(string name);

	// Start is called just before any of the Update methods is called the first time.
	void Start () {
		m_soundManager = GameObject.Find("SoundManager").GetComponent<BGMEffectManager>();
	}

	public void init ( UnityEngine.GameObject parent ) {
		
		m_base = (GameObject)Instantiate(Resources.Load("Prefabs/Common/DialogS_0006"));
		m_inputObj = new GameObject[((int)InputObjData.max)];
		m_inputObj[(int)InputObjData.F_Title]		= m_base.transform.FindChild("Contents/F_Title").gameObject;
		m_inputObj[(int)InputObjData.F_Sub]			= m_base.transform.FindChild("Contents/F_Sub").gameObject;
		m_inputObj[(int)InputObjData.F_ErrorText]	= m_base.transform.FindChild("Contents/F_ErrorText").gameObject;
		m_inputObj[(int)InputObjData.B_DialogNo]	= m_base.transform.FindChild("Contents/B_DialogNo").gameObject;
		m_inputObj[(int)InputObjData.B_DialogYes]	= m_base.transform.FindChild("Contents/B_DialogYes").gameObject;
		// Points at the Text child of the InputField under the Canvas. The typed value is read
		// from the parent InputField, since the Text shows only the visible part.
		m_inputObj[(int)InputObjData.InputField]	= m_base.transform.FindChild("Canvas/InputField/Text").gameObject;

		m_inputObj[(int)InputObjData.B_DialogNo].transform.GetComponent<tk2dUIItem>().OnClick += delegate {
			clickButton("B_DialogNo");
		};
		
		m_inputObj[(int)InputObjData.B_DialogYes].transform.GetComponent<tk2dUIItem>().OnClick += delegate {
			clickButton("B_DialogYes");
		};

		m_base.SetActive(false);
	}
	
	public void draw(TextMesh textMesh, int dialogType) {
	
		GlobalManager.Instance.g_dialogOpenCount++;
		m_isOpen = true;

		string title = string.Empty;
		string sub   = string.Empty;
		
		// Reset on every draw. A UserName call hides No and centres Yes at x 0, and the next call
		// of another type shows No again and moves Yes back to x 1.75.
		m_inputObj[(int)InputObjData.B_DialogNo].SetActive(true);
		m_inputObj[(int)InputObjData.B_DialogYes].transform.localPosition = new Vector3(1.75f, -1.6f, -0.1999998f);

		if( dialogType == (int)DialogType.UserName ) {
			m_inputObj[(int)InputObjData.B_DialogNo].SetActive(false);
			m_inputObj[(int)InputObjData.B_DialogYes].transform.localPosition = new Vector3(0, -1.6f, -0.1999998f);
		}
		else if( dialogType == (int)DialogType.UserNameProf ) {

		}
		else if( dialogType == (int)DialogType.UnitName ) {

		}
		else if( dialogType == (int)DialogType.Message ) {

		}

		// No branch assigns title or sub, so both labels end up empty for every type.
		m_inputObj[(int)InputObjData.F_Title].GetComponent<TextMesh>().text  = title;
		m_inputObj[(int)InputObjData.F_Sub].GetComponent<TextMesh>().text    = sub;
		// Both the display Text and the InputField value are cleared, so an earlier entry does not
		// reappear.
		m_inputObj[(int)InputObjData.InputField].GetComponent<Text>().text   = string.Empty;
		m_inputObj[(int)InputObjData.InputField].transform.parent.GetComponent<InputField>().text = string.Empty;
		m_inputObj[(int)InputObjData.F_ErrorText].GetComponent<TextMesh>().text = string.Empty;

		// Only the reference is kept here; the TextMesh is written later, when Yes is clicked.
		m_textMesh = textMesh;

		// dialogIn
		m_base.SetActive(true);
		m_base.GetComponent<Animator>().Play("DialogIn_AN");
	}

	private void clickButton(string name) {
		if( !m_isOpen ) {
			return;
		}
		m_isOpen = false;
		UnityEngine.Debug.Log(name);

		if( name == "B_DialogNo" ) {
			//SE
			m_soundManager.EffectAudioPlayName( GlobalManager.Instance.GetSeFilename(3), false, 100, 0 );
		}
		else if( name == "B_DialogYes" ) {

			//SE
			m_soundManager.EffectAudioPlayName( GlobalManager.Instance.GetSeFilename(2), false, 100, 0 );

			string text = string.Empty;
			// The whole InputField value, empty if nothing was typed, goes to the TextMesh from
			// the latest draw.
			text = m_inputObj[(int)InputObjData.InputField].transform.parent.GetComponent<InputField>().text;
		
			UnityEngine.Debug.Log("text = "+text);
			m_textMesh.text = text;
		}
		
		// dialogOut
		GlobalManager.Instance.g_dialogOpenCount--;

		m_base.GetComponent<Animator>().Play("DialogOut_AN");
	}	
}
