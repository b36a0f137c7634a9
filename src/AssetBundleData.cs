/*
 * Holds one asset request: the bundle URL and asset name, the load settings, and the loaded asset,
 * error text and callback that AssetBundleLoadManager fills in.
 */
using UnityEngine;

public class AssetBundleData
{
	public string _url = string.Empty;
	public string _asset_name = string.Empty;
	public int _version = 1;
	public uint _crc = 0;
	
	public int _id;
	
	public string _error = null;
	public Object _asset = null;
	
	public Callback _callback = null;
	
	private AssetBundleLoadConfig _config;
	
	public AssetBundleData(AssetBundleLoadConfig config)
	{
		_config = config;
	}
	
	public void remove()
	{
		_asset = null;
		_callback = null;
	}
	
	public AssetBundleLoadConfig Config{
		get{
			return _config;
		}
	}
}
