/// <summary>
/// キャッシュ読み込み1件分のデータ(AssetBundleCacheLoaderの共有キューに並ぶ)
/// </summary>
public class AssetBundleCacheLoadData
{
	public string _url = string.Empty;
	public uint _crc = 0;
	public int _version = 1;
	
	public Callback _callback = null;
	
	/// <summary>
	/// _error starts null, while _message starts empty.
	/// </summary>
	public string _error = null;
	public string _message = string.Empty;
	
	public void Remove()
	{
		// Only the callback is dropped; the URL, crc and version keep their values.
		_callback = null;
	}
}
