/*
 * Holds the timing and type of one effect as a component. _begin_time and _end_time are seconds
 * counted by CharmNotesEffectManager from Play, and each subclass fixes its type in its
 * constructor; the flash subclass adds part rows, colours and the failure flag.
 */
using UnityEngine;

//	マカロン演出の設定を記録しておく.
public class CharmNotesEffectDataBase : MonoBehaviour
{
	public const int NOTES_EFFECT_TYPE_NONE				= 0;	//	エフェクト種類なし（StageAnimationManagerみたいな）
	public const int NOTES_EFFECT_TYPE_CHARACTER_FLASH	= 1;	//	キャラクター点滅演出.
	
	protected int			_type;			//	演出種別.
	
	public float			_begin_time = 0;	//	演出開始時間.
	public float			_end_time = 0;	//	演出終了時間.
	
	public void SetType( int type )
	{
		_type = type;
	}
	
	public int GetEffectType()
	{
		return _type;
	} 
}

//	キャラクター点滅演出.
public class CharmNotesEffectDataCharacterFlash : CharmNotesEffectDataBase
{
	public string[]				_flash_parts_setting;
	
	public Color				_success_flash_color;
	public Color				_failure_flash_color;
	public bool					_failure_flash = true;
	
	public CharmNotesEffectDataCharacterFlash()
	{
		//	コンストラクタで最初から設定しておく.
		SetType ( NOTES_EFFECT_TYPE_CHARACTER_FLASH );
	}
}
