/*
 * Starts asset bundle or Resources loads through the resource manager and returns integer ids,
 * which callers later redeem with GetAsset. All three load methods share one counter, so ids start
 * at 1 and are never reused during the loader's life. A record is removed once it is redeemed, so
 * a second GetAsset for the same id returns null. Initialize must run before any load, and Remove
 * releases every pending record and drops the manager reference.
 */
using System.Collections.Generic;
using UnityEngine;

/**
 * 複数のアセットを一つのアセットバンドルから取得するためのクラス
 */
public class MultiAssetLoader {

	// リソースマネージャー
	private ResourceManager	_resource_manager;

	private List<MultiAssetLoadData>	_loaddata_list;
	private int	_loaddata_count;

	//----------------------------------------

	/**
	 * 初期化
	 */
	public void Initialize(ResourceManager resource_manager){
		_resource_manager	=	resource_manager;
		_loaddata_list		=	new List<MultiAssetLoadData>();
		_loaddata_count		=	0;
	}

	/**
	 * 後処理
	 */
	public void Remove(){
		// 複数のアセットバンドル情報を削除
		if(_loaddata_list != null){
			for(int i=0; i<_loaddata_list.Count; i++){	
				_loaddata_list[i].Remove();
				_loaddata_list[i]	=	null;
			}
			_loaddata_list.Clear();
			_loaddata_list		=	null;
		}
		_resource_manager	=	null;
	}

	/**
	 * アセットバンドルからアセットを複数取得するための処理
	 */
	public int LoadAsset(string url, string asset_name, Callback callback){
		MultiAssetLoadData	data	=	new MultiAssetLoadData();

		data._type	=	1;
		data._assetbundle_data	=	_resource_manager.GetAssetbundleManager().BeginLoad(url, asset_name, 1, callback);
		_loaddata_count	++;
		data._id		=	_loaddata_count;
		_loaddata_list.Add(data);

		// The caller keeps this id and passes it to GetAsset after the callback fires.
		return data._id;
	}

	/**
	 * アセットファイルから内部アセットを取得するための処理
	 */
	public int LoadAssetLocal(string file_pass, Callback callback){
		MultiAssetLoadData	data	=	new MultiAssetLoadData();

		data._type	=	2;
		data._resource_data	=	_resource_manager.GetInternalResourceManager().LoadResource(file_pass, callback);
		_loaddata_count	++;
		data._id		=	_loaddata_count;
		_loaddata_list.Add(data);

		return data._id;
	}
		
	/**
	 *	複数アセット読み込み
	 */
	public int[] LoadMultiAsset(string url, string[] asset_names, Callback callback){
		List<int>	loaded_id_list	=	new List<int>();

		// One record is made for each bundle data returned. The length of the id array therefore
		// follows the bundle manager's result, not asset_names.Length.
		List<AssetBundleData> asset_data_list	= _resource_manager.GetAssetbundleManager().BeginMultiLoad(url, asset_names, 1, callback);
		for(int i=0; i<asset_data_list.Count;i++){
			MultiAssetLoadData	data	=	new MultiAssetLoadData();

			data._type	=	1;
			data._assetbundle_data	=	asset_data_list[i];
			_loaddata_count	++;
			data._id		=	_loaddata_count;
			_loaddata_list.Add(data);

			loaded_id_list.Add(data._id);
		}
		return loaded_id_list.ToArray();
	}

	/**
	 *	アセット取得
	 */
	public Object GetAsset(int id, bool get_instance = false){
		// Linear search; an unknown or already redeemed id returns null.
		for(int i=0; i<_loaddata_list.Count; i++){
			if(_loaddata_list[i]._id == id){
				return GetAssetFromLoadData(_loaddata_list[i], get_instance);
			}
		}
		return null;
	}

	private Object GetAssetFromLoadData(MultiAssetLoadData data, bool get_instance){
		Object	asset;
		// Any _type other than 2 is treated as an asset bundle record.
		if(data._type == 2){
			if(data._resource_data._error != null){
				Debug.Log(data._resource_data._error+" : "+data._resource_data._file_pass);
			}
			asset	=	GetInternalResourceData(data._resource_data, get_instance);
		}else{
			asset	=	GetAssetBundleData(data._assetbundle_data, get_instance);
		}
		// The record is dropped after retrieval whatever its type, which makes each id single-use.
		RemoveResourceData(data._id);

		return asset;
	}

	private Object GetInternalResourceData(ResourceData data, bool get_instance) {
		if(data._error != null){
			Debug.Log(data._error+" : "+data._file_pass);
		}
		Object asset;
		if(get_instance){
			asset	=	_resource_manager.GetInternalResourceManager().GetResourceInstance(data);
		}else{
			asset	=	data._asset;
		}
		// This clears the ResourceData's _asset, so the returned reference is the only one left
		// from this record.
		_resource_manager.GetInternalResourceManager().RemoveResource(data);

		return asset;
	}

	private Object GetAssetBundleData(AssetBundleData data, bool get_instance) {
		if(data._error != null){
			Debug.Log(data._error+" : "+data._url+" : "+data._asset_name);
		}
		Object	object_data;
		if(get_instance){
			// With get_instance the stored asset is not used, and RemoveAsset is not called on
			// this path.
			object_data	= _resource_manager.GetAssetbundleManager().GetAssetBundleOnce(data._id);
		}else{
			object_data	= data._asset;
			// The reference is read before RemoveAsset releases the manager's record for this id.
			_resource_manager.GetAssetbundleManager().RemoveAsset(data._id);
		}
		return object_data;
	}

	private void RemoveResourceData(int id) {
		for(int i=0; i<_loaddata_list.Count; i++){
			if(_loaddata_list[i]._id == id){
				// Returns after the first match, since ids are unique.
				_loaddata_list.RemoveAt(i);
				return;
			}
		}
	}
}
