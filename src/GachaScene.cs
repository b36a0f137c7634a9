/*
 * Builds the gacha list from the server reply and starts draws. Start requests the list, and its
 * callback sums the held gems and creates one row per gacha. Each row gets buy buttons from the
 * gresGbd grid. When the scene is reached again from GachaDirection, it also shows the items of
 * the stored draw reply. A buy click either asks to buy gems or sends the draw request, saves its
 * values and reply in GlobalManager, and fades to GachaDirection. The rate and history buttons
 * share one request, and its reply is drawn according to the type stored on the dialog.
 */
using UnityEngine;

/// <summary>
/// Gacha top: lists the gachas of gacha.gachaMethod; a buy button draws (gacha.gachaRunMethod) and
/// GachaDirection plays the reply, as GachaDirectionScene does for "draw again".
/// </summary>
public class GachaScene : MonoBehaviour
{
	//Buy sakura gem dialog
	public BuySakuraGemDialog m_buySakuraGemDialog;

	//Buy question message dialog
	public MessageCommonDialog m_buyQuestionDialog;

	//Rate and history dialog
	public GachaInfoDialog m_gachaInfoDialog;

	//Obtained items dialog
	public GachaGetDialog m_gachaGetDialog;

	private gachaMethodConnect m_gachaMethodConnect;
	private gachaRunMethodConnect m_gachaRunMethodConnect;
	private gachaProbabilityMethodConnect m_gachaProbabilityMethodConnect;
	private shopMethodConnect m_shopMethodConnect;

	private GachaResponse m_gachaResponse;

	//所持桜ジェム
	private int m_sakuraJem;

	void Start()
	{
		//メニューUI設定
		MenuUI _menuUi = GameObject.Find("UIScripts").transform.GetComponent<MenuUI>();
		_menuUi.init((int)MenuUI.MENU_TYPE.GATYA);
		_menuUi.SetMenuFlg(GlobalManager.Instance.g_menuFlgs);

		m_gachaMethodConnect = GameObject.Find("Connect").GetComponent<gachaMethodConnect>();
		m_gachaRunMethodConnect = GameObject.Find("Connect").GetComponent<gachaRunMethodConnect>();
		m_gachaProbabilityMethodConnect = GameObject.Find("Connect").GetComponent<gachaProbabilityMethodConnect>();
		m_shopMethodConnect = GameObject.Find("Connect").GetComponent<shopMethodConnect>();

		//ガチャ一覧取得
		m_gachaMethodConnect.m_data.creqUi = GlobalManager.Instance.UserId;
		m_gachaMethodConnect.m_data.creqSi = GlobalManager.Instance.SessionId;
		m_gachaMethodConnect.m_data.creqWi = GlobalManager.Instance.WorldId;
		m_gachaMethodConnect.connect(GachaMethodConnectEndEvent, false);
	}

