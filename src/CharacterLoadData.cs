/*
 * Holds one character's load request; MultiCharacterLoader fills in _character with the manager it
 * creates.
 */
using UnityEngine;

/// <summary>
/// キャラクター読み込みクラス
/// </summary>
public class CharacterLoadData {
		
	public GameCharacterManager _character;
		
	public CharacterProfile _profile;
		
	public FashionCoordinate _coordinate;
		
	public Vector3 _position;
		
	public int _initialize_type;
}
