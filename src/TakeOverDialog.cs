/*
 * Shows the account's transfer code and password and lets the user request a new pair. DrawDialog
 * plays the opening animation, raises the global open-dialog count and fetches the current pair;
 * the OK button sends an update request instead. Both replies are parsed into the same response
 * type and shown through the same input and status text fields. CloseDialog lowers the count once
 * per open.
 */
using UnityEngine;

/// <summary>
/// 引き継ぎダイアログ(引き継ぎ済み)
/// </summary>
public class TakeOverDialog : MonoBehaviour 
{
    // アニメーション種類
	public enum AnimationType
	{
		/// <summary>
		/// Each value indexes m_animationTypeStr, so the order here must match the clip names
		/// there.
		/// </summary>
		IN = 0,
		OUT,
		WAIT2,
	}

    // ボタン種類
    private enum ButtonType
    {
        CHANGE,
        CLOSE,
    }

    // テキスト種類
    private enum TextType
    {
        /// <summary>
        /// Each value indexes both m_textTypeStr and m_textMesh; MAX is 7, the number of names in
        /// m_textTypeStr, so any new value needs a matching name at the same position.
        /// </summary>
        TITLE = 0,
        TEXT_BOX1,
        TEXT_BOX2,
        ID_TEXT,
        PASSWORD_TEXT,
        ID_INPUT,
        PASSWORD_INPUT,
        MAX,
    }

    // アニメーションクリップ名
    string[] m_animationTypeStr = { "DialogIn_AN", "DialogOut_AN", "DialogWait2_AN" };

    // テキストオブジェクト名
    string[] m_textTypeStr = 
    { 
        "F_TitleText", 
        "TextBox/F_Text1", 
        "TextBox/F_Text2", 
        "F_DialogText", 
        "F_DialogText2",
        "F_TextID",
        "F_TextPassword"
    };

    // アニメータ
	private Animator m_animator;

    // サウンドマネージャ
    private BGMEffectManager m_soundManager;

    // オブジェクト
	private TextMesh[] m_textMesh;

    // 開いているフラグ
	private bool m_openFlag;

    /// <summary>
    /// 情報取得通信用
    /// </summary>
    private loginInheritingMethodConnect m_loginInheritingMethodConnect;
    private loginUpdateMethodConnect m_loginUpdateMethodConnect;
    private LoginInheritingResponse m_loginInheritingResponse;
    /// <summary>
    /// Code and password from the latest reply; both are reset to empty before each request.
    /// </summary>
    private string m_userCode = string.Empty;
    private string m_userPassword = string.Empty;

    

    private void Awake()
    {
        m_animator = GetComponent<Animator>();

        m_soundManager = GameObject.Find("SoundManager").GetComponent<BGMEffectManager>();

        // Both connectors are components on the single scene object named Connect.
        m_loginInheritingMethodConnect = GameObject.Find("Connect").GetComponent<loginInheritingMethodConnect>();
        m_loginUpdateMethodConnect = GameObject.Find("Connect").GetComponent<loginUpdateMethodConnect>();

        transform.FindChild("W_Dialog/B_DialogOK").gameObject.transform.GetComponent<tk2dUIItem>().OnClick += delegate() { ButtonClick((int)ButtonType.CHANGE); };
        transform.FindChild("W_Dialog/B_DialogClose").gameObject.transform.GetComponent<tk2dUIItem>().OnClick += delegate() { ButtonClick((int)ButtonType.CLOSE); };

        // Sized by TextType.MAX and filled by position, so m_textMesh[(int)TextType.ID_INPUT] is
        // the F_TextID mesh under W_Dialog.
        m_textMesh = new TextMesh[(int)TextType.MAX];
        for (int i = 0; i < m_textMesh.Length; i++)
        {
            m_textMesh[i] = transform.FindChild("W_Dialog/" + m_textTypeStr[i]).gameObject.transform.GetComponent<TextMesh>();
        }
	}

    private void Start()
    {
        // The field labels are set once here, while the title is set on every DrawDialog.
        m_textMesh[(int)TextType.ID_TEXT].text = DialogTextData.TextData[139];
        m_textMesh[(int)TextType.PASSWORD_TEXT].text = DialogTextData.TextData[140];
    }

    private void Update()
    {
    }

