/*
 * Plays a timed script: Play resets the clock and index, and each Update advances the clock and
 * passes every reached entry whose category is ALL or the selected one to the callback from
 * Initialize.
 */
using UnityEngine;

public class StageAnimationPlayer {
	public delegate void RunAnimationData(StageAnimationScriptDataBase animation_data);

	private StageAnimationScriptReader _animation_data;
	private RunAnimationData _run_animation_data;
	private int _current_data_index;
	private float _play_time;
	private bool _play;
	private int _play_category;

	public StageAnimationPlayer(){
	}

	public void Initialize(RunAnimationData run_animation_data_function){
		_run_animation_data = run_animation_data_function;
	}

	public void Update(){
		if(_play == false){
			return;
		}

		_play_time += Time.deltaTime;

		// 現在再生すべきデータがある間、再生し続ける
		while (
			_current_data_index < _animation_data.GetDataLength()
			&&
			_animation_data.GetData(_current_data_index)._animation_time <= _play_time)
		{
			// The loop stops at the first future entry, so entries must be sorted by time; times
			// 0.5, 1.0, 1.2 at 1.1 run two, index becomes 2.
			if(_animation_data.GetData(_current_data_index)._animation_category == (byte)EStageAnimationCategory.ALL
				||
				_animation_data.GetData(_current_data_index)._animation_category == _play_category){
				_run_animation_data(_animation_data.GetData(_current_data_index));
			}
			// Advanced even for skipped categories, so filtered entries never run.
			_current_data_index++;
        }
	}

	public void Remove(){
		_run_animation_data = null;
		_animation_data = null;
	}

	public void Play(StageAnimationScriptReader animation_data){
		_animation_data = animation_data;

		_play = true;
		_play_time = 0.0f;
		_current_data_index = 0;
	}

	public void Stop(){
		_play = false;
	}

	public void SetCategory(int category){
		_play_category = category;
	}
}