	/// <summary>
	/// One PR_GachaList row per gacha: title, end date, a rate and a history button, and a buy
	/// button per offered cell of gresGbd (its count of draws gbdIn, at gbdId.idInu of item gbdId each).
	/// </summary>
	private void GachaMethodConnectEndEvent()
	{
		m_gachaResponse = new GachaResponse();
		m_gachaResponse.setData(m_gachaMethodConnect.resultData);
		// The gems held are the sum of udCj and udCjs, and BuyClick compares the draw cost against
		// this sum.
		m_sakuraJem = m_gachaResponse.gcresUd.udCj + m_gachaResponse.gcresUd.udCjs;

		GameObject _list = GameObject.Find("UICamera/Anchor/Gacha/GachaList");
		for(int i = 0; i < m_gachaResponse.gresGi.Length; i++)
		{
			// The index is copied so that each row's lambdas keep their own gacha index rather
			// than the shared loop variable.
			int _index = i;
			GameObject _item = Instantiate((GameObject)Resources.Load("Prefabs/List/PR_GachaList")) as GameObject;
			_item.name = "Gacha" + (i + 1);
			_item.transform.SetParent(_list.transform);
			// Rows stack downward 2.5 units apart; for example, the third row (i = 2) sits at y =
			// -5.0.
			_item.transform.localPosition = new Vector3(0.0f, -2.5f * i, 0.0f);
			_item.transform.FindChild("F_Title").GetComponent<TextMesh>().text = m_gachaResponse.gresGlt[i];
			_item.transform.FindChild("F_Date").GetComponent<TextMesh>().text = m_gachaResponse.gresGdt[i];
			_item.transform.FindChild("B_Rate").GetComponent<tk2dUIItem>().OnClick += () => ProbabilityConnect(_index, GachaInfoDialog.DialogType.GACHA_INFO);
			_item.transform.FindChild("B_History").GetComponent<tk2dUIItem>().OnClick += () => ProbabilityConnect(_index, GachaInfoDialog.DialogType.HISTORY_INFO);

			for(int j = 0; j < m_gachaResponse.gresGbd.GetLength(1); j++)
			{
				GachaBuyData _buy = m_gachaResponse.gresGbd[i, j];
				GameObject _button = _item.transform.FindChild("B_Buy" + (j + 1)).gameObject;
				// A null cell of gresGbd hides that B_Buy button. The column count comes from the
				// grid's second dimension, so the prefab needs a B_Buy1 to B_BuyN object for each
				// column.
				_button.SetActive(_buy != null);
				if(_buy == null)
				{
					continue;
				}
				_button.transform.FindChild("F_Number").GetComponent<TextMesh>().text = "" + _buy.gbdIn;
				// The price text is idIn followed by the total cost; for example, 10 draws at an
				// idInu of 30 show "<idIn> 300".
				_button.transform.FindChild("F_Price").GetComponent<TextMesh>().text = _buy.gbdId.idIn + " " + (_buy.gbdId.idInu * _buy.gbdIn);
				_button.GetComponent<tk2dUIItem>().OnClick += () => BuyClick(_index, _buy);
			}
		}

		// The scene-change wait flag is cleared only after the list is built.
		// GachaRunConnectEndEvent sets it back to true before fading out.
		FadeInOut.SceneChangeWaitFlagSetting(false);

		// ガチャ演出から戻ったら、その回で手に入れたアイテム（grresIgd）を表示
		if(GlobalManager.Instance.g_prevSceneName == "GachaDirection" && GlobalManager.Instance.g_jsonData != null)
		{
			GachaRunResponse _run = new GachaRunResponse();
			_run.setData(GlobalManager.Instance.g_jsonData);
			if(_run.grresIgd != null && _run.grresIgd.Length > 0)
			{
				m_gachaGetDialog.Draw(_run.grresIgd);
			}
		}
	}

	/// <summary>
	/// The cost is idInu times gbdIn. For example, with 250 gems held, a gem draw (gbdBt 0) of a
	/// gacha whose gresGt is 2 costs 30 × 10 = 300 for 10 draws at 30. The gem-purchase question
	/// opens, and no draw request is sent.
	/// </summary>
	private void BuyClick(int argIndex, GachaBuyData argBuy)
	{
		// A gem draw of the rare gacha that the gems held cannot pay asks to buy gems, as draw again does.
		if(argBuy.gbdBt == 0 && m_gachaResponse.gresGt[argIndex] == 2 && m_sakuraJem < argBuy.gbdId.idInu * argBuy.gbdIn)
		{
			m_buyQuestionDialog.DrawDialogBuySakuraJemQuestion(m_sakuraJem, false, GachaShopMethodConnect, null);
			return;
		}

		m_gachaRunMethodConnect.m_data.creqUi = GlobalManager.Instance.UserId;
		m_gachaRunMethodConnect.m_data.creqSi = GlobalManager.Instance.SessionId;
		m_gachaRunMethodConnect.m_data.creqWi = GlobalManager.Instance.WorldId;

		// GachaRunData is a struct assigned field by field without new, so every field must be set
		// before it is copied into g_gachaRunData. Otherwise the copy does not compile.
		GlobalManager.GachaRunData tmpData;
		tmpData.greqGi = m_gachaRunMethodConnect.m_data.greqGi = m_gachaResponse.gresGi[argIndex];
		tmpData.greqBt = m_gachaRunMethodConnect.m_data.greqBt = argBuy.gbdBt;
		tmpData.greqIt = m_gachaRunMethodConnect.m_data.greqIt = argBuy.gbdId.idIt;
		tmpData.greqIi = m_gachaRunMethodConnect.m_data.greqIi = argBuy.gbdId.idIi;
		tmpData.greqIc = m_gachaRunMethodConnect.m_data.greqIc = argBuy.gbdIn;
		tmpData.greqInu = m_gachaRunMethodConnect.m_data.greqInu = argBuy.gbdId.idInu;
		tmpData.greqSop = m_gachaRunMethodConnect.m_data.greqSop = 0;

		// GachaDirectionScene draws again with these values.
		GlobalManager.Instance.g_gachaRunData = tmpData;

		m_gachaRunMethodConnect.connect(GachaRunConnectEndEvent, true);
	}

