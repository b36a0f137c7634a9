/*
 * A motion command of kind 2 holding only an offset and a time.
 */
using UnityEngine;

/// <summary>
/// 簡易移動(種別2)
/// </summary>
public class DanceMotionControlDataMoveSimple : DanceMotionControlDataBase{

	public Vector3 _move;
	public float _move_time;

	public DanceMotionControlDataMoveSimple(){}

};
