/*
 * Holds a parsed list of bundle paths and their CRCs, read from a TextAsset in an uncached bundle,
 * and compares two such lists. GetList starts the load through AssetBundleManager; its callback
 * parses the text, drops the entry from the manager and then runs the caller's callback.
 */
using UnityEngine;
using System.Collections.Generic;

public class AssetBundleUpdateList
{
	private List<string> _filepass_list;
	private List<uint> _crc_list;
	private AssetBundleManager _assetbundle_manager;
	private AssetBundleData _assetbundle_data;
	private Callback _on_load_complete;
	
	public void GetList(AssetBundleManager assetbundle_manager, string url, string assetbundle_name, int version, Callback callback)
	{
		_on_load_complete = callback;
		_assetbundle_manager = assetbundle_manager;
		_assetbundle_data = _assetbundle_manager.BeginLoadNoCache(url, assetbundle_name, version, new Callback(onLoadUpdateList));
	}
	
	/// <summary>
	/// Strips CR, LF, spaces and tabs, then expects "path,crc;" pairs. Example: "a,1;b,2;" splits
	/// into "a,1", "b,2" and an empty last piece, which the loop skips, giving two entries. An
	/// entry without a closing ';' is dropped the same way. A CRC that is not a valid uint makes
	/// uint.Parse throw.
	/// </summary>
	public void SetUpdateList(TextAsset update_text)
	{
		string text = update_text.text;
        text = text.Replace("\r", string.Empty);
        text = text.Replace("\n", string.Empty);
        text = text.Replace(" ", string.Empty);
        text = text.Replace("\t", string.Empty);
		string[] list = text.Split(';');
		
		_filepass_list = new List<string>();
		_crc_list = new List<uint>();		
		for(int data_num = 0; data_num < list.Length - 1; data_num++){
			string[] data = list[data_num].Split(',');
			_filepass_list.Add(data[0]);
			_crc_list.Add(uint.Parse(data[1]));
		}
	}
	
	/// <summary>
	/// 0 stands both for "no list loaded" and for "path not listed".
	/// </summary>
	public uint GetCRC(string file_pass)
	{
		if(_filepass_list == null){
			return 0;
		}
		
		for(int pass_num = 0; pass_num < _filepass_list.Count; pass_num++){
			if(_filepass_list[pass_num] == file_pass){
				return _crc_list[pass_num];
			}
		}
		return 0;
	}
	
	public int GetCRCCount()
	{
		if(_crc_list == null){
			return 0;
		}
		return _crc_list.Count;
	}
	
	public void Remove()
	{
		if(_filepass_list != null){
			_filepass_list.Clear();
			_filepass_list = null;
		}
		if(_crc_list != null){
			_crc_list.Clear();
			_crc_list = null;
		}
		_assetbundle_manager = null;
	}
	
	/// <summary>
	/// True only when both lists have the same count and every path here has an equal, nonzero CRC
	/// in the other.
	/// </summary>
	public bool Comparison(AssetBundleUpdateList update_list)
	{
		if(GetCRCCount() != update_list.GetCRCCount())
		{
			Debug.Log("defferent crc count. : " + GetCRCCount() + " : " + update_list.GetCRCCount());
			return false;
		}
		
		for(int list_num = 0; list_num < _filepass_list.Count; list_num++){
			uint update_crc = update_list.GetCRC(_filepass_list[list_num]);
			if(update_crc == 0 || update_crc != GetCRC(_filepass_list[list_num])){
				Debug.Log("defferent crc : " + _filepass_list[list_num] + " : " + update_crc + " : " + GetCRC(_filepass_list[list_num]));
				return false;
			}
		}
		return true;
	}
	
	private void onLoadUpdateList()
	{
		SetUpdateList((TextAsset)_assetbundle_data._asset);
		_assetbundle_manager.RemoveAsset(_assetbundle_data._id);
		_assetbundle_data = null;
		_assetbundle_manager = null;
		if(_on_load_complete != null){
			_on_load_complete();
			_on_load_complete = null;
		}
	}
}
