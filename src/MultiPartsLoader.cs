/*
 * Loads the part slots of one character, one slot per sub type, from asset bundles or local
 * resources as Setting3D.PARTS_LOAD_TYPE decides. LoadMultiParts starts the outfit's parts, fills
 * the remaining slots from the profile's defaults, and always loads default hair and face,
 * counting each started load in _loaded_count. Each completion calls LoadCounter, and when the
 * count falls to zero, LoadComplete instantiates the results into _parts_asset and invokes the
 * caller's callback. SetPartsToCharacter then hands those instances to a GameCharacter, and remove
 * destroys any that were not handed over.
 */
using System.Collections.Generic;
using PartsControl;
using UnityEngine;

/// <summary>
/// 複数のパーツモデルを読み込むクラス
/// </summary>
public class MultiPartsLoader
{
    // ローダーをマネージャーから受け取る
    private AssetBundleManager _asset_bundle_manager;
    private InternalResourceManager _internal_resource_manager;

    /// <summary>
    /// Both arrays are indexed by part sub type and hold the pending load for each slot.
    /// LoadComplete prefers the asset bundle entry when both are set.
    /// </summary>
    private AssetBundleData[] _asset_bundle_data;
    private ResourceData[] _resource_data;

    private FashionCoordinate _coordinate;
    private CharacterProfile _profile;
    private Callback _complete_callback;
    /// <summary>
    /// Loads started minus loads finished; LoadCounter calls LoadComplete once it reaches zero or
    /// below.
    /// </summary>
    private int _loaded_count = 0;

    /// <summary>
    /// Instantiated parts, one entry per sub type in slot order, with null where a slot had nothing
    /// to load.
    /// </summary>
    private List<GameObject> _parts_asset;
    private bool _error_flag;
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public MultiPartsLoader()
    {
    }

    /// <summary>
    /// アセットバンドルのマネージャをインスタンス変数に保持する
    /// </summary>
    /// <param name="manager">アセットバンドルのマネージャ</param>
    public void init(AssetBundleManager manager, InternalResourceManager internal_resource_manager)
    {
        // Both managers must be set before LoadMultiParts, which calls into them without null
        // checks.
        _asset_bundle_manager = manager;
        _internal_resource_manager = internal_resource_manager;
    }

    ///<summary>
    /// このクラスのメモリ上からの削除を行う
    /// </summary>
    public void remove()
    {
        // Only instances still held here are destroyed. SetPartsToCharacter nulls the entries it
        // gives away, so those survive. Every instance is destroyed through the internal resource
        // manager, whichever source it came from.
        if (_parts_asset != null)
        {
            for (int i = 0; i < _parts_asset.Count; i++)
            {
                if (_parts_asset[i] != null)
                {
                    _internal_resource_manager.DestroyObject(_parts_asset[i]);
                    _parts_asset[i] = null;
                }
            }
            _parts_asset.Clear();
            _parts_asset = null;
        }

        _asset_bundle_manager = null;
    }

    /// <summary>
    /// パーツをデフォルトのパーツに差し替える
    /// </summary>
    /// <param name="character_id">キャラクターID</param>
    /// <param name="sub_type">サブタイプ</param>
    /// <param name="load_state">ロードステート</param>
    /// <param name="callback">ロード完了時に呼び出すコールバックメソッド</param>
    public void LoadDefaultParts(int character_id, int sub_type, int load_state, Callback callback = null)
    {
		// A load type of 1 selects the asset bundle path; any other value loads from local
		// resources.
		if(Setting3D.PARTS_LOAD_TYPE[sub_type] == 1){
	        _asset_bundle_data[sub_type] = PartsLoader.LoadDefaultParts(_asset_bundle_manager, character_id, sub_type, load_state, callback);
        }else{
            _resource_data[sub_type] = PartsLoader.LoadDefaultPartsLocal(_internal_resource_manager, character_id, sub_type, load_state, callback);
        }

        // Each started load adds one to the count, and the callback passed in takes it back when
        // that load finishes.
        _loaded_count++;
    }

