/*
 * Drives a reusable message dialog. Awake wires its tk2d buttons according to which kind flag is
 * set. One of the Draw methods fills the text, stores the callbacks and plays an opening
 * animation. A button click or CloseDialog then plays the out animation. Each Draw call raises
 * GlobalManager's g_dialogOpenCount, which is shared with MusicUnlockDialog, and a close lowers it
 * only while OpenFlg is set. Stored callbacks stay until the next Draw call replaces them, and
 * which one a click reaches depends on the same kind flags that chose the buttons.
 */
using UnityEngine;

public class MessageDialog : MonoBehaviour
{
    /// <summary>
    /// Runs on an OK click in the kinds that wire an OK button (002, 003 and 022); it may be null.
    /// </summary>
    private MessageDialog.onComplete m_callback;
    /// <summary>
    /// Runs only on a cancel click, which only the 003 and 022 kinds wire; it defaults to null in
    /// every Draw method.
    /// </summary>
    private MessageDialog.onComplete m_canselCallback;
    /// <summary>
    /// Kind flags are read in the order 001, 002, 003, 022 in both Awake and ButtonClick, so the
    /// first true one decides. Because 001 defaults to true, it must be cleared in the inspector
    /// for any other kind to apply. Changing the flags after Awake changes ButtonClick's branch but
    /// not which buttons were hooked.
    /// </summary>
    public bool m_dialog001 = true;
    public bool m_dialog002 = false;
    public bool m_dialog003 = false;
    public bool m_dialog0409 = false;
    public bool m_dialog022 = false;
    private Animator m_animator;
    private GameObject m_textObj;
    /// <summary>
    /// True from a Draw call until the first close, so the shared count is lowered only once per
    /// close path.
    /// </summary>
    private bool m_openFlg = false;

    /// <summary>
    /// Looked up by object name in Start, so it is null until Start has run; ButtonClick needs it
    /// for every kind.
    /// </summary>
    private BGMEffectManager m_soundManager;

    public bool OpenFlg
    {
        get
        {
            return this.m_openFlg;
        }
        private set
        {
            this.m_openFlg = value;
        }
    }

    // Use this for initialization
    void Awake()
    {
        // Each kind hooks only the buttons it has, and 003 and 022 are wired identically. These
        // child paths must exist under this object, or FindChild returns null and the chain
        // throws.
        if (this.m_dialog001)
        {
            base.transform.FindChild("W_Dialog/B_DialogClose").gameObject.transform.GetComponent<tk2dUIItem>().OnClick += delegate()
            {
                this.ButtonClick("close");
            };

        }
        else if (this.m_dialog002)
        {
            base.transform.FindChild("W_Dialog/B_DialogOK").gameObject.transform.GetComponent<tk2dUIItem>().OnClick += delegate()
            {
                this.ButtonClick("ok");
            };

        }
        else if (this.m_dialog003)
        {
            base.transform.FindChild("W_Dialog/B_DialogOK").gameObject.transform.GetComponent<tk2dUIItem>().OnClick += delegate()
            {
                this.ButtonClick("ok");
            };
            base.transform.FindChild("W_Dialog/B_DialogCancel").gameObject.transform.GetComponent<tk2dUIItem>().OnClick += delegate()
            {
                this.ButtonClick("cancel");
            };

        }
        else if (this.m_dialog022)
        {
            base.transform.FindChild("W_Dialog/B_DialogOK").gameObject.transform.GetComponent<tk2dUIItem>().OnClick += delegate()
            {
                this.ButtonClick("ok");
            };
            base.transform.FindChild("W_Dialog/B_DialogCancel").gameObject.transform.GetComponent<tk2dUIItem>().OnClick += delegate()
            {
                this.ButtonClick("cancel");
            };
        }
        // Cached here so DrawDialog and DrawDialogNoAnime can set the message without searching
        // again.
        this.m_textObj = base.transform.FindChild("W_Dialog/F_DialogText").gameObject;
        this.m_animator = base.GetComponent<Animator>();
    }

    void Start()
    {
        this.m_soundManager = GameObject.Find("SoundManager").GetComponent<BGMEffectManager>();
    }

    /// <summary>
    /// The count goes up on each call, and passing null for callback leaves an OK click with only
    /// its sound.
    /// </summary>
    public void DrawDialog(string textStr, MessageDialog.onComplete callback, MessageDialog.onComplete canselCallback = null)
    {
        SingletonMonoBehaviour<GlobalManager>.Instance.g_dialogOpenCount++;
        base.gameObject.transform.GetComponent<Animator>().Play("DialogIn_AN");
        this.OpenFlg = true;
        this.m_callback = callback;
        this.m_canselCallback = canselCallback;
        this.m_textObj.transform.GetComponent<TextMesh>().text = textStr;
    }

