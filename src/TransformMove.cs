/*
 * Moves a transform's localPosition from where it stood at construction to a target at constant
 * speed over a fixed time, while slerping its localRotation toward a facing over a separate
 * interpolation time. The owner calls Update once per frame. Each call adds Time.deltaTime, sets
 * the rotation and then the position, and passes the progress to OnRate. When progress reaches 1,
 * it marks the move ended and runs the callback once. Subclasses change the path through
 * GetPosition or add per-frame work through OnRate. Remove detaches the transform, so later
 * Updates do nothing.
 */
using UnityEngine;

/// <summary>
/// 直線移動。指定時間で目標位置(localPosition)へ等速で移動し、向きは補間時間をかけて移動方向へ向ける.
/// キャラクターの正面は -forward なので、向く方向 direction は forward = -direction で表す.
/// </summary>
public class TransformMove : TransformControlBase
{
	protected Transform _transform;
	protected Vector3 _start_position;
	protected Vector3 _target_position;
	protected Quaternion _start_rotation;
	protected Quaternion _target_rotation;
	protected float _time;
	protected float _interpolation_time;
	protected float _elapsed_time;
	protected bool _end;
	protected Callback _callback;

	public TransformMove(Transform transform, Vector3 target_position, Vector3 direction, float time, float interpolation_time, Callback callback)
	{
		Initialize(transform, target_position, direction, time, interpolation_time, callback);
	}

	// 移動方向を向いて移動
	public TransformMove(Transform transform, Vector3 target_position, float time, Callback callback)
	{
		// Faces the travel direction with a fixed 0.1 s turn. If the target equals the current
		// position, the direction is zero and the current rotation is kept.
		Initialize(transform, target_position, target_position - transform.localPosition, time, 0.1f, callback);
	}

	protected void Initialize(Transform transform, Vector3 target_position, Vector3 direction, float time, float interpolation_time, Callback callback)
	{
		_transform = transform;
		_start_position = transform.localPosition;
		_target_position = target_position;
		_start_rotation = transform.localRotation;
		// A zero direction keeps the start rotation rather than passing a zero vector to
		// LookRotation.
		_target_rotation = (direction == Vector3.zero) ? _start_rotation : Quaternion.LookRotation(-direction);
		_time = time;
		_interpolation_time = interpolation_time;
		_elapsed_time = 0.0f;
		_end = false;
		_callback = callback;
	}

	public override void Update()
	{
		if(_end || _transform == null){
			return;
		}

		_elapsed_time += Time.deltaTime;

		// 向きの補間
		float rotate_rate = (_interpolation_time > 0.0f) ? Mathf.Clamp01(_elapsed_time / _interpolation_time) : 1.0f;
		// rotate_rate reaches 1 after interpolation_time seconds and stays there, and a zero or
		// negative time turns at once. For example, with 0.1 s of interpolation, 0.05 s elapsed
		// gives 0.5, halfway between the two rotations.
		_transform.localRotation = Quaternion.Slerp(_start_rotation, _target_rotation, rotate_rate);

		// 移動
		float rate = (_time > 0.0f) ? Mathf.Clamp01(_elapsed_time / _time) : 1.0f;
		// rate is elapsed/time clamped to 0..1, so the last frame lands exactly on the target even
		// when deltaTime overshoots. For example, a 2 s move after 0.5 s gives 0.25. A zero time
		// jumps to the target on the first Update.
		_transform.localPosition = GetPosition(rate);
		OnRate(rate);

		if(rate >= 1.0f){
			_end = true;
			if(_callback != null){
				// The field is cleared before the call so the callback runs only once, even if it
				// calls Update or Remove on this object.
				Callback callback = _callback;
				_callback = null;
				callback();
			}
		}
	}

	// 進行度(0～1)の位置
	protected virtual Vector3 GetPosition(float rate)
	{
		return Vector3.Lerp(_start_position, _target_position, rate);
	}

	// 進行度ごとの追加処理
	protected virtual void OnRate(float rate)
	{
	}

	public override void Remove()
	{
		// Position and rotation are not restored; the transform stays where the last Update left
		// it.
		_transform = null;
		_callback = null;
		_end = true;
	}
}
