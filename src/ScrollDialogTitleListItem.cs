using UnityEngine;

/// <summary>
/// A selectable title row. It is wired to ScrollDialog on the fixed path Dialog_0701, so this row
/// only works while that dialog object exists in the scene.
/// </summary>
public class ScrollDialogTitleListItem : MonoBehaviour {
	/// <summary>
	/// チェックマークオブジェクト
	/// </summary>
	public GameObject m_cleckMarkObj;

	/// <summary>
	/// 称号タイトル文章テキストメッシュ
	/// </summary>
	public TextMesh m_titleTm;

	/// <summary>
	/// 称号説明文章テキストメッシュ
	/// </summary>
	public TextMesh m_titleDetailTm;

	/// <summary>
	/// タイトル画像スプライトレンダラー
	/// </summary>
	public SpriteRenderer m_titleSpRd;

	/// <summary>
	/// スプライト画像
	/// </summary>
	public Sprite m_titleSp;

	/// <summary>
	/// 称号ナンバー
	/// </summary>
	public int m_titleNumber;

	/// <summary>
	/// リストナンバー
	/// </summary>
	public int m_indexNumber;

	/// <summary>
	/// 自称号フラグ
	/// </summary>
	public bool m_myFlag;

	/// <summary>
	/// 主画面スクリプト
	/// </summary>
	private ScrollDialog m_mainScript;

	/// <summary>
	/// アセットバンドルマネージャー
	/// </summary>
	private AssetBundleManager m_assetBundleManager;

	/// <summary>
	/// アセットバンドルデータ
	/// </summary>
	private AssetBundleData m_assetBundleData;

	/// <summary>
	/// サウンドマネージャー
	/// </summary>
	private BGMEffectManager m_soundManager;

	void Awake() {
		// 音を流す（ボタン押した時だけ）
		if (GameObject.Find ("SoundManager") != null) {
			// The sound manager is optional, so clicks still work without it. By contrast,
			// ResourceManager and the Dialog_0701 path are required, and a missing object throws
			// in Awake.
			this.m_soundManager = GameObject.Find ("SoundManager").GetComponent<BGMEffectManager> ();
		}

		// アセットバンドルマネージャーを取得する
		this.m_assetBundleManager = GameObject.Find("ResourceManager").GetComponent<AssetBundleManager>();

		// オブジェクト系初期化
		this.InitObjectSetting ();
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// オブジェクト系初期化
	/// </summary>
	private void InitObjectSetting() {
		// チェックマークオブジェクト取得
		this.m_cleckMarkObj = this.transform.FindChild ("S_CheckMark").gameObject;

		// 称号タイトル文章テキストメッシュ
		this.m_titleTm = this.transform.FindChild ("F_Title").GetComponent<TextMesh>();

		// 称号説明文章テキストメッシュ
		this.m_titleDetailTm = this.transform.FindChild ("F_TitleDetail").GetComponent<TextMesh>();

		// タイトル画像スプライトレンダラー
		this.m_titleSpRd = this.transform.FindChild ("I_Title").GetComponent<SpriteRenderer>();

		// 主画面スクリプト
		this.m_mainScript = GameObject.Find ("UICamera/Anchor/Dialog/Dialog_0701").GetComponent<ScrollDialog>();
		// ボタンイベント登録
		this.transform.GetComponent<tk2dUIItem>().OnClick += () =>
		{
			// ボタン押下
			ButtonClick();
		};
	}

	/// <summary>
	/// 称号画像をAssetBundlaからダウンロードする
	/// </summary>
	public void SetIconImageDownload(int argTitleNumber, int argVar = 1){
		// 称号ナンバー
		this.m_titleNumber = argTitleNumber;

		// AssetBundle からダウンロード
		this.m_assetBundleData = this.m_assetBundleManager.BeginLoad (
			SingletonMonoBehaviour<GlobalManager>.Instance.assetUrl + SingletonMonoBehaviour<GlobalManager>.Instance.GetAssetFileName((int)GlobalManager.ASSET_FILE_NAME.TITLE_ICON, argTitleNumber),
			SingletonMonoBehaviour<GlobalManager>.Instance.GetPrefabFilename((int)GlobalManager.ASSET_FILE_NAME.TITLE_ICON, argTitleNumber),
			argVar,
			delegate(){
				// ダウンロード/読み込み終了時の処理
				this.TitleImageDownloadEvent();
			}
		);
	}

	/// <summary>
	/// 称号画像ダウンロード完了コールバック時の処理
	/// </summary>
	private void TitleImageDownloadEvent() {
		// A failed load is logged, and when _asset holds no Texture2D the bundle is released
		// without setting the icon.
		Debug.Log ("[TitleImageDownloadEvent]: " + m_assetBundleData._error);

		// AssetでTexture2DにCastしないと、エラーになります。
		Texture2D l_calcTexture = this.m_assetBundleData._asset as Texture2D;
		if (l_calcTexture == null) {
			this.m_assetBundleManager.RemoveAsset(this.m_assetBundleData._id);
			return;
		}

		// スプライトにキャストではなく、Spriteクラスを使います。
		// Sprite のPivotを上手くいじれなかったので、コード上に記載してます。
		this.m_titleSp = Sprite.Create (
			l_calcTexture, 
			new Rect(0, 0, l_calcTexture.width, l_calcTexture.height), 
			new Vector2(0.5f, 0.5f)
		);
		// The sprite is also kept in m_titleSp so other code can reuse it after the bundle is
		// removed.
		this.m_titleSpRd.sprite = this.m_titleSp;

		// アンロードして解放します。
		this.m_assetBundleManager.RemoveAsset(this.m_assetBundleData._id);
	}

	/// <summary>
	/// ボタン押下時の処理
	/// </summary>
	private void ButtonClick() {
		// 音を流す
		if (this.m_soundManager != null) {
			// 称号設定用サウンド
			this.m_soundManager.EffectAudioPlayName(SingletonMonoBehaviour<GlobalManager>.Instance.GetSeFilename((int)GlobalManager.SE_FILE_NAME.SE_002), false, 100, 0);
		}

		// 自称号の場合のみ
		if (this.m_myFlag == true) {
			// The click sound plays for every title, but only the player's own title (m_myFlag)
			// triggers selection.
			this.m_mainScript.TitleSelectEvent (this.m_indexNumber, this.m_titleNumber);
		}
	}
}
