/*
 * Per-request load settings: Cache false selects a plain uncached download, and a Crc of 0 skips
 * the CRC check.
 */
using UnityEngine;

public class AssetBundleLoadConfig
{
	private int _version;
	private uint _crc;
	private bool _cache;
	
	public AssetBundleLoadConfig(int version, uint crc, bool cache)
	{
		_version = version;
		_crc = crc;
		_cache = cache;
	}
	
	public int Version{
		get{
			return _version;
		}
	}
	public bool Cache{
		get{
			return _cache;
		}
	}
	public uint Crc{
		get{
			return _crc;
		}
	}
}
