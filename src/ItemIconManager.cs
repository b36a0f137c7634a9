/*
 * Shows one item icon. LoadIcon records the item, can show a "×count" label, and asks
 * AssetBundleManager for the icon texture; LoadEnd turns that texture into a sprite, frees the
 * asset and fires the callback. m_loadFlg stays false from the start of a load until LoadEnd, so
 * GetLoadState can be polled instead of passing a callback. A press held past about 300 ms is
 * detected by a coroutine and logged.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// アイテムアイコン(PR_ItemIcon)の表示と読み込み。画像は Icon/Item/itemicon_{種類}_{ID}。
/// </summary>
public class ItemIconManager : MonoBehaviour {
	//コールバック
	public delegate void onComplete();

	//長押しの種類
	public enum HoldButtonType
	{
		DIALOG_ICON = 0,	// 詳細ダイアログ
	}

	// 表示するアイテム
	private ItemData m_itemData;

	// アセットバンドル用
	private AssetBundleManager m_assetBundleManager;
	private AssetBundleData m_iconAssetData;
	// 読み込みフラグ
	private bool m_loadFlg;
	// 読み込み完了コールバック
	private onComplete m_callback;

	void Awake()
	{
		m_assetBundleManager = GameObject.Find("ResourceManager").GetComponent<AssetBundleManager>();
	}

	public void Init()
	{
		Init(false);
	}

	/// <summary>
	/// 初期化(noFrameFlg：枠を出さない)
	/// </summary>
	public void Init(bool noFrameFlg)
	{
		m_loadFlg = false;
		m_itemData = null;
		// The frame shows unless noFrameFlg is true; Init() passes false.
		transform.FindChild("W_Frame").gameObject.SetActive(!noFrameFlg);
	}

	public void LoadIcon(ItemData itemData)
	{
		LoadIcon(itemData, null, false);
	}

	/// <summary>
	/// アイテムのアイコンを読み込む(textFlg：所持数を出すか)
	/// </summary>
	public void LoadIcon(ItemData itemData, onComplete callback, bool textFlg)
	{
		m_itemData = itemData;
		transform.FindChild("F_Number").gameObject.SetActive(textFlg);
		if(textFlg){
			// For idInu 3 the label reads "×3".
			transform.FindChild("F_Number").GetComponent<TextMesh>().text = "×" + itemData.idInu;
		}
		LoadIcon(itemData.idIi, itemData.idIt, callback);
	}

	/// <summary>
	/// アイテムID・種類でアイコンを読み込む
	/// </summary>
	public void LoadIcon(int itemId, int itemType, onComplete callback)
	{
		GlobalManager gm = SingletonMonoBehaviour<GlobalManager>.Instance;
		int assetType = (int)GlobalManager.ASSET_FILE_NAME.ITEM_ICON;
		m_loadFlg = false;
		m_callback = callback;
		// The bundle URL is assetUrl plus the file name for the ITEM_ICON kind, type and id;
		// LoadEnd runs when the load finishes.
		m_iconAssetData = m_assetBundleManager.BeginLoad(gm.assetUrl + gm.GetAssetFileName(assetType, itemType, itemId), gm.GetPrefabFilename(assetType, itemType, itemId), 1, new Callback(LoadEnd));
	}

	private void LoadEnd()
	{
		Texture2D texture = m_iconAssetData._asset as Texture2D;
		Sprite sprite = null;
		if(texture != null){
			// Pivot (0.5, 0.5) centres the sprite. If the asset is not a Texture2D, the sprite
			// stays null and the icon is cleared.
			sprite = Sprite.Create(texture, new Rect(0.0f, 0.0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
		}
		transform.FindChild("I_Item").GetComponent<SpriteRenderer>().sprite = sprite;
		m_assetBundleManager.RemoveAsset(m_iconAssetData._id);
		m_loadFlg = true;
		if(m_callback != null){
			m_callback();
		}
	}

	/// <summary>
	/// 読み込みが終わったか
	/// </summary>
	public bool GetLoadState()
	{
		return m_loadFlg;
	}

	/// <summary>
	/// 長押しを設定する
	/// </summary>
	public void HoldButtonSetting(HoldButtonType type)
	{
		GetComponent<tk2dUIItem>().OnDown += delegate() { StartCoroutine("HoldCheck"); };
	}

	private IEnumerator HoldCheck()
	{
		int time = 0;
		int endTime = 300;
		while(time <= endTime){
			// Frame times are summed in whole milliseconds. At 60 fps each frame adds 16, so the
			// loop ends after about 19 frames unless the left button is released first.
			time += (int)(Time.deltaTime * 1000);
			if(Input.GetKeyUp(KeyCode.Mouse0)){
				yield break;
			}
			yield return 0;
		}
		Debug.Log("ItemIcon hold : " + (m_itemData != null ? m_itemData.idIn : string.Empty));
	}

	/// <summary>
	/// 不足表示(flag 0：アイテムが足りない)
	/// </summary>
	public void SetShortageActive(int flag)
	{
		// Only flag 0 shows the shortage mark; any other value hides it.
		transform.FindChild("S_Shortage").gameObject.SetActive(flag == 0);
	}
}
