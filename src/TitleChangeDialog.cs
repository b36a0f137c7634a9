/*
 * Builds a scrolling two-column list of titles inside an instantiated dialog and lets the user
 * mark one. init loads the row prefab, creates the dialog under parent, wires OK, cancel and
 * close, and hides it. draw shows the dialog, creates one row per entry and marks the rows whose
 * id equals selectId. Row clicks move the mark. Any button destroys the rows, lowers the global
 * open-dialog count and plays the closing animation, and OK also passes the marked id to the
 * callback.
 */
using UnityEngine;

public class TitleChangeDialog : MonoBehaviour
{
    public delegate void onComplete(int id);

   

    /// <summary>
    /// Values index m_dialogObj, and max sets its size.
    /// </summary>
    private enum DIALOG_OBJ
    {
        B_Ok,			// OK
        B_Cancel,		// キャンセル
        B_Close,		// 閉じる
        ScrollArea,     // スクロールエリア
        Scroll_Content, // スクロールエリアコンテンツ
        max,
    };

    /// <summary>
    /// タイトルリスト情報
    /// </summary>
    public struct TitleDialogData
    {
        public int id;		    // ID
        public string name;	    // 名前
        public string detail;	// 説明
    }

    private TitleDialogData[] m_titleDialogData = null;
    private GameObject m_base;
    private GameObject m_titleObj;
    private GameObject[] m_dialogObj;
    private GameObject[] m_titleListObj;
    private GameObject[] m_titleSetObj;
    
    /// <summary>
    /// Holds the id last passed to selectTitle, even if no row carries that id.
    /// </summary>
    private int m_selectId = 0;

    private onComplete m_callback = null;

    private BGMEffectManager m_soundManager;

    public void init(GameObject parent)
    {
        // The row prefab is loaded but not instantiated here; draw instantiates one copy per
        // entry.
        m_titleObj = (GameObject)Resources.Load("Prefabs/Common/ListSet/TitleChange_PR");
        m_base = (GameObject)Instantiate(Resources.Load("Prefabs/Common/Dialog_0003"));

        m_soundManager = GameObject.Find("SoundManager").GetComponent<BGMEffectManager>();

        m_dialogObj = new GameObject[(int)DIALOG_OBJ.max];
        m_dialogObj[(int)DIALOG_OBJ.B_Ok] = m_base.transform.FindChild("Contents/B_Ok").gameObject;
        m_dialogObj[(int)DIALOG_OBJ.B_Cancel] = m_base.transform.FindChild("Contents/B_Cancel").gameObject;
        m_dialogObj[(int)DIALOG_OBJ.B_Close] = m_base.transform.FindChild("Contents/B_Close").gameObject;
        m_dialogObj[(int)DIALOG_OBJ.ScrollArea] = m_base.transform.FindChild("Contents/Scroll_PR/ScrollArea").gameObject;
        m_dialogObj[(int)DIALOG_OBJ.Scroll_Content] = m_base.transform.FindChild("Contents/Scroll_PR/ScrollArea/Content").gameObject;

        m_dialogObj[(int)DIALOG_OBJ.B_Ok].transform.GetComponent<tk2dUIItem>().OnClick += delegate() { clickButton("B_Ok"); };
        m_dialogObj[(int)DIALOG_OBJ.B_Cancel].transform.GetComponent<tk2dUIItem>().OnClick += delegate() { clickButton("B_Cancel"); };
        m_dialogObj[(int)DIALOG_OBJ.B_Close].transform.GetComponent<tk2dUIItem>().OnClick += delegate() { clickButton("B_Close"); };

        // The dialog starts inactive under parent, and draw activates it.
        m_base.transform.SetParent(parent.transform);
        m_base.SetActive(false);
    }

