/*
 * Runs a TransformMove toward a target and fades the character's alpha from a start value to an
 * end value in step with the movement progress. The start alpha is set at once on construction,
 * and Remove stops further alpha changes.
 */
using UnityEngine;

/// <summary>
/// フェード付きの移動。移動方向を向いて目標位置へ移動しながら透明度を変える.
/// </summary>
public class TransformMoveFade : TransformMove
{
	private GameCharacter _character;
	private float _before_alpha;
	private float _after_alpha;

	public TransformMoveFade(GameCharacter character, Vector3 target_position, float time, float before_alpha, float after_alpha, Callback callback)
		: base(character.transform, target_position, time, callback)
	{
		_character = character;
		_before_alpha = before_alpha;
		_after_alpha = after_alpha;
		_character.SetAlpha(_before_alpha);
	}

	protected override void OnRate(float rate)
	{
		if(_character != null){
			_character.SetAlpha(Mathf.Lerp(_before_alpha, _after_alpha, rate));
		}
	}

	public override void Remove()
	{
		_character = null;
		base.Remove();
	}
}
