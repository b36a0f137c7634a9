/*
 * Caches Texture2D assets by name and fills the cache from one asset bundle batch through the
 * multi-asset loader. Load reduces each path to its last '/' segment for the request and counts
 * the batch as one pending load. When OnLoadCount brings that count to zero or below, the
 * completion step pairs the returned ids with the full requested names by index, adds the textures
 * and calls the caller's callback once. An empty list completes at once.
 */
using UnityEngine;
using System.Collections.Generic;

class TextureData{
	public string 	_name;
	public Texture2D _texture;

	/// <summary>
	/// Only the texture reference is cleared; the name stays set.
	/// </summary>
	public void Remove(){
		_texture = null;
	}
}

public class TextureStore {

	// リソースマネージャー
	private ResourceManager	_resource_manager;

	private List<TextureData>	_textures;

	private int		_load_count;
	private List<int>	_load_id_list;
	private string[]	_texture_name_list;
	private Callback	_on_load_complete;

	public void Load(ResourceManager resource_manager, string[] texture_name_list, Callback callback){
		_resource_manager		=	resource_manager;
		_texture_name_list		=	texture_name_list;
		_on_load_complete		=	callback;
		_load_count				=	0;
		_load_id_list			=	new List<int>();

		// テクスチャ一括
		string base_url				= GlobalManager.ServerUrl("http://cdn.assets.example/IdolIncident/AssetBundles/Android/3DCharacter/movies/movie");
		List<string> name_list		= new List<string>();

		for(int i=0; i<_texture_name_list.Length; i++){
			string[] split_str	= _texture_name_list[i].Split('/');
			// For example, 'ui/bg01' is requested as 'bg01', while the cache key stays 'ui/bg01'.
			name_list.Add(split_str[ split_str.Length - 1 ]);
		}

		// リストが０個だった時
		if(texture_name_list.Length == 0){
			OnTextureLoadComplete();
			return;
		}

		_load_count ++;
		// The single count matches the one OnLoadCount callback shared by the whole batch.
		_load_id_list.AddRange(_resource_manager.GetMultiAssetLoader().LoadMultiAsset(base_url, name_list.ToArray(), OnLoadCount) );
	}

	// 汎用objectを追加
	public void Add(Texture2D texture, string texture_name){
		if(_textures == null){
			_textures	= new List<TextureData>();
		}

		// The first entry for a name wins. An entry whose texture is null does not block a later
		// entry with the same name.
		if(GetTexture(texture_name) == null){//既に持っていたら追加しない
			TextureData data	= new TextureData();
			data._name		= texture_name;
			data._texture	= texture;
			_textures.Add(data);
		}
	}

	public Texture2D GetTexture(string texture_name){
		if(_textures == null) { return null; }
		for(int i=0; i<_textures.Count; i++){
			if(_textures[i]._name == texture_name) { return _textures[i]._texture; }
		}	
		return null;
	}

	public void RemoveAll(){
		if(_textures != null){
			for(int i=0; i<_textures.Count; i++){
				_textures[i].Remove();
				_textures[i] = null;
			}
			_textures.Clear();
			_textures	= null;
		}
	}

	private void OnLoadCount(){
		_load_count	--;

		if(_load_count <= 0){
			OnTextureLoadComplete();
		}
	}

	private void OnTextureLoadComplete(){

		for(int i=0; i<_load_id_list.Count; i++){
			// Ids are paired with names by index. GetAsset drops each loader record, so the ids
			// cannot be redeemed twice.
			Add(_resource_manager.GetMultiAssetLoader().GetAsset(_load_id_list[i], false) as Texture2D, _texture_name_list[i]);
		}
		_texture_name_list	= null;
		_load_id_list.Clear();
		_load_id_list		= null;

		// コールバック	
		if(_on_load_complete != null){
			_on_load_complete();
			_on_load_complete	= null;
		}
	}
}