    public void draw(TitleDialogData[] titleDialogData, int selectId, onComplete callback)
    {
        GlobalManager.Instance.g_dialogOpenCount++;
        float listBaseY = 0;
        m_titleDialogData = titleDialogData;

        // 称号リストセット
        m_base.SetActive(true);
        m_base.transform.GetComponent<Animator>().Play("DialogScrollIn_AN");

        // Fresh arrays are built on every draw; clickButton destroys the rows and nulls
        // m_titleListObj when the dialog closes.
        m_titleListObj = new GameObject[m_titleDialogData.Length];
        m_titleSetObj = new GameObject[m_titleDialogData.Length];

        for (int i = 0; i < m_titleDialogData.Length; i++)
        {
            int index = i;
            // Odd indices go to the right column and each pair shares a row: i=0 sits at (-1.917,
            // -0.8), i=1 at (3.003, -0.8), i=2 at (-1.917, -2.3) and i=3 at (3.003, -2.3).
            Vector3 listBasePos = new Vector3(-1.917f, -0.8f, 1.59f);

            // 並びの位置調整
            if ((i + 1) % 2 == 0)
            {
                listBasePos.x += 4.92f;
            }
            listBasePos.y += -1.5f * (i / 2);

            // リスト生成
            m_titleListObj[i] = (GameObject)Instantiate(m_titleObj);
            m_titleListObj[i].transform.parent = m_dialogObj[(int)DIALOG_OBJ.Scroll_Content].transform;

            // リストの位置調整
            m_titleListObj[i].transform.localPosition = listBasePos;

            // リストのサイズ調整
            m_titleListObj[i].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

            // タッチ
            m_titleListObj[i].transform.GetComponent<tk2dUIItem>().OnClick += delegate() { clickSelectTitle(index); };

            // 称号設定中スプライト
            m_titleSetObj[i] = m_titleListObj[i].transform.FindChild("S_TitleSet").gameObject;

            // 称号アイコン
            GlobalManager.Instance.setTk2dSprite(m_titleListObj[i].transform.FindChild("TitleIcon_001_I").transform.GetComponent<tk2dSprite>(), string.Format("TitleIcon_{0:D3}_I", titleDialogData[i].id), string.Empty);

            // 称号テキスト
            m_titleListObj[i].transform.FindChild("TitleName").transform.GetComponent<TextMesh>().text = titleDialogData[i].name;

            // 説明
            m_titleListObj[i].transform.FindChild("TitleDetail").transform.GetComponent<TextMesh>().text = titleDialogData[i].detail;

            // スクロール高さ調整
            listBaseY = listBasePos.y * -1;
        }

        // The content length is the depth of the last row's Y, for example 2.3 for three entries;
        // with no entries it stays 0.
        m_dialogObj[(int)DIALOG_OBJ.ScrollArea].transform.GetComponent<tk2dUIScrollableArea>().ContentLength = listBaseY;

        // 称号の選択
        selectTitle(selectId);

        // The callback is stored after the rows are built; clickSelectTitle doesn't use it, and
        // only OK in clickButton calls it.
        m_callback = callback;
    }

    private void selectTitle(int id)
    {
        Debug.Log("id = " + id);

        // Rows are matched by id, not by index: every row whose id equals the argument gets the
        // set sprite and set frame, and the rest are cleared, so duplicate ids would all be
        // marked.
        for (int i = 0; i < m_titleDialogData.Length; i++)
        {
            if (id == m_titleDialogData[i].id)
            {
                m_titleSetObj[i].SetActive(true);
                GlobalManager.Instance.setTk2dSprite(m_titleListObj[i].transform.GetComponent<tk2dSprite>(), "Dialog_TitleSetFrame_001_W", string.Empty);
            }
            else
            {
                m_titleSetObj[i].SetActive(false);
                GlobalManager.Instance.setTk2dSprite(m_titleListObj[i].transform.GetComponent<tk2dSprite>(), "Dialog_TitleFrame_001_W", string.Empty);
            }
        }

        // Stored even when no row matched, so OK still reports that id.
        m_selectId = id;
    }

    /// <summary>
    /// 称号選択クリック
    /// </summary>
    private void clickSelectTitle(int index)
    {
        Debug.Log("clickSelectTitle");
        Debug.Log("index = " + index);
        // クリック音
        m_soundManager.EffectAudioPlayName(GlobalManager.Instance.GetSeFilename(2), false, 100, 0);
        // The clicked row index is turned into its title id before marking.
        selectTitle(m_titleDialogData[index].id);
    }

    /// <summary>
    /// クリックボタン
    /// </summary>
    /// <param name="name"></param>
    private void clickButton(string name)
    {
        Debug.Log(name);

        // The dialog is already closing; further presses are ignored until the next draw.
        if (m_titleListObj == null)
        {
            return;
        }

        // Only OK calls back; cancel and close differ from OK only in playing sound 3 instead of
        // sound 2.
        if (name == "B_Ok")
        {
            m_soundManager.EffectAudioPlayName(GlobalManager.Instance.GetSeFilename(2), false, 100, 0);
            m_callback(m_selectId);
        }
        else if (name == "B_Cancel")
        {
            m_soundManager.EffectAudioPlayName(GlobalManager.Instance.GetSeFilename(3), false, 100, 0);
        }
        else if (name == "B_Close")
        {
            m_soundManager.EffectAudioPlayName(GlobalManager.Instance.GetSeFilename(3), false, 100, 0);
        }

        // Destroying the rows and nulling the array frees the row objects and also makes the guard
        // above reject presses until draw runs again.
        for (int i = 0; i < m_titleListObj.Length; i++)
        {
            Destroy(m_titleListObj[i]);
        }
        m_titleListObj = null;

        // Matches the increment in draw, and the guard limits it to one decrement per draw.
        GlobalManager.Instance.g_dialogOpenCount--;

        m_base.transform.GetComponent<Animator>().Play("DialogScrollOut_AN");
    }

}
