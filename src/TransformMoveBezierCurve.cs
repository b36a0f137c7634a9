/*
 * Moves a transform along a quadratic Bézier curve at constant parameter speed, not constant
 * distance speed, turning it toward the curve's tangent. Each Update adds Time.deltaTime, faces
 * along the tangent, places the transform with GetPosition, and at progress 1 ends and fires the
 * callback once. The instance starts ended, so Update does nothing until Initialize is called, and
 * Initialize may be called again to reuse it.
 */
using UnityEngine;

/// <summary>
/// ２次ベジェ曲線の移動(始点・制御点・終点)。向きは補間時間をかけて曲線の進行方向へ向ける.
/// 一つのインスタンスを Initialize で使い回す.
/// </summary>
public class TransformMoveBezierCurve : TransformControlBase
{
	private Transform _transform;
	private Vector3 _start_point;
	private Vector3 _control_point;
	private Vector3 _end_point;
	private Quaternion _start_rotation;
	private float _time;
	private float _interpolation_time;
	private float _elapsed_time;
	private bool _end = true;
	private Callback _callback;

	public TransformMoveBezierCurve()
	{
	}

	public void Initialize(Transform transform, Vector3 start_point, Vector3 control_point, Vector3 end_point, float time, float interpolation_time, Callback callback)
	{
		_transform = transform;
		_start_point = start_point;
		_control_point = control_point;
		_end_point = end_point;
		_start_rotation = transform.localRotation;
		_time = time;
		_interpolation_time = interpolation_time;
		_elapsed_time = 0.0f;
		_end = false;
		_callback = callback;
	}

	// 進行度(0～1)の位置
	public Vector3 GetPosition(float rate)
	{
		float inverse = 1.0f - rate;
		// Rate 0 gives the start point and rate 1 the end point. Rate 0.5 gives a quarter of the
		// start, plus half of the control point, plus a quarter of the end.
		return _start_point * (inverse * inverse) + _control_point * (2.0f * inverse * rate) + _end_point * (rate * rate);
	}

	public override void Update()
	{
		if(_end || _transform == null){
			return;
		}

		_elapsed_time += Time.deltaTime;

		float rate = (_time > 0.0f) ? Mathf.Clamp01(_elapsed_time / _time) : 1.0f;

		// 進行方向(接線)へ向ける
		Vector3 direction = (_control_point - _start_point) * (2.0f * (1.0f - rate)) + (_end_point - _control_point) * (2.0f * rate);
		// The tangent can be zero, for example at rate 0 when the control point equals the start
		// point. The rotation is then left as it is for that frame.
		if(direction != Vector3.zero){
			float rotate_rate = (_interpolation_time > 0.0f) ? Mathf.Clamp01(_elapsed_time / _interpolation_time) : 1.0f;
			_transform.localRotation = Quaternion.Slerp(_start_rotation, Quaternion.LookRotation(-direction), rotate_rate);
		}

		_transform.localPosition = GetPosition(rate);

		if(rate >= 1.0f){
			_end = true;
			if(_callback != null){
				Callback callback = _callback;
				_callback = null;
				callback();
			}
		}
	}

	public override void Remove()
	{
		_transform = null;
		_callback = null;
		_end = true;
	}
}
