/*
 * Caches GameObjects by name and fills the cache from one asset bundle batch through the resource
 * manager's multi-asset loader. Load reduces each requested path to its last '/' segment for the
 * bundle request and counts the batch as one pending load. OnLoadCount runs OnLoadComplete when
 * the count falls to zero or below. OnLoadComplete pairs each returned id by index with the full
 * requested name, adds the assets, clears the load state and calls the caller's callback once. An
 * empty name list completes at once.
 */
using UnityEngine;
using System.Collections.Generic;

class GameObjectData {
	public GameObject	_object;
	public string		_name;

	public void Remove(){
		_object = null;
		_name	= null;
	}
}

public class GameObjectStore {

	// リソースマネージャー
	private ResourceManager	_resource_manager;

	private List<GameObjectData>	_object_list;

	private int		_load_count;
	private List<int>	_load_id_list;
	private string[]	_object_name_list;
	private Callback _on_load_complete;

	public void Load(ResourceManager resource_manager, string[] object_name_list, Callback callback){
		_resource_manager	= resource_manager;
		_on_load_complete	= callback;
		_object_name_list	= object_name_list;
		_load_count			= 0;
		_load_id_list		= new List<int>();

		// オブジェクト一括
		string base_url				= GlobalManager.ServerUrl("http://cdn.assets.example/IdolIncident/AssetBundles/Android/3DCharacter/gimmicks/stage_gimicks");
		List<string> name_list		= new List<string>();

		for(int i=0; i<_object_name_list.Length; i++){
			string[] split_str	= _object_name_list[i].Split('/');
			// For example, 'stage/light01' is requested as 'light01', while the cache key stays
			// 'stage/light01'. A name without '/' is kept whole.
			name_list.Add(split_str[ split_str.Length - 1 ]);
		}

		// リストが０個だった時
		if(_object_name_list.Length == 0){
			OnLoadComplete();
			return;
		}

		// The whole batch counts as one pending load because it shares a single OnLoadCount
		// callback.
		_load_count ++;
		_load_id_list.AddRange(_resource_manager.GetMultiAssetLoader().LoadMultiAsset(base_url, name_list.ToArray(), OnLoadCount) );
	}

	/**
	 * 追加
	 */
	public void Add(GameObject game_object, string object_name){
		if(_object_list == null){
			_object_list	= new List<GameObjectData>();
		}

		// The first entry for a name wins. An entry whose stored object is null does not block a
		// later entry with the same name.
		if(GetObject(object_name) == null){//既に持っていたら追加しない
			GameObjectData data	= new GameObjectData();
			data._object	= game_object;
			data._name		= object_name;
			_object_list.Add(data);
		}
	}

	public GameObject GetObject(string object_name){
		if(_object_list == null) { return null; }
		for(int i=0; i<_object_list.Count; i++){
			if(_object_list[i]._name == object_name) { return _object_list[i]._object; }
		}	
		return null;
	}

	/**
	 * 全ての情報を削除
	 */
	public void RemoveAll(){
		if(_object_list != null){
			for(int i=0; i<_object_list.Count; i++){
				_object_list[i].Remove();
			}
			_object_list.Clear();
			// After this, GetObject returns null for every name until Add creates a new list.
			_object_list	= null;
		}
	}

	private void OnLoadCount(){
		_load_count	--;

		if(_load_count <= 0){
			OnLoadComplete();
		}
	}

	private void OnLoadComplete(){

		for(int i=0; i<_load_id_list.Count; i++){
			// Id i is matched to requested name i, so the ids must come back in request order.
			// GetAsset also drops the loader's record for each id, so each id can be redeemed only
			// once.
			Add(_resource_manager.GetMultiAssetLoader().GetAsset(_load_id_list[i], false) as GameObject, _object_name_list[i]);
		}
		_object_name_list	= null;
		_load_id_list.Clear();
		_load_id_list		= null;

		// コールバック	
		if(_on_load_complete != null){
			_on_load_complete();
			_on_load_complete	= null;
		}
	}
}
