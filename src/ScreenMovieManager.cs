/*
 * Holds named frame-animation movies for a music movie. AddMovie registers each name once and
 * collects the movie's texture and material names, SetTextureAndMaterial initializes every movie
 * from the stores, and Update advances the movies each frame. Initialize must be called first,
 * because the lists are created there.
 */
using System.Collections.Generic;

/// <summary>
/// セ■メシージが音楽ムービー上で発動する動画のデータ.
/// </summary>
public class ScreenMovieData
{
	public string 					_name;			// 識別名.
	public TextureFrameAnimation	_movie;			// アニメーション.
	

	/// <summary>
	/// コンストラクタ.
	/// </summary>
	public ScreenMovieData() {}
}


/// <summary>
/// セ■メシージが音楽ムービー上で発動する動画管理クラス.
/// </summary>
public class ScreenMovieManager
{
	// 変数宣言.
	private List<ScreenMovieData>				_movies;						// ケータイメールの動画.
	private List<string>						_texture_name_list;				// テクスチャ名のリスト.
	private List<string>						_material_name_list;			// マテリアル名のリスト.
	

	/// <summary>
	/// 初期化.
	/// </summary>
	public void Initialize()
	{
		_movies			= new List<ScreenMovieData>();
		_texture_name_list	= new List<string>();
		_material_name_list	= new List<string>();
	}
		

	/// <summary>
	/// 更新処理.
	/// </summary>
	public void Update()
	{
		if ( _movies == null )
		{
			return;
		}

		// 動画の進行.
		for ( int i=0; i<_movies.Count; ++i )
		{
			if ( _movies[i]._movie != null )
			{
				_movies[i]._movie.Update();
			}
		}
	}
	

	/// <summary>
	/// 削除.
	/// </summary>
	public void Remove()
	{
		if ( _movies != null )
		{
			for ( int i=0; i<_movies.Count; ++i )
			{
				_movies[i]._movie.Remove();
				_movies[i] = null;
			}
		}
		_texture_name_list		= null;
		_material_name_list		= null;
	}

	
	/// <summary>
	/// 動画数の追加.
	/// </summary>
	public void AddMovie( TextureFrameAnimation movie, string name )
	{
		// すでに存在するtextureの場合は追加処理を行わない.
		if ( GetMovie( name ) != null )
		{
			// A repeated name leaves the first movie in place, and none of the new movie's texture
			// or material names are collected.
			return;
		}
		ScreenMovieData tmp 	= new ScreenMovieData();
		tmp._name				= name;
		tmp._movie				= movie;
		_movies.Add( tmp );

		// Texture names are appended without removing duplicates across movies, and one material
		// name is added per movie.
		_texture_name_list.AddRange( movie.GetTextureNameList() );
		_material_name_list.Add( movie.GetMaterialName() );
	}
	

	/// <summary>
	/// テクスチャとマテリアルの設定.
	/// </summary>
	public void SetTextureAndMaterial( TextureStore texture_store, MaterialStore material_store )
	{
		for ( int i=0; i<_movies.Count; ++i )
		{
			_movies[i]._movie.Initialize( texture_store, material_store );
		}
	}


	#region ゲットセット.

	/// <summary>
	/// 動画ファイルの取得.
	/// </summary>
	public TextureFrameAnimation GetMovie( string movie_name )
	{
		for ( int i=0; i<_movies.Count; ++i )
		{
			// Names are compared with ordinal string equality, and the first match is returned.
			if ( _movies[i]._name == movie_name )
			{
				return _movies[i]._movie;
			}
		}
		return null;
	}


	/// <summary>
	/// マテリアル名の取得.
	/// </summary>
	public string[] GetMaterialName()
	{
		// ToArray returns a new array, so callers cannot change the stored list through it.
		return _material_name_list.ToArray();
	}


	/// <summary>
	/// テクスチャ名の取得.
	/// </summary>
	public string[] GetTextureName()
	{
		return _texture_name_list.ToArray();
	}

	#endregion
}
