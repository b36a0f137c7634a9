/*
 * Loads assets from Unity's Resources folders. A synchronous load returns either the asset itself
 * or a new instantiated copy. An async load goes through a coroutine that fills a ResourceData
 * record and then fires its callback. Each async request gets an id from a running counter and
 * stays in _data_list until RemoveResource is given a record with that id.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class InternalResourceManager : MonoBehaviour {

	// 内部アセット
	private List<ResourceData>	_data_list;
	private int	_resource_count;

	// ---------------------------------------

		/**
	 * 初期化
		 */
	private void Awake() {
		_data_list	= new List<ResourceData>();
	}

	/**
	 * 内部アセットを取得
	 */
	public Object GetOriginalResource(string file_pass){
		Object	original	= Resources.Load(file_pass);
		if(original != null){ return original; }
		Debug.Log("Internal Resource Not Found. : "+file_pass);
		return null;
	}

	/**
	 * 内部アセットを取得
	 */
	public Object GetResource(string file_pass){
		Object	original	= Resources.Load(file_pass);
		// Returns a new instance, unlike GetOriginalResource, which returns the loaded asset
		// itself.
		if(original != null){ return Instantiate(original); }
		Debug.Log("Internal Resource Not Found. : "+file_pass);
		return null;
	}

	public void DestroyObject(Object resource_object){
		Destroy(resource_object);
	}

	// ---------------------------------------

	/**
	 * 内部アセットのインスタンスを取得
	 */
	public Object GetResourceInstance(ResourceData data){
		return Instantiate(data._asset);
	}

	/**
	 * 内部アセットを非同期で取得
	 */
	public ResourceData LoadResource(string file_pass, Callback callback) {
		ResourceData	data	= new ResourceData();

		// リソース数をカウント
		_resource_count ++;

		data._file_pass		= file_pass;
		data._callback		= callback;
		// Ids come from a running counter, so the first request gets 1 and the second gets 2.
		data._id			= _resource_count;
		_data_list.Add(data);

		// ロード
		StartCoroutine("CorLoadResource", data);

		return data;
	}

	/**
	 * アセットロード(コルーチン)
	 */
	private IEnumerator CorLoadResource(ResourceData data) {
		// The load itself is synchronous. The yield only delays the null check and the callback by
		// a frame, so the callback never runs before LoadResource has returned the record.
		data._asset	= Resources.Load(data._file_pass);
		yield return null;

		if(data._asset == null){
			data._error	= "resource not found. : "+data._file_pass;
		}

		if(data._callback != null){
			data._callback();
			data._callback	= null;
		}
	}

	/**
	 * 内部アセットを開放
	 */
	public void RemoveResource(ResourceData data){
		// Matches by id. Remove on the passed record clears its asset and callback.
		for(int i=0; i<_data_list.Count; i++){

			if(_data_list[i]._id == data._id) {
				data.Remove();
				_data_list.RemoveAt(i);
			}
		}
	}
}
