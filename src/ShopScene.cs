/*
 * Drives a shop screen where the player buys gem packs, restores energy or the Buttole gauge with
 * gems or items, raises the dress limit, and views their gem balance. Start wires up the UI,
 * sound, character, buttons and dialogs, then requests shop data. Until that response arrives,
 * only the back button works. Each purchase or item use goes through dialog callbacks that record
 * the chosen action in m_recoveryBySakuraFlag, send a buy or item-use request, and refetch the
 * shop data on reply. The refetch handler reads that flag and m_backRecoveryData to show a
 * before-and-after dialog, then resets both.
 */
using UnityEngine;
using System.Collections;

public class ShopScene : MonoBehaviour
{
	//通信インターフェイス
	private shopMethodConnect m_shopMethodConnect = null;
	private shopBuyMethodConnect m_shopBuyMethodConnect = null;
	private profileItemUseMethodConnect m_itemUseMethodConnect = null;
	
	//レスポンスデータ
	private ShopResponse m_shopResponse = null;
	private ShopBuyResponse m_shopBuyResponse = null;
	private ProfileItemUseResponse m_itemUseResponse = null;
	
	//インスタンス保持用
	private MenuUI m_menuUi = null;
	private UserStatus m_userStatus = null;
	private GameObject m_char2DParentObj = null;
	private Char2DManager m_char2DManager = null;
	private BGMEffectManager m_soundManager = null;
	private BuySakuraGemDialog m_buySakuraGemDialog = null;
	private MessageCommonDialog m_message013Dialog = null;
	private MessageCommonDialog m_message014Dialog = null;
	private MessageDialog m_message003Dialog = null;
	private MessageCommonDialog m_message018Dialog = null;
	private MessageDialog m_message002Dialog = null;
	private ScrollDialog m_scrollItemListDialog = null;
	private IconMessageDialog m_iconMessage004Dialog = null;
	private MessageCommonDialog m_message015Dialog = null;
	private GameObject m_dialog002 = null;
	
	//スタートフラグ
	private bool m_startFlag = false;
	//通信フラグ
	private bool m_mainConnectFlag = false;
	//ダイアログ開閉フラグ
	private bool m_dialogViewFlag = false;
	//フラグ
	private enum ButtonType
	{
		/// <summary>
		/// The ordinal values matter. ENERGY_RECOVERY, BUTTOLE_RECOVERY and DRESS_INCREASE (1, 2,
		/// 3) are stored as ints in m_recoveryBySakuraFlag and sent as the buy id. Subtracting
		/// ENERGY_RECOVERY turns them into indices 0, 1 and 2 of sresBm, so reordering this enum
		/// changes those requests and indices.
		/// </summary>
		BUY_GEM,
		ENERGY_RECOVERY,
		BUTTOLE_RECOVERY,
		DRESS_INCREASE,
		CONFIRMATION,
		BACK
	}
	/// <summary>
	/// Holds the int value of the ButtonType whose purchase or item use is in progress, or 0 when
	/// none is. The dialog callbacks set it; ShopBuyConnect, UseItemOKEvent and the shop-data
	/// handler read it; cancel or the result dialog clears it.
	/// </summary>
	private int m_recoveryBySakuraFlag = 0;
	/// <summary>
	/// Value of the affected stat captured just before a buy or item-use request, so the result
	/// dialog can show it next to the refreshed value; 0 when nothing is pending.
	/// </summary>
	private int m_backRecoveryData = 0;
	//アイテム情報
	private ItemData[] m_itemTypeData = null;
	
	//---------------------------------------------------
	void Awake()
	{
		
	}
	