    /// <summary>
    /// 複数のパーツを読み込む
    /// </summary>
    /// <param name="profile">キャラクター情報</param>
    /// <param name="coordinate">アイドルの衣装</param>
    /// <param name="callback">ロード完了時に呼び出すコールバックメソッド</param>
	public void LoadMultiParts(CharacterProfile profile, FashionCoordinate coordinate, Callback callback)
    {
        _coordinate = coordinate;
        _profile = profile;
        // Resetting the count and the slot arrays lets the same loader be reused for another
        // outfit.
        _loaded_count = 0;

        _asset_bundle_data = new AssetBundleData[9];
        _resource_data = new ResourceData[9];
		
		_complete_callback = callback;

        for (int sub_type = 0; sub_type < 9; sub_type++){
            _asset_bundle_data[sub_type] = null;
            _resource_data[sub_type] = null;
        }
        //パーツを読み込む
         for (int i = 0; i < 4; i++)
        {
            if (_coordinate.GetPartsData(i) != null)
            {
                CharacterPartsData parts_data = _coordinate.GetPartsData(i);
				
				if(Setting3D.PARTS_LOAD_TYPE[parts_data.SubType] == 1){
	                	_asset_bundle_data[parts_data.SubType] = PartsLoader.LoadParts(_asset_bundle_manager, parts_data, _coordinate._load_state, LoadCounter);
				}else{
					_resource_data[parts_data.SubType] = PartsLoader.LoadPartsLocal(_internal_resource_manager, parts_data, _coordinate._load_state, LoadCounter);
				}
				
                _loaded_count++;
            }
        }

        //デフォルトのサブタイプを入れる
        for (int default_parts_subtype_array_num = 0; default_parts_subtype_array_num < _profile._default_parts_subtype_array.Length; default_parts_subtype_array_num++)
        {

            //サブタイプごとに組み合わせて処理を記述する
            if (_profile._default_parts_subtype_array[default_parts_subtype_array_num] == CharacterDefinition.PARTS_TYPE_HAIR || _profile._default_parts_subtype_array[default_parts_subtype_array_num] == CharacterDefinition.PARTS_TYPE_FACE)
            {
                // Hair and face are skipped here because they are loaded unconditionally below.
                continue;
            }
            else if (_asset_bundle_data[_profile._default_parts_subtype_array[default_parts_subtype_array_num]] == null && _resource_data[_profile._default_parts_subtype_array[default_parts_subtype_array_num]] == null)
            {
                // Any other default sub type loads only when the outfit left its slot empty in
                // both arrays, and it uses the outfit's load state. For example, an outfit with
                // body and skirt and a profile listing body, leg and shoes add default leg and
                // shoes only: 2 + 2, plus hair and face, gives 6 pending loads.
                LoadDefaultParts(_profile._character_id, _profile._default_parts_subtype_array[default_parts_subtype_array_num], _coordinate._load_state, LoadCounter);
            }
        }

        // Hair and face always use load state 0, so they never get the _DC variant. They are
        // written into their slots even if the outfit already filled them.
        LoadDefaultParts(_profile._character_id, CharacterDefinition.PARTS_TYPE_HAIR, 0, LoadCounter);

        LoadDefaultParts(_profile._character_id, CharacterDefinition.PARTS_TYPE_FACE, 0, LoadCounter);
        
    }

