/*
 * Loads asset bundles in groups of AssetBundleData that share one bundle URL, keyed by the first
 * entry's URL. A group whose URL is already loading waits in _wait_list, so no URL is loaded by
 * two coroutines at once. Each group's LoadBundle coroutine chooses an uncached,
 * cached-without-CRC or cached-with-CRC download and loads every named asset into its entry. It
 * then runs the first entry's callback and releases the next waiting group for that URL.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

internal class AssetBundleLoadListData
{
	public int _id;
	public List<AssetBundleData> _assetbundle_data;
	
	public void Remove()
	{
		if(_assetbundle_data != null){
			_assetbundle_data.Clear();
			_assetbundle_data = null;
		}
	}	
}

public class AssetBundleLoadManager : MonoBehaviour
{
	/// <summary>
	/// Running count used to number the groups; the first Load gets 1.
	/// </summary>
	private int _load_data_count;
	private List<AssetBundleLoadListData> _loading_list;
	private List<AssetBundleLoadListData> _wait_list;
	private ResourceErrorCallback _error_callback;
	
	/// <summary>
	/// Must run before Load, which adds to both lists.
	/// </summary>
	public void Initialize()
	{
		_load_data_count = 0;
		_loading_list = new List<AssetBundleLoadListData>();
		_wait_list = new List<AssetBundleLoadListData>();
	}
	
	public void Load(List<AssetBundleData> load_data)
	{
		_load_data_count++;
		AssetBundleLoadListData list = new AssetBundleLoadListData();
		list._id = _load_data_count;
		list._assetbundle_data = load_data;
		
		// An empty group has no URL to compare, so it is started at once and LoadBundle reports it
		// as an error.
		AssetBundleLoadListData loding_data = load_data.Count > 0 ? SearchSameUrlData(_loading_list, list._assetbundle_data[0]._url) : null;

		// Only loading groups are checked, so a second group with the same URL queues behind the
		// first and is released one per completion.
		if( loding_data == null){
			BeginLoadBundle(list);
		} else {
			_wait_list.Add(list);
		}
	}
	
	public void Remove()
	{
		if(_loading_list != null){
			for(int loading_num = 0; loading_num < _loading_list.Count; loading_num++){
				_loading_list[loading_num].Remove();
			}
			_loading_list.Clear();
			_loading_list = null;
		}
		
		if(_wait_list != null){
			for(int wait_num = 0; wait_num < _wait_list.Count; wait_num++){
				_wait_list[wait_num].Remove();
			}
			_wait_list.Clear();
			_wait_list = null;
		}
		_error_callback = null;
	}
	
	/// <summary>
	/// Counts groups, not assets, both loading and waiting.
	/// </summary>
	public int GetLoadingNum()
	{
		return _loading_list.Count + _wait_list.Count;
	}
	
	public void SetErrorCallback(ResourceErrorCallback error_callback)
	{
		_error_callback = error_callback;	
	}
	
	
	private void BeginLoadBundle(AssetBundleLoadListData load_data)
	{
		_loading_list.Add(load_data);
		StartCoroutine("LoadBundle", load_data);		
	}
	
	/// <summary>
	/// Only one waiting group with the same URL is started, which keeps at most one load per URL in
	/// flight.
	/// </summary>
	private void LoadComplete(AssetBundleLoadListData load_data)
	{
		_loading_list.Remove(load_data);
		AssetBundleLoadListData wait_load_data = SearchSameUrlData(_wait_list, load_data._assetbundle_data[0]._url);
		if(wait_load_data != null){
			_wait_list.Remove(wait_load_data);
			BeginLoadBundle(wait_load_data);	
		}
	}
	
	/// <summary>
	/// Uses string.Compare against each group's first entry; the first match wins.
	/// </summary>
	private AssetBundleLoadListData SearchSameUrlData(List<AssetBundleLoadListData> data_list, string url)
	{
		for(int data_num = 0; data_num < data_list.Count; data_num++){
			if(string.Compare(data_list[data_num]._assetbundle_data[0]._url, url) == 0){
				return data_list[data_num];
			}
		}
		return null;
	}
	
	private IEnumerator LoadBundle(AssetBundleLoadListData load_data)
	{
		List<AssetBundleData> data_array = load_data._assetbundle_data;
		while(!Caching.ready){
			yield return null;
		}
		// An empty group is removed here without LoadComplete, which would read its first entry.
		if(data_array.Count <= 0){
			if(_error_callback != null){
				_error_callback("assetbundledata not found.");
			}
			_loading_list.Remove(load_data);
			yield break;
		}
		// Only the first entry's config and URL are read; the rest of the group is assumed to
		// match.
		if(!data_array[0].Config.Cache){
			using(WWW www = new WWW(data_array[0]._url)){
			yield return www;
				if(www.error != null){
					SetErrorToDataArray(data_array, www.error);
				} else {
					AssetBundle assetBundle = www.assetBundle;
					for(int load_num = 0; load_num < data_array.Count; load_num++){
						AssetBundleRequest request = assetBundle.LoadAssetAsync(data_array[load_num]._asset_name);
						yield return request;
						LoadAssetToDataArray(data_array[load_num], request);
					}
					assetBundle.Unload(false);
				}
				www.Dispose();
			}
			
			// RunCallback clears the callback, so the shared call after the branches finds nothing
			// left to run for this group.
			RunCallback(data_array[0]);
		} else if(data_array[0].Config.Crc == 0) {
			if(SingletonMonoBehaviour<GlobalManager>.Instance.ContainUpdateAsset(data_array[0]._url)) {
				if(Caching.IsVersionCached(data_array[0]._url, data_array[0]._version)) {
					using(WWW www = WWW.LoadFromCacheOrDownload(data_array[0]._url, data_array[0]._version, uint.MaxValue)){
						yield return www;
					}
				}
				SingletonMonoBehaviour<GlobalManager>.Instance.UpdateCRC(data_array[0]._url);
			}
			using(WWW www = WWW.LoadFromCacheOrDownload(data_array[0]._url, data_array[0]._version)){
				yield return www;
				if(www.error != null){
	                SetErrorToDataArray(data_array, www.error);
	            } else {
					// Each asset load is awaited in turn, so entries fill in list order, and a
					// missing name marks only its own entry.
					AssetBundle assetBundle = www.assetBundle;
					for(int load_num = 0; load_num < data_array.Count; load_num++){
						AssetBundleRequest request = assetBundle.LoadAssetAsync(data_array[load_num]._asset_name);
						yield return request;
						LoadAssetToDataArray(data_array[load_num], request);
					}
					// Unload(false) frees the bundle but keeps the assets already stored in the
					// entries.
					assetBundle.Unload(false);
				}
				www.Dispose();
			}
		} else {
			using(WWW www = WWW.LoadFromCacheOrDownload(data_array[0]._url, data_array[0]._version, data_array[0].Config.Crc)){
				yield return www;
				if(www.error != null){
	                SetErrorToDataArray(data_array, www.error);
	            } else {
					AssetBundle assetBundle = www.assetBundle;
					for(int load_num = 0; load_num < data_array.Count; load_num++){
						AssetBundleRequest request = assetBundle.LoadAssetAsync(data_array[load_num]._asset_name);
						yield return request;
						LoadAssetToDataArray(data_array[load_num], request);
					}
					assetBundle.Unload(false);
				}
				www.Dispose();
			}
		}
		// Only the first entry's callback runs; BeginMultiLoad sets the callback on that entry
		// alone.
		RunCallback(data_array[0]);		
		LoadComplete(load_data);
	}
	
	/// <summary>
	/// Every entry comes from the same download, so all get the same error, which is reported once
	/// with the group's URL.
	/// </summary>
	private void SetErrorToDataArray(List<AssetBundleData> data_array, string error)
	{
		for(int data_num = 0; data_num < data_array.Count; data_num++){
			data_array[data_num]._error = error;		
		}
		if(_error_callback != null){
			_error_callback("AssetBundleManager : " + error + " : " + data_array[0]._url);
		}
	}
	
	private void RunCallback(AssetBundleData data)
	{
		if(data._callback != null){
			data._callback();
			data._callback = null;
		}
	}
	
	/// <summary>
	/// A null asset means the name was not found in the bundle; the entry's error is set and _asset
	/// is left as it was.
	/// </summary>
	private void LoadAssetToDataArray(AssetBundleData data, AssetBundleRequest request)
	{
		if(request.asset != null){
			data._asset = request.asset;
		} else {
			data._error = data._asset_name + " : contains not found.";
		}
	}
}
