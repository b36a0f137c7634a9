using UnityEngine;

/// <summary>
/// A ranking row. Its idol icon is initialised lazily in the first Update, and the title image is
/// fetched from an asset bundle.
/// </summary>
public class ScrollDialogRankingItem : MonoBehaviour {
	// アイドルアイコンオブジェクト
	public GameObject m_idolIconObj;

	// タイトルスプライト
	public SpriteRenderer m_titleSpRd;

	// アイドルアイコンスクリプト
	public IdolIconManager m_idolIconScript;

	// セット設定完了フラグ
	public bool m_settingFlag;

	// 実行フラグ
	public bool m_startFlag;

	// アセットバンドルマネージャー
	private AssetBundleManager m_assetBundleManager;
	private AssetBundleData m_assetBundleData;

	void Awake() {
		// アセットバンドルマネージャーを取得する
		this.m_assetBundleManager = GameObject.Find ("ResourceManager").GetComponent<AssetBundleManager> ();
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Init runs in the first Update rather than Start. A LoadIconData call made before that
		// frame therefore reaches an icon that is not yet initialised.
		if (m_startFlag == false) {
			this.m_idolIconScript.Init();

			this.m_startFlag = true;
		}
	}

	public void LoadIconData(UserProfileData argUserProfileData) {
		Debug.Log ("argUserProfileData.updEi : " + argUserProfileData.updEi);

		this.m_idolIconScript.LoadIcon (argUserProfileData.updId, IconSettingEvent);
	}

	/// <summary>
	/// アイドルアイコン設定完了コールバック時の処理
	/// </summary>
	private void IconSettingEvent() {
		// 設定が完了してます。
		this.m_settingFlag = true;

		// アイドルアイコン表示タイプを称号画像設定にしておく
		this.m_idolIconScript.DrawSortType(6, 0);
	}

	/// <summary>
	/// 称号画像をAssetBundlaからダウンロードする
	/// </summary>
	public void SetIconImageDownload(int argTitleNumber, int argVar = 1){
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
		this.m_titleSpRd.sprite = Sprite.Create (
			l_calcTexture, 
			new Rect(0, 0, l_calcTexture.width, l_calcTexture.height), 
			new Vector2(0.5f, 0.5f)
		);
		
		// アンロードして解放します。
		this.m_assetBundleManager.RemoveAsset(this.m_assetBundleData._id);
	}
}
