/*
 * Defines the per-effect behaviour driven by CharmNotesEffectManager. The base class stores its
 * config and offers empty Begin, End, result and Remove hooks, plus a public _play flag that the
 * manager sets. CharmNotesEffectCharacterFlash lights rows of character parts one row per result
 * and restores all of them in End.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharmNotesEffectBase
{
	private CharmNotesEffectDataBase	_config_data;
	public bool							_play;
	
	//	開始前
	public virtual void SetConfigData( CharmNotesEffectDataBase config_data )
	{
		_config_data = config_data;
	}

	public CharmNotesEffectDataBase GetConfigData()
	{
		return _config_data;
	}

	public virtual void Initialize( GameObject[] target )
	{
		
	}

	//	ライブ演出では排他制御はしない.
	public virtual void Begin()
	{
		
	}
	
	public virtual void End()
	{

	}
	
	//	マカロンの場合は勝利判定が必要.
	public virtual void SetCharmNotesResult( int result )
	{
		
	}
	
	//	お片付け.
	public virtual void Remove()
	{
		
	}
}

//	キャラクター点滅演出.
public class CharmNotesEffectCharacterFlash : CharmNotesEffectBase
{
	public Color				_success_flash_color;
	public Color				_failure_flash_color;
	public bool					_failure_flash;
	
	private int[][]				_parts_flash_order;
	private List<GameCharacterManager>	_characters;
	private int					_effect_stage;
	
	
	public override void Initialize( GameObject[] target )
	{
		_characters	= new List<GameCharacterManager>();
		for( int i = 0 ; i < target.Length ; i ++ )
		{
			_characters.Add( target[ i ].GetComponent<GameCharacterManager>() );
		}
		_effect_stage = 0;
	}
	
	public override void End()
	{
		for( int i = 0 ; i < _characters.Count ; i ++ )
		{
			FlashOff( _characters[ i ] );
		}
	}
	
	public override void Remove()
	{
		if( _characters != null )
		{
			// End reads _parts_flash_order, so SetConfigData must have run before Remove is called
			// on an initialized effect.
			End();
			_characters.Clear();
			_characters = null;
		}
		_parts_flash_order = null;
	}
	
	//	開始時、設定データをもらう.
	public override void SetConfigData( CharmNotesEffectDataBase config_data )
	{
		base.SetConfigData( config_data );
		
		// The cast requires the config to be a CharmNotesEffectDataCharacterFlash.
		CharmNotesEffectDataCharacterFlash flash_data = (CharmNotesEffectDataCharacterFlash)config_data;
		
		_parts_flash_order = new int[ flash_data._flash_parts_setting.Length ][];
		for( int i = 0 ; i < flash_data._flash_parts_setting.Length ; i ++ )
		{
			// Each setting is a comma-separated list of part indices. Settings "0,1" and "2"
			// become [[0,1],[2]], so the first result lights parts 0 and 1 and the second lights
			// part 2. int.Parse throws on any entry that is not an integer.
			string[] splited_setting = flash_data._flash_parts_setting[ i ].Split( ',' );
			List< int > data_list = new List<int>();
			for( int j = 0 ; j < splited_setting.Length ; j ++ )
			{
				data_list.Add( int.Parse( splited_setting[ j ] ) );
			}
			_parts_flash_order[ i ] = data_list.ToArray();
		}
	}
	
	//	判定結果に応じて発光させる.
	public override void SetCharmNotesResult( int result )
	{
		//	結果ぶん発光したら終了した.
		if( _effect_stage >= _parts_flash_order.Length)
		{
			return;
		}
		
		//	一人目からフォーメションに従って処理する.
		for( int i = 0 ; i < _characters.Count ; i ++ )
		{
			Flash( _characters[ i ], result );
		}
		
		// The stage advances on every accepted call, even when nothing lit, so each result uses up
		// one row; once all rows are used, later calls return early.
		_effect_stage ++;
	}
	
	private void Flash( GameCharacterManager character, int result )
	{	//	成功で成功カラー.
		// Result 1 lights the current row in the success colour; result 2 uses the failure colour
		// only when _failure_flash is set; any other value lights nothing.
		if( result == 1 )
		{
			SetFlashStatus( character, _effect_stage, _success_flash_color, 1.0f );
		} //	失敗で失敗カラーフラグが立っていたら失敗カラー.
		else if( result == 2 && _failure_flash )
		{
			SetFlashStatus( character, _effect_stage, _failure_flash_color, 1.0f );
		}
	}
	
	private void FlashOff( GameCharacterManager character )
	{	//	フォーメーション総チェック.
		// Restores every part named in any row, not only the rows already lit, and resets the
		// stage so the next result starts again from the first row.
		for( int i = 0 ; i < _parts_flash_order.Length ; i ++ )
		{
			//	再生した登場人物チェック.
			for( int j = 0 ; j < _parts_flash_order[ i ].Length ; j ++ )
			{
				character.SetOriginalFlashStatus( _parts_flash_order[ i ][ j ] );
			}
		}
		_effect_stage = 0;
	}
	
	private void SetFlashStatus( GameCharacterManager character, int order_index, Color emission_color, float emission_power )
	{
		//	入力的な処理.
		for( int i = 0 ; i < _parts_flash_order[ order_index ].Length ; i ++ )
		{
			character.SetFlashStatus( _parts_flash_order[ order_index ][ i ], emission_color, emission_power );
		}
	}
}
