/*
 * Stages a set of replacement costume parts and hands them to a GameCharacter. Initialize sets the
 * target, and SetReplaceParts parents the parts under this object and hides them. ReplaceParts
 * later passes each part to the character by slot index. Remove destroys whatever was never handed
 * over.
 */
using UnityEngine;
using PartsControl;

//	着せ替えされるキャラクターを対象に着替えを行う

public class ReplaceCostume : MonoBehaviour {
	private GameCharacter _character;
	private CharacterPartsBase[] _parts_array;
	
	public void Initialize( GameCharacter character )
	{
		_character = character;
	}
	
	public void SetReplaceParts( CharacterPartsBase hair_parts, CharacterPartsBase face_parts, CharacterPartsBase body_parts, CharacterPartsBase leg_parts, CharacterPartsBase shoes_parts, CharacterPartsBase skirt_parts, CharacterPartsBase head_parts, CharacterPartsBase deco_parts, CharacterPartsBase back_parts )
	{
		// Slot order matters because the index is passed to SetParts: 0 hair, 1 face, 2 body, 3
		// leg, 4 shoes, 5 skirt, 6 head, 7 deco, 8 back.
		_parts_array = new CharacterPartsBase[9];
		_parts_array[0] = hair_parts;
		_parts_array[1] = face_parts;
		_parts_array[2] = body_parts;
		_parts_array[3] = leg_parts;
		_parts_array[4] = shoes_parts;
		_parts_array[5] = skirt_parts;
		_parts_array[6] = head_parts;
		_parts_array[7] = deco_parts;
		_parts_array[8] = back_parts;
		
		for( int parts_count = 0; parts_count < _parts_array.Length; ++parts_count )
		{
			if( _parts_array[parts_count] != null )
			{
				_parts_array[parts_count].transform.SetParent( transform );
				_parts_array[parts_count].SetMeshVisible( false );
			}
		}
	}
	
	//	起動中のキャラクターに対してパーツを差し替える
	public void ReplaceParts()
	{
		for( int parts_count = 0; parts_count < _parts_array.Length; ++parts_count )
		{
			if( _parts_array[parts_count] != null )
			{
				// Only the main renderer is enabled here, not the extra renderers.
				_parts_array[parts_count]._mesh_renderer.enabled = true;
				_character.SetParts( parts_count, _parts_array[parts_count], false );
				// Clearing the slot marks the part as owned by the character, so Remove will not
				// destroy it.
				_parts_array[parts_count] = null;
			}
		}
	}
	
	public void Remove()
	{
		if( _parts_array != null )
		{
			for( int parts_count = 0; parts_count < _parts_array.Length; ++parts_count )
			{
				if( _parts_array[parts_count] != null )
				{
					Destroy( _parts_array[parts_count] );
					_parts_array[parts_count] = null;
				}
			}
			_parts_array = null;
		}
	}
}