	// Use this for initialization
	void Start ()
	{
		//メニューUI設定
		m_menuUi = GameObject.Find("UIScripts").transform.GetComponent<MenuUI>();
		m_menuUi.init(6);
		m_menuUi.SetMenuFlg(GlobalManager.Instance.g_menuFlgs);
		
		//ステータスUI設定
		m_userStatus = GameObject.Find("UIScripts").transform.GetComponent<UserStatus>();
		m_userStatus.init(false);
		//SoundManager設定
		m_soundManager = GameObject.Find("SoundManager").GetComponent<BGMEffectManager>();
		m_soundManager.BGMAudioDownloadAndPlayOfURL(GlobalManager.Instance.assetUrl, GlobalManager.Instance.GetAssetFileName((int)GlobalManager.ASSET_FILE_NAME.BGM, (int)GlobalManager.BGM_FILE_NAME.BGM_002), GlobalManager.Instance.GetPrefabFilename((int)GlobalManager.ASSET_FILE_NAME.BGM, (int)GlobalManager.BGM_FILE_NAME.BGM_002), true, (int)BGMEffectManager.SOUND_VOLUME_TYPE.BGM_VOLUME);
		//キャラクター設定
		InitCharacter();
		
		//ボタンの初期化
		InitButton();
		//ダイアログの初期化
		InitDialog();
		
		//通信インターフェイスを設定
		m_shopMethodConnect = GameObject.Find("Connect").GetComponent<shopMethodConnect>();
		// All three request components live on the same Connect object, and they must be assigned
		// before the initial shop request that fills m_shopResponse.
		m_shopBuyMethodConnect = GameObject.Find("Connect").GetComponent<shopBuyMethodConnect>();
		m_itemUseMethodConnect = GameObject.Find("Connect").GetComponent<profileItemUseMethodConnect>();
		//通信で初期値取得
		ShopMethodConnect(false);
	}
	
	//ダイアログ設定
	void InitDialog()
	{
		m_buySakuraGemDialog = GameObject.Find("UICamera/Anchor/Dialog/Dialog_0901").GetComponent<BuySakuraGemDialog>();
		m_message013Dialog = GameObject.Find("UICamera/Anchor/Dialog/Dialog_0013").GetComponent<MessageCommonDialog>();
		m_message014Dialog = GameObject.Find("UICamera/Anchor/Dialog/Dialog_0014").GetComponent<MessageCommonDialog>();
		m_message003Dialog = GameObject.Find("UICamera/Anchor/Dialog/Dialog_0003").GetComponent<MessageDialog>();
		m_message018Dialog = GameObject.Find("UICamera/Anchor/Dialog/Dialog_0018").GetComponent<MessageCommonDialog>();
		m_message002Dialog = GameObject.Find("UICamera/Anchor/Dialog/Dialog_0002").GetComponent<MessageDialog>();
		m_scrollItemListDialog = GameObject.Find("UICamera/Anchor/Dialog/Dialog_0401").GetComponent<ScrollDialog>();
		m_iconMessage004Dialog = GameObject.Find("UICamera/Anchor/Dialog/Dialog_0004").GetComponent<IconMessageDialog>();
		m_message015Dialog = GameObject.Find("UICamera/Anchor/Dialog/Dialog_0015").GetComponent<MessageCommonDialog>();

		// Dialog_0002 is also kept as a GameObject; only the TGS branch of the gem button reads
		// it.
		if(GameObject.Find("UICamera/Anchor/Dialog/Dialog_0002").gameObject != null)
			m_dialog002 = GameObject.Find("UICamera/Anchor/Dialog/Dialog_0002").gameObject;
	}
	
	//キャラセットアップ
	void InitCharacter()
	{
		m_char2DParentObj = GameObject.Find("UICamera/Anchor/Shop/Character").gameObject;
		m_char2DManager = m_char2DParentObj.AddComponent<Char2DManager>();
		// The manager's m_settingFlag, polled in Update, decides when the scene-change wait is
		// released.
		m_char2DManager.Init(0, (int)Char2DManager.CharaPosNumber.CENTER, (int)Char2DManager.CharaListNumber.SAKURA);
	}
	
