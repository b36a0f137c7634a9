/*
 * Starts several character loads at once and reports when all of them have finished. Callers call
 * Initialize, queue entries with AddLoadCharacter, then call BeginLoad, which asks the
 * ObjectManager3D to create an edit or dance character for each entry with OnLoadComplete as its
 * callback. OnLoadComplete counts finished loads in _load_data_index, hides every character
 * created so far, and fires the completion callback once the count reaches the number of entries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using PartsControl;

/// <summary>
/// キャラクター複数同時読み込みクラス
/// </summary>
public class MultiCharacterLoader {
		
	/// <summary>
	/// オブジェクトマネージャー
	/// </summary>
	private ObjectManager3D _object_manager;
		
	/// <summary>
	/// キャラクター情報
	/// </summary>
	private List<CharacterLoadData> _data_list;

	/// <summary>
	/// 読み込み終了コールバック
	/// </summary>
	private Callback _on_load_complete;

	/// <summary>
	/// 読み込み完了を判定する内部変数
	/// </summary>
	private int _load_data_index;


	public MultiCharacterLoader() {}

	/// <summary>
	/// 初期化
	/// </summary>
	public void Initialize() {
		// キャラクター情報リストの作成
		_data_list = new List<CharacterLoadData> ();
	}

	/// <summary>
	/// 読み込みプロセスの開始
	/// </summary>
	public void BeginLoad( ObjectManager3D object_manager, Callback callback ) {
		_object_manager = object_manager;
		_on_load_complete = callback;
			
		// Reset so each BeginLoad counts from zero. With an empty list no load starts, and the
		// callback is not called.
		_load_data_index = 0;
			
		// キャラクターロード
		LoadCharacter ();
	}

	/// <summary>
	/// 読み込みキャラクター情報の追加
	/// </summary>
	public CharacterLoadData AddLoadCharacter (CharacterProfile profile, FashionCoordinate coordinate, Vector3 position, int initialize_type) {
			
		// キャラクター読み込みデータを作成
		CharacterLoadData _load_data = new CharacterLoadData();
			
		// プロフィール
		_load_data._profile = profile;
			
		// 衣装
		_load_data._coordinate = coordinate;
			
		// 初期座標
		_load_data._position = position;
			
		// 初期化タイプ
		_load_data._initialize_type = initialize_type;
			
		// リストに追加
		_data_list.Add (_load_data);
			
		// The returned entry's _character is filled in only when BeginLoad runs.
		return _load_data;
	}

	/// <summary>
	/// リソースの削除
	/// </summary>
	public void Remove() {
		// キャラクターデータリストの削除
		if(_data_list != null) {
			// キャラクターリソースのクリア
			for(int i = 0; i < _data_list.Count; i++) {
				// Only the references are dropped; the character managers themselves are not
				// removed here.
				_data_list[i]._character = null;
			}
			_data_list.Clear();
			_data_list = null;
		}
		 
		_object_manager = null;
		_on_load_complete = null;
	}

	#region Load

	/// <summary>
	/// キャラクター読み込み
	/// </summary>
	private void LoadCharacter()
	{
		// 必要数ロード
		for(int i = 0; i < _data_list.Count; i++) {
			// キャラクター初期化タイプ別
			if(_data_list[i]._initialize_type == 0) {
				// Entries whose initialize type is neither 0 nor 1 get no character.
				_data_list[i]._character = CharacterInitializeEdit(_data_list[i]);
			} else if(_data_list[i]._initialize_type == 1) {
				_data_list[i]._character = CharacterInitializeDance(_data_list[i]);
			}
		}
	}
		
	/// <summary>
	/// 読み込み完了
	/// </summary>
	private void OnLoadComplete()
	{
		// 読み込みデータのインクリメント
		_load_data_index++;
			
		// 読み込み終了時に非表示のままにしておくキャラクターの操作
		for(int i = 0; i < _data_list.Count; i++) {
			// 非表示
			if(_data_list[i]._character != null) {
				// Runs on every completion, so characters that finished earlier are hidden again
				// each time another one finishes.
				_data_list[i]._character.SetVisible(false);
			}
		}

		// 読み込み終了判定
		if(_load_data_index < _data_list.Count)
			return;
			
		// Example: with three entries, the callback fires on the third completion, when the index
		// goes from 2 to 3.
		if(_on_load_complete != null)
		{
			_on_load_complete();
			_on_load_complete = null;
		}
	}
		
	/// <summary>
	/// キャラクターの初期化
	/// </summary>
	private GameCharacterManager CharacterInitializeEdit(CharacterLoadData data)
	{
		return _object_manager.InitEditCharacter(data._profile, data._coordinate, data._position, OnLoadComplete);
	}
		
	private GameCharacterManager CharacterInitializeDance(CharacterLoadData data)
	{
		return _object_manager.InitDanceCharacter(data._profile, data._coordinate, data._position, OnLoadComplete);
	}
	#endregion
}
