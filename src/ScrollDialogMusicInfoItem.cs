/*
 * Shows one music entry: an album sprite, a title, an info text and up to three item icons. Start
 * finds the children and creates an item icon prefab under each of RankUpItem/Icon1 to Icon3. Init
 * then fills these objects, so it must run after Start; before that, its fields and arrays are
 * still null.
 */
using UnityEngine;

public class ScrollDialogMusicInfoItem : MonoBehaviour {
	// アルバムスプライト
	private SpriteRenderer m_albumSpRd;

	// タイトルテキスト
	private TextMesh m_musicTitleTm;

	// 情報テキスト
	private TextMesh m_musicInfoTm;

	// ゲームアイコン
	private GameObject m_gameIconMainObj;
	/// <summary>
	/// The length 3 sets the number of icon slots; the loops in Start and Init iterate over this
	/// array.
	/// </summary>
	private GameObject[] m_gameIconObj = new GameObject[3];

	// アイテムアイコン
	private GameObject[] m_itemIconObj = new GameObject[3];
	private ItemIconManager[] m_iconManagerScript = new ItemIconManager[3];

	void Awake() {
	}

	// Use this for initialization
	void Start () {
		// アルバムスプライト
		this.m_albumSpRd = this.transform.FindChild ("S_Album").GetComponent<SpriteRenderer> ();

		// タイトルテキスト
		this.m_musicTitleTm = this.transform.FindChild ("F_MusicTitleText").GetComponent<TextMesh> ();

		// 情報テキスト
		this.m_musicInfoTm = this.transform.FindChild ("F_MusicInfoText").GetComponent<TextMesh> ();

		// ゲームアイコン
		this.m_gameIconMainObj = this.transform.FindChild ("RankUpItem").gameObject;
		for (int i = 0; i < this.m_gameIconObj.Length; i++) {
			this.m_gameIconObj [i] = this.transform.FindChild ("RankUpItem/Icon"+(i + 1)).gameObject;
			this.m_itemIconObj [i] = Instantiate((GameObject)Resources.Load("Prefabs/Icon/PR_ItemIcon"), Vector3.zero, this.m_gameIconObj[i].transform.rotation) as GameObject;

			// 生成したオブジェクトを（アイテムアイコン格納場所の）子に移動する
			this.m_itemIconObj[i].transform.SetParent(this.m_gameIconObj[i].transform);
			// Local Transform Set
			this.m_itemIconObj[i].transform.localPosition = Vector3.zero;

			this.m_iconManagerScript [i] = this.m_itemIconObj [i].GetComponent<ItemIconManager> ();
			this.m_iconManagerScript [i].Init (true);
		}
	}

	/// <summary>
	/// 初期化時の設定
	/// </summary>
	public void Init(Sprite argAlbumSprite, string argAlbumTitleStr, string argAlbumInfoStr, ItemData[] argItemData = null) {
		// アルバムスプライトの設定
		this.m_albumSpRd.sprite = argAlbumSprite;

		// 楽曲タイトル名
		this.m_musicTitleTm.text = argAlbumTitleStr;
		// 楽曲情報文
		this.m_musicInfoTm.text = argAlbumInfoStr;
		// アイテム関連設定
		this.m_gameIconMainObj.SetActive (true);
		for (int i = 0; i < this.m_gameIconObj.Length; i++) {
			this.m_gameIconObj [i].SetActive (true);
		}

		// A null or empty array hides the whole RankUpItem group. Otherwise slot i stays visible
		// only if element i exists. For example, two items load Icon1 and Icon2 and hide Icon3,
		// and items beyond the third are ignored.
		if (argItemData != null) {
			if (argItemData.Length > 0) {
				for (int i = 0; i < this.m_gameIconObj.Length; i++) {
					if (argItemData.Length > i) {
						this.m_gameIconObj[i].SetActive (true);

						// The null callback means that no completion notice is sent for these
						// icons.
						this.m_iconManagerScript [i].LoadIcon (argItemData [i], null, false);
					} else {
						this.m_gameIconObj[i].SetActive (false);
					}
				}
			} else {
				this.m_gameIconMainObj.SetActive (false);
			}
		} else {
			this.m_gameIconMainObj.SetActive (false);
		}
	}
}
