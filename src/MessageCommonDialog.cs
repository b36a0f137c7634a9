/*
 * Drives one reusable in-game dialog whose layout is picked by m_dialogType. Start sizes the text
 * slots from DialogTextMaxNumber, then InitViewType finds the child buttons and TextMesh objects
 * for that layout and routes each button's click into ButtonClick with a ButtonType. A Draw…
 * method fills the slots, stores the callbacks, plays an animation, sets m_openFlag and increments
 * the global g_dialogOpenCount. A button press plays a sound effect, runs the matching stored
 * callback and then calls CloseDialog, which decrements the count once and plays the out
 * animation.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Draw methods index m_textMesh and play m_animator, both set in Start, so they only work once
/// Start has run on this object.
/// </summary>
public class MessageCommonDialog : MonoBehaviour
{
	/// <summary>
	/// Passed to ButtonClick as an int; each value picks a sound effect and which stored callback
	/// runs.
	/// </summary>
	public enum ButtonType
	{
		OK,
		CANCEL,
		CLOSE,
		USE_SAKURA,
		USE_ITEM,
	}

	/// <summary>
	/// Each value indexes m_animationTypeStr, so the two must keep the same order.
	/// </summary>
	public enum AnimationType
	{
		WAIT,
		IN,
		OUT,
		WAIT2,
	}
	
	//桜格納用必要数
	public enum DialogSakuraInfoTextType
	{
		TITLE,
		SAKURA_NOW,
		SAKURA_NEXT,
		RECOVERY_TITLE,
		RECOVERY_NOW,
		RECOVERY_NEXT,
		RECOVERY_MAX,
		SUB_TITLE1,
		SUB_TITLE2,
		SUB_TITLE3,
		
	}
	
	/// <summary>
	/// The numeric value of each member indexes DialogTextMaxNumber, so inserting or reordering
	/// members needs a matching change in that array.
	/// </summary>
	public enum DialogType
	{
		DIALOG_001,
		DIALOG_002,
		DIALOG_003,
		DIALOG_403,
		DIALOG_409,
		WEB_VIEW,
		DIALOG_013,
		DIALOG_014,
		DIALOG_018,
		DIALOG_015,
		DIALOG_016,
	}

	/// <summary>
	/// Slot indices 0 to 3 into m_textMesh for layouts that use plain numbered text fields.
	/// </summary>
	public enum DialogTextType
	{
		ONE,
		TWO,
		THREE,
		FOUR,
		NON,
	}
	
	/// <summary>
	/// Chosen in the Inspector for DIALOG_016 only; it decides which of the OK and Cancel buttons
	/// stay visible and what they report.
	/// </summary>
	public enum Dialog0016SettingType
	{
		OK_BTN,
		CANCEL_BTN,
		ALL_BTN,
	}
	
	/// <summary>
	/// Every stored callback is optional; ButtonClick checks each for null before calling it.
	/// </summary>
	public delegate void onComplete ();
	/// <summary>
	/// Run by an OK press; set by most Draw methods but left untouched by DrawDialogRecovery,
	/// DrawDialogWeb and DrawDialogMySakuraJemInof, so it keeps whatever a previous draw stored.
	/// </summary>
	private onComplete m_callback;
	private onComplete m_canselCallback;
	private onComplete m_useSakuraCallback;
	private onComplete m_useItemCallback;
	private WebViewScript m_webViewScript;
	
	/// <summary>
	/// Animator state names, indexed by AnimationType.
	/// </summary>
	private string[] m_animationTypeStr = new string[]{"DialogWait_AN", "DialogIn_AN", "DialogOut_AN", "DialogWait2_AN"};
	
	/// <summary>
	/// Number of TextMesh slots per DialogType, in DialogType order: DIALOG_403 gets 4, DIALOG_014
	/// gets 10, DIALOG_018, DIALOG_015 and DIALOG_016 get 4, the rest 1. Each slot index written in
	/// InitViewType must be below this count.
	/// </summary>
	private int [] DialogTextMaxNumber = new int[]
	{
		1,
		1,
		1,
		4,
		1,
		1,
		1,
		10,
		4,
		4,
		4
	};

	private Animator m_animator;
	private BGMEffectManager m_soundManager;
	/// <summary>
	/// Set before Start runs, since Start reads it once to size and wire the dialog.
	/// </summary>
	public DialogType m_dialogType;
	public Dialog0016SettingType m_dialog16BtnType;
	private TextMesh[] m_textMesh;
	private int m_maxTextIndex;
	/// <summary>
	/// True between a Draw call and CloseDialog; it keeps a second close from decrementing
	/// g_dialogOpenCount again.
	/// </summary>
	private bool m_openFlag;
	
	void Start()
	{
		// For example DIALOG_014 has value 7, so this reads 10 and the array gets slots 0 to 9.
		m_maxTextIndex = DialogTextMaxNumber[(int)m_dialogType];
		m_textMesh = new TextMesh[m_maxTextIndex];
		m_animator = this.GetComponent<Animator> ();
		// Looks up the sound object by name each time a dialog starts; ButtonClick needs it for
		// every press.
		m_soundManager = GameObject.Find("SoundManager").GetComponent<BGMEffectManager>();

		InitViewType();
	}
	
	/// <summary>
	/// Each case subscribes ButtonClick to its buttons' OnClick and fills m_textMesh slots from
	/// fixed child paths, so a prefab whose child names differ from these paths fails here.
	/// </summary>
	private void InitViewType()
	{
		switch(m_dialogType)
		{
			case DialogType.DIALOG_001:
				//CLOSE
				this.transform.FindChild("W_Dialog/B_DialogClose").gameObject.transform.GetComponent<tk2dUIItem>().OnClick += ()=>ButtonClick((int)ButtonType.CLOSE);
				
				//TEXT
				m_textMesh[(int)DialogTextType.ONE] = this.transform.FindChild("W_Dialog/F_DialogText").GetComponent<TextMesh>();
				break;

			case DialogType.DIALOG_002:
				//OK
				this.transform.FindChild("W_Dialog/B_DialogOk").gameObject.transform.GetComponent<tk2dUIItem>().OnClick += ()=>ButtonClick((int)ButtonType.OK);

				//TEXT
				m_textMesh[(int)DialogTextType.ONE] = this.transform.FindChild("W_Dialog/F_DialogText").GetComponent<TextMesh>();
				break;
			
			case DialogType.DIALOG_003:
				//OK
				this.transform.FindChild("W_Dialog/B_DialogOk").gameObject.transform.GetComponent<tk2dUIItem>().OnClick += ()=>ButtonClick((int)ButtonType.OK);
				
				//CNCEL
				this.transform.FindChild("W_Dialog/B_DialogCancel").gameObject.transform.GetComponent<tk2dUIItem>().OnClick += ()=>ButtonClick((int)ButtonType.CANCEL);

				//TEXT
				m_textMesh[(int)DialogTextType.ONE] = this.transform.FindChild("W_Dialog/F_DialogText").GetComponent<TextMesh>();
				break;
			
			case DialogType.DIALOG_403:
				//CLOSE
				this.transform.FindChild("W_Dialog/B_DialogClose").gameObject.transform.GetComponent<tk2dUIItem>().OnClick += ()=>ButtonClick((int)ButtonType.CLOSE);
				
				//TEXT
				m_textMesh[(int)DialogSakuraInfoTextType.TITLE] = this.transform.FindChild("W_Dialog/F_Title1").GetComponent<TextMesh>();
				m_textMesh[(int)DialogSakuraInfoTextType.SAKURA_NOW] = this.transform.FindChild("W_Dialog/F_TitleDetail1").GetComponent<TextMesh>();
				m_textMesh[(int)DialogSakuraInfoTextType.SAKURA_NEXT] = this.transform.FindChild("W_Dialog/F_Title2").GetComponent<TextMesh>();
				m_textMesh[(int)DialogSakuraInfoTextType.RECOVERY_TITLE] = this.transform.FindChild("W_Dialog/F_TitleDetail2").GetComponent<TextMesh>();
				break;
			
			case DialogType.DIALOG_409:
				//OK
				this.transform.FindChild("W_Dialog/B_DialogOk").gameObject.transform.GetComponent<tk2dUIItem>().OnClick += ()=>ButtonClick((int)ButtonType.OK);

				//TEXT
				m_textMesh[(int)DialogTextType.ONE] = this.transform.FindChild("W_Dialog/F_DialogText").GetComponent<TextMesh>();
				break;
			
			case DialogType.WEB_VIEW:
				//CLOSE
				this.transform.FindChild("W_Dialog/B_DialogClose").gameObject.transform.GetComponent<tk2dUIItem>().OnClick += ()=>ButtonClick((int)ButtonType.OK);
				this.transform.FindChild("W_Dialog/B_DialogAgree").gameObject.transform.GetComponent<tk2dUIItem>().OnClick += ()=>ButtonClick((int)ButtonType.OK);
				this.transform.FindChild("W_Dialog/B_DialogDisAgree").gameObject.transform.GetComponent<tk2dUIItem>().OnClick += ()=>ButtonClick((int)ButtonType.CANCEL);
				
				// Kept only for this layout; OpenUrl and CloseDialog use it.
				m_webViewScript = GameObject.Find("WebScripts").GetComponent<WebViewScript>();
				
				//TEXT
				m_textMesh[(int)DialogTextType.ONE] = this.transform.FindChild("W_Dialog/F_TitleText").GetComponent<TextMesh>();
				break;
			
			// Three buttons each reach a different stored callback: cancel, m_useSakuraCallback
			// and m_useItemCallback.
			case DialogType.DIALOG_013://OK USED ITEM CANCEL
				//CANCEL
				this.transform.FindChild("W_Dialog/B_DialogCancel").gameObject.transform.GetComponent<tk2dUIItem>().OnClick += ()=>ButtonClick((int)ButtonType.CANCEL);
				
				//USE JEM
				this.transform.FindChild("W_Dialog/B_DialogJemUse").gameObject.transform.GetComponent<tk2dUIItem>().OnClick += ()=>ButtonClick((int)ButtonType.USE_SAKURA);
				
				//USE ITEM
				this.transform.FindChild("W_Dialog/B_DialogItemUse").gameObject.transform.GetComponent<tk2dUIItem>().OnClick += ()=>ButtonClick((int)ButtonType.USE_ITEM);
				
				//TEXT
				m_textMesh[(int)DialogTextType.ONE] = this.transform.FindChild("W_Dialog/F_DialogText").GetComponent<TextMesh>();
				break;
			
			case DialogType.DIALOG_014:
					
				//OK
				this.transform.FindChild("W_Dialog/B_DialogOK").gameObject.transform.GetComponent<tk2dUIItem>().OnClick += ()=>ButtonClick((int)ButtonType.OK);
				
				//CANCEL
				this.transform.FindChild("W_Dialog/B_DialogCancel").gameObject.transform.GetComponent<tk2dUIItem>().OnClick += ()=>ButtonClick((int)ButtonType.CANCEL);
				
				//TEXT
				m_textMesh[(int)DialogTextType.ONE] = this.transform.FindChild("W_Dialog/F_DialogText").GetComponent<TextMesh>();
				
				// Slots 1 to 7 are named with DialogSakuraInfoTextType; slot 0 above is also
				// TITLE, and slots 8 and 9 stay empty.
				m_textMesh[(int)DialogSakuraInfoTextType.SAKURA_NOW] = this.transform.FindChild("W_Dialog/FallObjecta/F_Number_L").GetComponent<TextMesh>();
				m_textMesh[(int)DialogSakuraInfoTextType.SAKURA_NEXT] = this.transform.FindChild("W_Dialog/FallObjecta/F_Number_R").GetComponent<TextMesh>();
				
				m_textMesh[(int)DialogSakuraInfoTextType.RECOVERY_TITLE] = this.transform.FindChild("W_Dialog/RecoveryObject/F_SubName").GetComponent<TextMesh>();
				m_textMesh[(int)DialogSakuraInfoTextType.RECOVERY_NOW] = this.transform.FindChild("W_Dialog/RecoveryObject/F_Number_L").GetComponent<TextMesh>();
				m_textMesh[(int)DialogSakuraInfoTextType.RECOVERY_NEXT] = this.transform.FindChild("W_Dialog/RecoveryObject/F_Number_R").GetComponent<TextMesh>();
				m_textMesh[(int)DialogSakuraInfoTextType.RECOVERY_MAX] = this.transform.FindChild("W_Dialog/RecoveryObject/F_Number").GetComponent<TextMesh>();
				m_textMesh[(int)DialogSakuraInfoTextType.SUB_TITLE1] = this.transform.FindChild("W_Dialog/F_RepletionText1").GetComponent<TextMesh>();
				// Only the first of the three repletion texts gets a slot; the other two are
				// hidden once here.
				this.transform.FindChild("W_Dialog/F_RepletionText2").gameObject.SetActive (false);
				this.transform.FindChild("W_Dialog/F_RepletionText3").gameObject.SetActive (false);
				break;
			
			case DialogType.DIALOG_018:
					
				//OK
				this.transform.FindChild("W_Dialog/B_DialogOK").gameObject.transform.GetComponent<tk2dUIItem>().OnClick += ()=>ButtonClick((int)ButtonType.OK);
				
				//TEXT
				m_textMesh[(int)DialogTextType.ONE] = this.transform.FindChild("W_Dialog/F_DialogText").GetComponent<TextMesh>();
				
				// The SAKURA_NOW slot here holds a name field and RECOVERY_TITLE the left number,
				// so DrawDialogRecoveryEnd's TWO, THREE and FOUR slots land on name, right number
				// and left number in this layout.
				m_textMesh[(int)DialogSakuraInfoTextType.SAKURA_NOW] = this.transform.FindChild("W_Dialog/ChangeContent/F_SubName").GetComponent<TextMesh>();
				m_textMesh[(int)DialogSakuraInfoTextType.SAKURA_NEXT] = this.transform.FindChild("W_Dialog/ChangeContent/F_Number_R").GetComponent<TextMesh>();
				m_textMesh[(int)DialogSakuraInfoTextType.RECOVERY_TITLE] = this.transform.FindChild("W_Dialog/ChangeContent/F_Number_L").GetComponent<TextMesh>();
				break;
			
			// The close button reports CANCEL, so it runs the cancel callback that
			// DrawDialogMySakuraJemInof stores.
			case DialogType.DIALOG_015://CLOSE INFO
				//CLOSE
				this.transform.FindChild("W_Dialog/B_DialogClose").gameObject.transform.GetComponent<tk2dUIItem>().OnClick += ()=>ButtonClick((int)ButtonType.CANCEL);

				// The three labels are fixed at setup by joining two CommonTextData entries; only
				// the number fields are filled later.
				this.transform.FindChild("W_Dialog/JemTotal/F_SubName").GetComponent<TextMesh>().text = CommonTextData.TextData[28] + CommonTextData.TextData[25];
				this.transform.FindChild("W_Dialog/JemPay/F_SubName").GetComponent<TextMesh>().text = CommonTextData.TextData[30] + CommonTextData.TextData[25];
				this.transform.FindChild("W_Dialog/JemFree/F_SubName").GetComponent<TextMesh>().text = CommonTextData.TextData[29] + CommonTextData.TextData[25];

				//TEXT
				m_textMesh[(int)DialogSakuraInfoTextType.TITLE] = this.transform.FindChild("W_Dialog/JemTotal/F_Number").GetComponent<TextMesh>();
				m_textMesh[(int)DialogSakuraInfoTextType.SAKURA_NOW] = this.transform.FindChild("W_Dialog/JemPay/F_Number").GetComponent<TextMesh>();
				m_textMesh[(int)DialogSakuraInfoTextType.SAKURA_NEXT] = this.transform.FindChild("W_Dialog/JemFree/F_Number").GetComponent<TextMesh>();
				m_textMesh[(int)DialogSakuraInfoTextType.RECOVERY_TITLE] = this.transform.FindChild("W_Dialog/F_RepletionText").GetComponent<TextMesh>();
				break;
			
			// The OK and Cancel objects are looked up before the switch because every layout
			// option either moves, hides or wires them.
			case DialogType.DIALOG_016://OKCANCEL BUY
				GameObject _ok = this.transform.FindChild("W_Dialog/B_DialogOK").gameObject;
				GameObject _cancel = this.transform.FindChild("W_Dialog/B_DialogCancel").gameObject;
				
				switch(m_dialog16BtnType)
				{
					case Dialog0016SettingType.OK_BTN:
						// The single remaining button is moved to x = 0, keeping its y and z, so
						// it sits alone in the middle.
						_ok.transform.localPosition = new Vector3(0.0f, _ok.transform.localPosition.y, _ok.transform.localPosition.z);
						// In this layout the lone OK button reports CANCEL, so pressing it runs
						// the cancel callback, not the OK one.
						_ok.transform.GetComponent<tk2dUIItem>().OnClick += ()=>ButtonClick((int)ButtonType.CANCEL);
						_cancel.SetActive(false);
						break;
					
					case Dialog0016SettingType.CANCEL_BTN:
						_cancel.transform.localPosition = new Vector3(0.0f, _cancel.transform.localPosition.y, _cancel.transform.localPosition.z);
						_cancel.transform.GetComponent<tk2dUIItem>().OnClick += ()=>ButtonClick((int)ButtonType.CANCEL);
						_ok.SetActive(false);
						break;
					
					case Dialog0016SettingType.ALL_BTN:
						//OK
						_ok.transform.GetComponent<tk2dUIItem>().OnClick += ()=>ButtonClick((int)ButtonType.OK);
						
						//CANCEL
						_cancel.transform.GetComponent<tk2dUIItem>().OnClick += ()=>ButtonClick((int)ButtonType.CANCEL);
						// Neither button is moved here; both keep their prefab positions.
						break;
				}
				
			
				// These four slots are wired whatever m_dialog16BtnType is;
				// DrawDialogBuySakuraJemQuestion fills them.
				m_textMesh[(int)DialogSakuraInfoTextType.TITLE] = this.transform.FindChild("W_Dialog/F_DialogText").GetComponent<TextMesh>();
				m_textMesh[(int)DialogSakuraInfoTextType.SAKURA_NOW] = this.transform.FindChild("W_Dialog/F_DialogText2").GetComponent<TextMesh>();
				m_textMesh[(int)DialogSakuraInfoTextType.SAKURA_NEXT] = this.transform.FindChild("W_Dialog/JemTotal/F_SubName").GetComponent<TextMesh>();
				m_textMesh[(int)DialogSakuraInfoTextType.RECOVERY_TITLE] = this.transform.FindChild("W_Dialog/JemTotal/F_Number").GetComponent<TextMesh>();
				break;
			
		}
	}
	
	/// <summary>
	/// Acts only on DIALOG_403 and does nothing for other types. Each slot gets the string at the
	/// same index, so argTextStr needs at least m_textMesh.Length entries (4 for this type); extra
	/// strings are ignored.
	/// </summary>
	public void DrawDialog(onComplete argCallback, onComplete argCancelCallback, params string[] argTextStr)
	{
		if(m_dialogType == DialogType.DIALOG_403)
		{
			
			SingletonMonoBehaviour<GlobalManager>.Instance.g_dialogOpenCount++;
			
			m_animator.Play (m_animationTypeStr[(int)AnimationType.IN]);
			m_openFlag = true;
			
			m_callback = argCallback;
			m_canselCallback = argCancelCallback;

			for(int i=0;i<m_textMesh.Length;i++)
			{
				m_textMesh[i].text = argTextStr[i];
			}
		}

	}
	
	/// <summary>
	/// The counterpart of the params overload: it does nothing on DIALOG_403 and writes only slot 0
	/// for every other type.
	/// </summary>
	public void DrawDialog(string argTextStr, onComplete argCallback, onComplete argCancelCallback = null)
	{
		if(m_dialogType != DialogType.DIALOG_403)
		{
			
			SingletonMonoBehaviour<GlobalManager>.Instance.g_dialogOpenCount++;
			
			m_animator.Play (m_animationTypeStr[(int)AnimationType.IN]);
			m_openFlag = true;
			
			m_callback = argCallback;
			m_canselCallback = argCancelCallback;

			m_textMesh[0].text = argTextStr;
		}

	}
	
	/// <summary>
	/// Same as the string DrawDialog but with no type check and starting in the WAIT2 state instead
	/// of the IN animation.
	/// </summary>
	public void DrawDialogNoAnime(string argTextStr, onComplete argCallback, onComplete argCancelCallback = null)
	{

		SingletonMonoBehaviour<GlobalManager>.Instance.g_dialogOpenCount++;
		
		m_animator.Play (m_animationTypeStr[(int)AnimationType.WAIT2]);
		m_openFlag = true;
		
		m_callback = argCallback;
		m_canselCallback = argCancelCallback;

		m_textMesh[0].text = argTextStr;
	}
	
	/// <summary>
	/// Plain viewing mode: only the close button is shown. m_callback is not set here, so the close
	/// button runs whatever callback a previous draw left.
	/// </summary>
	public void DrawDialogWeb(string argTitle, string argUrl)
	{
		
		this.transform.FindChild("W_Dialog/B_DialogClose").gameObject.SetActive(true);
		this.transform.FindChild("W_Dialog/B_DialogAgree").gameObject.SetActive(false);
		this.transform.FindChild("W_Dialog/B_DialogDisAgree").gameObject.SetActive(false);
		
		SingletonMonoBehaviour<GlobalManager>.Instance.g_dialogOpenCount++;
		
		m_textMesh[(int)DialogTextType.ONE].text = argTitle;
	
		m_animator.Play (m_animationTypeStr[(int)AnimationType.WAIT2]);
		m_openFlag = true;
		// The page opens in a coroutine, so this method returns before the web view starts.
		StartCoroutine(OpenUrl(argUrl));

	}
	
	/// <summary>
	/// Agreement mode: the close button is hidden and agree and disagree are shown; agree runs the
	/// given callback, and disagree runs the cancel callback left from before, since none is set
	/// here.
	/// </summary>
	public void DrawDialogWebService(string argTitle, string argUrl, onComplete agree)
	{
		
		this.transform.FindChild("W_Dialog/B_DialogClose").gameObject.SetActive(false);
		this.transform.FindChild("W_Dialog/B_DialogAgree").gameObject.SetActive(true);
		this.transform.FindChild("W_Dialog/B_DialogDisAgree").gameObject.SetActive(true);
		
		SingletonMonoBehaviour<GlobalManager>.Instance.g_dialogOpenCount++;
		
		m_textMesh[(int)DialogTextType.ONE].text = argTitle;
		
		m_animator.Play (m_animationTypeStr[(int)AnimationType.WAIT2]);
		m_openFlag = true;
		m_callback = agree;
		StartCoroutine(OpenUrl(argUrl));
	}
	
	private IEnumerator OpenUrl(string argUrl)
	{
		yield return new WaitForSeconds(0.3f);

		// StartsWith here is case-sensitive, so an upper-case scheme does not match and still gets
		// the prefix added.
		bool _https = argUrl.StartsWith ("https://");
		bool _http = argUrl.StartsWith ("http://");

		if (!_https && !_http)//見つからなかった
		{
			m_webViewScript.StartWebView("http://" + argUrl, "WebViewObject");
		}
		else//見つかった
		{
			m_webViewScript.StartWebView(argUrl, "WebViewObject");
		}
	}

	/// <summary>
	/// Sets the three callbacks used by DIALOG_013's buttons and formats argText into text entry
	/// 114; m_callback is left as it was.
	/// </summary>
	public void DrawDialogRecovery(string argText, onComplete argSakuraCallback, onComplete argItemCallback, onComplete argCancelCallback = null)
	{

		SingletonMonoBehaviour<GlobalManager>.Instance.g_dialogOpenCount++;
		
		m_textMesh[(int)DialogTextType.ONE].text = string.Format(DialogTextData.TextData[114], argText);
		m_animator.Play (m_animationTypeStr[(int)AnimationType.IN]);
		m_openFlag = true;
		m_useSakuraCallback = argSakuraCallback;
		m_useItemCallback = argItemCallback;
		m_canselCallback = argCancelCallback;

	}
	
	/// <summary>
	/// argType picks the content: 0 and 3 show a value from udEp or udBp, 1 shows udBp, 2 shows
	/// dress values from argDressIncrease. The top numbers show udCj + udCjs before and after
	/// spending argUseSakuraNumber.
	/// </summary>
	public void DrawDialogRecoveryBySakura(
		int argType, 
		int argUseSakuraNumber,
		UserData argUserData, 
		onComplete argCallback, 
		onComplete argCancelCallback,
		int [] argDressIncrease = null)
	{

		SingletonMonoBehaviour<GlobalManager>.Instance.g_dialogOpenCount++;
		
		m_animator.Play (m_animationTypeStr[(int)AnimationType.IN]);
		m_openFlag = true;
		m_callback = argCallback;
		m_canselCallback = argCancelCallback;
		// Example: udCj 30 and udCjs 20 give 50, so with argUseSakuraNumber 5 the two fields read
		// 50 and 45, each followed by CommonTextData entry 5.
		int _max = argUserData.udCj + argUserData.udCjs;
		m_textMesh[(int)DialogSakuraInfoTextType.SAKURA_NOW].text = _max + CommonTextData.TextData[5];
		m_textMesh[(int)DialogSakuraInfoTextType.SAKURA_NEXT].text = (_max - argUseSakuraNumber)+ CommonTextData.TextData[5];

		// The layout is reset to the default on every call, because case 2 hides these parts and
		// moves them and case 1 may hide the numbers. A reused dialog would otherwise keep that layout.
		this.transform.FindChild("W_Dialog/RepletionBase").gameObject.SetActive(true);
		this.transform.FindChild("W_Dialog/F_RepletionText1").gameObject.SetActive(true);
		this.transform.FindChild("W_Dialog/FallObjecta").transform.localPosition = new Vector3(0, 0.77f, 0);
		this.transform.FindChild("W_Dialog/RecoveryObject").transform.localPosition = new Vector3(0, 0.29f, 0);
		this.transform.FindChild("W_Dialog/RecoveryObject/Arrow").gameObject.SetActive(true);
		this.transform.FindChild("W_Dialog/RecoveryObject/F_Number_L").gameObject.SetActive(true);
		this.transform.FindChild("W_Dialog/RecoveryObject/F_Number_R").gameObject.SetActive(true);
		this.transform.FindChild("W_Dialog/RecoveryObject/F_Number").gameObject.SetActive(false);
		
		switch(argType)
		{
			case 0:
				m_textMesh[(int)DialogTextType.ONE].text = string.Format(DialogTextData.TextData[120], argUseSakuraNumber, CommonTextData.TextData[9]);
				m_textMesh[(int)DialogSakuraInfoTextType.RECOVERY_TITLE].text = CommonTextData.TextData[9];
				
				// Concatenating with an empty string turns the int into text; with udEp 10 and
				// udEpm 40 the fields read 10 and 50.
				m_textMesh[(int)DialogSakuraInfoTextType.RECOVERY_NOW].text = "" + argUserData.udEp;
				m_textMesh[(int)DialogSakuraInfoTextType.RECOVERY_NEXT].text = "" +  (argUserData.udEp + argUserData.udEpm);
				
				m_textMesh[(int)DialogSakuraInfoTextType.SUB_TITLE1].text = string.Format(DialogTextData.TextData[121], CommonTextData.TextData[9]);
				// TextMesh rich text is used for the red middle part of the sentence.
				m_textMesh[(int)DialogSakuraInfoTextType.SUB_TITLE1].text += "<color=\"red\">" + string.Format(DialogTextData.TextData[122], CommonTextData.TextData[9]) + "</color>";
				m_textMesh[(int)DialogSakuraInfoTextType.SUB_TITLE1].text += DialogTextData.TextData[123];
				break;
			
			case 1:
				m_textMesh[(int)DialogTextType.ONE].text = string.Format(DialogTextData.TextData[120], argUseSakuraNumber,CommonTextData.TextData[10]);
				m_textMesh[(int)DialogSakuraInfoTextType.RECOVERY_TITLE].text = CommonTextData.TextData[10];
				// When adding 5 would pass UserStatus.VS_POINT_MAX, the before/after numbers and
				// arrow are hidden and one field shows CommonTextData entry 12 instead; otherwise,
				// e.g. udBp 3, it reads 3 and 8.
				if(argUserData.udBp + 5 > UserStatus.VS_POINT_MAX)
				{
					this.transform.FindChild("W_Dialog/RecoveryObject/Arrow").gameObject.SetActive(false);
					this.transform.FindChild("W_Dialog/RecoveryObject/F_Number_L").gameObject.SetActive(false);
					this.transform.FindChild("W_Dialog/RecoveryObject/F_Number_R").gameObject.SetActive(false);
					this.transform.FindChild("W_Dialog/RecoveryObject/F_Number").gameObject.SetActive(true);
					
					m_textMesh[(int)DialogSakuraInfoTextType.RECOVERY_MAX].text = CommonTextData.TextData[12];
				}
				else
				{
					// These repeat the reset at the top of the method, so this branch shows the
					// same layout either way.
					this.transform.FindChild("W_Dialog/RecoveryObject/Arrow").gameObject.SetActive(true);
					this.transform.FindChild("W_Dialog/RecoveryObject/F_Number_L").gameObject.SetActive(true);
					this.transform.FindChild("W_Dialog/RecoveryObject/F_Number_R").gameObject.SetActive(true);
					this.transform.FindChild("W_Dialog/RecoveryObject/F_Number").gameObject.SetActive(false);
					
					m_textMesh[(int)DialogSakuraInfoTextType.RECOVERY_NOW].text = "" +  argUserData.udBp;
					m_textMesh[(int)DialogSakuraInfoTextType.RECOVERY_NEXT].text = "" +  (argUserData.udBp + 5);
				}
				
				m_textMesh[(int)DialogSakuraInfoTextType.SUB_TITLE1].text = DialogTextData.TextData[175];
				m_textMesh[(int)DialogSakuraInfoTextType.SUB_TITLE1].text += "<color=\"red\">" + DialogTextData.TextData[176] + "</color>";
				break;
			
			//装飾
			case 2:
				// Hiding the repletion text leaves a gap, so both number groups move down from y
				// 0.77 and 0.29 to 0.5 and -0.08.
				this.transform.FindChild("W_Dialog/RepletionBase").gameObject.SetActive(false);
				this.transform.FindChild("W_Dialog/F_RepletionText1").gameObject.SetActive(false);
				this.transform.FindChild("W_Dialog/FallObjecta").transform.localPosition = new Vector3(0, 0.5f, 0);
				this.transform.FindChild("W_Dialog/RecoveryObject").transform.localPosition = new Vector3(0, -0.08f, 0);
				
				m_textMesh[(int)DialogTextType.ONE].text = string.Format(DialogTextData.TextData[188], argUseSakuraNumber);
				m_textMesh[(int)DialogSakuraInfoTextType.RECOVERY_TITLE].text = DialogTextData.TextData[189];
				
				// Reads the first two entries, so type 2 callers must pass an array of at least
				// two; with {12, 3} the fields read 12 and 15.
				m_textMesh[(int)DialogSakuraInfoTextType.RECOVERY_NOW].text = "" + argDressIncrease[0];
				m_textMesh[(int)DialogSakuraInfoTextType.RECOVERY_NEXT].text = "" +  (argDressIncrease[0] + argDressIncrease[1]);

				break;
			
			//デコレーションポイント
			case 3:
				m_textMesh[(int)DialogTextType.ONE].text = string.Format(DialogTextData.TextData[120], argUseSakuraNumber,CommonTextData.TextData[33]);
				m_textMesh[(int)DialogSakuraInfoTextType.RECOVERY_TITLE].text = CommonTextData.TextData[33];
				// Uses the same udBp test and step of 5 as case 1, with CommonTextData entry 33 as
				// the label.
				if(argUserData.udBp + 5 > UserStatus.VS_POINT_MAX)
				{
					this.transform.FindChild("W_Dialog/RecoveryObject/Arrow").gameObject.SetActive(false);
					this.transform.FindChild("W_Dialog/RecoveryObject/F_Number_L").gameObject.SetActive(false);
					this.transform.FindChild("W_Dialog/RecoveryObject/F_Number_R").gameObject.SetActive(false);
					this.transform.FindChild("W_Dialog/RecoveryObject/F_Number").gameObject.SetActive(true);

					m_textMesh[(int)DialogSakuraInfoTextType.RECOVERY_MAX].text = CommonTextData.TextData[12];
				}
				else
				{
					this.transform.FindChild("W_Dialog/RecoveryObject/Arrow").gameObject.SetActive(true);
					this.transform.FindChild("W_Dialog/RecoveryObject/F_Number_L").gameObject.SetActive(true);
					this.transform.FindChild("W_Dialog/RecoveryObject/F_Number_R").gameObject.SetActive(true);
					this.transform.FindChild("W_Dialog/RecoveryObject/F_Number").gameObject.SetActive(false);
					
					m_textMesh[(int)DialogSakuraInfoTextType.RECOVERY_NOW].text = "" +  argUserData.udBp;
					m_textMesh[(int)DialogSakuraInfoTextType.RECOVERY_NEXT].text = "" +  (argUserData.udBp + 5);
				}
				
				m_textMesh[(int)DialogSakuraInfoTextType.SUB_TITLE1].text = DialogTextData.TextData[219];
				m_textMesh[(int)DialogSakuraInfoTextType.SUB_TITLE1].text += "<color=\"red\">" + DialogTextData.TextData[176] + "</color>";
				break;
			
		}
				
	}

	/// <summary>
	/// Writes slots 0 to 3 whatever m_dialogType is, so it needs a layout with at least four slots.
	/// argType picks the heading and label as in DrawDialogRecoveryBySakura; the two numbers are
	/// printed as given.
	/// </summary>
	public void DrawDialogRecoveryEnd(int argType, int argBackNumber, int argNowNumber, onComplete argCallback)
	{

		SingletonMonoBehaviour<GlobalManager>.Instance.g_dialogOpenCount++;
		
		m_animator.Play (m_animationTypeStr[(int)AnimationType.IN]);
		m_openFlag = true;
		m_callback = argCallback;
		
		switch(argType)
		{
			case 0:
				m_textMesh[(int)DialogTextType.ONE].text = string.Format(DialogTextData.TextData[124], CommonTextData.TextData[9]);
				m_textMesh[(int)DialogTextType.TWO].text = CommonTextData.TextData[9];
				break;
			
			case 1:
				m_textMesh[(int)DialogTextType.ONE].text = string.Format(DialogTextData.TextData[124], CommonTextData.TextData[10]);
				m_textMesh[(int)DialogTextType.TWO].text = CommonTextData.TextData[10];
				break;
			
			case 2:
				m_textMesh[(int)DialogTextType.ONE].text = DialogTextData.TextData[190];
				m_textMesh[(int)DialogTextType.TWO].text = DialogTextData.TextData[189];
				break;
			
			case 3:
				m_textMesh[(int)DialogTextType.ONE].text = string.Format(DialogTextData.TextData[124], CommonTextData.TextData[33]);
				m_textMesh[(int)DialogTextType.TWO].text = CommonTextData.TextData[33];
				break;
		}
		
		// Both numbers are shown unchanged; with 10 and 50 the fields read 10 and 50.
		m_textMesh[(int)DialogTextType.THREE].text = "" + argBackNumber;
		m_textMesh[(int)DialogTextType.FOUR].text = "" + argNowNumber;
	}
	
	/// <summary>
	/// Only the cancel callback is stored, matching DIALOG_015 whose close button reports CANCEL.
	/// </summary>
	public void DrawDialogMySakuraJemInof(UserData argUserData, onComplete argCancelCallback)
	{

		SingletonMonoBehaviour<GlobalManager>.Instance.g_dialogOpenCount++;
		
		m_animator.Play (m_animationTypeStr[(int)AnimationType.IN]);
		m_openFlag = true;
		m_canselCallback = argCancelCallback;
		
		// Example: udCj 30 and udCjs 20 fill the three fields with 50, 30 and 20, each followed by
		// CommonTextData entry 5.
		m_textMesh[(int)DialogSakuraInfoTextType.TITLE].text = (argUserData.udCj + argUserData.udCjs) + CommonTextData.TextData[5];
		m_textMesh[(int)DialogSakuraInfoTextType.SAKURA_NOW].text = argUserData.udCj + CommonTextData.TextData[5];
		m_textMesh[(int)DialogSakuraInfoTextType.SAKURA_NEXT].text = argUserData.udCjs + CommonTextData.TextData[5];
		m_textMesh[(int)DialogSakuraInfoTextType.RECOVERY_TITLE].text = DialogTextData.TextData[127];
	}
	
	/// <summary>
	/// Does nothing unless the layout is DIALOG_016. argPayFlag picks between the text pairs
	/// 149/151 and 148/150; the amount goes into slot 3.
	/// </summary>
	public void DrawDialogBuySakuraJemQuestion(int argSakuraNumber, bool argPayFlag, onComplete argOKCallback, onComplete argCancelCallback = null)
	{
		if(m_dialogType == DialogType.DIALOG_016)
		{
			SingletonMonoBehaviour<GlobalManager>.Instance.g_dialogOpenCount++;
			
			m_animator.Play (m_animationTypeStr[(int)AnimationType.IN]);
			m_openFlag = true;
			m_callback = argOKCallback;
			m_canselCallback = argCancelCallback;

			if(argPayFlag)
			{
				m_textMesh[(int)DialogSakuraInfoTextType.TITLE].text = DialogTextData.TextData[149];
				m_textMesh[(int)DialogSakuraInfoTextType.SAKURA_NEXT].text = DialogTextData.TextData[151];
			}
			else
			{
				m_textMesh[(int)DialogSakuraInfoTextType.TITLE].text = DialogTextData.TextData[148];
				m_textMesh[(int)DialogSakuraInfoTextType.SAKURA_NEXT].text = DialogTextData.TextData[150];
			}
			m_textMesh[(int)DialogSakuraInfoTextType.SAKURA_NOW].text = DialogTextData.TextData[147];
			m_textMesh[(int)DialogSakuraInfoTextType.RECOVERY_TITLE].text = argSakuraNumber + CommonTextData.TextData[5];
		}

	}
	
	/// <summary>
	/// Safe to call more than once: only the first call after a draw decrements g_dialogOpenCount,
	/// plays the out animation and, for WEB_VIEW, closes the web view.
	/// </summary>
	public void CloseDialog()
	{
		if(m_openFlag)
		{
			SingletonMonoBehaviour<GlobalManager>.Instance.g_dialogOpenCount--;
			
			m_animator.Play (m_animationTypeStr[(int)AnimationType.OUT]);
			if(m_dialogType == DialogType.WEB_VIEW)
			{
				m_webViewScript.Close();
			}
			m_openFlag = false;
		}
	}
	
	/// <summary>
	/// Called from the OnClick handlers wired in InitViewType. It plays a sound effect, runs the
	/// matching callback and then closes the dialog.
	/// </summary>
	private void ButtonClick(int argButtonType)
	{
		
		switch(argButtonType)
		{
			case (int)ButtonType.OK:
				// The web view plays sound effect 3 on OK, the one the other types use for cancel
				// and close.
				if(m_dialogType == DialogType.WEB_VIEW)
				{
					m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(3));
				}
				else
				{
					m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(2));
				}
				if(m_callback!=null) m_callback();
				break;

			case (int)ButtonType.CANCEL:
				m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(3));
				if(m_canselCallback!=null) m_canselCallback();
				break;

			// CLOSE runs no callback; the dialog just closes.
			case (int)ButtonType.CLOSE:
				m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(3));
				break;
			
			case (int)ButtonType.USE_SAKURA:
				m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(2));
				if(m_useSakuraCallback!=null) m_useSakuraCallback();
				break;

			case (int)ButtonType.USE_ITEM:
				m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(2));
				if(m_useItemCallback!=null) m_useItemCallback();
				break;
		}
		// Runs after the callback, so a callback that draws this same dialog again sees it closed
		// right after: m_openFlag is true again, so the count is decremented and the out animation
		// plays.
		CloseDialog();
	}
}
