/*
 * Shows one dress or dress item as an icon. Init picks the source record, and LoadStart or
 * LoadStartItemData fetches its picture from an asset bundle. LoadEnd turns the texture into a
 * sprite, frees the bundle entry, sets the loaded flag and runs the caller's callback. The draw
 * methods toggle the level, like mark, count and shortage children. HoldButtonSetting makes a long
 * enough press run a callback and set a flag, which the owner checks to ignore the click that ends
 * that press.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// ドレスアイコン(PR_DressIcon)の表示と読み込み。
/// 画像はパーツ種類(1:ヘッド 2:ドレス 3:ボトム 4:シューズ)ごとのアイコンのアセットバンドル。
/// </summary>
public class DressIconManager : MonoBehaviour {
	//コールバック
	public delegate void onComplete();

	//長押しの種類
	public enum HoldButtonType
	{
		DIALOG = 0,		// 詳細ダイアログ
	}

	// 表示するドレス(DressDataかItemDataのどちらか)
	private DressData m_dressData;
	/// <summary>
	/// Only one of the two records is set at a time; each Init clears the other.
	/// </summary>
	private ItemData m_itemData;

	// アセットバンドル用
	private AssetBundleManager m_assetBundleManager;
	private AssetBundleData m_iconAssetData;
	// 読み込みフラグ
	private bool m_loadFlg;
	// 読み込み完了コールバック
	private onComplete m_callback;
	// 長押しコールバック
	private onComplete m_holdCallback;
	// 長押しが成立したか(成立した押下のクリックは無視する)
	private bool m_holdFlg;

	void Awake()
	{
		m_assetBundleManager = GameObject.Find("ResourceManager").GetComponent<AssetBundleManager>();
	}

	public void Init(DressData dressData)
	{
		m_dressData = dressData;
		m_itemData = null;
		m_loadFlg = false;
	}

	public void Init(ItemData itemData)
	{
		m_itemData = itemData;
		m_dressData = null;
		m_loadFlg = false;
	}

	public void LoadStart()
	{
		LoadStart(null);
	}

	/// <summary>
	/// DressDataのアイコンを読み込む
	/// </summary>
	public void LoadStart(onComplete callback)
	{
		Load(m_dressData.ddDi, m_dressData.ddPt, callback);
	}

	public void LoadStartItemData()
	{
		LoadStartItemData(null);
	}

	/// <summary>
	/// ItemData(ドレスのアイテム)のアイコンを読み込む
	/// </summary>
	public void LoadStartItemData(onComplete callback)
	{
		Load(m_itemData.idIi, m_itemData.idDp, callback);
	}

	public bool GetLoadFlg()
	{
		return m_loadFlg;
	}

	private void Load(int dressId, int partType, onComplete callback)
	{
		GlobalManager gm = SingletonMonoBehaviour<GlobalManager>.Instance;
		// Icon asset types follow HEAD_ICON consecutively. Part type 1 maps to HEAD_ICON and part
		// type 4 to HEAD_ICON + 3.
		int assetType = (int)GlobalManager.ASSET_FILE_NAME.HEAD_ICON + partType - 1;
		m_loadFlg = false;
		m_callback = callback;
		// LoadEnd reads the loaded asset and its id through this returned record.
		m_iconAssetData = m_assetBundleManager.BeginLoad(gm.assetUrl + gm.GetAssetFileName(assetType, dressId), gm.GetPrefabFilename(assetType, dressId), 1, new Callback(LoadEnd));
	}

	private void LoadEnd()
	{
		// A missing or non-texture asset leaves the sprite empty but still completes the load.
		Texture2D texture = m_iconAssetData._asset as Texture2D;
		Sprite sprite = null;
		if(texture != null){
			// The sprite covers the whole texture, with its pivot at the centre.
			sprite = Sprite.Create(texture, new Rect(0.0f, 0.0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
		}
		transform.FindChild("I_Dress").GetComponent<SpriteRenderer>().sprite = sprite;
		m_assetBundleManager.RemoveAsset(m_iconAssetData._id);
		m_loadFlg = true;
		if(m_callback != null){
			m_callback();
		}
	}

	/// <summary>
	/// アイテムとしての表示(textFlg：所持数を出すか)
	/// </summary>
	public void DrawItem(bool textFlg)
	{
		transform.FindChild("F_Number").gameObject.SetActive(textFlg);
		if(textFlg && m_itemData != null){
			transform.FindChild("F_Number").GetComponent<TextMesh>().text = "×" + m_itemData.idInu;
		}
	}

	/// <summary>
	/// ドレスの基本表示(drawType 1：レベルを出す、likeFlg：マークを出す)
	/// </summary>
	public void DefaultDraw(int drawType, bool likeFlg)
	{
		// The frame sprite name takes ddRe as a three-digit suffix, for example 3 gives
		// "DressIconBase_003".
		SingletonMonoBehaviour<GlobalManager>.Instance.setTk2dSprite(transform.FindChild("W_Base").GetComponent<tk2dSprite>(), string.Format("DressIconBase_{0:D3}", m_dressData.ddRe), string.Empty);
		transform.FindChild("F_Level").gameObject.SetActive(drawType == 1);
		if(drawType == 1){
			transform.FindChild("F_Level").GetComponent<TextMesh>().text = "Lv" + m_dressData.ddDl;
		}
		transform.FindChild("S_Like").gameObject.SetActive(likeFlg);
	}

	/// <summary>
	/// 長押しを設定する(長押しでcallback)
	/// </summary>
	public void HoldButtonSetting(int type, onComplete callback = null)
	{
		m_holdCallback = callback;
		// Each call adds another pair of handlers. The flag is reset on every press so that only
		// the current press counts.
		GetComponent<tk2dUIItem>().OnDown += delegate() { m_holdFlg = false; StartCoroutine("HoldCheck"); };
		// Release stops the wait, so a short press never sets the hold flag.
		GetComponent<tk2dUIItem>().OnUp += delegate() { StopCoroutine("HoldCheck"); };
	}

	public bool GetHoldFlg()
	{
		return m_holdFlg;
	}

	private IEnumerator HoldCheck()
	{
		int time = 0;
		int endTime = 300;
		// Waits about 300 ms of frame time. Releasing the primary mouse button earlier ends the
		// check without firing.
		while(time <= endTime){
			// Milliseconds are truncated each frame, so a 16.7 ms frame adds 16.
			time += (int)(Time.deltaTime * 1000);
			if(Input.GetKeyUp(KeyCode.Mouse0)){
				yield break;
			}
			yield return 0;
		}
		m_holdFlg = true;
		if(m_holdCallback != null){
			m_holdCallback();
		}
	}

	/// <summary>
	/// 不足表示(flag 0：アイテムが足りない)
	/// </summary>
	public void SetShortageActive(int flag)
	{
		// The shortage mark is shown only when flag is 0.
		transform.FindChild("S_Shortage").gameObject.SetActive(flag == 0);
	}
}
