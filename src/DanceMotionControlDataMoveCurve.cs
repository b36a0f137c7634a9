/*
 * A motion command of kind 3 that curves toward _end via _point1. onMoveEnd sets body animation 0
 * once, because it clears the action manager after use.
 */
using UnityEngine;

/// <summary>
/// 移動アニメーション付きのカーブ移動(種別3)。_point1 は終点 _end に向かう曲線の制御点。移動が終わったらニュートラルに戻す.
/// </summary>
public class DanceMotionControlDataMoveCurve : DanceMotionControlDataBase{

	public float _move_time;
	public float _interpolation_time;
	public Vector3 _end;
	public Vector3 _point1;
	public int _move_animation;
	public CharacterActionManager _action_manager;

	public DanceMotionControlDataMoveCurve(){}

	public void onMoveEnd(){
		if(_action_manager != null){
			_action_manager.SetAnimationOfBody(0);
			_action_manager = null;
		}
	}

};