	//ボタンイベント設定
	void InitButton()
	{
		// Every button routes its click through ButtonClick with its ButtonType, so all button
		// behavior lives in one switch.
		GameObject.Find("UICamera/Anchor/Shop/TransButton/B_BuyJem").GetComponent<tk2dUIItem>().OnClick += ()=>
		{
			ButtonClick(ButtonType.BUY_GEM);
		};
		
		GameObject.Find("UICamera/Anchor/Shop/TransButton/B_EnergyRecovery").GetComponent<tk2dUIItem>().OnClick += ()=>
		{
			ButtonClick(ButtonType.ENERGY_RECOVERY);
		};
		
		GameObject.Find("UICamera/Anchor/Shop/TransButton/B_ButtoleRecovery").GetComponent<tk2dUIItem>().OnClick += ()=>
		{
			ButtonClick(ButtonType.BUTTOLE_RECOVERY);
		};
		
		GameObject.Find("UICamera/Anchor/Shop/TransButton/B_DressIncrease").GetComponent<tk2dUIItem>().OnClick += ()=>
		{
			ButtonClick(ButtonType.DRESS_INCREASE);
		};
		
		GameObject.Find("UICamera/Anchor/Shop/TransButton/B_Confirmation").GetComponent<tk2dUIItem>().OnClick += ()=>
		{
			ButtonClick(ButtonType.CONFIRMATION);
		};
		
		GameObject.Find("UICamera/RightAnchor/Shop_Right/B_Back").GetComponent<tk2dUIItem>().OnClick += ()=>
		{
			ButtonClick(ButtonType.BACK);
		};
	}
	
	// Update is called once per frame
	void Update ()
	{
		//画面遷移
		if(!m_startFlag)
		{
			// Runs once: when the character reports it is set up, the scene-change wait is
			// released and m_startFlag stops further checks.
			if(m_char2DManager.m_settingFlag)
			{
				m_startFlag = true;
				FadeInOut.SceneChangeWaitFlagSetting(false);
			}
		}
		
	}
	
