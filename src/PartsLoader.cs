/*
 * Builds the names for a single part load and starts it, returning the pending load data. The part
 * is either an outfit part or one of a character's default parts, loaded through an asset bundle
 * manager or local resources. IDs are zero-padded to four digits, and load state 1 adds a _DC
 * suffix; any other state does not.
 */
using UnityEngine;

/// <summary>
/// 個別のパーツモデルを読み込むクラス
/// </summary>
public class PartsLoader
{
    public PartsLoader()
    {

    }
    /// <summary>
    /// パーツ情報よりパーツを読み込む処理
    /// </summary>
    /// <param name="asset_bundle_manager">アセットバンドルのマネージャ</param>    
    /// <param name="parts_data">パーツ情報</param>
    /// <param name="load_state">衣装のロードステート</param>
    /// <param name="callback">ロード完了時に呼び出すコールバックメソッド</param>
    public static AssetBundleData LoadParts(AssetBundleManager asset_bundle_manager, CharacterPartsData parts_data, int load_state, Callback callback = null)
    {
        // The bundle name is the server base path from GlobalManager.ServerUrl, plus the directory
        // for the part category, plus the padded dress ID. The asset name is the sub type's part
        // name plus the same ID, so DressID 37 gives 0037 in both.
        string asset_bundle_name = GlobalManager.ServerUrl("http://cdn.game-assets.example/IdolIncident/AssetBundles/Android/3DCharacter/costumes/") + URL_3D.ASSETBUNDLE_NAMES_CHARACTER_PARTS[parts_data.PartsCategory];   //パーツディレクトリ名
        string asset_name = CharacterDefinition.PARTS_NAME[parts_data.SubType];         //アセット名
        // PadLeft only pads, so an ID of five or more digits is kept at full length.
        string dress_id = ((string.Empty) + parts_data.DressID).PadLeft(4, '0');        //4桁にした衣装ID

        AssetBundleData asset_bundle_data;

        // キャラクターのパーツモデルのPrefabは1つのAssetBundleにまとめられているので
        // AssetBundleのバージョンは1で固定としている。
        int asset_bundle_version = 1;
        asset_bundle_name += dress_id;
        asset_name += dress_id;

        if (load_state == 1)
        {//着崩し
            asset_name += "_DC";
        }

        asset_bundle_data = asset_bundle_manager.BeginLoad(asset_bundle_name, asset_name, asset_bundle_version, callback);

        return asset_bundle_data;
    }

    public static ResourceData LoadPartsLocal(InternalResourceManager internal_resource_manager, CharacterPartsData parts_data, int load_state, Callback callback = null){

		string dress_id = ((string.Empty) + parts_data.DressID).PadLeft(4, '0');   //衣装ID
		// Here the suffix goes onto the ID itself, so the resource path ends with the part name,
		// the padded ID and then _DC.
		if(load_state == 1){
			dress_id += "_DC";
		}
		
		ResourceData resource_data;
		// The path is the costume root, the sub type's folder name, the part name and the padded
		// ID, loaded with the callback passed in.
		resource_data = internal_resource_manager.LoadResource("Prefabs/Costumes/" + CharacterDefinition.PARTS_RESOURCES_FOLDER_NAME[parts_data.SubType] + CharacterDefinition.PARTS_NAME[parts_data.SubType]+ dress_id, callback);
		
		return resource_data;
    }

    /// <summary>
    /// デフォルトパーツを読み込む処理
    /// </summary>
    /// <param name="asset_bundle_manager">アセットバンドルのマネージャ</param>    
    /// <param name="character_id">キャラクターID</param>
    /// <param name="sub_type">パーツのサブタイプ</param>
    /// <param name="callback">ロード完了時に呼び出すコールバックメソッド</param>
    public static AssetBundleData LoadDefaultParts(AssetBundleManager asset_bundle_manager, int character_id, int sub_type, int load_state, Callback callback = null)
    {
        // Default parts come from one bundle per character, named by the padded character ID. The
        // asset name is the sub type's default name plus that ID.
        string character_id_str = ((string.Empty) + character_id).PadLeft(4, '0');
        string asset_bundle_name = GlobalManager.ServerUrl("http://cdn.game-assets.example/IdolIncident/AssetBundles/Android/3DCharacter/characters/default_model_");
        string asset_name = CharacterDefinition.DEFAULT_PARTS_ASSET_NAME[sub_type];


        // デフォルトのパーツモデルのPrefabは1つのAssetBundleにまとめられているので
        // AssetBundleのバージョンは1で固定としている。 
        int asset_bundle_version = 1;
        asset_bundle_name += character_id_str;
        asset_name += character_id_str;


        if (load_state == 1)
        {//着崩し
            asset_name += "_DC";
        }

        return asset_bundle_manager.BeginLoad(asset_bundle_name, asset_name, asset_bundle_version, callback);
    }
	
	public static ResourceData LoadDefaultPartsLocal(InternalResourceManager internal_resource_manager, int character_id, int sub_type, int load_state, Callback callback = null){
		string character_id_str = ((string.Empty) + character_id).PadLeft(4, '0');

		// The folder keeps the plain padded ID while the file name may carry _DC, so both variants
		// of a character share one folder.
		string character_id_str_for_folder = character_id_str;

		if(load_state == 1){//着崩し
			character_id_str += "_DC";
		}

		ResourceData resource_data;
		resource_data = internal_resource_manager.LoadResource("Prefabs/Characters/" + character_id_str_for_folder + "/" + CharacterDefinition.DEFAULT_PARTS_ASSET_NAME[sub_type] + character_id_str, callback);

		return resource_data;
	}
}
