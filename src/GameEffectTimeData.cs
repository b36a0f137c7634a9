/*
 * Holds three start times for in-game effects, fixed at construction: the first and second friend
 * appeal and the charm effect.
 */
using UnityEngine;

// --------------------------------------------------
// ゲーム内エフェクトのタイミングデータクラス
// --------------------------------------------------
public class GameEffectTimeData
{

	public float _begin_time_first_friend_appeal;  // アピールの開始時間
	public float _begin_time_second_friend_appeal; // アピールの開始時間
	public float _begin_time_charm;                // チャーム演出の開始時間

	// --------------------------------------------------
	// 初期化関数
	// --------------------------------------------------
	public GameEffectTimeData(float begin_time_first_friend_appeal, float begin_time_second_friend_appeal, float begin_time_charm)
	{
		// Stored exactly as passed; no unit, range or order check is applied between the three
		// times.
		_begin_time_first_friend_appeal = begin_time_first_friend_appeal;
		_begin_time_second_friend_appeal = begin_time_second_friend_appeal;
		_begin_time_charm = begin_time_charm;
	}
}//GameEffectTimeData