	//通信以外のタッチイベント
	//ボタンは添付のBoxColliderでイベント管理
	void ButtonClick(ButtonType argButtonType)
	{
		Debug.Log(argButtonType);
		// Until the first shop response is parsed, every button except BACK is ignored, because
		// each other case reads m_shopResponse.
		if(m_shopResponse == null && argButtonType != ButtonType.BACK)
			return;
		switch(argButtonType)
		{
		case ButtonType.BUY_GEM:
			m_soundManager.EffectAudioPlayName(GlobalManager.Instance.GetSeFilename((int)BGMEffectManager.SOUND_SELECT_TYPE.ELECT_OTHER), false, (int)BGMEffectManager.SOUND_VOLUME_TYPE.SE_VOLUME, (int)BGMEffectManager.SOUND_PLAY_TYPE.START);
			// With TGS_FLG set, the gem button shows a fixed message instead of the purchase
			// dialog and leaves m_dialogViewFlag unchanged.
			if(GlobalManager.TGS_FLG)
			{
				m_dialog002.GetComponent<MessageDialog>().DrawDialog(DialogTextData.TGS_TEXT, null, null);
				return;
			}
			
			m_dialogViewFlag = true;
			// The balance passed is the sum of udCj and udCjs, the same total every cost check in
			// this class uses.
			m_buySakuraGemDialog.Draw(m_shopResponse.gcresUd.udCj+m_shopResponse.gcresUd.udCjs, m_shopResponse.sresCi, m_shopResponse.sresCn, m_shopResponse.sresCm, m_shopResponse.sresSc, CancelCallback);
			break;
		case ButtonType.ENERGY_RECOVERY:
			m_soundManager.EffectAudioPlayName(GlobalManager.Instance.GetSeFilename((int)BGMEffectManager.SOUND_SELECT_TYPE.ELECT_OTHER), false, (int)BGMEffectManager.SOUND_VOLUME_TYPE.SE_VOLUME, (int)BGMEffectManager.SOUND_PLAY_TYPE.START);
			// The recovery dialog offers two routes: paying with gems through
			// EnergySakuraCallback, or using an item through EnergyItemCallback.
			m_message013Dialog.DrawDialogRecovery(CommonTextData.TextData[9], EnergySakuraCallback, EnergyItemCallback, CancelCallback);
			m_dialogViewFlag = true;
			break;
		case ButtonType.BUTTOLE_RECOVERY:
			m_soundManager.EffectAudioPlayName(GlobalManager.Instance.GetSeFilename((int)BGMEffectManager.SOUND_SELECT_TYPE.ELECT_OTHER), false, (int)BGMEffectManager.SOUND_VOLUME_TYPE.SE_VOLUME, (int)BGMEffectManager.SOUND_PLAY_TYPE.START);
			m_message013Dialog.DrawDialogRecovery(CommonTextData.TextData[10], ButtoleSakuraCallback, ButtoleItemCallback, CancelCallback);
			m_dialogViewFlag = true;
			break;
		case ButtonType.DRESS_INCREASE:
			m_soundManager.EffectAudioPlayName(GlobalManager.Instance.GetSeFilename((int)BGMEffectManager.SOUND_SELECT_TYPE.ELECT_OTHER), false, (int)BGMEffectManager.SOUND_VOLUME_TYPE.SE_VOLUME, (int)BGMEffectManager.SOUND_PLAY_TYPE.START);
			// Affordability check: with udCj 30 and udCjs 20 the total is 50. A cost sresBm[2] of
			// 60 opens the not-enough dialog leading to the gem shop, while 50 or less records
			// DRESS_INCREASE and opens the confirmation whose OK runs ShopBuyConnect.
			if(m_shopResponse.sresBm[2] > m_shopResponse.gcresUd.udCj+m_shopResponse.gcresUd.udCjs)
				m_message003Dialog.DrawDialog(DialogTextData.TextData[115], BuySakuraGemEvent, CancelCallback);
			else
			{
				m_recoveryBySakuraFlag = (int)ButtonType.DRESS_INCREASE;
				m_message014Dialog.DrawDialogRecoveryBySakura(2, m_shopResponse.sresBm[2], m_shopResponse.gcresUd, ShopBuyConnect, CancelCallback, m_shopResponse.sresDh);
			}
			break;
		case ButtonType.CONFIRMATION:
			m_soundManager.EffectAudioPlayName(GlobalManager.Instance.GetSeFilename((int)BGMEffectManager.SOUND_SELECT_TYPE.ELECT_OTHER), false, (int)BGMEffectManager.SOUND_VOLUME_TYPE.SE_VOLUME, (int)BGMEffectManager.SOUND_PLAY_TYPE.START);
			m_message015Dialog.DrawDialogMySakuraJemInof(m_shopResponse.gcresUd, CancelCallback);
			m_dialogViewFlag = true;
			break;
		case ButtonType.BACK:
			m_soundManager.EffectAudioPlayName(GlobalManager.Instance.GetSeFilename((int)BGMEffectManager.SOUND_SELECT_TYPE.BACK), false, (int)BGMEffectManager.SOUND_VOLUME_TYPE.SE_VOLUME, (int)BGMEffectManager.SOUND_PLAY_TYPE.START);
			m_dialogViewFlag = true;
		
			FadeInOut.SceneChangeWaitFlagSetting(true);
			// BACK works even before shop data loads. It returns to the stored previous scene, or
			// to Menu when none was recorded.
			if(GlobalManager.Instance.g_prevSceneName != string.Empty)
				FadeInOut.LoadSceneFade(GlobalManager.Instance.g_prevSceneName, 0.5f, Color.white);
			else
				FadeInOut.LoadSceneFade("Menu", 0.5f, Color.white);
			break;
		}
	}
	
	//コールバックイベント
	//さくらジェムでスタミナ回復
	void EnergySakuraCallback()
	{
		m_recoveryBySakuraFlag = (int)ButtonType.ENERGY_RECOVERY;
		StartCoroutine(DialogRecoveryCallEvent());
	}
	
	//アイテムでスタミナを回復
	void EnergyItemCallback()
	{
		m_recoveryBySakuraFlag = (int)ButtonType.ENERGY_RECOVERY;
		StartCoroutine(DialogRecoveryItemCallEvent());
	}
	
