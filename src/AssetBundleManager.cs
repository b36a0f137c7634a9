/*
 * Front end for asset bundle loading on this GameObject. Single and multi-asset loads are wrapped
 * in AssetBundleData, kept in _asset_bundle_data_array under increasing ids, and passed to the
 * sibling AssetBundleLoadManager; callers later take the asset by id. Bulk cache downloads go to
 * four child AssetBundleCacheLoader instances. CRCs come from the AssetBundleUpdateListManager
 * built by GetCRCList, and every CRC lookup returns 0 until that manager has loaded its list.
 */
using UnityEngine;
using System.Collections.Generic;

public class AssetBundleManager : MonoBehaviour
{
	/// <summary>
	/// Next id to hand out; ids start at 1 and only grow.
	/// </summary>
	public int _asset_bundle_count = 1;
	private AssetBundleUpdateListManager _update_list_manager;
	/// <summary>
	/// Entries stay here until GetAssetBundleOnce or RemoveAsset removes them by id.
	/// </summary>
	public List<AssetBundleData> _asset_bundle_data_array = new List<AssetBundleData>();
	private AssetBundleLoadManager _load_manager;
	
	private const int CACHE_LOADER_NUM = 4;

	// ダウンロードの種類（BeginLoad の version に渡す）
	public enum DownType
	{
		TEXTURE2D = 1,
	}
	private AssetBundleCacheLoader[] _cache_loader;
	
	
	/// <summary>
	/// Needs an AssetBundleLoadManager on the same GameObject; the four cache loaders are
	/// instantiated from the Resources prefab and parented here.
	/// </summary>
	public void Awake()
	{
		_load_manager = gameObject.GetComponent<AssetBundleLoadManager>();
		_load_manager.Initialize();
		
		_cache_loader = new AssetBundleCacheLoader[CACHE_LOADER_NUM];
		for(int num = 0; num < _cache_loader.Length; num++){
			_cache_loader[num] = ((GameObject)GameObject.Instantiate(Resources.Load("GameObject/AssetBundleCacheLoader"))).GetComponent<AssetBundleCacheLoader>();
			_cache_loader[num].transform.SetParent(transform);
		}
	}
	
	
	/// <summary>
	/// Cached load whose CRC comes from the update list. It is 0, meaning unchecked, when no list
	/// is loaded or the URL is not listed. The returned data is filled in before the callback runs.
	/// </summary>
	public AssetBundleData BeginLoad(string url, string asset_name, int version, Callback callback = null)
	{
		List<AssetBundleData> list = new List<AssetBundleData>();
		AssetBundleLoadConfig config = new AssetBundleLoadConfig(version, GetCRC(url), true);
		AssetBundleData data = new AssetBundleData(config);
		data._url = url;
		data._asset_name = asset_name;
		data._id = _asset_bundle_count;	
		data._callback = callback;
		
		_asset_bundle_count++;
		_asset_bundle_data_array.Add(data);

		list.Add(data);
		_load_manager.Load(list);
		return data;
	}
	
	public AssetBundleData BeginLoadNoCache(string url, string asset_name, int version, Callback callback = null)
	{
		List<AssetBundleData> list = new List<AssetBundleData>();
		AssetBundleLoadConfig config = new AssetBundleLoadConfig(version, GetCRC(url), false);
		AssetBundleData data = new AssetBundleData(config);
		data._url = url;
		data._asset_name = asset_name;
		data._id = _asset_bundle_count;
		data._callback = callback;
	
		_asset_bundle_count++;
		_asset_bundle_data_array.Add(data);
		list.Add(data);
		_load_manager.Load(list);
		return data;
	}
	
	/// <summary>
	/// Several assets from one bundle: all entries share one config with CRC 0 and get consecutive
	/// ids. Only the first entry carries the callback, which runs after every asset has been tried.
	/// </summary>
	public List<AssetBundleData> BeginMultiLoad(string url, string[] asset_names, int version, Callback callback = null)
	{
		List<AssetBundleData> data_array = new List<AssetBundleData>();
		AssetBundleLoadConfig config = new AssetBundleLoadConfig(version, 0, true);
		for(int load_num = 0; load_num < asset_names.Length; load_num++){
			AssetBundleData data = new AssetBundleData(config);
			data._url = url;
			data._asset_name = asset_names[load_num];
			data._id = _asset_bundle_count;	
			_asset_bundle_count++;
			_asset_bundle_data_array.Add(data);
			data_array.Add(data);
		}
		data_array[0]._callback = callback;
		_load_manager.Load(data_array);
		return data_array;
	}
	
