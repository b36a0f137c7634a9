/*
 * Fills and runs the shared dress panel. InitObject caches the three panel objects, the services
 * and the button handlers once. InitDraw or InitDrawExchange refill the data lists for a mode, and
 * CreateIcon rebuilds one icon per entry, wiring each tap to IconClick by index. Icon index is the
 * shared key: m_iconObj and m_selectFlag follow m_dressData, or m_itemData in exchange mode, and
 * m_exchangeIndex leads back to the caller's goods arrays. Improving and selling each send a
 * confirm request with flag 0, show a dialog, then resend with the reply's values and flag 1.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The dress list panel ("PR_DressList") shared by the dress hub, the idol profile's album, the
/// coordinate screen and the exchange office. Modes: 1 coordinate (one idol's dresses; a tap picks
/// the dress for the caller), 2 album (one idol's dresses), 3 improve (a tap asks, then improves
/// that dress and plays the DressImprove scene), 4 sell (taps select, the decide button asks, then
/// sells), 5 list (a tap shows the dress skill), 6 exchange (the exchange goods of one idol; a tap opens the exchange
/// dialog). Back slides the panel out and runs the caller's callback.
/// </summary>
public class DressListScript : MonoBehaviour
{
	public delegate void onComplete();

	private const int MODE_COORDINATE = 1;
	private const int MODE_ALBUM = 2;
	private const int MODE_IMPROVE = 3;
	private const int MODE_SELL = 4;
	private const int MODE_LIST = 5;
	private const int MODE_EXCHANGE = 6;
	/// <summary>
	/// Icons are laid out in rows of LINE_NUM, spaced ICON_WIDTH apart and ICON_HEIGHT between
	/// rows.
	/// </summary>
	private const int LINE_NUM = 5;			// 1行のアイコン数
	private const float ICON_WIDTH = 1.1f;
	private const float ICON_HEIGHT = 1.3f;

	private int m_mode;
	private onComplete m_backCallback;
	private onComplete m_changeCallback;
	private List<DressData> m_dressData = new List<DressData>();
	private List<ItemData> m_itemData = new List<ItemData>();
	/// <summary>
	/// Maps each shown good to its index in the arrays passed to InitDrawExchange.
	/// </summary>
	private List<int> m_exchangeIndex = new List<int>();
	private List<GameObject> m_iconObj = new List<GameObject>();
	private List<bool> m_selectFlag = new List<bool>();
	private IdolAllData m_idolData;
	/// <summary>
	/// The caller reads this through GetSelectDress after m_changeCallback fires.
	/// </summary>
	private DressData m_selectDress;		// コーディネートで選んだドレス

	// 交換
	private int m_exchangeEventId;
	private int m_exchangeChara;
	/// <summary>
	/// Both arrays are indexed by the original goods index, not by the icon index.
	/// </summary>
	private int[] m_exchangeSubIndex;
	private int[] m_exchangeFlag;

	private bool m_initFlag;
	/// <summary>
	/// Set while a request or its confirm dialog is pending; taps, back and decide are ignored
	/// meanwhile.
	/// </summary>
	private bool m_connectFlag;
	private GameObject m_centerObj;
	private GameObject m_leftObj;
	private GameObject m_rightObj;
	private BGMEffectManager m_soundManager;
	private DressSkillDialog m_dressSkillDialog;
	private idolDressImprovementMethodConnect m_improvementMethodConnect;
	private idolDressSaleMethodConnect m_saleMethodConnect;
	private exchangDetailMethodConnect m_exchangDetailMethodConnect;
	private ExchangDetailResponse m_exchangDetailResponse;
	/// <summary>
	/// The original goods index of the exchange being shown.
	/// </summary>
	private int m_exchangeSelect;

	private void InitObject()
	{
		// Runs once per component, so the button handlers below are attached only once however
		// often the list is redrawn.
		if (m_initFlag)
		{
			return;
		}
		m_initFlag = true;
		// The panels are found by full scene path and must exist in the scene.
		m_centerObj = GameObject.Find("UICamera/Anchor/PR_DressList");
		m_leftObj = GameObject.Find("UICamera/LeftAnchor/PR_DressList_Left");
		m_rightObj = GameObject.Find("UICamera/RightAnchor/PR_DressList_Right");
		m_soundManager = GameObject.Find("SoundManager").GetComponent<BGMEffectManager>();
		GameObject connect = GameObject.Find("Connect");
		m_improvementMethodConnect = connect.GetComponent<idolDressImprovementMethodConnect>();
		m_saleMethodConnect = connect.GetComponent<idolDressSaleMethodConnect>();
		m_exchangDetailMethodConnect = connect.GetComponent<exchangDetailMethodConnect>();
		m_dressSkillDialog = GetComponent<DressSkillDialog>();
		m_dressSkillDialog.init(gameObject);
		m_rightObj.transform.FindChild("UpObject/B_Back").GetComponent<tk2dUIItem>().OnClick += delegate() { BackButton(); };
		m_centerObj.transform.FindChild("DownObject/B_Decide").GetComponent<tk2dUIItem>().OnClick += delegate() { DecideButton(); };
	}

	/// <summary>
	/// Lists the dresses of the reply (mode 2: only those of argIdol).
	/// </summary>
	public void InitDraw(int argMode, IdolDressResponse argResponse, onComplete argBackCallback, int argSortType, IdolAllData argIdol, onComplete argChangeCallback)
	{
		InitObject();
		m_mode = argMode;
		m_backCallback = argBackCallback;
		m_changeCallback = argChangeCallback;
		m_idolData = argIdol;
		m_dressData.Clear();
		m_itemData.Clear();
		m_exchangeIndex.Clear();
		// A null reply or null dress array yields an empty panel.
		if (argResponse != null && argResponse.idresDl != null)
		{
			for (int i = 0; i < argResponse.idresDl.Length; i++)
			{
				// Coordinate and album modes keep only the given idol's dresses; a null idol keeps
				// all of them.
				if ((argMode == MODE_ALBUM || argMode == MODE_COORDINATE) && argIdol != null && argResponse.idresDl[i].ddIi != argIdol.idIi)
				{
					continue;
				}
				m_dressData.Add(argResponse.idresDl[i]);
			}
		}
		if (argSortType == 0)
		{
			// Sort type 0 orders by ddRe, highest first; other sort types keep the reply order.
			// List.Sort is unstable, so dresses with equal ddRe may swap.
			m_dressData.Sort((x, y) => y.ddRe.CompareTo(x.ddRe));
		}
		SetTitle();
		CreateIcon();
	}

	/// <summary>
	/// Lists the exchange goods of banner argSelect for idol argChara.
	/// </summary>
	public void InitDrawExchange(int argMode, int argSelect, int argEventId, int argChara, int[] argSubIndex, ItemData[] argGoods, int[] argFlag, int[] argIdol, onComplete argChangeCallback)
	{
		InitObject();
		m_mode = argMode;
		// Without a back callback, BackButton does nothing in exchange mode.
		m_backCallback = null;
		m_changeCallback = argChangeCallback;
		m_exchangeEventId = argEventId;
		m_exchangeChara = argChara;
		m_exchangeSubIndex = argSubIndex;
		m_exchangeFlag = argFlag;
		m_dressData.Clear();
		m_itemData.Clear();
		m_exchangeIndex.Clear();
		// argIdol runs parallel to argGoods. Goods for other characters are dropped, and a null
		// argIdol keeps every good.
		for (int i = 0; argGoods != null && i < argGoods.Length; i++)
		{
			if (argIdol != null && argIdol[i] != argChara)
			{
				continue;
			}
			m_itemData.Add(argGoods[i]);
			m_exchangeIndex.Add(i);
		}
		SetTitle();
		CreateIcon();
	}

	private void SetTitle()
	{
		// Modes other than 1, 3 and 4 use the dress-list title. Exchange mode then replaces only
		// the main title text and keeps that sub title.
		int title = (int)MenuTitleTextData.TextIndex.IDOL_DRESSLIST;
		if (m_mode == MODE_IMPROVE)
		{
			title = (int)MenuTitleTextData.TextIndex.IDOL_DRESS_IMPROVE;
		}
		else if (m_mode == MODE_SELL)
		{
			title = (int)MenuTitleTextData.TextIndex.IDOL_DRESS_SELL;
		}
		else if (m_mode == MODE_COORDINATE)
		{
			title = (int)MenuTitleTextData.TextIndex.COORD;
		}
		string text = MenuTitleTextData.TitleText[title];
		if (m_mode == MODE_EXCHANGE)
		{
			text = IdolTextData.TextData[(int)IdolTextData.TextIndex.DRESS_CHANGE];
		}
		m_leftObj.transform.FindChild("UpObject/SubtTitle/F_Title").GetComponent<TextMesh>().text = text;
		m_leftObj.transform.FindChild("UpObject/SubtTitle/F_SubTitle").GetComponent<TextMesh>().text = MenuTitleTextData.SubTitleText[title];
		// The decide button is shown only in sell mode.
		m_centerObj.transform.FindChild("DownObject/B_Decide").gameObject.SetActive(m_mode == MODE_SELL);
	}

	private void CreateIcon()
	{
		// Icons from the previous draw are destroyed before rebuilding, and the selection flags
		// are reset with them.
		for (int i = 0; i < m_iconObj.Count; i++)
		{
			Destroy(m_iconObj[i]);
		}
		m_iconObj.Clear();
		m_selectFlag.Clear();

		GameObject dressPrefab = (GameObject)Resources.Load("Prefabs/Icon/PR_DressIcon");
		Transform content = m_centerObj.transform.FindChild("DownObject/ScrollArea/Content");
		int num = (m_mode == MODE_EXCHANGE) ? m_itemData.Count : m_dressData.Count;
		for (int i = 0; i < num; i++)
		{
			// A per-iteration copy, so each delegate captures its own index rather than the shared
			// loop variable.
			int index = i;
			GameObject icon = Instantiate(dressPrefab) as GameObject;
			icon.name = "PR_DressIcon" + (i + 1);
			icon.transform.SetParent(content);
			// For example icon 7 sits at column 2, row 1, giving x 2.2 and y -1.3.
			icon.transform.localPosition = new Vector3(ICON_WIDTH * (i % LINE_NUM), -ICON_HEIGHT * (i / LINE_NUM), 0.0f);
			DressIconManager manager = icon.GetComponent<DressIconManager>();
			if (m_mode == MODE_EXCHANGE)
			{
				manager.Init(m_itemData[i]);
				manager.LoadStartItemData();
				manager.DrawItem(false);
				// The shortage flag is looked up by the original goods index.
				manager.SetShortageActive(m_exchangeFlag[m_exchangeIndex[i]]);
			}
			else
			{
				manager.Init(m_dressData[i]);
				manager.LoadStart();
				manager.DefaultDraw(1, false);
				// Holding shows the skill dialog, and IconClick then skips the click that ends
				// that press.
				manager.HoldButtonSetting((int)DressIconManager.HoldButtonType.DIALOG, delegate() { DrawSkill(index); });
			}
			icon.GetComponent<tk2dUIItem>().OnClick += delegate() { IconClick(index); };
			m_iconObj.Add(icon);
			m_selectFlag.Add(false);
		}
		// Rows round up, so 11 icons need 3 rows and a content length of 3.9.
		m_centerObj.transform.FindChild("DownObject/ScrollArea").GetComponent<tk2dUIScrollableArea>().ContentLength = ICON_HEIGHT * ((num + LINE_NUM - 1) / LINE_NUM);
		// The empty-list object is shown only when there are no icons.
		m_centerObj.transform.FindChild("DownObject/HideObject").gameObject.SetActive(num == 0);
	}

	public bool IconLoadCheck()
	{
		// Returns true when every icon has loaded, including when there are none.
		for (int i = 0; i < m_iconObj.Count; i++)
		{
			if (!m_iconObj[i].GetComponent<DressIconManager>().GetLoadFlg())
			{
				return false;
			}
		}
		return true;
	}

	public void MoveIn()
	{
		m_centerObj.SetActive(true);
		m_leftObj.SetActive(true);
		m_rightObj.SetActive(true);
		m_centerObj.GetComponent<Animator>().Play("LiveStoryIn_AN");
		m_leftObj.GetComponent<Animator>().Play("LiveStoryIn_AN");
		m_rightObj.GetComponent<Animator>().Play("LiveStoryIn_AN");
	}

	public void MoveOut()
	{
		m_centerObj.GetComponent<Animator>().Play("LiveStoryOut_AN");
		m_leftObj.GetComponent<Animator>().Play("LiveStoryOut_AN");
		m_rightObj.GetComponent<Animator>().Play("LiveStoryOut_AN");
	}

	private void BackButton()
	{
		if (m_connectFlag || m_backCallback == null)
		{
			return;
		}
		m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(3), false, 100, 0);
		// The back callback is not called directly; it runs through GlobalManager's CallMove
		// coroutine, which is also handed MoveOut.
		StartCoroutine(SingletonMonoBehaviour<GlobalManager>.Instance.CallMove(300, MoveOut, null, null, delegate() { m_backCallback(); }, null));
	}

	private void DrawSkill(int index)
	{
		DressData dress = m_dressData[index];
		// ddDst indexes the skill name and comment tables.
		m_dressSkillDialog.draw(SkillTextData.SkillNameData[dress.ddDst], SkillTextData.SkillCommentData[dress.ddDst]);
	}

	public DressData GetSelectDress()
	{
		return m_selectDress;
	}

	private void IconClick(int index)
	{
		// 長押しで詳細を出した押下はクリックにしない
		if (m_connectFlag || m_iconObj[index].GetComponent<DressIconManager>().GetHoldFlg())
		{
			return;
		}
		m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(2), false, 100, 0);
		switch (m_mode)
		{
		case MODE_COORDINATE:
			// The choice is stored before the callback, which reads it through GetSelectDress.
			m_selectDress = m_dressData[index];
			m_changeCallback();
			break;
		case MODE_IMPROVE:
			DressImprovementConnect(m_dressData[index]);
			break;
		case MODE_SELL:
			// In sell mode a tap only toggles the icon's mark; nothing is sent until Decide.
			m_selectFlag[index] = !m_selectFlag[index];
			m_iconObj[index].GetComponent<DressIconManager>().DefaultDraw(1, m_selectFlag[index]);
			break;
		case MODE_EXCHANGE:
			ExchangeDetailConnect(index);
			break;
		default:
			// List and album modes show the skill on tap.
			DrawSkill(index);
			break;
		}
	}

	// ---- 改良 ----
	private void DressImprovementConnect(DressData dress)
	{
		// Blocks input until the confirm dialog is cancelled or the scene changes.
		m_connectFlag = true;
		m_improvementMethodConnect.m_data.creqUi = SingletonMonoBehaviour<GlobalManager>.Instance.UserId;
		m_improvementMethodConnect.m_data.creqSi = SingletonMonoBehaviour<GlobalManager>.Instance.SessionId;
		m_improvementMethodConnect.m_data.creqWi = SingletonMonoBehaviour<GlobalManager>.Instance.WorldId;
		m_improvementMethodConnect.m_data.ireqIi = dress.ddIi;
		m_improvementMethodConnect.m_data.idireqDpt = dress.ddPt;
		m_improvementMethodConnect.m_data.idireqDi = dress.ddDi;
		// 確認(実行フラグ0)：返答が生成したIDを実行で送る
		m_improvementMethodConnect.m_data.idiresIt = 0;
		m_improvementMethodConnect.m_data.idiresIv = 0;
		m_improvementMethodConnect.m_data.idiresUp = 0;
		m_improvementMethodConnect.connect(DressImprovementConfirmEnd, true);
	}

	private void DressImprovementConfirmEnd()
	{
		IdolDressImprovementResponse response = new IdolDressImprovementResponse();
		response.setData(m_improvementMethodConnect.resultData);
		// In the confirm dialog, yes sends the commit request and no only unblocks input.
		GameObject.Find("UICamera/Anchor/Dialog/Dialog_0003").GetComponent<MessageDialog>().DrawDialog(DialogTextData.TextData[(int)DialogTextData.DialogTextIndex.DIALOG_IMPROVE_CHECK], delegate()
		{
			// The confirm reply's values identify the improvement, and sending them with flag 1
			// carries it out.
			m_improvementMethodConnect.m_data.idiresIt = response.idiresIt;
			m_improvementMethodConnect.m_data.idiresIv = response.idiresIv;
			m_improvementMethodConnect.m_data.idiresUp = 1;
			m_improvementMethodConnect.connect(DressImprovementConnectEnd, true);
		}, delegate() { m_connectFlag = false; });
	}

	private void DressImprovementConnectEnd()
	{
		// 改良演出シーンへ（結果は g_jsonData で渡す）
		SingletonMonoBehaviour<GlobalManager>.Instance.g_jsonData = m_improvementMethodConnect.resultData;
		FadeInOut.SceneChangeWaitFlagSetting(true);
		FadeInOut.LoadSceneFade("DressImprove", 0.5f, Color.white);
	}

	// ---- 売却 ----
	private void DecideButton()
	{
		if (m_connectFlag || m_mode != MODE_SELL)
		{
			return;
		}
		// Collects the flagged dresses; m_selectFlag shares indices with m_dressData.
		List<DressData> sell = new List<DressData>();
		for (int i = 0; i < m_dressData.Count; i++)
		{
			if (m_selectFlag[i])
			{
				sell.Add(m_dressData[i]);
			}
		}
		// With nothing selected, a notice is shown and no request is sent.
		if (sell.Count == 0)
		{
			GameObject.Find("UICamera/Anchor/Dialog/Dialog_0002").GetComponent<MessageDialog>().DrawDialog(DialogTextData.TextData[(int)DialogTextData.DialogTextIndex.DIALOG_DRESS_NOTSET], null, null);
			return;
		}
		m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(2), false, 100, 0);
		m_connectFlag = true;
		m_saleMethodConnect.m_data.creqUi = SingletonMonoBehaviour<GlobalManager>.Instance.UserId;
		m_saleMethodConnect.m_data.creqSi = SingletonMonoBehaviour<GlobalManager>.Instance.SessionId;
		m_saleMethodConnect.m_data.creqWi = SingletonMonoBehaviour<GlobalManager>.Instance.WorldId;
		// Three parallel arrays with one entry per dress sold, in list order.
		m_saleMethodConnect.m_data.idireqDpt = sell.ConvertAll(d => d.ddPt).ToArray();
		m_saleMethodConnect.m_data.idireqDi = sell.ConvertAll(d => d.ddDi).ToArray();
		m_saleMethodConnect.m_data.idireqIi = sell.ConvertAll(d => d.ddIi).ToArray();
		// 確認(売却フラグ0)：返答の売却情報IDを実行で送る
		m_saleMethodConnect.m_data.idiresIt = 0;
		m_saleMethodConnect.m_data.idiresUp = 0;
		m_saleMethodConnect.connect(DressSaleConfirmEnd, true);
	}

	private void DressSaleConfirmEnd()
	{
		IdolDressSaleResponse response = new IdolDressSaleResponse();
		response.setData(m_saleMethodConnect.resultData);
		// In the confirm dialog, yes resends the request with the reply's sale id and flag 1; no
		// only unblocks input.
		GameObject.Find("UICamera/Anchor/Dialog/Dialog_0003").GetComponent<MessageDialog>().DrawDialog(DialogTextData.TextData[(int)DialogTextData.DialogTextIndex.DIALOG_SELL], delegate()
		{
			m_saleMethodConnect.m_data.idiresIt = response.idiresIt;
			m_saleMethodConnect.m_data.idiresUp = 1;
			m_saleMethodConnect.connect(DressSaleConnectEnd, true);
		}, delegate() { m_connectFlag = false; });
	}

	private void DressSaleConnectEnd()
	{
		// Input is unblocked as soon as the sale reply arrives.
		m_connectFlag = false;
		IdolDressSaleResponse response = new IdolDressSaleResponse();
		response.setData(m_saleMethodConnect.resultData);
		// 売却したドレスを一覧から外す
		for (int i = m_dressData.Count - 1; i >= 0; i--)
		{
			// Walking backwards keeps the remaining indices valid while removing. m_selectFlag
			// still describes the old list until CreateIcon rebuilds it.
			if (m_selectFlag[i])
			{
				m_dressData.RemoveAt(i);
			}
		}
		CreateIcon();
		// Shows the sale result with idiresSp inserted into the message.
		GameObject.Find("UICamera/Anchor/Dialog/Dialog_0002").GetComponent<MessageDialog>().DrawDialog(string.Format(DialogTextData.TextData[(int)DialogTextData.DialogTextIndex.DIALOG_DRESS_ALLSELL], response.idiresSp), null, null);
		if (m_changeCallback != null)
		{
			m_changeCallback();
		}
	}

	// ---- 交換 ----
	private void ExchangeDetailConnect(int index)
	{
		m_connectFlag = true;
		// Converts the icon index to the original goods index, which is then used for the sub
		// index and the flag.
		m_exchangeSelect = m_exchangeIndex[index];
		m_exchangDetailMethodConnect.m_data.creqUi = SingletonMonoBehaviour<GlobalManager>.Instance.UserId;
		m_exchangDetailMethodConnect.m_data.creqSi = SingletonMonoBehaviour<GlobalManager>.Instance.SessionId;
		m_exchangDetailMethodConnect.m_data.creqWi = SingletonMonoBehaviour<GlobalManager>.Instance.WorldId;
		m_exchangDetailMethodConnect.m_data.ereqEi = m_exchangeEventId;
		m_exchangDetailMethodConnect.m_data.ereqEsi = m_exchangeSubIndex[m_exchangeSelect];
		m_exchangDetailMethodConnect.m_data.ereqEii = m_exchangeChara;
		m_exchangDetailMethodConnect.connect(ExchangeDetailConnectEnd, true);
	}

	private void ExchangeDetailConnectEnd()
	{
		// Input reopens once the details arrive, and ExchangeEnd is handed to ExchangeDialog as
		// its completion callback.
		m_connectFlag = false;
		m_exchangDetailResponse = new ExchangDetailResponse();
		m_exchangDetailResponse.setData(m_exchangDetailMethodConnect.resultData);
		GameObject.Find("UICamera/Anchor/Dialog/Dialog_0208").GetComponent<ExchangeDialog>().Draw(m_exchangeEventId, m_exchangeChara, m_exchangeSubIndex[m_exchangeSelect], m_exchangeFlag[m_exchangeSelect], m_exchangDetailResponse, ExchangeEnd);
	}

	private void ExchangeEnd()
	{
		// Lets the caller refresh after an exchange.
		if (m_changeCallback != null)
		{
			m_changeCallback();
		}
	}
}