	//キャンセル
	void CancelCallback()
	{
		// Resets the pending action so a later shop-data reply does not show a result dialog for
		// an abandoned purchase.
		m_recoveryBySakuraFlag = 0;
		m_backRecoveryData = 0;
		m_dialogViewFlag = false;
	}
	
	void SelectItemCallback()
	{
		Debug.Log("[SelectItemCallback] : "+m_scrollItemListDialog.GetSelectUseItemIndexNumber());
		// The index chosen in the scroll dialog points into m_itemTypeData, the filtered array
		// built in DialogRecoveryItemCallEvent, not into the full sresId.
		m_iconMessage004Dialog.DrawUserItemDialog(DialogTextData.TextData[126], m_itemTypeData[m_scrollItemListDialog.GetSelectUseItemIndexNumber()], UseItemOKEvent);
	}
	
	//さくらジェムでか食材で回復
	//ティターンの素材回復
	void ButtoleSakuraCallback()
	{
		m_recoveryBySakuraFlag = (int)ButtonType.BUTTOLE_RECOVERY;
		StartCoroutine(DialogRecoveryCallEvent());
	}
	
	void ButtoleItemCallback()
	{
		m_recoveryBySakuraFlag = (int)ButtonType.BUTTOLE_RECOVERY;
		StartCoroutine(DialogRecoveryItemCallEvent());
	}
	
	//さくらジェム回復共通
	//引数により、回復アイテムの条件が変わる
	IEnumerator DialogRecoveryCallEvent()
	{
		// Waits 0.33 seconds after the choice before opening the next dialog. The flag is read
		// only after the wait, so it must not change in between.
		yield return new WaitForSeconds(0.33f);
		//さくらジェムのいくらで回復するか
		switch(m_recoveryBySakuraFlag)
		{
		case (int)ButtonType.ENERGY_RECOVERY:
			// sresBm[0] is the energy cost and sresBm[1] the Buttole cost. If the gem total is
			// below the cost, the gem-shop prompt appears instead of the confirmation.
			if(m_shopResponse.sresBm[0] > m_shopResponse.gcresUd.udCj+m_shopResponse.gcresUd.udCjs)
				m_message003Dialog.DrawDialog(DialogTextData.TextData[115], BuySakuraGemEvent, CancelCallback);
			else
				m_message014Dialog.DrawDialogRecoveryBySakura(0, m_shopResponse.sresBm[0], m_shopResponse.gcresUd, ShopBuyConnect, CancelCallback, null);
			break;
		case (int)ButtonType.BUTTOLE_RECOVERY:
			if(m_shopResponse.sresBm[1] > m_shopResponse.gcresUd.udCj+m_shopResponse.gcresUd.udCjs)
				m_message003Dialog.DrawDialog(DialogTextData.TextData[115], BuySakuraGemEvent, CancelCallback);
			else
				m_message014Dialog.DrawDialogRecoveryBySakura(1, m_shopResponse.sresBm[1], m_shopResponse.gcresUd, ShopBuyConnect, CancelCallback, null);
			break;
		}
	}
	
	//アイテムでスタミナ回復
	IEnumerator DialogRecoveryItemCallEvent()
	{	
		yield return new WaitForSeconds(0.33f);
		
		// A null or empty item list and a list with no matching entries both end in the same
		// no-items message.
		if(m_shopResponse.sresId == null || m_shopResponse.sresId.Length <= 0)
			m_message002Dialog.DrawDialog(DialogTextData.TextData[116], CancelCallback, null);
		else
		{
			// Items are matched by comparing idIi with the flag value, 1 for energy and 2 for
			// Buttole. Counting first lets the list be allocated at its exact size.
			int _tmpItemCount = GetItemCountOfItemID(m_recoveryBySakuraFlag);
			if(_tmpItemCount > 0)
			{
				m_itemTypeData = GetItemListOfItemID(_tmpItemCount, m_recoveryBySakuraFlag);
				m_scrollItemListDialog.DrawDialog(m_itemTypeData, CancelCallback, SelectItemCallback);
			}
			else
				m_message002Dialog.DrawDialog(DialogTextData.TextData[116], CancelCallback, null);
		}
	}
	
