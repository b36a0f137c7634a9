/*
 * Caches Materials by name and fills the cache from one asset bundle batch through the multi-asset
 * loader. Unlike the other stores, names are passed to the bundle request unchanged, so each name
 * must already be the asset name. The batch counts as one pending load, and the completion step
 * pairs the returned ids with the names by index before calling the caller's callback once. An
 * empty list completes at once.
 */
using UnityEngine;
using System.Collections.Generic;

class MaterialData {
	public Material	_material;
	public string	_name;

	public void Remove(){
		_material = null;
		_name	 = null;
	}
}

public class MaterialStore {

	// リソースマネージャー
	private ResourceManager	_resource_manager;

	private List<MaterialData>	_materials;

	// 追加したマテリアル数
	private int		_load_count;
	private List<int>	_asset_id_list;
	private string[]	_resource_name_list;
	private Callback	_load_complete_callback;

	public void Load(ResourceManager resource_manager, string[] resource_name_list, Callback callback){
		_resource_manager		=	resource_manager;
		_load_complete_callback	=	callback;
		_resource_name_list		=	resource_name_list;
		_load_count				=	0;
		_asset_id_list			=	new List<int>();

		// マテリアル一括
		string base_url				= GlobalManager.ServerUrl("http://cdn.assets.example/IdolIncident/AssetBundles/Android/3DCharacter/materials/material");
		// リストが０個だった時
		if(_resource_name_list.Length == 0){
			OnLoadComplete();
			return;
		}

		_load_count	++;
		// The single count matches the one shared OnLoadCount callback for the whole batch.
		_asset_id_list.AddRange(_resource_manager.GetMultiAssetLoader().LoadMultiAsset(base_url, resource_name_list, OnLoadCount) );
	}

	// 汎用objectを追加
	public void Add(Material material, string material_name){
		if(_materials == null){
			_materials	= new List<MaterialData>();
		}

		// The first entry for a name wins. An entry whose material is null does not block a later
		// entry with the same name.
		if(GetMaterial(material_name) == null){//既に持っていたら追加しない
			MaterialData data	= new MaterialData();
			data._material	= material;
			data._name		= material_name;
			_materials.Add(data);
		}
	}

	public Material GetMaterial(string material_name){
		if(_materials == null) { return null; }
		for(int i=0; i<_materials.Count; i++){
			if(_materials[i]._name == material_name) { return _materials[i]._material; }
		}	
		return null;
	}

	/**
	 * 全ての情報を削除
	 */
	public void RemoveAll(){
		if(_materials != null){
			for(int i=0; i<_materials.Count; i++){
				_materials[i].Remove();
			}
			_materials.Clear();
			// Later lookups return null until Add creates a new list.
			_materials	= null;
		}
	}

	private void OnLoadCount(){
		_load_count	--;

		if(_load_count <= 0){
			OnLoadComplete();
		}
	}

	private void OnLoadComplete(){

		for(int i=0; i<_asset_id_list.Count; i++){
			// Assets come back in id order and are paired with names by index. Each GetAsset call
			// also removes the loader's record, so the ids cannot be redeemed again.
			Add(_resource_manager.GetMultiAssetLoader().GetAsset(_asset_id_list[i], false) as Material, _resource_name_list[i]);
		}
		_resource_name_list	=	null;
		_asset_id_list.Clear();
		_asset_id_list		=	null;

		// コールバック	
		if(_load_complete_callback != null){
			_load_complete_callback();
			_load_complete_callback	= null;
		}
	}
}
