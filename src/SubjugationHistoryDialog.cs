/*
 * Shows a scrolling list of history entries fetched from the server, built on ScrollParent. Init
 * sets the layout and texts, adds a connector to baseObj and wires a click handler to each row.
 * Draw sends the request, and ConnectEnd fills one row per entry. A row click then shows that
 * entry's message text.
 */
using System.Collections.Generic;
using UnityEngine;

public class SubjugationHistoryDialog : ScrollParent
{

    private eventRaidHistoryMethodConnect m_eventRaidHistoryMethodConnect;
    private EventRaidHistoryResponse m_eventRaidHistoryResponse;
    private GameObject m_dialog0002;
    private BGMEffectManager m_soundManager;

    public void Init(GameObject baseObj)
    {
        m_soundManager = GameObject.Find("SoundManager").GetComponent<BGMEffectManager>();
        m_dialog0002 = GameObject.Find("UICamera/Anchor/Dialog/Dialog_0002");

        m_listObj = (GameObject)Resources.Load("Prefabs/List/PR_SubdueHistory");
        m_listBasePos = new Vector3(0, 0, -0.3f);
        m_moveListY = 0.9f;

        // call戦履歴接続用
        baseObj.AddComponent<eventRaidHistoryMethodConnect>();
        m_eventRaidHistoryMethodConnect = baseObj.GetComponent<eventRaidHistoryMethodConnect>();

        // abもしくはローカルからテキストを読み込む
        m_titleText = DialogTextData.TextData[213];
        m_noListText = DialogTextData.TextData[217];

        // 初期化
        base.Init(baseObj);

        // リスト項目タッチ関連
        for (int i = 0; i < m_scrollObjMax; i++)
        {
            // Copy of i for each iteration: the loop variable is shared by all the closures, so
            // without this copy every row would report m_scrollObjMax when clicked.
            int index = i;
            m_list[i].GetComponent<tk2dUIItem>().OnClick += delegate()
            {
                ListClick(index);
            };
        }
    }

    public void Draw()
    {
        // call戦履歴接続
        m_eventRaidHistoryMethodConnect.m_data.creqUi = GlobalManager.Instance.UserId;
        m_eventRaidHistoryMethodConnect.m_data.creqSi = GlobalManager.Instance.SessionId;
        m_eventRaidHistoryMethodConnect.m_data.creqWi = GlobalManager.Instance.WorldId;
        m_eventRaidHistoryMethodConnect.connect(ConnectEnd, true);
    }

    public void Close()
    {
        base.Close();
    }

    /// <summary>
    /// 履歴通信終了
    /// </summary>
    private void ConnectEnd()
    {
        m_eventRaidHistoryResponse = new EventRaidHistoryResponse();
        m_eventRaidHistoryResponse.setData(m_eventRaidHistoryMethodConnect.resultData);

        // Indexed by each entry's erhresRs value: 0 gives an empty sprite name and 1 to 3 pick a
        // state sprite; for example, status 2 selects Dialog_SubdueSuccess_F.
        string[] spriteNumArray = { string.Empty, "Dialog_Subdue_F", "Dialog_SubdueSuccess_F", "Dialog_SubdueFailure_F" };
        int itemMax = 0;
        // The row count comes from erhresRn, and a null array means zero rows; erhresRt and
        // erhresRs are read at the same indices.
        if (m_eventRaidHistoryResponse.erhresRn != null)
        {
            itemMax = m_eventRaidHistoryResponse.erhresRn.Length;
        }
        for (int i = 0; i < itemMax; i++)
        {
            m_list[i].transform.FindChild("F_Text").GetComponent<TextMesh>().text = m_eventRaidHistoryResponse.erhresRt[i];
            m_list[i].transform.FindChild("F_BossCharacter").GetComponent<TextMesh>().text = m_eventRaidHistoryResponse.erhresRn[i];
            GlobalManager.Instance.setTk2dSprite(m_list[i].transform.FindChild("S_State").GetComponent<tk2dSprite>(), spriteNumArray[m_eventRaidHistoryResponse.erhresRs[i]], string.Empty);
        }

        Draw(itemMax);
    }


    /// <summary>
    /// リスト項目クリック.
    /// </summary>
    /// <param name="index">項目インデックス.</param>
    private void ListClick(int index)
    {
        // A row whose erhresSl text is null or empty does nothing on click; otherwise a click
        // sound plays and that text opens in Dialog_0002.
        if (m_eventRaidHistoryResponse.erhresSl[index] != null && m_eventRaidHistoryResponse.erhresSl[index] != string.Empty)
        {
            m_soundManager.EffectAudioPlayName(GlobalManager.Instance.GetSeFilename(2), false, 100, 0);
            m_dialog0002.GetComponent<MessageDialog>().DrawDialog(m_eventRaidHistoryResponse.erhresSl[index], null, null);
        }
    }

}
