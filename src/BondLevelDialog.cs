/*
 * Builds a bond level popup from a prefab and shows it with a character icon. init must run first:
 * it instantiates the prefab, caches its four children by path and hooks the OK button. draw then
 * counts the dialog as open, sets the icon, activates the root and plays the entry animation. The
 * OK click plays the exit animation and counts the dialog closed.
 */
using UnityEngine;

public class BondLevelDialog : MonoBehaviour
{
    /// <summary>
    /// These values index m_dialogObj, and max, which is 4, sizes that array.
    /// </summary>
    private enum DialogObjData : int
    {
        F_BondsLevel = 0,     //レベルアップ版
        I_Charactor,  //キャラクターのアイコン
        F_BornusText,     //ボーナステキスト
        B_DialogYes,     //OKボタン

        max
    }

    GameObject[] m_dialogObj;
    GameObject m_base;
    BGMEffectManager m_soundManager;
    /// <summary>
    /// Set by draw and cleared by the first accepted click, pairing each increment of
    /// g_dialogOpenCount with one decrement.
    /// </summary>
    bool m_isOpen = false;

    // Use this for initialization
    void Start()
    {
        m_soundManager = GameObject.Find("SoundManager").GetComponent<BGMEffectManager>();
    }

    //親のオブジェクトを引数に取ります
    public void init(GameObject parent)
    {
        //ダイアログのプレハブを読み込む
        m_base = (GameObject)Instantiate(Resources.Load("Prefabs/Common/DialogS_0008"));
        //子供のインスタンスをメモる
        m_dialogObj = new GameObject[(int)DialogObjData.max];
        // FindChild paths are relative to the prefab root, so each child must exist under Contents
        // or reading gameObject throws.
        m_dialogObj[(int)DialogObjData.F_BondsLevel] = m_base.transform.FindChild("Contents/F_BondsLevel").gameObject;
        m_dialogObj[(int)DialogObjData.I_Charactor] = m_base.transform.FindChild("Contents/I_Charactor").gameObject;
        m_dialogObj[(int)DialogObjData.F_BornusText] = m_base.transform.FindChild("Contents/F_BornusText").gameObject;
        m_dialogObj[(int)DialogObjData.B_DialogYes] = m_base.transform.FindChild("Contents/B_DialogYes").gameObject;

        //クリックイベントだけセット
        m_dialogObj[(int)DialogObjData.B_DialogYes].transform.GetComponent<tk2dUIItem>().OnClick += () =>
        {
            buttonClick("B_DialogYes");
        };
        //デフォルトでは消しておく
        m_base.SetActive(false);
    }

    //表示する際に絆レベルを引数とする
    public void draw(int charId, int level, int percent)
    {
        //ダイアログを表示しているカウントを加算
        GlobalManager.Instance.g_dialogOpenCount++;
        m_isOpen = true;

        //キャラのアイコンを作成
        string iconName = string.Empty;
        //urlを決定
        iconName = string.Format("CharacterIcon_{0:D3}_I", charId);

        // For charId 12 the name is CharacterIcon_012_I, and the sprite id is looked up by that
        // name in the icon's own collection.
        tk2dSprite sprite = m_dialogObj[(int)DialogObjData.I_Charactor].GetComponent<tk2dSprite>();
        sprite.spriteId = sprite.GetSpriteIdByName(iconName);
        //方程オブジェクトの表示
        m_base.SetActive(true);
        //アニメーションで開いていきます
        m_base.GetComponent<Animator>().Play("DialogIn_AN");
    }

    /// <summary>
    /// Only the first click after draw decrements the open-dialog count and closes the dialog.
    /// </summary>
    void buttonClick(string name)
    {
        if (name == "B_DialogYes")
        {
            m_soundManager = GameObject.Find("SoundManager").GetComponent<BGMEffectManager>();
        }

        if (!m_isOpen)
        {
            return;
        }
        m_isOpen = false;
        //ダイアログを表示しているカウントを減算
        GlobalManager.Instance.g_dialogOpenCount--;
        //アニメーションで閉じる
        m_base.GetComponent<Animator>().Play("DialogOut_AN");
    }
}
