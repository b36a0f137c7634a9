/*
 * Hosts one of two scroll-style dialog screens on this GameObject, chosen by an int type code.
 * Init adds and initializes the matching dialog component, Draw records the type, shows that
 * dialog and plays the open animation, and Close uses the recorded type to close it and plays the
 * close animation. Init must run for a type before Draw with that type, and Draw before Close. The
 * close button wired in Start plays a sound effect and then closes.
 */
using UnityEngine;

public class ScrollBaseDialog : MonoBehaviour {
    /// <summary>
    /// SupportDialog starts at 1, so SubjugationHistoryDialog is 2; callers pass these values as
    /// ints.
    /// </summary>
    public enum ScrollType {
        SupportDialog = 1,
        SubjugationHistoryDialog
    }
    /// <summary>
    /// 現在の巻物画面の種別
    /// </summary>
	private int m_nowScrollType;
    /// <summary>
    /// 支援一覧画面
    /// </summary>
	private ScrollSupportDialog m_ScrollSupportDialog;
    /// <summary>
    /// 討伐者一覧画面
    /// </summary>
	private SubjugationHistoryDialog m_subjugationHistoryDialog;
    /// <summary>
    /// 閉じるボタン
    /// </summary>
	private GameObject m_closeButton;
    private BGMEffectManager m_soundManager;
    
    void Start () {
		//各変数の初期化
        m_soundManager = GameObject.Find("SoundManager").GetComponent<BGMEffectManager>();
        // The button is looked up by a path below this object's transform.
        m_closeButton = this.transform.FindChild("W_Dialog/B_DialogClose").gameObject;

        m_closeButton.GetComponent<tk2dUIItem>().OnClick += ()=>{ButtonClick("close");};
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Init(int scrollType)
    {
        // An int matching neither case adds nothing and leaves both dialog fields null.
        switch ((ScrollType)scrollType)
        {
			case ScrollType.SupportDialog:
                this.gameObject.AddComponent<ScrollSupportDialog>();
                m_ScrollSupportDialog = this.GetComponent<ScrollSupportDialog>();
                m_ScrollSupportDialog.Init(this.gameObject);
                break;

			case ScrollType.SubjugationHistoryDialog:
                //討伐手帳ダイアログ
                this.gameObject.AddComponent<SubjugationHistoryDialog>();
				m_subjugationHistoryDialog = this.GetComponent<SubjugationHistoryDialog>();
				m_subjugationHistoryDialog.Init(this.gameObject);
				break;

        }

    }
    /// <summary>
    /// 巻物画面を表示
    /// </summary>
	/// <param name="scrollType"></param>
    public void Draw(int scrollType)
    {
        // Stored so Close can pick the dialog without a parameter; for example, Draw(2) makes the
        // next Close call SubjugationHistoryDialog.Close.
        m_nowScrollType=scrollType;
        switch ((ScrollType)scrollType)
        {
            case ScrollType.SupportDialog:
                m_ScrollSupportDialog.Draw();
                break;

			case ScrollType.SubjugationHistoryDialog:
				m_subjugationHistoryDialog.Draw();
				break;
				
        }
		//ダイアログを表示するアニメーションを再生
        this.GetComponent<Animator>().Play("DialogIn_AN");
    }

    /// <summary>
    /// 巻物画面を閉じる
    /// </summary>
	public void Close ()
    {
        // Before any Draw the stored type is 0, which matches no case, so only the close animation
        // plays.
        switch ((ScrollType)m_nowScrollType)
        {
			case ScrollType.SupportDialog:
                m_ScrollSupportDialog.Close();
                break;

			case ScrollType.SubjugationHistoryDialog:
				m_subjugationHistoryDialog.Close();
                break;

        }
		//ダイアログを非表示にするアニメーションを再生
        this.GetComponent<Animator>().Play("DialogOut_AN");
    }

    /// <summary>
    /// 拡大して表示しているボタンが押されたときの処理
    /// </summary>
    /// <param name="name">
    /// ボタンの名前
    /// </param>
	private void ButtonClick(string name)
    {
        if (name == "close")
        {
			// The sound effect is started before the dialog closes.
			m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(3), false, 100, 0);
			//ダイアログを閉じる
			Close();
        }

    }
}
