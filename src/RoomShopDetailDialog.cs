/*
 * Shows one furniture item's price, name, description and picture and, on OK, buys it through a
 * chain of two requests. Draw fills the dialog, adds it to GlobalManager's open-dialog count and
 * keeps the caller's callback. OK sends the purchase through roomShopMethodConnect; when that
 * completes, BuyCallBack reloads room data through roomMethodConnect. RoomMethodConnectEnd then
 * closes the dialog and calls the callback. Cancel closes without any request.
 */
using UnityEngine;

/// <summary>家具ショップ詳細ダイアログクラス.</summary>
public class RoomShopDetailDialog : MonoBehaviour {

	//コールバック
	public delegate void onComplete();

	/// <summary>ダイアログオブジェクト列挙.</summary>
	private enum DialogObj
	{
		B_DialogOk = 0,				//適用ボタン
		B_DialogCancel,				//戻るボタン
		F_CoinNum,					//金額
		F_FunitureDetail,			//家具詳細
		F_FunitureName,				//家具名
		F_Price,					//金額文言
		S_FurinitureImage,			//家具画像
		MAX							//列挙最大
	}

	private roomMethodConnect m_roomMethodConnect;	//通信
	private roomShopMethodConnect m_roomShopMethodConnect;	//通信
	private RoomData m_roomData;	//家具データ
	private onComplete m_callBack;	//呼び出し先
	private GameObject[] m_dialogObj;					//ダイアログオブジェクト
	private BGMEffectManager m_soundManager;
	/// <summary>
	/// Set by Draw and cleared on cancel or after the purchase chain; it stops repeated cancel
	/// clicks from decrementing the open-dialog count twice.
	/// </summary>
	private bool m_isOpen;

	/// <summary>初期化.</summary>
	private void Start () 
	{
		//ダイアログオブジェクト取得
		m_dialogObj = new GameObject[(int)DialogObj.MAX];
		m_dialogObj[(int)DialogObj.B_DialogOk] = transform.FindChild("W_Dialog/B_DialogOk").gameObject;
		m_dialogObj[(int)DialogObj.B_DialogCancel] = transform.FindChild("W_Dialog/B_DialogCancel").gameObject;
		m_dialogObj[(int)DialogObj.F_CoinNum] = transform.FindChild("W_Dialog/F_CoinNum").gameObject;
		m_dialogObj[(int)DialogObj.F_FunitureDetail] = transform.FindChild("W_Dialog/F_FunitureDetail").gameObject;
		m_dialogObj[(int)DialogObj.F_Price] = transform.FindChild("W_Dialog/F_Price").gameObject;
		m_dialogObj[(int)DialogObj.F_FunitureName] = transform.FindChild("W_Dialog/F_FunitureName").gameObject;
		m_dialogObj[(int)DialogObj.S_FurinitureImage] = transform.FindChild("W_Dialog/S_FurinitureImage").gameObject;

		//ボタンクリック
		m_dialogObj[(int)DialogObj.B_DialogOk].GetComponent<tk2dUIItem>().OnClick += () => {
			// The handlers pass fixed names that ButtonClick compares against, "ok" and "cansel";
			// any other name does nothing.
			ButtonClick("ok");
		};
		m_dialogObj[(int)DialogObj.B_DialogCancel].GetComponent<tk2dUIItem>().OnClick += () => {
			ButtonClick("cansel");
		};

		//通信
		m_roomMethodConnect = GameObject.Find("Connect").GetComponent<roomMethodConnect>();
		// Both connectors are components of the same Connect object; the purchase chain calls the
		// shop one first, then the room one.
		m_roomShopMethodConnect = GameObject.Find("Connect").GetComponent<roomShopMethodConnect>();

		//サウンドマネージャー
		m_soundManager = GameObject.Find("SoundManager").GetComponent<BGMEffectManager>();
	}

	/// <summary>更新.</summary>
	private void Update()
	{


	}

