/*
 * Collects a transfer code and password from two input fields and sends them as a takeover
 * request, together with three values supplied by the caller. DrawDialog stores those values and
 * the callbacks, sets the texts and raises the global open-dialog count. The start button sends
 * the request. On reply, the returned uuid is written to PlayerPrefs and the Title scene is
 * loaded.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 引き継ぎダイアログ(引き継ぎ手続き)
/// </summary>
public class TakeOverStartDialog : MonoBehaviour 
{
    // コールバック用
    public delegate void onComplete();

    // アニメーション種類
	public enum AnimationType
	{
		IN = 0,
		OUT,
		WAIT2,
	}

    // ボタン種類
    private enum ButtonType
    {
        START,
        CLOSE,
    }

    // テキスト種類
    private enum TextType
    {
        /// <summary>
        /// Each value indexes both m_textTypeStr and m_textMesh; MAX is 6, the number of names, so
        /// the two must stay in the same order.
        /// </summary>
        TITLE = 0,
        DIALOG_TEXT,
        F_ID,
        F_PASSWORD,
        TEXT_BOX1,
        TEXT_BOX2,
        MAX,
    }

    // コールバック用
    private onComplete m_callback;
    private onComplete m_closeCallback;
    
    // アニメーションクリップ名
    string[] m_animationTypeStr = { "DialogIn_AN", "DialogOut_AN", "DialogWait2_AN" };

    // テキストオブジェクト名
    string[] m_textTypeStr = { "F_TitleText", "F_DialogText", "F_ID", "F_Password", "TextBox/F_Text1", "TextBox/F_Text2" };

    // アニメータ
	private Animator m_animator;

    // サウンドマネージャ
    private BGMEffectManager m_soundManager;

    // オブジェクト
	private TextMesh[] m_textMesh;

    // 開いているフラグ
	private bool m_openFlag;
    
    // 入力欄
    private UITextInputManager m_inputFieldManagerID;        // 入力欄ID
    private UITextInputManager m_inputFieldManagerPassword;  // 入力欄パスワード
  
    /// <summary>
    /// 情報取得通信用
    /// </summary>
    string m_lreqSui = string.Empty;
    /// <summary>
    /// These three request values come from DrawDialog and are copied unchanged into each start
    /// request.
    /// </summary>
    string m_lreqSi = string.Empty;
    string m_lreqSun = string.Empty;

    private loginInheritingStartMethodConnect m_loginInheritingStartMethodConnect;
    private LoginResponse m_loginResponse;


    private void Awake()
    {
        m_animator = GetComponent<Animator>();

        m_soundManager = GameObject.Find("SoundManager").GetComponent<BGMEffectManager>();

        // Connector looked up on the scene object named Connect; its m_data is refilled on every
        // press of the start button.
        m_loginInheritingStartMethodConnect = GameObject.Find("Connect").GetComponent<loginInheritingStartMethodConnect>();

        transform.FindChild("W_Dialog/B_DialogTakeover").gameObject.transform.GetComponent<tk2dUIItem>().OnClick += delegate() { ButtonClick((int)ButtonType.START); };
        transform.FindChild("W_Dialog/B_DialogClose").gameObject.transform.GetComponent<tk2dUIItem>().OnClick += delegate() { ButtonClick((int)ButtonType.CLOSE); };

        // Input managers whose m_inputLabel text GetID and GetPassword read.
        m_inputFieldManagerID = transform.FindChild("W_Dialog/InputFieldID").GetComponent<UITextInputManager>();
        m_inputFieldManagerPassword = transform.FindChild("W_Dialog/InputFieldPassword").GetComponent<UITextInputManager>();

        m_textMesh = new TextMesh[(int)TextType.MAX];
        for (int i = 0; i < m_textMesh.Length; i++)
        {
            m_textMesh[i] = transform.FindChild("W_Dialog/" + m_textTypeStr[i]).gameObject.transform.GetComponent<TextMesh>();
        }
	}

    private void Start()
	{
	}

    private void Update()
    {
    }

    void ButtonClick(int argButtonType)
    {
        switch (argButtonType)
        {
            // 始める
            case (int)ButtonType.START:
                // Start plays sound 2 and sends the request; the dialog is not closed here,
                // because loading the Title scene follows the reply.
                m_soundManager.EffectAudioPlayName(GlobalManager.Instance.GetSeFilename(2), false, 100, 0);
                DialogLoginInheritingStartMethodConnect();
                break;
            // 閉じる
            case (int)ButtonType.CLOSE:
                m_soundManager.EffectAudioPlayName(GlobalManager.Instance.GetSeFilename(3), false, 100, 0);
                CloseDialog();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// ダイアログを出します
    /// </summary>
    public void DrawDialog( string argLreqSui, string argLreqSi, string argLreqSun,
        onComplete argStartCallback = null, onComplete argCloseCallback = null)
    {
        // アニメーション開始、時間停止＆入力不可
        m_animator.Play(m_animationTypeStr[(int)AnimationType.IN]);
        // Every open raises the shared open-dialog count, and CloseDialog lowers it only while
        // m_openFlag is set, so repeated closes don't lower it twice.
        GlobalManager.Instance.g_dialogOpenCount++;
        m_openFlag = true;

        // The values are kept until the next DrawDialog and are sent with each press of the start
        // button.
        m_lreqSui = argLreqSui;
        m_lreqSi = argLreqSi;
        m_lreqSun = argLreqSun;

        // コールバック用
        m_callback = argStartCallback;
        m_closeCallback = argCloseCallback;

        m_textMesh[(int)TextType.TITLE].text = DialogTextData.TextData[135];
        m_textMesh[(int)TextType.DIALOG_TEXT].text = DialogTextData.TextData[138];
        m_textMesh[(int)TextType.F_ID].text = DialogTextData.TextData[139];
        m_textMesh[(int)TextType.F_PASSWORD].text = DialogTextData.TextData[140];
        m_textMesh[(int)TextType.TEXT_BOX1].text = DialogTextData.TextData[142];
        // The second text line is cleared on each open.
        m_textMesh[(int)TextType.TEXT_BOX2].text = string.Empty;
    }

    /// <summary>
    /// ダイアログを閉じます
    /// </summary>
    public void CloseDialog()
    {
        // アニメーション開始＆時間再開＆入力可
        if (m_openFlag)
        {
            GlobalManager.Instance.g_dialogOpenCount--;
            m_animator.Play(m_animationTypeStr[(int)AnimationType.OUT]);
            m_openFlag = false;
        }
    }

    /// <summary>
    /// 引き継ぎ情報開始通信
    /// </summary>
    private void DialogLoginInheritingStartMethodConnect()
    {
        m_loginInheritingStartMethodConnect.m_data.lreqSui = m_lreqSui;
        m_loginInheritingStartMethodConnect.m_data.lreqSi = m_lreqSi;
        m_loginInheritingStartMethodConnect.m_data.lreqSun = m_lreqSun;
        // The ID and password are read from the input fields at the moment of the press, with
        // spaces and newlines removed.
        m_loginInheritingStartMethodConnect.m_data.lireqUc = GetID();
        m_loginInheritingStartMethodConnect.m_data.lireqUp = GetPassword();
        m_loginInheritingStartMethodConnect.connect(DialogLoginInheritingStartMethodConnectEndEvent, true);
    }

    /// <summary>
    /// 引き継ぎ情報開始通信終了
    /// </summary>
    private void DialogLoginInheritingStartMethodConnectEndEvent()
    {
        // The taken-over account's uuid is what Title logs in with.
        m_loginResponse = new LoginResponse();
        m_loginResponse.setData(m_loginInheritingStartMethodConnect.resultData);
        // PlayerPrefs.Save writes the key to disk at once rather than waiting for the application
        // to quit.
        PlayerPrefs.SetString("uuid", m_loginResponse.lresSui);
        PlayerPrefs.Save();

        // Loading Title again restarts that scene after the transfer.
        SceneManager.LoadScene("Title");
    }

    // ID入力欄の値を返す
    public string GetID()
    {
        // Only newline and space characters are removed; for example, " ab c\n" becomes "abc",
        // while tabs and carriage returns stay.
        string returnText = m_inputFieldManagerID.m_inputLabel.text.Replace("\n", string.Empty).Replace(" ", string.Empty);
        return returnText;
    }

    // パスワード入力欄の値を返す
    public string GetPassword()
    {
        // Same trimming as GetID, applied to the password field.
        string returnText = m_inputFieldManagerPassword.m_inputLabel.text.Replace("\n", string.Empty).Replace(" ", string.Empty);
        return returnText;
    }
}