    // 『MessageDialog』DrawDialogのアニメーションなし版
    public void DrawDialogNoAnime(string textStr, MessageDialog.onComplete callback, MessageDialog.onComplete canselCallback = null)
    {
        SingletonMonoBehaviour<GlobalManager>.Instance.g_dialogOpenCount++;
        // Jumps straight to DialogWait2_AN instead of the in animation. IsAnimationWait matches
        // only DialogWait_AN, so it returns false in this state.
        base.gameObject.transform.GetComponent<Animator>().Play("DialogWait2_AN");
        this.OpenFlg = true;
        this.m_callback = callback;
        this.m_canselCallback = canselCallback;
        this.m_textObj.transform.GetComponent<TextMesh>().text = textStr;
    }

    // 引き継ぎコードを表示
    public void DrawDialogTakeOver(MessageDialog.onComplete callback, MessageDialog.onComplete canselCallback = null)
    {
        SingletonMonoBehaviour<GlobalManager>.Instance.g_dialogOpenCount++;
        base.gameObject.transform.GetComponent<Animator>().Play("DialogIn_AN");
        this.OpenFlg = true;
        this.m_callback = callback;
        this.m_canselCallback = canselCallback;
        // The text comes from fixed DialogTextData entries 143 and 144 joined by a newline, with
        // 145 in the second text object F_DialogText2, so no message argument is taken here.
        base.transform.FindChild("W_Dialog/F_DialogText").GetComponent<TextMesh>().text = DialogTextData.TextData[143] + "\n" + DialogTextData.TextData[144];
        base.transform.FindChild("W_Dialog/F_DialogText2").GetComponent<TextMesh>().text = DialogTextData.TextData[145];
    }

    /// <summary>
    /// Does nothing when the dialog is not open, so repeated calls lower the count only once; no
    /// callback runs from here.
    /// </summary>
    public void CloseDialog()
    {
        if (this.OpenFlg)
        {
            SingletonMonoBehaviour<GlobalManager>.Instance.g_dialogOpenCount--;
            base.gameObject.transform.GetComponent<Animator>().Play("DialogOut_AN");
            this.OpenFlg = false;
        }
    }

    private void ButtonClick(string name)
    {
        // The count is lowered before the callbacks run, so a callback that opens another dialog
        // sees its own increment counted on top of a balanced count, and one that changes scene
        // (which resets the count) does not leave it at -1.
        if (this.OpenFlg)
        {
            this.OpenFlg = false;
            SingletonMonoBehaviour<GlobalManager>.Instance.g_dialogOpenCount--;
        }
        // The out animation plays before the callbacks, so a callback that opens this dialog again
        // keeps it shown. It plays even when the dialog was already closed, so a late second click
        // replays it.
        base.gameObject.transform.GetComponent<Animator>().Play("DialogOut_AN");
        // Kind 001 has only a close button: it plays sound effect 3 and runs no callback.
        if (this.m_dialog001)
        {
            if (name == "close")
            {
                this.m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(3),false,100,0);
            }
        }
        else if (this.m_dialog002)
        {
            if (name == "ok")
            {
                this.m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(2), false, 100, 0);
                if (this.m_callback != null)
                {
                    this.m_callback();
                }
            }
        }
        else if (this.m_dialog003 || this.m_dialog022)
        {
            // OK plays effect 2 and cancel plays effect 3, the same split as kinds 002 and 001.
            if (name == "ok")
            {
                this.m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(2), false, 100, 0);
                if (this.m_callback != null)
                {
                    this.m_callback();
                }
            }
            else if (name == "cancel")
            {
                this.m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(3),false,100,0);
                if (this.m_canselCallback != null)
                {
                    this.m_canselCallback();
                }
            }
        }
    }

    /// <summary>
    /// Reads only layer 0's current state, so during a transition it reports the state being left.
    /// </summary>
    public bool IsAnimationWait()
    {
        return this.m_animator.GetCurrentAnimatorStateInfo(0).IsName("DialogWait_AN");
    }

    /// <summary>
    /// Shared by the OK and cancel paths; it takes no arguments, so callers tell the buttons apart
    /// only by passing different delegates.
    /// </summary>
    public delegate void onComplete();
}
