/*
 * A motion command of kind 4 naming the body animation state to play.
 */
using UnityEngine;

/// <summary>
/// アニメーション再生(種別4)
/// </summary>
public class DanceMotionControlDataPlayAnim : DanceMotionControlDataBase{

	public int _animation_status;	// 身体のアニメーションステート

	public DanceMotionControlDataPlayAnim(){}

};