	/// <summary>
	/// Counts the sresId entries whose idIi equals argItemID. It assumes sresId is not null, which
	/// the caller checks.
	/// </summary>
	int GetItemCountOfItemID(int argItemID)
	{
		int _tmpCnt = 0;
		
		for(int kcnt=0;kcnt<m_shopResponse.sresId.Length;kcnt++)
			if(argItemID == m_shopResponse.sresId[kcnt].idIi)
				_tmpCnt++;
			
		return _tmpCnt;
	}
	
	/// <summary>
	/// Second pass over sresId, copying matches in order. argItemCount must be the count from
	/// GetItemCountOfItemID for the same id; otherwise the array is too short or keeps null slots.
	/// </summary>
	ItemData[] GetItemListOfItemID(int argItemCount, int argItemID)
	{
		ItemData[] _tmpItemData = new ItemData[argItemCount];
		int _tmpCount = 0;
		
		for(int kcnt=0;kcnt<m_shopResponse.sresId.Length;kcnt++)
		{
			if(argItemID == m_shopResponse.sresId[kcnt].idIi)
			{
				_tmpItemData[_tmpCount] = m_shopResponse.sresId[kcnt];
				_tmpCount++;
			}
		}
		return _tmpItemData;
	}
	
	void BuySakuraGemEvent()
	{
		StartCoroutine(BuySakuraGemDialogView());
	}
	
	IEnumerator BuySakuraGemDialogView()
	{
		yield return new WaitForSeconds(0.33f);
		//さくらジェム、ジュエルショップ一覧へ
		m_buySakuraGemDialog.Draw(m_shopResponse.gcresUd.udCj+m_shopResponse.gcresUd.udCjs, m_shopResponse.sresCi, m_shopResponse.sresCn, m_shopResponse.sresCm, m_shopResponse.sresSc, CancelCallback);
	}
	
	//---------------------------------------------------
	//通信: ショップ情報取得
	void ShopMethodConnect(bool argFlag)
	{
		// The session fields are read from GlobalManager on every call, so a refetch after a
		// purchase sends the values held at that moment.
		m_shopMethodConnect.m_data.creqUi = GlobalManager.Instance.UserId;
		m_shopMethodConnect.m_data.creqSi = GlobalManager.Instance.SessionId;
		m_shopMethodConnect.m_data.creqWi = GlobalManager.Instance.WorldId;
		// argFlag is passed through to connect: the first load passes false, and refetches after a
		// buy or item use pass true.
		m_shopMethodConnect.connect(ShopMethodConnectEndEvent, argFlag);
	}
	//共用インターフェイスからの開放処理
	void ShopMethodConnectEndEvent()
	{
		// Every shop reply, including refetches, clears the scene-change wait and replaces
		// m_shopResponse as a whole.
		FadeInOut.SceneChangeWaitFlagSetting(false);
		m_shopResponse = new ShopResponse();
		m_shopResponse.setData(m_shopMethodConnect.resultData);
		//ステータス設定
		m_userStatus.setUserData(m_shopResponse.gcresUd, m_shopResponse.cresSt);
		// A pending action means this reply is the refetch after a purchase. For energy (flag 1)
		// the dialog gets type 1-1=0 and the new udEp; for Buttole, type 1 and udBp; for dress,
		// type 2 and sresDh[0]. Each is shown beside the value saved in m_backRecoveryData.
		switch(m_recoveryBySakuraFlag)
		{
		case (int)ButtonType.ENERGY_RECOVERY:
		case (int)ButtonType.BUTTOLE_RECOVERY:
			m_message018Dialog.DrawDialogRecoveryEnd(m_recoveryBySakuraFlag-(int)ButtonType.ENERGY_RECOVERY, m_backRecoveryData, (m_recoveryBySakuraFlag == (int)ButtonType.ENERGY_RECOVERY) ? m_shopResponse.gcresUd.udEp : m_shopResponse.gcresUd.udBp, CancelCallback);
			break;
		case (int)ButtonType.DRESS_INCREASE:
			m_message018Dialog.DrawDialogRecoveryEnd(2, m_backRecoveryData, m_shopResponse.sresDh[0], CancelCallback);
			break;
		}
		// Cleared after the result dialog so the next plain refetch shows nothing.
		m_recoveryBySakuraFlag = 0;
		m_backRecoveryData = 0;
		m_dialogViewFlag = false;
	}
	
