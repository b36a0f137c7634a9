/*
 * Loads a set of characters in one batch and then hands them out by index. Initialize queues one
 * load per profile with MultiCharacterLoader and starts it. When the loader reports completion,
 * OnCharacterLoadComplete moves each loaded character into _manager_list in queue order, frees the
 * loader and fires the caller's callback once. Until then the list is empty, so the getters report
 * no characters.
 */
using UnityEngine;
using System.Collections.Generic;

public class MultiCharacterManager
{		
	private ObjectManager3D						_object_manager	= null;
	private List< GameCharacterManager >		_manager_list;
	private List< CharacterLoadData >			_loaddata_list = null;
	private MultiCharacterLoader				_multi_character_loader;
	private Callback							_on_load_complete = null;
	
	public void Initialize( ObjectManager3D object_manager, CharacterProfile[] profiles, FashionCoordinate[] coordinates, Vector3[] initialize_positions, Callback callback )
	{
		_object_manager	= object_manager;
		_on_load_complete = callback;
		
		_manager_list	= new List< GameCharacterManager >();
		_loaddata_list	= new List< CharacterLoadData >();
		
		_multi_character_loader	= new MultiCharacterLoader();
		_multi_character_loader.Initialize();
		
		//-----------------------------------------
		//        キャラクターを一括生成
		//-----------------------------------------
		for( int i = 0; i < profiles.Length; i ++ )
		{
			// coordinates and initialize_positions are read at the same index as profiles, so they
			// must be at least as long; every character is set up for dance.
			_loaddata_list.Add( _multi_character_loader.AddLoadCharacter( profiles[i], coordinates[i], initialize_positions[i], CharacterDefinition.CHARACTER_INITIALIZE_DANCE ) );
		}
		_multi_character_loader.BeginLoad( _object_manager, new Callback( OnCharacterLoadComplete ) );
	}

	public void Remove()
	{
		if( _manager_list != null )
		{
			//-----------------------------------------
			//        キャラクターを削除
			//-----------------------------------------
			//	ここで各キャラクター設備基地を削除してしまう.
			for( int i = 0; i < _manager_list.Count; i ++ )
			{
				if( _manager_list[i] != null )
				{
					// Null slots are skipped; each loaded character is removed through the object
					// manager that was passed to BeginLoad.
					_object_manager.RemoveGameCharacterManager( _manager_list[i] );
				}
			}
			_manager_list.Clear();
			_manager_list = null;
		}
		
		_object_manager = null;
	}
	
	//	キャラクター格納の親をセットする.
	public void SetParent( Transform parent )
	{			
		if( _manager_list != null )
		{
			for( int i = 0; i < _manager_list.Count; i ++ )
			{
				if( _manager_list[i] != null )
				{
					//-----------------------------------------
					//        キャラクターをステージの子に設定
					//-----------------------------------------
					_manager_list[i].transform.SetParent( parent );
										
					// Both the transform parent and the character's own parent setting are
					// updated.
					_manager_list[i].SetCharacterParent( parent );
				}
			}
		}
		return;
	}
	
	public int GetCharacterNum()
	{
		if( _manager_list != null )
		{
			return _manager_list.Count;
		}
		return 0;
	}
	
	//	インデックスでキャラクターを取得する.
	public GameCharacterManager GetCharacter( int index )
	{
		// Returns null before loading finishes, for an index past the end and for a slot whose
		// load gave no data.
		if( _manager_list != null && index < _manager_list.Count )
		{
			return _manager_list[ index ];
		}
		return null;
	}
	
	//-------------------------------------------------
	//       キャラクターLoad完了時のコールバック
	//-------------------------------------------------
	private void OnCharacterLoadComplete()
	{
		for( int i = 0; i < _loaddata_list.Count; i ++ )
		{
			// A missing load entry still adds a null slot, so each index keeps matching its
			// profile; GetCharacterNum counts those slots too.
			if( _loaddata_list[i] != null )
			{
				_manager_list.Add( _loaddata_list[i]._character );
			}
			else
			{
				_manager_list.Add( null );
			}
		}
		//-------------------------------
		//       ロードデータの削除
		//-------------------------------
		_loaddata_list.Clear();
		_loaddata_list = null;
		
		_multi_character_loader.Remove();
		
		if( _on_load_complete != null )
		{
			_on_load_complete();
			_on_load_complete = null;
		}
		
		return;
	}
}
