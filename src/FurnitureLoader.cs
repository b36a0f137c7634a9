/*
 * Starts one model load through the resource manager's multi-asset loader, either by URL and asset
 * name or from a local path, and keeps the returned load ID and the furniture type.
 */
using UnityEngine;

public class FurnitureLoader
{
	private int 			_resource_id;		// 読み込みID.
	public int				_furniture_type;	// 家具のタイプ.


	/// <summary>
	/// モデルのロードを開始.
	/// </summary>
	public void Load( ResourceManager resource_manager, int furniture_type, string url, string asset_name, Callback callback )
	{
		_furniture_type		= furniture_type;
		_resource_id		= resource_manager.GetMultiAssetLoader().LoadAsset( url, asset_name, callback );
	}

	/// <summary>
	/// モデルのロードを開始.
	/// </summary>
	public void LoadLocal( ResourceManager resource_manager, int furniture_type, string file_pass, Callback callback )
	{
		_furniture_type		= furniture_type;
		_resource_id		= resource_manager.GetMultiAssetLoader().LoadAssetLocal( file_pass, callback );
	}

	/// <summary>
	/// ロードされたゲームオブジェクトの取得.
	/// </summary>
	public GameObject GetAsset( ResourceManager resource_manager )
	{
		// Reads by the ID from the most recent Load or LoadLocal call, so one instance tracks one
		// asset at a time.
		return (GameObject)resource_manager.GetMultiAssetLoader().GetAsset( _resource_id, true );
	}
}
