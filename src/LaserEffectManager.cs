/*
 * Rotates every child LaserEffect about its local Y axis each frame while a control runs. Spread
 * and Convergence move _spread_rate between 0 and 1, and Slide moves _slide_rate from -1 to 1.
 * Each laser's angle combines both, so a slide keeps the current spread. Starting any control
 * resets the timer and the loop flag.
 */
using UnityEngine;

/// <summary>
/// 子のレーザー(LaserEffect)をまとめて動かす.
/// 拡散: 指定時間で扇状に開く  収束: 指定時間で閉じる  移動: 指定時間で左右に振る(ループ可).
/// </summary>
public class LaserEffectManager : MonoBehaviour
{
	public float _spread_angle = 15.0f;	// 拡散時の隣り合うレーザーの角度
	public float _slide_angle = 30.0f;	// 移動で振る角度(片側)

	private const int CONTROL_NONE = 0;
	private const int CONTROL_SPREAD = 1;
	private const int CONTROL_CONVERGENCE = 2;
	private const int CONTROL_SLIDE = 3;

	private int _control = CONTROL_NONE;
	private float _control_time;
	private float _elapsed_time;
	private bool _loop;
	private float _spread_rate;	// 0:閉じている 1:開いている
	private float _slide_rate;	// -1～1

	private LaserEffect[] GetLasers()
	{
		return GetComponentsInChildren<LaserEffect>();
	}

	public void SetLaserColor(Color color)
	{
		LaserEffect[] lasers = GetLasers();
		for(int i = 0; i < lasers.Length; i++){
			lasers[i].SetLaserParam(lasers[i]._start_width, lasers[i]._end_width, lasers[i]._length, color, lasers[i]._bill_board);
		}
	}

	public void SetLaserParam(float start_width, float end_width, float length)
	{
		LaserEffect[] lasers = GetLasers();
		for(int i = 0; i < lasers.Length; i++){
			lasers[i].SetLaserParam(start_width, end_width, length, lasers[i]._color, lasers[i]._bill_board);
		}
	}

	public void Slide(float slide_time, bool loop)
	{
		StartControl(CONTROL_SLIDE, slide_time);
		// Set after StartControl, which clears _loop.
		_loop = loop;
	}

	public void Spread(float spread_time)
	{
		StartControl(CONTROL_SPREAD, spread_time);
	}

	public void Convergence(float convergence_time)
	{
		StartControl(CONTROL_CONVERGENCE, convergence_time);
	}

	// 動きを止める(今の向きのまま)
	public void RemoveLaserControl()
	{
		_control = CONTROL_NONE;
	}

	private void StartControl(int control, float time)
	{
		_control = control;
		_control_time = time;
		_elapsed_time = 0.0f;
		_loop = false;
	}

	void Update()
	{
		if(_control == CONTROL_NONE){
			return;
		}

		_elapsed_time += Time.deltaTime;
		// A zero or negative time finishes the motion in the first frame.
		float rate = (_control_time > 0.0f) ? Mathf.Clamp01(_elapsed_time / _control_time) : 1.0f;

		switch(_control){
		case CONTROL_SPREAD:
			_spread_rate = rate;
			break;
		case CONTROL_CONVERGENCE:
			_spread_rate = 1.0f - rate;
			break;
		case CONTROL_SLIDE:
			// 左端から右端へ
			_slide_rate = rate * 2.0f - 1.0f;
			break;
		}

		LaserEffect[] lasers = GetLasers();
		for(int i = 0; i < lasers.Length; i++){
			// Lasers fan out symmetrically about the centre. With 3 lasers, spread 15 and full
			// spread, the angles are -15, 0 and 15, and each is then shifted by the slide.
			float angle = (i - (lasers.Length - 1) * 0.5f) * _spread_angle * _spread_rate + _slide_rate * _slide_angle;
			lasers[i].transform.localRotation = Quaternion.Euler(0.0f, angle, 0.0f);
		}

		if(rate >= 1.0f){
			if(_loop){
				// Looping restarts the slide from the left end.
				_elapsed_time = 0.0f;
			}else{
				_control = CONTROL_NONE;
			}
		}
	}
}