	/// <summary>描画.</summary>
	/// <param name="roomData">家具データ.</param>
	/// <param name="roomSprite">家具のスプライト.</param>
	/// <param name="callBack">コールバック.</param>
	public void Draw(RoomData roomData, Sprite roomSprite, onComplete callBack)
	{
		// Draw relies on Start having filled m_dialogObj. Each call adds one to the shared
		// open-dialog count, matched by one decrement on cancel or in RoomMethodConnectEnd.
		SingletonMonoBehaviour<GlobalManager>.Instance.g_dialogOpenCount +=1;
		m_isOpen = true;

		m_roomData = roomData;

		//ダイアログ
		transform.GetComponent<Animator>().Play("DialogIn_AN");

		//金額
		m_dialogObj[(int)DialogObj.F_CoinNum].GetComponent<tk2dTextMesh>().text = roomData.rdRc.ToString();
		//家具説明
		m_dialogObj[(int)DialogObj.F_FunitureDetail].GetComponent<TextMesh>().text = roomData.rdRte;
		//金額文言
		m_dialogObj[(int)DialogObj.F_Price].GetComponent<TextMesh>().text = DialogTextData.TextData[69];
		//家具名
		m_dialogObj[(int)DialogObj.F_FunitureName].GetComponent<TextMesh>().text = roomData.rdRn;
		//家具のスプライト
		m_dialogObj[(int)DialogObj.S_FurinitureImage].GetComponent<SpriteRenderer>().sprite = roomSprite;

		// Called only after a completed purchase; cancel does not call it.
		m_callBack = callBack;
	}

	/// <summary>ボタンのクリックイベント設定.</summary>
	private void ButtonClick(string name)
	{

		if(name == "ok")
		{
			//SE:再生
			m_soundManager.EffectAudioPlayName(
				GlobalManager.Instance.GetSeFilename(2),
				false, 100, 0);
			//家具ショップ
			m_roomShopMethodConnect.m_data.creqUi = GlobalManager.Instance.UserId;
			// The request carries the session identifiers plus the item's rdRi, rdRt, rdRuc and
			// rdRc copied from the RoomData given to Draw, with rudUt fixed at 0.
			m_roomShopMethodConnect.m_data.creqSi = GlobalManager.Instance.SessionId;
			m_roomShopMethodConnect.m_data.creqWi = GlobalManager.Instance.WorldId;
			m_roomShopMethodConnect.m_data.rudUt = 0;
			m_roomShopMethodConnect.m_data.rudRi = m_roomData.rdRi;
			m_roomShopMethodConnect.m_data.rudRt = m_roomData.rdRt;
			m_roomShopMethodConnect.m_data.rudRuc = m_roomData.rdRuc;
			m_roomShopMethodConnect.m_data.rudRc = m_roomData.rdRc;
			// BuyCallBack runs when this request completes; the dialog stays open until the second
			// request ends.
			m_roomShopMethodConnect.connect(BuyCallBack, true);
		}
		else if(name == "cansel")
		{
			// Later cancel clicks return here, so the count and the sound are not repeated.
			if(!m_isOpen)
			{
				return;
			}
			m_isOpen = false;
			SingletonMonoBehaviour<GlobalManager>.Instance.g_dialogOpenCount -=1;
			//SE:再生
			m_soundManager.EffectAudioPlayName(
				GlobalManager.Instance.GetSeFilename(3),
				false, 100, 0);
			transform.GetComponent<Animator>().Play("DialogOut_AN");
		}
	}

	/// <summary>部屋データを再読み込み.</summary>
	private void BuyCallBack()
	{
		m_roomMethodConnect.m_data.creqUi = GlobalManager.Instance.UserId;
		m_roomMethodConnect.m_data.creqWi = GlobalManager.Instance.WorldId;
		m_roomMethodConnect.m_data.creqSi = GlobalManager.Instance.SessionId;
		// The room data reload finishes in RoomMethodConnectEnd.
		m_roomMethodConnect.connect(RoomMethodConnectEnd, true);
	}

	/// <summary>購入後.</summary>
	private void RoomMethodConnectEnd()
	{
		m_isOpen = false;
		SingletonMonoBehaviour<GlobalManager>.Instance.g_dialogOpenCount -=1;
		// The callback runs before the out animation starts. For RoomShopDialog this is
		// DetailDialogCallback, which re-reads room data and rebuilds the list.
		m_callBack();
		transform.GetComponent<Animator>().Play("DialogOut_AN");
	}
}
