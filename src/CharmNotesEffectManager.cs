/*
 * Creates flash effects from config components and starts and ends them against a clock.
 * Initialize must run first to create the list, and CreateCharmNotesEffect adds one effect per
 * supported config. Play resets the clock, Update advances it and calls Begin or End on each
 * effect as its times pass, and SetCharmNotesResult forwards results to effects that are playing.
 * Stop pauses the clock without ending effects, and Remove releases every effect.
 */
using UnityEngine;
using System.Collections.Generic;

//	マカロン演出管理者.
//	   インスタンス化
//	マカロン演出管理者.
//	Load
//	   どのエフェクト種別を取得する
//	Setup
//	   CreateCharmNotesEffect
//	   メインに手渡す
//	Play.
public class CharmNotesEffectManager
{
	private List<CharmNotesEffectBase>	_charm_notes_effect_list;	//	進行するマカロン演出.
	private float						_time;						//	経過時間.
	private	bool						_play;						//	再生したかどうか.
	
	public void Initialize()
	{
		_charm_notes_effect_list = new List<CharmNotesEffectBase>();
	}
	
	//	生成（effect_config 設定 target 演出対象）.
	public void CreateCharmNotesEffect( CharmNotesEffectDataBase effect_config, GameCharacterManager[] target )
	{
		// Only the character-flash type is handled; configs of any other type add nothing.
		switch( effect_config.GetEffectType() )
		{
		case CharmNotesEffectDataBase.NOTES_EFFECT_TYPE_CHARACTER_FLASH:
			//	直接利用できるデータを手渡せるようにする.
			CharmNotesEffectCharacterFlash charm_notes_effect_character_flash = new CharmNotesEffectCharacterFlash();
			CharmNotesEffectDataCharacterFlash charm_notes_effect_data_character_flash = (CharmNotesEffectDataCharacterFlash)effect_config;
			// Targets are given before the config; the colours and failure flag are then copied
			// from the config onto the effect.
			charm_notes_effect_character_flash.Initialize( ConvertCharacterToGameObject( target ) );
			charm_notes_effect_character_flash.SetConfigData( effect_config );
			charm_notes_effect_character_flash._play = false;

			charm_notes_effect_character_flash._success_flash_color = charm_notes_effect_data_character_flash._success_flash_color;
			charm_notes_effect_character_flash._failure_flash_color = charm_notes_effect_data_character_flash._failure_flash_color;
			charm_notes_effect_character_flash._failure_flash       = charm_notes_effect_data_character_flash._failure_flash;
			_charm_notes_effect_list.Add( charm_notes_effect_character_flash );
			break;
		}
	}
	
	//	再生・非再生
	public void Play()
	{	//	再生フラグを建てて時刻をリセットする.
		// Play restarts the clock from zero but leaves each effect's _play flag as it was, so
		// effects still marked as playing are not begun again.
		_play = true;
		_time = 0;	
	}
	
	//	更新.
	public void Update()
	{
		//	再生されていない.
		if( !_play )
		{
			return;
		}
	
		//	経過時間を更新する.
		_time += Time.deltaTime;
		
		// With begin 2 and end 5, Begin runs on the first frame where _time reaches 2 and End on
		// the first where it reaches 5. After that the first branch keeps matching, so the effect
		// does not restart until Play resets _time. If one frame jumps past both times, the end
		// branch is taken first and the effect never begins.
		for( int i = 0 ; i < _charm_notes_effect_list.Count ; i ++ )
		{
			// An effect whose end time is at or before its begin time has no timed end: it starts
			// at its begin time and runs until the manager is removed.
			if( _charm_notes_effect_list[ i ].GetConfigData()._end_time > _charm_notes_effect_list[ i ].GetConfigData()._begin_time && _charm_notes_effect_list[ i ].GetConfigData()._end_time <= _time )
			{	//	終了時刻を越えてて再生中なら終了する.
				if( _charm_notes_effect_list[ i ]._play == true )
				{
					_charm_notes_effect_list[ i ].End();	//	初期値に戻すとか.
					_charm_notes_effect_list[ i ]._play = false;
				}
			}
			else if( _charm_notes_effect_list[ i ].GetConfigData()._begin_time <= _time  )
			{	//	開始時刻を越えて、まだ再生してないなら始める.
				if( _charm_notes_effect_list[ i ]._play == false )
				{
					_charm_notes_effect_list[ i ].Begin();
					_charm_notes_effect_list[ i ]._play = true;
				}
			}
		}
	}
	
	//	非再生
	public void Stop()
	{	//	再生してねフラグを建てる.
		// _time and every effect's state are kept; Update and SetCharmNotesResult do nothing until
		// Play runs again.
		_play = false;
	}
	
	//	片付け.
	public void Remove()
	{
		if( _charm_notes_effect_list != null )
		{
			for( int i = 0 ; i < _charm_notes_effect_list.Count ; i ++ )
			{
				_charm_notes_effect_list[ i ].Remove();
			}
			_charm_notes_effect_list.Clear();
			_charm_notes_effect_list = null;
		}
	}
	
	//	マカロン演出に現在の状態を手渡す.
	public void SetCharmNotesResult( int result )
	{
		//	再生されていない.
		if( !_play )
		{
			return;
		}
		
		//	登録されたマカロン演出を全て更新する.
		for( int i = 0 ; i < _charm_notes_effect_list.Count ; i ++ )
		{
			//	マカロン演出が再生中なら、判定状態を渡しておく.
			if( _charm_notes_effect_list[ i ]._play == true )
			{
				_charm_notes_effect_list[ i ].SetCharmNotesResult( result );
			}
		}
	}
	
	private GameObject[] ConvertCharacterToGameObject( GameCharacterManager[] character_array )
	{
		GameObject[] return_array = new GameObject[character_array.Length];
		for( int i = 0 ; i < character_array.Length ; i ++ )
		{
			// The order of character_array is kept, and the flash effect uses that order as its
			// character list.
			return_array[ i ] = character_array[ i ].gameObject;
		}
		return return_array;
	}
}
