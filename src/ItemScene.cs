/*
 * Builds a scrollable item list screen from a server reply. Start looks up the UI, sound and two
 * connection components, then sends the first list request. When the reply arrives,
 * ProfileItemMethodConnectEnd stores it, and Init creates one row per entry in piresIl, which
 * setData fills with text, an icon and use-button visibility. Pressing a row's use button opens a
 * confirmation dialog, and confirming sends a use request for that entry. Its reply starts a new
 * list request with m_updateFlag set, so the old rows are destroyed before Init rebuilds them.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemScene : MonoBehaviour {
	private profileItemMethodConnect 	m_profileItemMethodConnect;
	private ProfileItemResponse 		m_profItemResponse;
	private profileItemUseMethodConnect m_profileItemUseMethodConnect;
	private ProfileItemUseResponse		m_profileItemUseResponse;

	///親オブジェクト
	public GameObject					m_centerObj;
	public GameObject					m_leftObj;
	public GameObject					m_rightObj;
	
	/// <summary>
	/// Indexed by ItemSceneObj values, with Max as its length.
	/// </summary>
	private GameObject[]				m_itemSceneObj;					// アイテムシーン全体のゲットコンポーネント保存用.

	/// <summary>
	/// Holds one row per piresIl entry in the same order, so m_itemListObj[i] and piresIl[i]
	/// describe the same item in setData.
	/// </summary>
	private List<GameObject>				m_itemListObj;						// アイテムリストの保存用.
	private MenuUI						m_menuUi;
	private BGMEffectManager			m_soundManager;
	private IconMessageDialog			m_iconMessage004Dialog;
	/// <summary>
	/// -1 means no row has been chosen, and ItemUseOKEvent sends nothing while it stays -1.
	/// </summary>
	private int 						m_selectItemIndex		= -1;
	/// <summary>
	/// True when the current list request follows an item use, which tells
	/// ProfileItemMethodConnectEnd to destroy the existing rows first.
	/// </summary>
	private bool 						m_updateFlag;
	/// <summary>
	/// Vertical distance between rows, also used to size the scroll content.
	/// </summary>
	private const float					MOVE_Y					= 1.22f;

	private GameObject					m_hideObj;

	/// <summary>
	/// Slot names for m_itemSceneObj; Max is the count, not a slot.
	/// </summary>
	private enum ItemSceneObj{
		F_SubTitle,
		F_Title,
		B_Back,
		ScrollArea,
		Content,
		Max,
	}

	// Use this for initialization
	void Start () {
		m_menuUi					= GameObject.Find ("UIScripts").transform.GetComponent<MenuUI>();
		m_menuUi.init (6);
		m_menuUi.SetMenuFlg(SingletonMonoBehaviour<GlobalManager>.Instance.g_menuFlgs);

		m_soundManager				= GameObject.Find("SoundManager").GetComponent<BGMEffectManager>();
		m_soundManager.BGMAudioDownloadAndPlayOfURL(SingletonMonoBehaviour<GlobalManager>.Instance.assetUrl,
				SingletonMonoBehaviour<GlobalManager>.Instance.GetAssetFileName(28, 8),
				SingletonMonoBehaviour<GlobalManager>.Instance.GetPrefabFilename(28, 8),
				true
		);

		m_profileItemMethodConnect	= GameObject.Find ("Connect").GetComponent<profileItemMethodConnect>();
		m_profileItemUseMethodConnect = GameObject.Find ("Connect").GetComponent<profileItemUseMethodConnect>();
		m_hideObj					= GameObject.Find("UICamera/Anchor/Item/DownObject/HideObject").gameObject;

		// The first request passes argFlag false, so its reply builds rows without destroying any.
		ItemSceneProfileItemMethodConnect();

		m_itemSceneObj				= new GameObject[(int)ItemSceneObj.Max];
		m_itemSceneObj[(int)ItemSceneObj.F_SubTitle]		= m_leftObj.transform.FindChild("UpOcject/SubtTitle/F_SubTitle").gameObject;
		m_itemSceneObj[(int)ItemSceneObj.F_Title]			= m_leftObj.transform.FindChild("UpOcject/SubtTitle/F_Title").gameObject;		
		m_itemSceneObj[(int)ItemSceneObj.B_Back]			= m_rightObj.transform.FindChild("B_Back").gameObject;		
		m_itemSceneObj[(int)ItemSceneObj.ScrollArea]		= m_centerObj.transform.FindChild("DownObject/ScrollArea" ).gameObject;
		m_itemSceneObj[(int)ItemSceneObj.Content]			= m_centerObj.transform.FindChild("DownObject/ScrollArea/Content" ).gameObject;

		// The back button goes through ButtonClick with "back", the only name it handles.
		m_itemSceneObj[(int)ItemSceneObj.B_Back].GetComponent<tk2dUIItem>().OnClick				+= delegate () {ButtonClick("back");};
	}
	
	// Update is called once per frame
	void Update () {
	}

	/**
	初回起動時の初期化.
	*/
	private void Init(){
		m_iconMessage004Dialog			= GameObject.Find("UICamera/Anchor/Dialog/Dialog_0004").GetComponent<IconMessageDialog>();

		GameObject itemList				= Resources.Load("Prefabs/List/PR_ItemList") as GameObject;
		GameObject itemIcon				= Resources.Load("Prefabs/Icon/PR_ItemIcon") as GameObject;
		Vector3 listPos					= new Vector3(0f,0f,-1f);
		
		m_itemListObj					= new List<GameObject>();
		// A null or empty list shows m_hideObj; only a non-empty list hides it.
		if( m_profItemResponse.piresIl != null ){
			if( m_profItemResponse.piresIl.Length > 0 ){
				m_hideObj.SetActive( false );
			}
			else{
				m_hideObj.SetActive( true );
			}
			for( int i = 0 ; i < m_profItemResponse.piresIl.Length ; i++ ){
				// Each delegate captures its own copy, because a for loop's i is one variable
				// shared by all iterations, so capturing i would give every button the final
				// value.
				int index			= i;	//onClick用に必要.
				// リストアイテムの場所決め.
				GameObject itemListObj				= (GameObject)Object.Instantiate( itemList );
				itemListObj.name					= "ItemList_" + (i+1);

				// アイテムアイコンの場所決め.
				GameObject itemIconObj				= (GameObject)Object.Instantiate( itemIcon );
				itemIconObj.name					= "ItemIcon";
				// The icon is parented under the row's ItemIcon child and placed at its origin.
				itemIconObj.transform.SetParent( itemListObj.transform.FindChild("ItemIcon").transform);
				itemIconObj.transform.localPosition	= new Vector3(0f , 0f , 0f);
				itemListObj.transform.SetParent(m_itemSceneObj[(int)ItemSceneObj.Content].transform);
				listPos								= new Vector3(0f , 0f , -1f);
				// Rows stack downward from y 0, so row 0 sits at 0 and row 2 at -2.44.
				listPos.y							-= i * MOVE_Y;
				itemListObj.transform.localPosition	= listPos;

				m_itemListObj.Add(itemListObj);

				// アイコンを初期化.
				m_itemListObj[i].transform.FindChild("ItemIcon/ItemIcon").GetComponent<ItemIconManager>().Init(false);
				// ボタンのイベント設定
				m_itemListObj[i].transform.FindChild("B_Use").GetComponent<tk2dUIItem>().OnClick += delegate () {ListButtonClick(index);};
			}
		}
		else{
			m_hideObj.SetActive( true );
		}
		
		m_itemSceneObj[(int)ItemSceneObj.F_Title].GetComponent<TextMesh>().text			= MenuTitleTextData.TitleText[(int)MenuTitleTextData.TextIndex.ITEM];
		m_itemSceneObj[(int)ItemSceneObj.F_SubTitle].GetComponent<TextMesh>().text			= MenuTitleTextData.SubTitleText[(int)MenuTitleTextData.TextIndex.ITEM];	
		/// データ設定
		setData();
		
		// シーン遷移待ちを解除.
		FadeInOut.SceneChangeWaitFlagSetting(false);
	}

	/**
	アイテムオブジェクトに情報をセットする.
	*/
	private void setData(){
		// データ初期化
		m_itemSceneObj[(int)ItemSceneObj.ScrollArea].GetComponent<tk2dUIScrollableArea>().contentContainer.transform.localPosition	= new Vector3(0f , 0f , -0.1f);
		m_itemSceneObj[(int)ItemSceneObj.ScrollArea].GetComponent<tk2dUIScrollableArea>().ContentLength						= 0.0f;
		// With a null list, the scroll area keeps the zero position and length set just above.
		if( m_profItemResponse.piresIl != null ){
			for(int i = 0 ; i < m_profItemResponse.piresIl.Length ; i++ ){
				m_itemListObj[i].transform.FindChild("F_ItemTitle").GetComponent<TextMesh>().text									= m_profItemResponse.piresIl[i].idIn;
				m_itemListObj[i].transform.FindChild("F_ItemDetail").GetComponent<TextMesh>().text									= m_profItemResponse.piresIl[i].idId;
				m_itemListObj[i].transform.FindChild("F_Number").GetComponent<TextMesh>().text										= "" + m_profItemResponse.piresIl[i].idInu;
				m_itemListObj[i].transform.FindChild("ItemIcon/ItemIcon").GetComponent<ItemIconManager>().LoadIcon(m_profItemResponse.piresIl[i] , null , false);
				// An idImnu of 0 shows the infinity text, and any other value is formatted into
				// the ITEM_MAX text.
				if( m_profItemResponse.piresIl[i].idImnu == 0 ){
					m_itemListObj[i].transform.FindChild("F_ItemMaximumNum").GetComponent<TextMesh>().text							= ItemTextData.ITEM_TEXT[(int)ItemTextData.TEXT_INDEX.ITEM_MAX_INFINITY];
				}
				else{
					m_itemListObj[i].transform.FindChild("F_ItemMaximumNum").GetComponent<TextMesh>().text							= string.Format( ItemTextData.ITEM_TEXT[(int)ItemTextData.TEXT_INDEX.ITEM_MAX] , m_profItemResponse.piresIl[i].idImnu );
				}
				// The use button stays visible only when idIt is 2 and idDp is 1, so
				// ListButtonClick can only come from such rows.
				if( m_profItemResponse.piresIl[i].idIt != 2 || m_profItemResponse.piresIl[i].idDp != 1 ){
					m_itemListObj[i].transform.FindChild("B_Use").gameObject.SetActive( false );
				}
			}
			m_itemSceneObj[(int)ItemSceneObj.ScrollArea].GetComponent<tk2dUIScrollableArea>().contentContainer.transform.localPosition	= new Vector3(0f , 0f , -0.1f);
			// Content length covers every row, so five entries give 6.1.
			m_itemSceneObj[(int)ItemSceneObj.ScrollArea].GetComponent<tk2dUIScrollableArea>().ContentLength						= MOVE_Y * m_profItemResponse.piresIl.Length;
		}
	}
	
	/**
	ボタンのクリックイベント.
	@param name ボタンの名前(種類).
	*/
	private void ButtonClick(string name){
		// Any other name does nothing.
		if( name == "back" ){
			m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(3) ,false ,100);
			FadeInOut.SceneChangeWaitFlagSetting(true);
			// Returns to g_prevSceneName when it is set, and otherwise to the "Menu" scene.
			if( SingletonMonoBehaviour<GlobalManager>.Instance.g_prevSceneName != string.Empty ){
				FadeInOut.LoadSceneFade(SingletonMonoBehaviour<GlobalManager>.Instance.g_prevSceneName, 0.5f, Color.white);
			}
			else{
				FadeInOut.LoadSceneFade("Menu", 0.5f, Color.white);
			}
		}
	}
	
	/**
	リストのボタンクリックイベント.
	*/
	private void ListButtonClick(int index){
		// The index is kept in a field because the dialog calls ItemUseOKEvent without arguments.
		m_selectItemIndex				= index;
		m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename(2) ,false ,100);
		// The dialog is given this row's piresIl entry, and ItemUseOKEvent is its callback.
		m_iconMessage004Dialog.DrawUserItemDialog(DialogTextData.TextData[(int)DialogTextData.DialogTextIndex.DIALOG_ITEM_USE_CHECK] , m_profItemResponse.piresIl[m_selectItemIndex] ,ItemUseOKEvent );
	}
	
	/**
	アイテムを使用しますはいが押された時.
	*/
	private void ItemUseOKEvent(){
		if( m_selectItemIndex > -1 ){
			// 渡すＩＤをセット.
			m_profileItemUseMethodConnect.m_data.creqUi		= SingletonMonoBehaviour<GlobalManager>.Instance.UserId;
			m_profileItemUseMethodConnect.m_data.creqSi		= SingletonMonoBehaviour<GlobalManager>.Instance.SessionId;
			m_profileItemUseMethodConnect.m_data.creqWi		= SingletonMonoBehaviour<GlobalManager>.Instance.WorldId;
			// The item is identified by the idIi of the selected entry in the list response now on
			// screen.
			m_profileItemUseMethodConnect.m_data.piureqIi		= m_profItemResponse.piresIl[m_selectItemIndex].idIi;

			// アイテム使用通信.
			m_profileItemUseMethodConnect.connect( profileItemUseMethodConnectEnd , true );
		}
	}
	
	void profileItemUseMethodConnectEnd(){
		// 結果を格納.
		m_profileItemUseResponse			= new ProfileItemUseResponse();
		// After the use result is stored, the whole list is requested again with argFlag true so
		// the old rows are replaced.
		m_profileItemUseResponse.setData(m_profileItemUseMethodConnect.resultData);

		// 再度アイテム一覧を取得.
		ItemSceneProfileItemMethodConnect( true );
	}

	/**
	アイテムシーン用のアイテム一覧取得通信.
	*/
	private void ItemSceneProfileItemMethodConnect( bool argFlag = false ){
		// Saved for ProfileItemMethodConnectEnd, because the reply callback takes no arguments.
		m_updateFlag				= argFlag;

		// 呼ぶ前に必要なパラメータを入れる.
		m_profileItemMethodConnect.m_data.creqUi		= SingletonMonoBehaviour<GlobalManager>.Instance.UserId;
		m_profileItemMethodConnect.m_data.creqSi		= SingletonMonoBehaviour<GlobalManager>.Instance.SessionId;
		m_profileItemMethodConnect.m_data.creqWi		= SingletonMonoBehaviour<GlobalManager>.Instance.WorldId;
		m_profileItemMethodConnect.m_data.pireqIlt		= 0;
		m_profileItemMethodConnect.m_data.pireqIi		= null;
		
		// argFlag is also passed to connect itself.
		m_profileItemMethodConnect.connect( ProfileItemMethodConnectEnd , argFlag );
	}
	
	void ProfileItemMethodConnectEnd(){
		// 結果を格納.
		m_profItemResponse			= new ProfileItemResponse();
		m_profItemResponse.setData(m_profileItemMethodConnect.resultData);

		/// 使用通信の後にも呼ばれるため、既存のリストを破棄しておく
		if( m_updateFlag ){
			for( int i = 0 ; i < m_itemListObj.Count ; i++ ){
				Destroy(m_itemListObj[i]);
				m_itemListObj[i]	= null;
			}
			m_itemListObj.Clear();
			m_itemListObj 			= null;
		}
		
		/// 初期化
		Init ();
	}
}
