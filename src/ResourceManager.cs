/*
 * Hub component. In Awake it takes the asset bundle manager, internal resource manager and text
 * reader from components on the same GameObject, and it creates the multi-asset loader. Other
 * classes reach each of these through its getter, so a missing component makes that getter return
 * null.
 */
using UnityEngine;

public class ResourceManager : MonoBehaviour {

	// アセットバンドルマネージャ
	private AssetBundleManager	_assetbundle_manager;

	// 内部リソースマネージャ
	private InternalResourceManager	_internal_resource_manager;

	// テキストファイル読み込み
	private TextFileReader	_textfile_reader;

	// 複数アセット読み込み
	private MultiAssetLoader	_multi_asset_loader;

	//----------------------------------------------------

	/**
	 * 初期化
	 */
	private void Awake() {
		_assetbundle_manager		= gameObject.GetComponent<AssetBundleManager>();
		_internal_resource_manager	= gameObject.GetComponent<InternalResourceManager>();
		_textfile_reader			= gameObject.GetComponent<TextFileReader>();

		_multi_asset_loader			= new MultiAssetLoader();
		// Receives this manager so the loader can reach the other managers through the getters.
		_multi_asset_loader.Initialize(this);
	}

	/**
	 * 後処理
	 */
	public void Remove(){
		// 複数アセット読み込み
		_multi_asset_loader.Remove();
	}

	/**
	 * アセットバンドルマネージャーを取得
	 */
	public AssetBundleManager GetAssetbundleManager(){
		return _assetbundle_manager;
	}

	/**
	 * 内部リソースマネージャーを取得
	 */
	public InternalResourceManager GetInternalResourceManager(){
		return _internal_resource_manager;
	}

	/**
	 * テキストファイル読み込みクラスを取得
	 */
	public TextFileReader GetTextFileReader(){
		return _textfile_reader;
	}

	/**
	 * 複数アセット読み込みクラスを取得
	 */
	public MultiAssetLoader GetMultiAssetLoader(){
		return _multi_asset_loader;
	}

	/**
	 * リソースロード失敗時のコールバック関数を設定.
	 */
	public void SetErrorCallback(ResourceErrorCallback error_callback) {
		// アセットバンドルマネージャへ渡す.
		if(_assetbundle_manager != null){
			// Skipped when no AssetBundleManager component was found in Awake.
			_assetbundle_manager.SetErroCallback(error_callback);
		}
	}
}
