/*
 * Links one loader id to an asset bundle load (_type 1) or an internal Resources load (_type 2).
 * Remove releases whichever of the two is set.
 */
using UnityEngine;

class MultiAssetLoadData {

	public int	_id;

	// 0:NONE 1:ASSETBUNDLE 2:INTERNAL
	public int	_type;

	// アセットバンドル
	public AssetBundleData	_assetbundle_data;

	// リソースデータ
	public ResourceData		_resource_data;

	//---------------------------------------------------

	public void Remove(){
		if(_assetbundle_data != null){
			_assetbundle_data.remove();
		}
		if(_resource_data != null){
			_resource_data.Remove();
		}
	}
}
