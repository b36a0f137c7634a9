/*
 * Decides whether the bundle update list has changed and supplies CRCs from the freshly downloaded
 * copy. Initialize loads the cached version-1 copy, if there is one, and an uncached copy from the
 * same URL. Both callbacks go through onLoadCount, and once both have arrived, onLoadComplete
 * parses and compares them. SaveNewList stores a list in the cache through AssetBundleManager's
 * cache loader, optionally reading its CRC from a separate bundle first.
 */
using UnityEngine;
using System.Collections.Generic;

public class AssetBundleUpdateListManager
{
	public const string ASSET_NAME_AB_UPDATE_LIST			= "AssetBundleUpdateList";
	public const string ASSET_NAME_UPDATE_LIST_CRC			= "UpdateListCRC";
	private AssetBundleManager _assetbundle_manager;
	private string _crc_list_url;
	private string _crc_list_asset_name;
	
	/// <summary>
	/// True when no cached copy exists or the two copies differ.
	/// </summary>
	private bool _is_update;
	private AssetBundleUpdateList _before_update_list;
	private AssetBundleUpdateList _after_update_list;
	private Callback _initialize_callback;
	/// <summary>
	/// Counts pending loads: each is counted before its request starts and counted down in
	/// onLoadCount.
	/// </summary>
	private int _load_count;
	private AssetBundleData _before_text_load_data;
	private AssetBundleData _after_text_load_data;
	
	private Callback _save_new_list_callback;
	private string _new_list_url;
	private AssetBundleData _new_list_crc_data;
	
	public void Initialize(AssetBundleManager assetbundle_manager, string url, string asset_name, Callback callback)
	{
		_assetbundle_manager = assetbundle_manager;
		_initialize_callback = callback;
		_crc_list_url = url;
		_crc_list_asset_name = asset_name;
		
		_is_update = false;
		_before_text_load_data = null;
		_after_text_load_data		= null;
		_load_count = 0;
		
		// Both requests share one URL, so AssetBundleLoadManager holds the uncached one until the
		// cached one finishes. The cached load uses CRC 0, because AssetBundleManager already asks
		// this manager and it has no fresh list yet.
		if(_assetbundle_manager.IsCached(_crc_list_url, 1))
		{
			Debug.Log("load before file.");
			_load_count++;	
			_before_text_load_data = _assetbundle_manager.BeginLoad(_crc_list_url, _crc_list_asset_name, 1, new Callback(onLoadCount));
		} else {
			_is_update = true;
		}
		
		_load_count++;
		_after_text_load_data = _assetbundle_manager.BeginLoadNoCache(_crc_list_url, asset_name, 1, new Callback(onLoadCount));
	}
	
	public void Remove()
	{
		if(_before_update_list != null){
			_before_update_list.Remove();
			_before_update_list = null;
		}
		
		if(_after_update_list != null){
			_after_update_list.Remove();
			_after_update_list = null;
		}
		_assetbundle_manager = null;
	}
	
	public void SaveNewList(string url, uint crc, Callback callback = null)
	{
		_assetbundle_manager.LoadAssetBundleToCache(url, crc, 1, callback);
	}
	
	public void SaveNewList(string url, string crc_url, Callback callback = null)
	{
		_new_list_url = url;
		_save_new_list_callback = callback;		
		_new_list_crc_data = _assetbundle_manager.BeginLoadNoCache(crc_url, ASSET_NAME_UPDATE_LIST_CRC, 1, new Callback(onNewListCrcLoadComplete));
	}
	
	/// <summary>
	/// Reads only the fresh copy and returns 0 until Initialize has completed.
	/// </summary>
	public uint GetCRC(string filepass)
	{
		if(_after_update_list != null){
			return _after_update_list.GetCRC(filepass);
		}
		return 0;
	}
	
	public bool IsUpdate
	{
		get
		{
			return _is_update;	
		}
	}
	
	private void onLoadCount()
	{
		_load_count--;
		if(_load_count <= 0){
			onLoadComplete();
		}
	}
	
	/// <summary>
	/// Parses the fresh copy, then the cached one, reusing after_text for the cached text. With no
	/// cached copy, _is_update stays true from Initialize.
	/// </summary>
	private void onLoadComplete()
	{
		TextAsset after_text = (TextAsset)_after_text_load_data._asset;
		_after_update_list = new AssetBundleUpdateList();
		_after_update_list.SetUpdateList(after_text);
		_assetbundle_manager.RemoveAsset(_after_text_load_data._id);
		_after_text_load_data = null;
		
		if(_before_text_load_data != null){
			after_text = (TextAsset)_before_text_load_data._asset;
			_before_update_list = new AssetBundleUpdateList();
			_before_update_list.SetUpdateList(after_text);
			_assetbundle_manager.RemoveAsset(_before_text_load_data._id);
			_before_text_load_data = null;
			
			_is_update = !_after_update_list.Comparison(_before_update_list);
		}
		
		Debug.Log(_crc_list_url + " : _is_update : " + IsUpdate);
		
		onInitializeComplete();
	}
	
	private void onInitializeComplete()
	{
		Debug.Log("complete☆");
		if(_initialize_callback != null){
			_initialize_callback();
			_initialize_callback = null;
		}
	}
	
	/// <summary>
	/// The UpdateListCRC text must parse as a uint, or uint.Parse throws before the list is saved.
	/// </summary>
	private void onNewListCrcLoadComplete()
	{
		TextAsset text = (TextAsset)_new_list_crc_data._asset;
		_assetbundle_manager.RemoveAsset(_new_list_crc_data._id);
		_new_list_crc_data = null;
		Debug.Log("crc : " + uint.Parse(text.text));
		SaveNewList(_new_list_url, uint.Parse(text.text), _save_new_list_callback);
		_save_new_list_callback = null;
	}
}
