/*
 * Shows a battle rank change popup. The caller's call counts the dialog as open, and a coroutine
 * plays the entry animation, sets the rank image and plays a rank up or rank down animation. It
 * then waits for the animation to end before the dialog accepts input. The OK button, wired in
 * Start, acts only once m_drawDialog is set. It then counts the dialog closed, plays the exit
 * animation and a sound, and calls the stored callback.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 
/// バトルランク変動ダイアログへ
/// 
/// dialogdatas
/// "key":"ok"
/// 
/// </summary>
public class BattleRankChangeDialog : MonoBehaviour
{
    public delegate void onComplete();
    /// <summary>
    /// Stored after the coroutine starts, but the coroutine never reads it; it is only used by the
    /// OK click.
    /// </summary>
    private onComplete m_callback = null;
    
    public void DrawBattleRankChangeDialog(int rankUpDown, int rank, onComplete callback)
    {
        //ダイアログが開いている数を加算する
        GlobalManager.Instance.g_dialogOpenCount++;

        StartCoroutine(BattleRankChangeDialogView(rankUpDown, rank));
        m_callback = callback;
    }

    IEnumerator BattleRankChangeDialogView(int rankUpDown, int rank)
    {
        //入場パフォーマンス
        GetComponent<Animator>().Play("DialogIn_AN");
        yield return new WaitForEndOfFrame();

        //ダイアログアニメを再生させる
        GlobalManager.Instance.setTk2dSprite(transform.FindChild("W_Dialog/BattleRankUp/I_Rank").GetComponent<tk2dSprite>(), (string.Format("VersusRankBig_{0:D3}_I", rank)), string.Empty);

        // A value of 1 plays the up animation and 2 plays the down one. Any other value plays
        // neither, yet the dialog still becomes clickable after the wait.
        if (rankUpDown == 1)
        {
            Debug.Log("LankUp");
            transform.FindChild("W_Dialog/BattleRankUp").GetComponent<Animator>().Play("DialogBattleRankUp_AN", 0, 0);
        }
        else if (rankUpDown == 2)
        {
            Debug.Log("LankDown");
            transform.FindChild("W_Dialog/BattleRankUp").GetComponent<Animator>().Play("DialogBattleRankDown_AN", 0, 0);

        }

        //アニメーションの終了を待つ
        yield return StartCoroutine(WaitCompliteAnimtion(transform));

        //ダイアログを描く
        m_drawDialog = true;
    }


    /// <summary>
    /// Waits on the Animator of the object passed in, which here is the dialog root playing
    /// DialogIn_AN, not the BattleRankUp child.
    /// </summary>
    private IEnumerator WaitCompliteAnimtion<T>(T obj) where T:Object
    {
        // Skips one frame so the state started by Play is current before its hash is sampled.
        yield return null;

        Animator animator;
        if (typeof(T) == typeof(Transform))
        {
            animator = (obj as Component).GetComponent<Animator>();
        }
        else
        {
            animator = (obj as GameObject).GetComponent<Animator>();
        }
        var currentAnimatorState = animator.GetCurrentAnimatorStateInfo(0);
        var lastStateHash = currentAnimatorState.fullPathHash;

        // Ends when layer 0 moves to another state or the current state reaches normalizedTime
        // 1.0; at 0.4 in the same state it keeps waiting.
        while (!(currentAnimatorState.fullPathHash != lastStateHash || currentAnimatorState.normalizedTime >= 1.0f))
        {
            yield return null;

            currentAnimatorState = animator.GetCurrentAnimatorStateInfo(0);
        }
    }

    // Use this for initialization
    void Start()
    {
        transform.FindChild("W_Dialog/B_DialogOK").GetComponent<tk2dUIItem>().OnClick += () => { ButtonClick("ok"); };
        m_soundManager = GameObject.Find("SoundManager").GetComponent<BGMEffectManager>();
    }

    void Update()
    {

    }

    /// <summary>
    /// Clicks before the entry sequence finishes are dropped, and clearing the flag makes a second
    /// click do nothing.
    /// </summary>
    void ButtonClick(string name)
    {
        //ダイアログが表示完了してない時はスルー
        if (!m_drawDialog) return;
        //ダイアログは消す
        m_drawDialog = false;

        if (name == "ok")
        {
            //ダイアログが開いている数を減算する
            GlobalManager.Instance.g_dialogOpenCount--;
            GetComponent<Animator>().Play("DialogOut_AN");
            //SE再生
            m_soundManager.EffectAudioPlayName(GlobalManager.Instance.GetSeFilename((int)MenuCommonSeList.CANCEL), false, 100, 0);

            if (m_callback != null)
            {
                // Runs as soon as DialogOut_AN starts, not when it ends.
                m_callback();
            }

        }
    }

    private bool m_drawDialog;  //ダイアログを描いた（パフォーマンスが完了している？）
    BGMEffectManager m_soundManager;
}