	//通信 スタミナ、ティターン回復共用
	void ShopBuyConnect()
	{
		m_shopBuyMethodConnect.m_data.creqUi = GlobalManager.Instance.UserId;
		m_shopBuyMethodConnect.m_data.creqSi = GlobalManager.Instance.SessionId;
		m_shopBuyMethodConnect.m_data.creqWi = GlobalManager.Instance.WorldId;
		// The buy id is the flag itself, and the cost is looked up by flag minus ENERGY_RECOVERY;
		// for example, DRESS_INCREASE gives 3-1=2, so sresBm[2].
		m_shopBuyMethodConnect.m_data.sbreqBi = m_recoveryBySakuraFlag;
		m_shopBuyMethodConnect.m_data.sbreqBm = m_shopResponse.sresBm[m_recoveryBySakuraFlag-(int)ButtonType.ENERGY_RECOVERY];
		// The pre-purchase value is saved now, because the refetch triggered by the reply
		// overwrites m_shopResponse.
		switch(m_recoveryBySakuraFlag)
		{
		case (int)ButtonType.ENERGY_RECOVERY:
			m_backRecoveryData = m_shopResponse.gcresUd.udEp;
			break;
		case (int)ButtonType.BUTTOLE_RECOVERY:
			m_backRecoveryData = m_shopResponse.gcresUd.udBp;
			break;
		case (int)ButtonType.DRESS_INCREASE:
			m_backRecoveryData = m_shopResponse.sresDh[0];
			break;
		}
		m_shopBuyMethodConnect.connect(ShopBuyConnectEndEvent, true);
	}
	void ShopBuyConnectEndEvent()
	{
		m_shopBuyResponse = new ShopBuyResponse();
		m_shopBuyResponse.setData(m_shopBuyMethodConnect.resultData);
		// The buy reply is parsed, but the displayed state comes from refetching shop data, whose
		// handler shows the result.
		ShopMethodConnect(true);
	}
	
	void UseItemOKEvent()
	{
		Debug.Log("[UseItemOKEvent]");
		// The list closes before sending, yet the selected index is still read from it for the
		// item id below.
		m_scrollItemListDialog.ItemListDialogClose();
		m_itemUseMethodConnect.m_data.creqUi = GlobalManager.Instance.UserId;
		m_itemUseMethodConnect.m_data.creqSi = GlobalManager.Instance.SessionId;
		m_itemUseMethodConnect.m_data.creqWi = GlobalManager.Instance.WorldId;
		m_itemUseMethodConnect.m_data.piureqIi = m_itemTypeData[m_scrollItemListDialog.GetSelectUseItemIndexNumber()].idIi;
		// Only energy and Buttole have an item route, so DRESS_INCREASE needs no case here.
		switch(m_recoveryBySakuraFlag)
		{
		case (int)ButtonType.ENERGY_RECOVERY:
			m_backRecoveryData = m_shopResponse.gcresUd.udEp;
			break;
		case (int)ButtonType.BUTTOLE_RECOVERY:
			m_backRecoveryData = m_shopResponse.gcresUd.udBp;
			break;
		}
		m_itemUseMethodConnect.connect(UseItemConnectEndEvent, true);
	}
	void UseItemConnectEndEvent()
	{
		m_itemUseResponse = new ProfileItemUseResponse();
		m_itemUseResponse.setData(m_itemUseMethodConnect.resultData);
		// Like a purchase, item use ends by refetching shop data. The still-set flag makes that
		// handler show the before-and-after dialog.
		ShopMethodConnect(true);
	}
}
