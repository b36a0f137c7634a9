using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Event ranking and event reward dialogs. The ranking rows are made once (SetRankingPrefabInit)
/// and filled from event.eventRankingMethod; the reward dialog lists the rank borders of
/// event.eventRewardMethod with their rewards and the player's points and rank.
/// </summary>
public class ScrollEventDialog : MonoBehaviour
{
	private const float ROW_HEIGHT = 1.22f;

	private List<ScrollEventDialogRankingMainView> m_rankingRow = new List<ScrollEventDialogRankingMainView>();
	private bool m_prefabLoadingFlag;
	private bool m_initFlag;
	private BGMEffectManager m_soundManager;
	private eventRankingMethodConnect m_eventRankingMethodConnect;
	private eventRewardMethodConnect m_eventRewardMethodConnect;
	private EventRankingResponse m_eventRankingResponse;
	private EventRewardResponse m_eventRewardResponse;

	private void InitObject()
	{
		if (m_initFlag)
		{
			return;
		}
		m_initFlag = true;
		m_soundManager = GameObject.Find("SoundManager").GetComponent<BGMEffectManager>();
		m_eventRankingMethodConnect = GameObject.Find("Connect").GetComponent<eventRankingMethodConnect>();
		m_eventRewardMethodConnect = GameObject.Find("Connect").GetComponent<eventRewardMethodConnect>();
		transform.FindChild("W_Dialog/B_Close").GetComponent<tk2dUIItem>().OnClick += delegate() { CloseDialog(); };
	}

	/// <summary>
	/// Makes argNum ranking rows under the scroll content, hidden until a ranking is drawn.
	/// </summary>
	public void SetRankingPrefabInit(int argNum)
	{
		InitObject();
		if (m_prefabLoadingFlag)
		{
			return;
		}
		GameObject rowPrefab = (GameObject)Resources.Load("Prefabs/List/PR_EventRankingList");
		Transform content = transform.FindChild("W_Dialog/ScrollArea/Content");
		for (int i = 0; i < argNum; i++)
		{
			GameObject row = Instantiate(rowPrefab) as GameObject;
			row.name = "PR_EventRankingList" + (i + 1);
			row.transform.SetParent(content);
			row.transform.localPosition = new Vector3(0.0f, -ROW_HEIGHT * i, 0.0f);
			row.SetActive(false);
			m_rankingRow.Add(row.GetComponent<ScrollEventDialogRankingMainView>());
		}
		m_prefabLoadingFlag = true;
	}

	public bool GetPrefabLoadingFlag()
	{
		return m_prefabLoadingFlag;
	}

	public void EventRankingDrawDialog()
	{
		InitObject();
		m_eventRankingMethodConnect.m_data.creqUi = SingletonMonoBehaviour<GlobalManager>.Instance.UserId;
		m_eventRankingMethodConnect.m_data.creqSi = SingletonMonoBehaviour<GlobalManager>.Instance.SessionId;
		m_eventRankingMethodConnect.m_data.creqWi = SingletonMonoBehaviour<GlobalManager>.Instance.WorldId;
		m_eventRankingMethodConnect.m_data.ereqRo = 0;
		m_eventRankingMethodConnect.m_data.ereqRl = m_rankingRow.Count;
		m_eventRankingMethodConnect.connect(EventRankingMethodConnectEnd, true);
	}

	private void EventRankingMethodConnectEnd()
	{
		m_eventRankingResponse = new EventRankingResponse();
		m_eventRankingResponse.setData(m_eventRankingMethodConnect.resultData);

		int count = 0;
		for (int i = 0; i < m_rankingRow.Count; i++)
		{
			bool view = m_eventRankingResponse.erresRl != null && i < m_eventRankingResponse.erresRl.Length;
			m_rankingRow[i].gameObject.SetActive(view);
			if (!view)
			{
				continue;
			}
			UserProfileData user = m_eventRankingResponse.erresRl[i];
			m_rankingRow[i].SetRankNumber(i + 1);
			m_rankingRow[i].SetScore(m_eventRankingResponse.erresRsl[i], true);
			m_rankingRow[i].SetUserName(user.updUn);
			m_rankingRow[i].SetUserID(user.updUi);
			count++;
		}
		transform.FindChild("W_Dialog/ScrollArea").GetComponent<tk2dUIScrollableArea>().ContentLength = ROW_HEIGHT * count;
		transform.FindChild("W_Dialog/F_MyRank").GetComponent<TextMesh>().text = string.Empty + m_eventRankingResponse.erresEr + CommonTextData.TextData[32];
		transform.FindChild("W_Dialog/F_MyPoint").GetComponent<TextMesh>().text = string.Empty + m_eventRankingResponse.erresEp + CommonTextData.TextData[18];
		OpenDialog();
	}

	public void EventRewardDrawDialog()
	{
		InitObject();
		m_eventRewardMethodConnect.m_data.creqUi = SingletonMonoBehaviour<GlobalManager>.Instance.UserId;
		m_eventRewardMethodConnect.m_data.creqSi = SingletonMonoBehaviour<GlobalManager>.Instance.SessionId;
		m_eventRewardMethodConnect.m_data.creqWi = SingletonMonoBehaviour<GlobalManager>.Instance.WorldId;
		m_eventRewardMethodConnect.connect(EventRewardMethodConnectEnd, true);
	}

	/// <summary>
	/// One line per rank border: "up to rank N: reward names".
	/// </summary>
	private void EventRewardMethodConnectEnd()
	{
		m_eventRewardResponse = new EventRewardResponse();
		m_eventRewardResponse.setData(m_eventRewardMethodConnect.resultData);

		string text = string.Empty;
		for (int i = 0; m_eventRewardResponse.erresBr != null && i < m_eventRewardResponse.erresBr.Length; i++)
		{
			text += m_eventRewardResponse.erresBr[i] + CommonTextData.TextData[32] + " :";
			for (int j = 0; m_eventRewardResponse.erresRrl != null && i < m_eventRewardResponse.erresRrl.GetLength(0) && j < m_eventRewardResponse.erresRrl.GetLength(1); j++)
			{
				if (m_eventRewardResponse.erresRrl[i, j] != null)
				{
					text += " " + m_eventRewardResponse.erresRrl[i, j].idIn + "x" + m_eventRewardResponse.erresRrl[i, j].idInu;
				}
			}
			text += "\n";
		}
		transform.FindChild("W_Dialog/F_RewardList").GetComponent<TextMesh>().text = text;
		transform.FindChild("W_Dialog/F_MyRank").GetComponent<TextMesh>().text = string.Empty + m_eventRewardResponse.erresEr + CommonTextData.TextData[32];
		transform.FindChild("W_Dialog/F_MyPoint").GetComponent<TextMesh>().text = string.Empty + m_eventRewardResponse.erresEp + CommonTextData.TextData[18];
		OpenDialog();
	}

	private void OpenDialog()
	{
		SingletonMonoBehaviour<GlobalManager>.Instance.g_dialogOpenCount++;
		transform.GetComponent<Animator>().Play("DialogIn_AN");
	}

	private void CloseDialog()
	{
		m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(3), false, 100, 0);
		SingletonMonoBehaviour<GlobalManager>.Instance.g_dialogOpenCount--;
		transform.GetComponent<Animator>().Play("DialogOut_AN");
	}
}