    void ButtonClick(int argButtonType)
    {
        switch (argButtonType)
        {
            // 変更
            case (int)ButtonType.CHANGE:
                // OK plays sound 2 and sends an update request; the dialog stays open to show the
                // new pair.
                m_soundManager.EffectAudioPlayName(GlobalManager.Instance.GetSeFilename(2), false, 100, 0);
                DialogLoginUpdateMethodConnect();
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
    public void DrawDialog()
    {
        // アニメーション開始、時間停止＆入力不可
        m_animator.Play(m_animationTypeStr[(int)AnimationType.IN]);
        // Every open raises the shared count, and CloseDialog lowers it only while m_openFlag is
        // set, so one open is matched by at most one decrement.
        GlobalManager.Instance.g_dialogOpenCount++;
        m_openFlag = true;

        // 情報取得
        DialogLoginInheritingMethodConnect();

        m_textMesh[(int)TextType.TITLE].text = DialogTextData.TextData[135];
    }

    /// <summary>
    /// ダイアログを閉じます
    /// </summary>
    public void CloseDialog()
    {
        // アニメーション開始＆時間再開＆入力可
        if (m_openFlag)
        {
            // Guarded by m_openFlag, so a second close, or a close without an open, leaves the
            // count and the animation alone.
            GlobalManager.Instance.g_dialogOpenCount--;
            m_animator.Play(m_animationTypeStr[(int)AnimationType.OUT]);
            m_openFlag = false;
        }
    }

    /// <summary>
    /// 引き継ぎ情報取得通信
    /// </summary>
    private void DialogLoginInheritingMethodConnect()
    {
        // The fields are blanked first so the old pair is not shown while the request is pending.
        m_textMesh[(int)TextType.ID_INPUT].text = string.Empty;
        m_textMesh[(int)TextType.PASSWORD_INPUT].text = string.Empty;
        m_userCode = string.Empty;
        m_userPassword = string.Empty;

        m_loginInheritingMethodConnect.m_data.creqUi = GlobalManager.Instance.UserId;
        m_loginInheritingMethodConnect.m_data.creqSi = GlobalManager.Instance.SessionId;
        m_loginInheritingMethodConnect.m_data.creqWi = GlobalManager.Instance.WorldId;
        m_loginInheritingMethodConnect.connect(DialogLoginInheritingMethodConnectEndEvent, true);
    }

    /// <summary>
    /// 引き継ぎ情報取得通信終了
    /// </summary>
    private void DialogLoginInheritingMethodConnectEndEvent()
    {
        m_loginInheritingResponse = new LoginInheritingResponse();
        m_loginInheritingResponse.setData(m_loginInheritingMethodConnect.resultData);

        m_userCode = m_loginInheritingResponse.liresUc;
        m_userPassword = m_loginInheritingResponse.liresUp;

        m_textMesh[(int)TextType.ID_INPUT].text = m_userCode;
        m_textMesh[(int)TextType.PASSWORD_INPUT].text = m_userPassword;

        // A present code and password together select text 141 for the first line, otherwise 136
        // is used; the second line is 137 in both cases. For example, a code with an empty
        // password still shows 136.
        if (m_userCode != string.Empty && m_userPassword != string.Empty)
        {
            m_textMesh[(int)TextType.TEXT_BOX1].text = DialogTextData.TextData[141];
            m_textMesh[(int)TextType.TEXT_BOX2].text = DialogTextData.TextData[137];
        }
        else
        {
            m_textMesh[(int)TextType.TEXT_BOX1].text = DialogTextData.TextData[136];
            m_textMesh[(int)TextType.TEXT_BOX2].text = DialogTextData.TextData[137];
        }
       
    }

    /// <summary>
    /// 引き継ぎ情報更新通信
    /// </summary>
    private void DialogLoginUpdateMethodConnect()
    {
        Debug.Log("[DialogLoginUpdateMethodConnect]");
        // Same blanking as the fetch; the reply to this update request arrives in
        // DialogLoginUpdateMethodConnectEndEvent.
        m_textMesh[(int)TextType.ID_INPUT].text = string.Empty;
        m_textMesh[(int)TextType.PASSWORD_INPUT].text = string.Empty;
        m_userCode = string.Empty;
        m_userPassword = string.Empty;

        m_loginUpdateMethodConnect.m_data.creqUi = GlobalManager.Instance.UserId;
        m_loginUpdateMethodConnect.m_data.creqSi = GlobalManager.Instance.SessionId;
        m_loginUpdateMethodConnect.m_data.creqWi = GlobalManager.Instance.WorldId;
        m_loginUpdateMethodConnect.connect(DialogLoginUpdateMethodConnectEndEvent, true);
    }

    /// <summary>
    /// 引き継ぎ情報更新通信終了
    /// </summary>
    private void DialogLoginUpdateMethodConnectEndEvent()
    {
        Debug.Log("[DialogLoginUpdateMethodConnectEndEvent]");
        // The update reply is parsed with LoginInheritingResponse, the same type the fetch uses,
        // and then shown by the same rules.
        m_loginInheritingResponse = new LoginInheritingResponse();
        m_loginInheritingResponse.setData(m_loginUpdateMethodConnect.resultData);

        m_userCode = m_loginInheritingResponse.liresUc;
        m_userPassword = m_loginInheritingResponse.liresUp;

        m_textMesh[(int)TextType.ID_INPUT].text = m_userCode;
        m_textMesh[(int)TextType.PASSWORD_INPUT].text = m_userPassword;
        
        if (m_userCode != string.Empty && m_userPassword != string.Empty)
        {
            m_textMesh[(int)TextType.TEXT_BOX1].text = DialogTextData.TextData[141];
            m_textMesh[(int)TextType.TEXT_BOX2].text = DialogTextData.TextData[137];
        }
        else
        {
            m_textMesh[(int)TextType.TEXT_BOX1].text = DialogTextData.TextData[136];
            m_textMesh[(int)TextType.TEXT_BOX2].text = DialogTextData.TextData[137];
        }
    }

}
