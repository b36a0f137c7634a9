/*
 * Keeps a name-keyed list of objects that are already loaded. Initialize must run before
 * AddResource or GetResource, because both walk the list without a null check. Remove empties the
 * list and asks Unity to unload assets that are no longer referenced.
 */
using UnityEngine;
using System.Collections.Generic;

class LoadedResourceData{

	public Object	_resource;
	public string	_name;

	public LoadedResourceData(Object resource, string name){
		_resource	= resource;
		_name		= name;
	}
}

public class LoadedResourcesManager {

	// アセット情報リスト
	private List<LoadedResourceData>	_loaded_resources;

	// ---------------------------------------------------------

	/**
	 * 初期化
	 */
	public void Initialize(){
		_loaded_resources		= new List<LoadedResourceData>();
	}

	/**
	 * 削除処理
	 */
	public void Remove(){
		// 内部アセット情報を削除
		if(_loaded_resources != null){
			_loaded_resources.Clear();
		}

		// Runs even when the list was never created.
		Resources.UnloadUnusedAssets();
	}

	/**
	 * アセットを追加
	 */
	public void AddResource(Object resource, string name){
		// The first add for a name wins; later adds with the same name are ignored.
		for(int i=0; i<_loaded_resources.Count; i++){
			if(_loaded_resources[i]._name == name) { return; }
		}
		_loaded_resources.Add(new LoadedResourceData(resource, name));
	}

	public Object GetResource(string name){
		for(int i=0; i<_loaded_resources.Count; i++){
			if(_loaded_resources[i]._name == name) { return _loaded_resources[i]._resource; }
		}
		return null;
	}
}