    /// <summary>
    /// LoadPartsの限定関数。全部読み込んだかチェックする。
    /// </summary>
    private void LoadCounter()
    {
        _loaded_count--;

        if (_loaded_count <= 0)
        {
            LoadComplete();
        }

    }
    /// <summary>
    /// 全部のパーツ読み込みが完了したら呼び出す
    /// </summary>
    private void LoadComplete()
    {
        // Builds one entry per slot in order, so the index equals the sub type. Empty slots add
        // null to keep that alignment.
        _parts_asset = new List<GameObject>();
        _error_flag = false;

        for (int i = 0; i < _asset_bundle_data.Length; i++)
        {
            if (_asset_bundle_data[i] != null)
            {
                // A failed slot is logged and adds no entry, which would shift later indices.
                // _error_flag is therefore set, and SetPartsToCharacter refuses the list.
                if (_asset_bundle_data[i]._error != null)
                {
                    Debug.Log(_asset_bundle_data[i]._error + " : " + _asset_bundle_data[i]._asset_name);
                    _error_flag = true;
                }
                else
                {
                    _parts_asset.Add((GameObject)_asset_bundle_manager.GetAssetBundleOnce(_asset_bundle_data[i]._id));
                }
            }
            else if (_resource_data[i] != null)
            {
                if (_resource_data[i]._error != null)
                {
                    Debug.Log(_resource_data[i]._error);
                    _error_flag = true;
                }
                else
                {
                    _parts_asset.Add((GameObject)_internal_resource_manager.GetResourceInstance(_resource_data[i]));
                }
            }
            else
            {
                _parts_asset.Add(null);
            }
        }
		
		// Slot data is dropped once instantiated. Local resource data is also released through
		// RemoveResource, while asset bundle entries are only unreferenced.
		for (int i = 0; i < _asset_bundle_data.Length; i++){
			_asset_bundle_data[i] = null;
		}
		
		for (int i = 0; i < _resource_data.Length; i++){
			if(_resource_data[i] != null){
				_internal_resource_manager.RemoveResource(_resource_data[i]);
				_resource_data[i] = null;
			}
		}

        // The callback runs after _parts_asset is ready, so it can call SetPartsToCharacter;
        // clearing it prevents a second run.
        if(_complete_callback != null){
			_complete_callback();
            _complete_callback = null;
		}

        // CharacterModelControllerが参照してくれるのでローカル変数は開放
        _coordinate = null;
        _profile = null;
    }
    /// <summary>
    /// 自作した各パーツモデルをキャラクターモデルに組み立て、有効ボーンを取得するメゾット。
    /// 各パーツモデルは未所持かチェックながらロードしているのでキャラクターモデルにもnullチェックあり
    /// </summary>
    public void SetPartsToCharacter(GameCharacter character)
    {
        // Does nothing while loading is unfinished or after an error. Each slot is looked up by
        // its PARTS_TYPE constant and passed on as its component, or as null when the slot is
        // empty.
        if (_parts_asset != null && !_error_flag)
        {
            character.init((_parts_asset[CharacterDefinition.PARTS_TYPE_HAIR] != null ? _parts_asset[CharacterDefinition.PARTS_TYPE_HAIR].GetComponent<CharacterHair>() : null),
                                (_parts_asset[CharacterDefinition.PARTS_TYPE_FACE] != null ? _parts_asset[CharacterDefinition.PARTS_TYPE_FACE].GetComponent<CharacterFace>() : null),
                                (_parts_asset[CharacterDefinition.PARTS_TYPE_BODY] != null ? _parts_asset[CharacterDefinition.PARTS_TYPE_BODY].GetComponent<CharacterBody>() : null),
                                (_parts_asset[CharacterDefinition.PARTS_TYPE_LEG] != null ? _parts_asset[CharacterDefinition.PARTS_TYPE_LEG].GetComponent<CharacterLeg>() : null),
                                (_parts_asset[CharacterDefinition.PARTS_TYPE_SHOES] != null ? _parts_asset[CharacterDefinition.PARTS_TYPE_SHOES].GetComponent<CharacterShoes>() : null),
                                (_parts_asset[CharacterDefinition.PARTS_TYPE_SKIRT] != null ? _parts_asset[CharacterDefinition.PARTS_TYPE_SKIRT].GetComponent<CharacterSkirt>() : null),
                                (_parts_asset[CharacterDefinition.PARTS_TYPE_HEAD] != null ? _parts_asset[CharacterDefinition.PARTS_TYPE_HEAD].GetComponent<CharacterHead>() : null),
                                (_parts_asset[CharacterDefinition.PARTS_TYPE_DECO] != null ? _parts_asset[CharacterDefinition.PARTS_TYPE_DECO].GetComponent<CharacterDeco>() : null),
                                (_parts_asset[CharacterDefinition.PARTS_TYPE_BACK] != null ? _parts_asset[CharacterDefinition.PARTS_TYPE_BACK].GetComponent<CharacterBack>() : null)
                                );
            // Nulling the entries hands the instances over to the character, so a later remove
            // does not destroy them. The list keeps its length.
            for(int loop = 0; loop < _parts_asset.Count; ++loop){
				_parts_asset[loop] = null;
			}
        }
    }

    /// <summary>
    /// 自作したパーツモデルを返す。
    /// </summary>
    private CharacterPartsBase GetCharacterPartsBase(int parts_type)
    {

        // Returns null before loading completes, after SetPartsToCharacter has taken the parts, or
        // for an empty slot.
        if (_parts_asset != null && _parts_asset[parts_type] != null)
        {
            return _parts_asset[parts_type].GetComponent<CharacterPartsBase>(); ;
        }
        else
        {
            return null;
        }
    }
}
