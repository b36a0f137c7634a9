/*
 * Keeps a list of AssetBundleData and finds the first entry with a given URL by linear search.
 */
using UnityEngine;
using System.Collections.Generic;

public class AssetBundleDataList
{
	private List<AssetBundleData> _data_list;
	
	public AssetBundleDataList()
	{
		_data_list = new List<AssetBundleData>();
	}
	
	public void Remove()
	{
		if( _data_list != null){
			_data_list.Clear();
			_data_list = null;
		}
	}
	
	/// <summary>
	/// Returns null when no entry has that URL; it must not be called after Remove, which nulls the
	/// list.
	/// </summary>
	public AssetBundleData GetSameAssetbundle(AssetBundleData data)
	{
		for(int list_num = 0; list_num < _data_list.Count; list_num++){
			if(_data_list[list_num]._url == data._url){
				return _data_list[list_num];
			}
		}
		return null;
	}
}
