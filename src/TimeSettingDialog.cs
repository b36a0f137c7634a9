/*
 * Two-button confirmation dialog whose OK and cancel buttons each call back with the public
 * m_dialog value. DrawDialog raises the global open-dialog count, plays the opening animation and
 * stores the callbacks. The first button press lowers the count, plays a sound, invokes the
 * matching callback and plays the closing animation.
 */
using UnityEngine;

public class TimeSettingDialog : MonoBehaviour
{
    private Animator m_dialogAnimator;

    public delegate void onComplete(DialogType dialog);

    public enum DialogType 
    {
        /// <summary>
        /// Values start at 1; callbacks receive the default DIALOG_0704 unless a caller sets
        /// m_dialog.
        /// </summary>
        DIALOG_0704 = 1,
        DIALOG_0705,
    }

    public DialogType m_dialog = DialogType.DIALOG_0704;

    private onComplete m_callback;
    private onComplete m_canselCallback;

    // Set by the first button press; cleared when the dialog is drawn again.
    private bool m_answered = false;

    private BGMEffectManager m_soundManager;

    private void Awake()
    {
        m_dialogAnimator = GetComponent<Animator>();
    }

    private void Start()
    {
        m_soundManager = GameObject.Find("SoundManager").GetComponent<BGMEffectManager>();

        // The buttons are wired in Start, after Awake has fetched the animator.
        transform.FindChild("W_Dialog/B_DialogOK").gameObject.transform.GetComponent<tk2dUIItem>().OnClick += delegate() { ButtonClick("ok"); };
        transform.FindChild("W_Dialog/B_DialogCancel").gameObject.transform.GetComponent<tk2dUIItem>().OnClick += delegate() { ButtonClick("cancel"); };
    }

    /// <summary>
    /// ダイアログを出します
    /// </summary>
    public void DrawDialog(onComplete callback = null, onComplete cancelCallback = null)
    {
        GlobalManager.Instance.g_dialogOpenCount++;
        m_dialogAnimator.Play("DialogIn_AN");

        m_callback = callback;
        m_canselCallback = cancelCallback;
        m_answered = false;
    }

    public void DialogAnimation(string stateName)
    {
        m_dialogAnimator.Play(stateName);
    }

    void ButtonClick(string name)
    {
        // Only the first press after DrawDialog acts; for example, OK followed by cancel lowers
        // the count once and runs only the OK callback.
        if (m_answered)
        {
            return;
        }
        m_answered = true;

        if (name == "ok")
        {
            GlobalManager.Instance.g_dialogOpenCount--;
            m_soundManager.EffectAudioPlayName(GlobalManager.Instance.GetSeFilename(2), false, 100, 0);

            if (m_callback != null)
            {
                m_callback(m_dialog);
            }
        }
        else if (name == "cancel")
        {
            GlobalManager.Instance.g_dialogOpenCount--;
            m_soundManager.EffectAudioPlayName(GlobalManager.Instance.GetSeFilename(3), false, 100, 0);

            if (m_canselCallback != null)
            {
                m_canselCallback(m_dialog);
            }
        }

        m_dialogAnimator.Play("DialogOut_AN");
    }
}
