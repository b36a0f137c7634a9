/*
 * A motion command of kind 1 holding move time, offset, direction and move animation. onMoveEnd
 * sets body animation 0 once and then drops the action manager.
 */
using UnityEngine;

/// <summary>
/// 移動アニメーション付きの移動(種別1)。移動が終わったらニュートラルに戻す.
/// </summary>
public class DanceMotionControlDataMove : DanceMotionControlDataBase{

	public float _move_time;
	public Vector3 _move;
	public Vector3 _direct;
	public int _move_animation;
	public CharacterActionManager _action_manager;

	public DanceMotionControlDataMove(){}

	public void onMoveEnd(){
		if(_action_manager != null){
			_action_manager.SetAnimationOfBody(0);
			_action_manager = null;
		}
	}

};