	private void GachaRunConnectEndEvent()
	{
		// GachaDirectionScene reads the reply from g_jsonData in its Awake.
		GlobalManager.Instance.g_jsonData = m_gachaRunMethodConnect.resultData;
		// The wait flag is raised before the fade starts, and GachaMethodConnectEndEvent clears it
		// once the list is built.
		FadeInOut.SceneChangeWaitFlagSetting(true);
		FadeInOut.LoadSceneFade("GachaDirection", 0.5f, Color.white);
	}

	private void ProbabilityConnect(int argIndex, GachaInfoDialog.DialogType argType)
	{
		// The requested type is stored on the dialog before connecting, because
		// ProbabilityConnectEndEvent reads it back to choose the rate view or the history view.
		m_gachaInfoDialog.m_dialogType = argType;
		m_gachaProbabilityMethodConnect.m_data.creqUi = GlobalManager.Instance.UserId;
		m_gachaProbabilityMethodConnect.m_data.creqSi = GlobalManager.Instance.SessionId;
		m_gachaProbabilityMethodConnect.m_data.creqWi = GlobalManager.Instance.WorldId;
		m_gachaProbabilityMethodConnect.m_data.greqGi = m_gachaResponse.gresGi[argIndex];
		m_gachaProbabilityMethodConnect.connect(ProbabilityConnectEndEvent, true);
	}

	/// <summary>
	/// The rates (gpresGp) or the draw history (gpresGl) of the reply, as the tapped button asked.
	/// </summary>
	private void ProbabilityConnectEndEvent()
	{
		GachaProbabilityResponse _response = new GachaProbabilityResponse();
		_response.setData(m_gachaProbabilityMethodConnect.resultData);
		if(m_gachaInfoDialog.m_dialogType == GachaInfoDialog.DialogType.GACHA_INFO)
		{
			m_gachaInfoDialog.DrawDialog(DialogTextData.TextData[(int)DialogTextData.DialogTextIndex.DIALOG_GACHA_INFO],
			                             new string[]{ DialogTextData.TextData[(int)DialogTextData.DialogTextIndex.DIALOG_GACHA_INFO_SUB1] },
			                             _response.gpresGp);
		}
		else
		{
			m_gachaInfoDialog.DrawHistoryDialog("ガチャ履歴", _response.gpresGl, delegate() {});
		}
	}

	private void GachaShopMethodConnect()
	{
		m_shopMethodConnect.m_data.creqUi = GlobalManager.Instance.UserId;
		m_shopMethodConnect.m_data.creqSi = GlobalManager.Instance.SessionId;
		m_shopMethodConnect.m_data.creqWi = GlobalManager.Instance.WorldId;
		m_shopMethodConnect.connect(GachaShopMethodConnectEndEvent, true);
	}

	private void GachaShopMethodConnectEndEvent()
	{
		ShopResponse _shopResponse = new ShopResponse();
		_shopResponse.setData(m_shopMethodConnect.resultData);
		// The dialog opens with the freshly reported gem total. Its callback copies the dialog's
		// gem count into m_sakuraJem, so the next BuyClick check uses the new balance.
		m_buySakuraGemDialog.Draw(_shopResponse.gcresUd.udCj + _shopResponse.gcresUd.udCjs, _shopResponse.sresCi, _shopResponse.sresCn, _shopResponse.sresCm, _shopResponse.sresSc,
		                          () => m_sakuraJem = m_buySakuraGemDialog.GetMySakuraJam());
	}
}
