/*
 * Fetches the event ranking or the event reward table from the server and shows it in one
 * scrolling dialog. Both entry points first run InitObject, which looks up the sound manager and
 * connections and adds the close handler. The ranking path sends a request sized to the rows from
 * SetRankingPrefabInit and fills them in EventRankingMethodConnectEnd. The reward path parses the
 * reply and hands off to the DrawRewardRows coroutine, which grows the reward rows as needed. Both
 * paths show the player's rank and points and finish in OpenDialog, which works with CloseDialog
 * on GlobalManager's open-dialog count.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Event ranking and event reward dialogs. The ranking rows are made once (SetRankingPrefabInit)
/// and filled from event.eventRankingMethod; the reward dialog lists the rank borders of
/// event.eventRewardMethod with their rewards, then the bonus rows, and the player's points and rank.
/// </summary>
public class ScrollEventDialog : MonoBehaviour
{
	private const float ROW_HEIGHT = 1.22f;

	private List<ScrollEventDialogRankingMainView> m_rankingRow = new List<ScrollEventDialogRankingMainView>();
	private List<ScrollDialogMusicInfoItem> m_rewardRow = new List<ScrollDialogMusicInfoItem>();
	private bool m_prefabLoadingFlag;
	private bool m_initFlag;
	private bool m_isOpen;
	private BGMEffectManager m_soundManager;
	private eventRankingMethodConnect m_eventRankingMethodConnect;
	private eventRewardMethodConnect m_eventRewardMethodConnect;
	private EventRankingResponse m_eventRankingResponse;
	private EventRewardResponse m_eventRewardResponse;

	private void InitObject()
	{
		// Guard so repeated calls neither look things up again nor add a second close handler.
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
		// Rows are built only on the first call; later calls keep the existing rows whatever
		// argNum is.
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
			// Hidden until EventRankingMethodConnectEnd decides which rows have data.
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
		// Asks for as many entries as there are rows, so if no rows have been made the request
		// asks for zero.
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
			// A row is shown only when the reply has an entry at its position, and a null list
			// hides every row. erresRsl is read at the same position, so it must be at least as
			// long as erresRl.
			bool view = m_eventRankingResponse.erresRl != null && i < m_eventRankingResponse.erresRl.Length;
			m_rankingRow[i].gameObject.SetActive(view);
			if (!view)
			{
				continue;
			}
			UserProfileData user = m_eventRankingResponse.erresRl[i];
			// Rank is the row position plus one, so the third row shows rank 3.
			m_rankingRow[i].SetRankNumber(i + 1);
			m_rankingRow[i].SetScore(m_eventRankingResponse.erresRsl[i], true);
			m_rankingRow[i].SetUserName(user.updUn);
			m_rankingRow[i].SetUserID(user.updUi);
			m_rankingRow[i].SetPRank(user.updUr);
			m_rankingRow[i].SetVsRank(user.updBr);
			StartCoroutine(m_rankingRow[i].SetClassNumber(i + 1));
			count++;
		}
		// Length covers only the shown rows: 4 entries give 4 × 1.22 = 4.88.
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

	private void EventRewardMethodConnectEnd()
	{
		m_eventRewardResponse = new EventRewardResponse();
		m_eventRewardResponse.setData(m_eventRewardMethodConnect.resultData);
		transform.FindChild("W_Dialog/F_MyRank").GetComponent<TextMesh>().text = string.Empty + m_eventRewardResponse.erresEr + CommonTextData.TextData[32];
		transform.FindChild("W_Dialog/F_MyPoint").GetComponent<TextMesh>().text = string.Empty + m_eventRewardResponse.erresEp + CommonTextData.TextData[18];
		StartCoroutine(DrawRewardRows());
	}

	/// <summary>
	/// One reward row per rank border (erresBr rank, erresRrp points, erresRrl items), then one per bonus
	/// (erresBrb rank, erresRrbb number, erresRrbl items).
	/// </summary>
	private IEnumerator DrawRewardRows()
	{
		EventRewardResponse res = m_eventRewardResponse;
		// Null arrays count as zero rows.
		int rankNum = res.erresBr == null ? 0 : res.erresBr.Length;
		int rowNum = rankNum + (res.erresBrb == null ? 0 : res.erresBrb.Length);
		GameObject rowPrefab = (GameObject)Resources.Load("Prefabs/List/PR_EventRewardList");
		// Rows are added until there are enough and are never removed; when a later reply has
		// fewer rows, the loop below hides the extras.
		while (m_rewardRow.Count < rowNum)
		{
			GameObject row = Instantiate(rowPrefab) as GameObject;
			row.name = "PR_EventRewardList" + (m_rewardRow.Count + 1);
			row.transform.SetParent(transform.FindChild("W_Dialog/ScrollArea/Content"));
			// Each new row goes below the last one: the fifth row (Count 4) sits at y = -4.88.
			row.transform.localPosition = new Vector3(0.0f, -ROW_HEIGHT * m_rewardRow.Count, 0.0f);
			m_rewardRow.Add(row.GetComponent<ScrollDialogMusicInfoItem>());
		}
		// The rows look up their parts in Start.
		yield return null;
		for (int i = 0; i < m_rewardRow.Count; i++)
		{
			m_rewardRow[i].gameObject.SetActive(i < rowNum);
			// With 3 rank borders and 2 bonuses, rows 0-2 read border entries 0-2 and rows 3-4
			// read bonus entries 0-1. rowNum is 5, and the content length becomes 6.1.
			if (i < rankNum)
			{
				// erresRrp needs an entry for each border, and erresRrbb needs one for each bonus
				// below.
				m_rewardRow[i].Init(null, res.erresBr[i] + CommonTextData.TextData[32], res.erresRrp[i] + CommonTextData.TextData[18], RewardItems(res.erresRrl, i));
			}
			else if (i < rowNum)
			{
				m_rewardRow[i].Init(null, res.erresBrb[i - rankNum] + CommonTextData.TextData[32], res.erresRrbb[i - rankNum] + CommonTextData.TextData[5], RewardItems(res.erresRrbl, i - rankNum));
			}
		}
		transform.FindChild("W_Dialog/ScrollArea").GetComponent<tk2dUIScrollableArea>().ContentLength = ROW_HEIGHT * rowNum;
		OpenDialog();
	}

	// The items of row `index` of a reward list (empty cells left out).
	private ItemData[] RewardItems(ItemData[,] list, int index)
	{
		List<ItemData> items = new List<ItemData>();
		// A null list, or a row index past its first dimension, gives an empty array instead of an
		// exception.
		for (int j = 0; list != null && index < list.GetLength(0) && j < list.GetLength(1); j++)
		{
			// Empty cells are skipped without shifting the rest: a row [A, null, B] gives [A, B].
			if (list[index, j] != null)
			{
				items.Add(list[index, j]);
			}
		}
		return items.ToArray();
	}

	private void OpenDialog()
	{
		SingletonMonoBehaviour<GlobalManager>.Instance.g_dialogOpenCount++;
		m_isOpen = true;
		transform.GetComponent<Animator>().Play("DialogIn_AN");
	}

	private void CloseDialog()
	{
		// Guard so a second close press neither plays the sound nor lowers the shared open-dialog
		// count again.
		if (!m_isOpen)
		{
			return;
		}
		m_isOpen = false;
		m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(3), false, 100, 0);
		SingletonMonoBehaviour<GlobalManager>.Instance.g_dialogOpenCount--;
		transform.GetComponent<Animator>().Play("DialogOut_AN");
	}
}
