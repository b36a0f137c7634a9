/*
 * Creates one child instance of each effect prefab and shows only one of them at a time, starting
 * with index 0. Remove destroys the instances and drops the prefab array.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent( typeof( StageAnimationManager ) ) ]
public class CharmNotesEffect : MonoBehaviour
{
	public	GameObject[]			_effects;			//	マカロン演出.
	private	List<GameObject>		_effect_instances;	//	演出のインスタンス.
	private int						_effects_index;		//	演出インデックス.
	private StageAnimationManager	_animation_manager;	//	演出のデータを獲得する.
	
	public void Initialize()
	{
		_effect_instances		= new List<GameObject>();
		for( int i = 0 ; i < _effects.Length ; i ++ )
		{
			//	インスタンス化してリストに投入してオブジェクトの子供
			_effect_instances.Add( Instantiate( _effects[ i ] ) as GameObject );
			_effect_instances[ i ].transform.SetParent( this.transform );
		}
		//	移動用パーティクルの設定.
		_effects_index			= 0;
		SetEffectVisible( _effects_index );
	
		_animation_manager		= this.GetComponent< StageAnimationManager >();
	}
	
	public void Remove()
	{
		if(_effects != null)
		{
			_effects = null;
		}
		
		if( _effect_instances != null )
		{
			for( int i = 0 ; i < _effect_instances.Count ; i ++ )
			{
				Destroy( _effect_instances[ i ] );
			}
			_effect_instances.Clear();
			_effect_instances = null;	
		}
		_animation_manager = null;
	}
	
	//	パーティクルの表示切り替え.
	private void SetEffectVisible( int show_effect_index )
	{
		// Activates only the instance at show_effect_index and deactivates all others; an index
		// outside the list hides every instance.
		for( int i = 0 ; i < _effect_instances.Count ; i ++ )
		{
			if( i == show_effect_index )
			{
				_effect_instances[ i ].SetActive( true );
			}
			else
			{
				_effect_instances[ i ].SetActive( false );
			}
		}
	}
}