	/// <summary>
	/// Returns an instantiated copy of the loaded asset and forgets the entry, so a second call
	/// with the same id returns null. It also returns null, and still removes the entry, when the
	/// asset never loaded.
	/// </summary>
	public Object GetAssetBundleOnce(int data_id)
	{
		for(int bundle_data_num = 0; bundle_data_num < _asset_bundle_data_array.Count; bundle_data_num++){
			if(_asset_bundle_data_array[bundle_data_num]._id == data_id){
				Object clone = null;
				if(_asset_bundle_data_array[bundle_data_num]._asset != null){
					clone = Object.Instantiate(_asset_bundle_data_array[bundle_data_num]._asset);
					_asset_bundle_data_array[bundle_data_num]._asset = null;
				}
				
				_asset_bundle_data_array[bundle_data_num].remove();
				_asset_bundle_data_array.RemoveAt(bundle_data_num);
				return clone;
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// Forgets the entry without copying it; an unknown id does nothing.
	/// </summary>
	public void RemoveAsset(int data_id)
	{
		for(int bundle_data_num = 0; bundle_data_num < _asset_bundle_data_array.Count; bundle_data_num++){
			if(_asset_bundle_data_array[bundle_data_num]._id == data_id){
				if(_asset_bundle_data_array[bundle_data_num]._asset != null){
					_asset_bundle_data_array[bundle_data_num]._asset = null;
				}
				_asset_bundle_data_array[bundle_data_num].remove();
				_asset_bundle_data_array.RemoveAt(bundle_data_num);
				break;
			}
		}
	}
	
	public void SetErroCallback(ResourceErrorCallback error_callback)
	{
		_load_manager.SetErrorCallback(error_callback);	
	}
	
	public bool IsCached(string url, int version)
	{
		return Caching.IsVersionCached(url, version);
	}
	
	public int GetLoadingNum()
	{
		return _load_manager.GetLoadingNum();
	}

	private AssetBundleData SearchAssetBundleData(int data_id)
	{		
		for(int data_num = 0; data_num < _asset_bundle_data_array.Count; data_num++){
			if(_asset_bundle_data_array[data_num]._id == data_id){
				return _asset_bundle_data_array[data_num];
			}
		}
		return null;
	}
	
	
	/// <summary>
	/// Loader 0 reads the shared static index, so this reports items started across all cache
	/// loaders.
	/// </summary>
	public int GetLoadingCacheIndex()
	{
		return _cache_loader[0].GetCurrentLoadIndex();
	}
	
	
	/// <summary>
	/// 0 means no CRC check in the load paths.
	/// </summary>
	private uint GetCRC(string url)
	{
		if(_update_list_manager != null){
			return _update_list_manager.GetCRC(url);
		}
		return 0;
	}
	
	/// <summary>
	/// Replaces any previous update list manager. The new one starts loading at once, and CRC
	/// lookups return 0 until its callback has run.
	/// </summary>
	public void GetCRCList(string url, Callback callback)
	{
		if(_update_list_manager != null){
			_update_list_manager.Remove();
		}
		_update_list_manager = new AssetBundleUpdateListManager();
		_update_list_manager.Initialize(this, url, "AssetBundleUpdateList", callback);
	}
	
	/// <summary>
	/// Joins at most one loader per URL, up to four. Example: with 2 URLs, the loop stops after num
	/// 1 because 1 &gt;= 1, so two loaders join. An empty list still joins loader 0, which finds
	/// nothing and completes at once.
	/// </summary>
	public void AssetBundleToCacheUpdate(List<string> url, Callback callback)
	{
		for(int num = 0; num < _cache_loader.Length; num++){
			_cache_loader[num].AssetToCacheUpdate(url, callback);
			if(num >= url.Count-1){
				break;
			}
		}
	}
	
	public void AssetBundleToCacheDelete(List<string> url, Callback callback)
	{
		for(int num = 0; num < _cache_loader.Length; num++){
			_cache_loader[num].AssetToCacheDelete(url, callback);
			if(num >= url.Count-1){
				break;
			}
		}
	}

	/// <summary>
	/// Picks the URLs to fetch. Uncached ones go without a CRC; cached ones go only when the update
	/// list has a nonzero CRC for them, which is then passed as the CRC. Cached URLs without a
	/// listed CRC are skipped. version is read by the same index as url.
	/// </summary>
	public void LoadAssetBundleToCache(string[] url, int[] version, Callback callback)
	{
		List<string> url_list = new List<string>();
		List<uint> crc_list = new List<uint>();
		List<int> version_list = new List<int>();
		for(int num = 0; num < url.Length; num++){			
			if(!IsCached(url[num], version[num])){
				url_list.Add(url[num]);
				crc_list.Add(0);
				version_list.Add(version[num]);
			} else if(GetCRC(url[num]) != 0) {
				url_list.Add(url[num]);
				crc_list.Add(GetCRC(url[num]));
				version_list.Add(version[num]);
			}
		}
		
		// Only loader 0 runs this list.
		_cache_loader[0].LoadAssetToCache(url_list, crc_list, version_list, callback);	
	}
	
	public void LoadAssetBundleToCache(string url, uint crc, int version, Callback callback)
	{
		List<string> url_list = new List<string>();
		List<uint> crc_list = new List<uint>();
		List<int> version_list = new List<int>();
		url_list.Add(url);
		crc_list.Add(crc);
		version_list.Add(version);
		_cache_loader[0].LoadAssetToCache(url_list, crc_list, version_list, callback);	
	}
	
	/// <summary>
	/// GetCRCList must have run first, since both overloads go through _update_list_manager.
	/// </summary>
	public void SaveNewList(string url, uint crc, Callback callback = null)
	{
		_update_list_manager.SaveNewList(url, crc, callback);
	}
	
	public void SaveNewList(string url, string crc_url, Callback callback = null)
	{
		_update_list_manager.SaveNewList(url, crc_url, callback);	
	}
}
