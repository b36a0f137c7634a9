/*
 * Fills one row of a scrollable item list and reports taps on it back to the owning ScrollDialog.
 * Awake looks up the row's child objects by name and hooks the use button. LoadItemIcon, which
 * must run after Awake, creates an item icon prefab under the "ItemIcon" child, writes the texts
 * and starts the icon load. The icon manager's completion callback sets m_loadFlag, which callers
 * can poll through GetLoadFlag.
 */
using UnityEngine;

public class ScrollDialogItemListItem : MonoBehaviour {
	// パネルタッチ用
	private tk2dUIItem m_useButton;

	// 使用ボタンObj
	private GameObject m_useButtonObj;

	// アイテムタイトル
	private TextMesh m_itemTitle;
	// アイテム説明
	private TextMesh m_itemDetailTm;
	// 携帯数
	private TextMesh m_itemCarryNumberTm;
	// 最大携帯可能数
	private TextMesh m_itemMaxCarryNumberTm;
	// アイテムイメージ
	private GameObject m_itemIconParentsObj;
	// アイテムイメージ本体
	public GameObject m_itemIcomManagerObj;
	public ItemIconManager m_itemIconManager;

	// リスト番号
	private int m_indexNumber;
	// アイテムコード
	private int m_itemID;
	// 親スクリプト
	private ScrollDialog m_parentsScripts;
	// boolean
	private bool m_loadFlag = false;

	void Awake () {
		// Each lookup needs a child with exactly this name in the prefab; LoadItemIcon and the
		// click handler use these references without null checks.
		this.m_useButton = this.gameObject.transform.FindChild("B_Use").GetComponent<tk2dUIItem> ();
		this.m_useButtonObj = this.gameObject.transform.FindChild("B_Use").gameObject;
		this.m_itemTitle = this.gameObject.transform.FindChild("F_ItemTitle").GetComponent<TextMesh> ();
		this.m_itemDetailTm = this.gameObject.transform.FindChild("F_ItemDetail").GetComponent<TextMesh> ();
		this.m_itemCarryNumberTm = this.gameObject.transform.FindChild("F_Number").GetComponent<TextMesh> ();
		this.m_itemMaxCarryNumberTm = this.gameObject.transform.FindChild("F_ItemMaximumNum").GetComponent<TextMesh> ();
		this.m_itemIconParentsObj = this.gameObject.transform.FindChild("ItemIcon").gameObject;

		// アイテムタッチイベント登録
		this.m_useButton.OnClick += () =>
		{
			// ボタン押下
			ButtonClick();
		};
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// アイテム設定
	/// </summary>
	public void LoadItemIcon(int argIndexNumber, ItemData argItemData, ScrollDialog argParentsScripts) {
		// 引数の値を格納（リスト番号）
		this.m_indexNumber = argIndexNumber;

		// 親スクリプト格納
		this.m_parentsScripts = argParentsScripts;

		// アイテムプレハブをロード
		GameObject l_iconManager = (GameObject)Resources.Load("Prefabs/Icon/PR_ItemIcon");
		// アイテムを生成する
		this.m_itemIcomManagerObj = Instantiate(l_iconManager, Vector3.zero, this.m_itemIconParentsObj.transform.rotation) as GameObject;

		// 生成したオブジェクトを（アイテムアイコン格納場所の）子に移動する
		this.m_itemIcomManagerObj.transform.SetParent(this.m_itemIconParentsObj.transform);
		// 子に移動したので、名前を再セットする
		this.m_itemIcomManagerObj.name = "PR_ItemIcon";
		// 子に移動したので、座標を再セットする
		this.m_itemIcomManagerObj.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		
		// アイテムスクリプトを取得する
		this.m_itemIconManager = this.m_itemIcomManagerObj.GetComponent<ItemIconManager>();
		Debug.Log("[1] : " + this.m_itemIconManager);

		// ロードフラグをfalseにする（アイテムアイコンの読み込みの完了がくるまで）
		this.m_itemIconManager.Init(false);

		// アイテムコード格納
		this.m_itemID = argItemData.idIi;

		// idIu 0 hides the use button; 1 and any other value show it.
		switch (argItemData.idIu) {
		case 0:
			this.m_useButtonObj.SetActive(false);
			break;
		case 1:
			this.m_useButtonObj.SetActive(true);
			break;
		default:
			this.m_useButtonObj.SetActive(true);
			break;
		}
		// アイテムタイトル設定
		this.m_itemTitle.text = argItemData.idIn;
		// アイテム説明
		this.m_itemDetailTm.text = argItemData.idId;
		// アイテム携帯数設定
		this.m_itemCarryNumberTm.text = "" + argItemData.idInu;
		// アイテム最大携帯可能数設定
		if (argItemData.idImnu == 0) {
			// A maximum of 0 shows the fixed text ITEM_TEXT[1] in place of a number.
			this.m_itemMaxCarryNumberTm.text = ItemTextData.ITEM_TEXT[1];
		} else {
			// Any nonzero maximum is placed into the ITEM_TEXT[0] format string; for example, 99
			// fills its first placeholder with 99.
			this.m_itemMaxCarryNumberTm.text = string.Format (ItemTextData.ITEM_TEXT[0], argItemData.idImnu);
		}

		// アイテムアイコンを取得する（その際に取得完了時のコールバック、「IconLoadEndEvent」を送る）
		this.m_itemIconManager.LoadIcon (argItemData, IconLoadEndEvent, false);
	}

	/// <summary>
	/// 子のアイテムアイコン取得完了コールバック時の処理
	/// </summary>
	private void IconLoadEndEvent() {
		// Runs when LoadIcon finishes, which may happen after LoadItemIcon has returned, so
		// m_loadFlag stays false until then.
		this.m_loadFlag = true;
	}

	/// <summary>
	/// 子のアイテムアイコン取得フラグ取得用
	/// </summary>
	/// <returns></returns>
	public bool GetLoadFlag() {
		return this.m_loadFlag;
	}

	/// <summary>
	/// アイテムボタンタッチ時のイベント
	/// </summary>
	private void ButtonClick() {
		// m_parentsScripts and m_indexNumber are set only by LoadItemIcon, so a tap works only
		// after that call.
		m_parentsScripts.ItemSelectCallbackEvent(this.m_indexNumber);
	}
}
