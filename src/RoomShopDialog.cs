/*
 * Lists furniture from the latest room response in a scrollable grid, filtered by six tabs, and
 * opens a detail dialog for items not yet owned. Draw counts the dialog as open, builds a
 * RoomResponse from roomMethodConnect.resultData and shows tab 0. setData destroys the previous
 * icons and creates one slot per matching item, keeping m_iconList and m_iconData in step by
 * index. After a purchase, RoomShopDetailDialog calls DetailDialogCallback, which re-reads the
 * response, applies the price to the coin display and rebuilds the current tab. Closing deletes
 * the icons, resets scrolling and calls the caller's callback.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>家具ショップダイアログクラス.</summary>
public class RoomShopDialog : MonoBehaviour
{
	/// <summary>
	/// Grid spacing in the Content's local units: column n lies n*2.04 to the right and row r lies
	/// r*2.0 down.
	/// </summary>
	private const float MOVE_X = 2.04f;		//アイコン移動値
	private const float MOVE_Y = 2.0f;		//アイコン移動値
	/// <summary>
	/// Four slots per row: slot index cnt maps to column cnt%4 and row cnt/4.
	/// </summary>
	private const int SIDE_MAX = 4;			//横の数

	//コールバック
	public delegate void onComplete();

	/// <summary>ダイアログオブジェクト列挙.</summary>
	private enum RoomShopObj
	{
		B_DialogClose = 0,			//ダイアログを閉じるボタン
		F_CoinNum,					//コイン数
		F_TitleText,				//ダイアログタイトル
		ScrollArea,					//スクロールエリア
		Content,					//ショップスロット
		F_HideText,					//ショップリストがない時のテキスト
		MAX							//列挙最大
	}

	private roomMethodConnect m_roomMethodConnect;	//通信
	private RoomResponse m_roomResponse;	//取得したデータ
	private onComplete m_callBack;	//呼び出し先

	private RoomData[] m_roomData;				//家具データ
	private GameObject[] m_roomShopObj;					//オブジェクト
	private GameObject[] m_tabButton;							//タブボタン
	private GameObject[] m_tabButtonOn;							//タブボタンON
	private GameObject m_iconObj;										//挿入する家具アイコン
	/// <summary>
	/// Filled together in setData, so index k in m_iconList matches index k in m_iconData and the
	/// tmpID captured by that slot's click handler.
	/// </summary>
	private List<GameObject> m_iconList;	//保持する家具アイコン
	private List<RoomData> m_iconData;		//保持する家具データ
	/// <summary>
	/// Tab index shown last, reused by DetailDialogCallback to rebuild the same tab after a
	/// purchase.
	/// </summary>
	private int m_selectType;	//選択したタブ
	public GameObject m_dialog0106;										//ダイアログ
	public GameObject m_UIScriptObj;									//UIスクリプト
	private BGMEffectManager m_soundManager;
	/// <summary>
	/// Negated price of the item last opened in the detail dialog; it is set in IconClick and
	/// passed to UserStatus.SetCoin after a purchase.
	/// </summary>
	private int m_consumerCoin;	//消費コイン
	/// <summary>
	/// Guards the close path so the open-dialog count is decremented once per Draw.
	/// </summary>
	private bool m_isOpen;

	//-------------------------------------------------------------------------
	/// <summary>
	/// 初期化.
	/// </summary>
	private void Start()
	{
		m_consumerCoin = 0;

		//ダイアログオブジェクト取得
		m_roomShopObj = new GameObject[(int)RoomShopObj.MAX];
		m_roomShopObj[(int)RoomShopObj.B_DialogClose] = transform.FindChild("W_Dialog/B_DialogClose").gameObject;
		m_roomShopObj[(int)RoomShopObj.F_CoinNum] = transform.FindChild("W_Dialog/F_CoinNum").gameObject;
		m_roomShopObj[(int)RoomShopObj.F_TitleText] = transform.FindChild("W_Dialog/F_TitleText").gameObject;
		m_roomShopObj[(int)RoomShopObj.ScrollArea] = transform.FindChild("W_Dialog/ScrollArea").gameObject;
		m_roomShopObj[(int)RoomShopObj.Content] = transform.FindChild("W_Dialog/ScrollArea/Content").gameObject;
		m_roomShopObj[(int)RoomShopObj.F_HideText] = transform.FindChild("W_Dialog/HideText/F_HideText").gameObject;

		//タブを取得
		m_tabButton = new GameObject[6];
		// Six tabs, each with a normal button and a separate On object shown while selected; the
		// array index is the tab number that setData filters by.
		m_tabButtonOn = new GameObject[6];
		//おすすめ
		m_tabButton[0] = transform.FindChild("W_Dialog/B_Recommended").gameObject;
		m_tabButtonOn[0] = transform.FindChild("W_Dialog/B_RecommendedOn").gameObject;
		//壁・床
		m_tabButton[1] = transform.FindChild("W_Dialog/B_WallFloor").gameObject;
		m_tabButtonOn[1] = transform.FindChild("W_Dialog/B_WallFloorOn").gameObject;
		//インテリアA
		m_tabButton[2] = transform.FindChild("W_Dialog/B_InteriorA").gameObject;
		m_tabButtonOn[2] = transform.FindChild("W_Dialog/B_InteriorAOn").gameObject;
		//インテリアB
		m_tabButton[3] = transform.FindChild("W_Dialog/B_InteriorB").gameObject;
		m_tabButtonOn[3] = transform.FindChild("W_Dialog/B_InteriorBOn").gameObject;
		//インテリアC
		m_tabButton[4] = transform.FindChild("W_Dialog/B_InteriorC").gameObject;
		m_tabButtonOn[4] = transform.FindChild("W_Dialog/B_InteriorCOn").gameObject;
		//インテリアD
		m_tabButton[5] = transform.FindChild("W_Dialog/B_InteriorD").gameObject;
		m_tabButtonOn[5] = transform.FindChild("W_Dialog/B_InteriorDOn").gameObject;
		
		//ボタンイベント追加
		for (int i = 0; i < m_tabButton.Length; i++)
		{
			// Copied on each pass because the lambda would otherwise capture the shared loop
			// variable, and every tab would see its final value, 6.
			int index = i;
			m_tabButton[i].GetComponent<tk2dUIItem>().OnClick += () => {
				TabClick(index);
			};
		}

		//アイテムアイコンのアタッチ
		m_iconObj = (GameObject)Resources.Load("Prefabs/List/PR_FurnitureShopList");
		
		//アイテムアイコンリストの作成
		m_iconData = new List<RoomData>();
		// Created here, so Draw must not be called before Start has run.
		m_iconList = new List<GameObject>();

		//通信
		m_roomMethodConnect = GameObject.Find("Connect").GetComponent<roomMethodConnect>();

		//テキストの表示
		m_roomShopObj[(int)RoomShopObj.F_HideText].GetComponent<TextMesh>().text = string.Empty;

		//ダイアログを閉じるボタン
		m_roomShopObj[(int)RoomShopObj.B_DialogClose].GetComponent<tk2dUIItem>().OnClick += () => {
			ButtonClick("close");
		};
		m_soundManager = GameObject.Find("SoundManager").GetComponent<BGMEffectManager>();
	}//Start()

	//-------------------------------------------------------------------------
	/// <summary>
	/// 更新.
	/// </summary>
	private void Update()
	{

	}//Update()

	/// <summary>描画.</summary>
	/// <param name="callBack">コールバック.</param>
	public void Draw(onComplete callBack)
	{
		// Each Draw adds one to the shared open-dialog count, matched by the single decrement in
		// the close path.
		SingletonMonoBehaviour<GlobalManager>.Instance.g_dialogOpenCount +=1;
		m_isOpen = true;

		//ダイアログ
		transform.GetComponent<Animator>().Play("DialogIn_AN");

		//前回のデータの初オブジェクト化
		if( m_roomResponse != null )
		{
			m_roomResponse = null;
		}

		//初オブジェクト化
		m_roomResponse = new RoomResponse();
		// Builds the list from the connector's last result; Draw itself sends no request.
		m_roomResponse.setData(m_roomMethodConnect.resultData);
		m_roomData = m_roomResponse.rresRsl;

		m_callBack = callBack;
		// Tab 0 is selected on every open.
		setData(0);
	}

	/// <summary>ショップデータを設置.</summary>
	/// <param name="type">表示するデータタイプ.</param>
	private void setData(int type)
	{
		// Remembered so DetailDialogCallback can rebuild the same tab.
		m_selectType = type;

		//前回のリストの消去
		for( int i = 0; i < m_iconList.Count; i++ )
		{
			Destroy( m_iconList[i] );
			m_iconList[i] = null;
			m_iconData[i] = null;
		}

		// Cleared after destroying so the new slots start at index 0, matching cnt below.
		m_iconList.Clear();
		m_iconData.Clear();
		
		//全てのタブボタンをOFFにしてから選択したタブをONにする
		for( int n = 0; n < m_tabButtonOn.Length; n++ )
		{
			// One On object stays active: the one whose index equals type.
			m_tabButtonOn[n].SetActive(false);
			if( n == type )
			{
				m_tabButtonOn[n].SetActive( true );
			}
		}//for( int n = 0; n < m_tabButtonOn.Length; n++ )

		int cnt = 0;
		Vector3 pos = new Vector3(0,0f,-1.0f);
		// Tab 0 takes every item; any other tab takes items whose rdRt equals the tab index, so
		// tab 3 lists rdRt 3 only.
		for( int n = 0; n < m_roomData.Length; n++ )
		{
			bool listType = false;

			//おすすめが押されたらリストに突っ込む
			if( type == 0 )
			{
				listType = true;
			}
			else if( m_roomData[n].rdRt == type )
			{
				listType = true;
			}
			
			if( listType )
			{
				//IDを保存
				int tmpID = cnt;
				
				//ショップスロット
				GameObject dupIcon = Instantiate(m_iconObj) as GameObject;
				// tmpID, captured by this slot's click handler, is the slot's position in
				// m_iconList and m_iconData, not the item's index in m_roomData.
				dupIcon.name = "RoomIcon_" + (cnt + 1);
				dupIcon.transform.SetParent(m_roomShopObj[(int)RoomShopObj.Content].transform);  //親を登録
				
				//アイテムアイコンを四個毎に改行する
				pos = new Vector3( 0,-0.65f, 0.0f );
				// Example: cnt 5 gives column 1 and row 1, so the slot sits at x 2.04, y -2.65.
				pos.x += MOVE_X * ( cnt % SIDE_MAX );
				pos.y -= MOVE_Y * (cnt / SIDE_MAX);
				dupIcon.transform.localPosition = pos;
				dupIcon.transform.localScale = new Vector3( 1f,1f,1f );
				
				//家具名
				dupIcon.transform.FindChild("F_Name").GetComponent<TextMesh>().text = m_roomData[n].rdRn;
				//値段
				dupIcon.transform.FindChild("F_CoinNum").GetComponent<tk2dTextMesh>().text = m_roomData[n].rdRc.ToString();
				//イラスト
				dupIcon.transform.FindChild("S_Image").gameObject.AddComponent<LoadAssetSpriteManager>();
				// The picture is loaded by a LoadAssetSpriteManager added at runtime; IconClick
				// later reads its sprite to pass to the detail dialog.
				dupIcon.transform.FindChild("S_Image").GetComponent<LoadAssetSpriteManager>().Load(
					GlobalManager.Instance.GetAssetFileName(26, m_roomData[n].rdRi, m_roomData[n].rdRt),
					GlobalManager.Instance.GetPrefabFilename(26, m_roomData[n].rdRi, m_roomData[n].rdRt), 0);

				//所持済み
				dupIcon.transform.FindChild("BaseBuy").gameObject.SetActive(false);
				// A non-zero rdGf marks the item as owned and shows BaseBuy; IconClick ignores
				// clicks on such items.
				if( m_roomData[n].rdGf != 0 )
				{
					dupIcon.transform.FindChild("BaseBuy").gameObject.SetActive( true );
				}//if( m_roomData[n].rdGf != 0 )
				
				//ボタンイベント設置
				dupIcon.transform.GetComponent<tk2dUIItem>().OnClick += () => {
					IconClick(tmpID);
				};
				
				//リストに追加
				m_iconData.Add(m_roomData[n]);
				m_iconList.Add( dupIcon );
				
				
				//インデックスを加算
				cnt++;
			}//if( listType )
		}//for( int n = 0; n < m_roomData.Length; n++ )
		
		//テキストの表示
		m_roomShopObj[(int)RoomShopObj.F_HideText].GetComponent<TextMesh>().text = string.Empty;
		// An empty tab shows a message instead of slots.
		if( m_iconList.Count == 0 )
		{
			m_roomShopObj[(int)RoomShopObj.F_HideText].GetComponent<TextMesh>().text = DialogTextData.TextData[70];
		}//if( m_iconList.Count == 0 )
		
		Debug.Log( "index = " + (cnt / SIDE_MAX) );
		
		//リストの位置を調整
		m_roomShopObj[(int)RoomShopObj.ScrollArea].GetComponent<tk2dUIScrollableArea>().contentContainer.transform.localPosition = new Vector3(0, 0, -0.1f);
		// The scroll position returns to the top on every rebuild.
		m_roomShopObj[(int)RoomShopObj.ScrollArea].GetComponent<tk2dUIScrollableArea>().scrollBar.SetScrollPercentWithoutEvent(0);
		// Length is 2.0 per cnt/4 rows plus one row: 5 slots give 2.0*(1+1)=4.0, 8 slots give
		// 2.0*(2+1)=6.0, and 0 slots give 2.0.
		m_roomShopObj[(int)RoomShopObj.ScrollArea].GetComponent<tk2dUIScrollableArea>().ContentLength = ( 2.0f * (cnt / SIDE_MAX + 1 ) );

		//コイン数
		UserData userData = m_UIScriptObj.GetComponent<UserStatus>().GetUserData();
		// Coins come from UserStatus on m_UIScriptObj, so the value reflects any SetCoin call made
		// before this rebuild.
		m_roomShopObj[(int)RoomShopObj.F_CoinNum].GetComponent<tk2dTextMesh>().text = userData.udPm.ToString();

	}//private void setData( int type )

	//-------------------------------------------------------------------------
	/// <summary>
	/// ICONリストを削除
	/// </summary> 
	private void ObjectDelete()
	{
		//前回のリストの消去
		for( int i = 0; i < m_iconList.Count; i++ )
		{
			Destroy( m_iconList[i] );
			m_iconList[i] = null;
			m_iconData[i] = null;
		}
		
		m_iconList.Clear();
		m_iconData.Clear();
	}//private void ObjectDelete()

	//-------------------------------------------------------------------------
	/// <summary>
	/// ボタンのクリック時イベント処理
	/// </summary>
	/// <param name="name">ボタンオブジェクト名.</param>
	private void ButtonClick(string name)
	{
		if (name == "close")
		{
			if (!m_isOpen)
			{
				return;
			}
			m_isOpen = false;
			SingletonMonoBehaviour<GlobalManager>.Instance.g_dialogOpenCount -=1;
			//SE:再生
			m_soundManager.EffectAudioPlayName(
				GlobalManager.Instance.GetSeFilename(3),
				false, 100, 0);
			// Icons are destroyed and ContentLength is set to 0 before the out animation, so the
			// next Draw starts from an empty list.
			ObjectDelete();

			m_roomShopObj[(int)RoomShopObj.ScrollArea].GetComponent<tk2dUIScrollableArea>().ContentLength = 0;
			//リストの位置を調整
			m_roomShopObj[(int)RoomShopObj.ScrollArea].GetComponent<tk2dUIScrollableArea>().contentContainer.transform.localPosition = new Vector3(0, 0, -0.1f);
			m_roomShopObj[(int)RoomShopObj.ScrollArea].GetComponent<tk2dUIScrollableArea>().scrollBar.SetScrollPercentWithoutEvent(0);

			transform.GetComponent<Animator>().Play("DialogOut_AN");

			// The caller's callback runs after the out animation has started.
			m_callBack();
		}//if (name == "close")
	}//private void ButtonClick( string name )

	//-------------------------------------------------------------------------
	/// <summary>
	/// アイコンのクリック時イベント処理
	/// </summary>
	/// <param name="index">アイコンの配列番号.</param>
	private void IconClick(int index)
	{
		Debug.Log("IconClickIndex = " + index );

		// Only items with rdGf 0 open the detail dialog; owned items give no sound and no dialog.
		if( m_iconData[index].rdGf == 0 )
		{
			m_soundManager.EffectAudioPlayName(
				GlobalManager.Instance.GetSeFilename(2),
				false, 100, 0);
			
			m_dialog0106.GetComponent<RoomShopDetailDialog>().Draw(
				m_iconData[index],
				m_iconList[index].transform.FindChild("S_Image").GetComponent<LoadAssetSpriteManager>().GetSprite(),
				DetailDialogCallback);
			// Stored negated, e.g. price 300 gives -300, which DetailDialogCallback passes to
			// SetCoin once the purchase chain ends.
			m_consumerCoin = m_iconData[index].rdRc * -1;
		}
	}//private void IconClick( int index )

	//-------------------------------------------------------------------------
	/// <summary>
	/// タブのクリック時イベント処理
	/// </summary>
	/// <param name="index">タブの配列番号.</param>
	private void TabClick(int index)
	{
		//SE:再生
		m_soundManager.EffectAudioPlayName(
			GlobalManager.Instance.GetSeFilename(2),
			false, 100, 0);

		// Switching tabs rebuilds from the m_roomData already held; no request is sent.
		setData(index);
	}//private void TabClick( int index )

	/// <summary>再表示.</summary>
	private void DetailDialogCallback()
	{
		//前回のデータの初オブジェクト化
		if( m_roomResponse != null )
		{
			m_roomResponse = null;
		}

		//初オブジェクト化
		m_roomResponse = new RoomResponse();
		// Re-reads resultData, which BuyCallBack in the detail dialog reloaded before this
		// callback runs.
		m_roomResponse.setData(m_roomMethodConnect.resultData);
		m_roomData = m_roomResponse.rresRsl;

		//所持コインを更新
		m_UIScriptObj.GetComponent<UserStatus>().SetCoin(m_consumerCoin);

		// Rebuilds the same tab, so the bought item shows BaseBuy if the reloaded data marks it
		// owned.
		setData(m_selectType);
	}
}
