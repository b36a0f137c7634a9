/*
 * Plays one of several registered dance animations on a character. SetAnimation builds a motion
 * controller and, when lip-sync keys exist, a lip-sync controller. It appends both to parallel
 * lists, so one index addresses a pair. Play selects that index, and each Update advances only
 * that pair. Initialize must run before SetAnimation, because the motion controllers take the
 * action manager it stores.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ダンス用キャラクターのアニメーション制御.
/// SetAnimation で登録した順の番号(0から)を Play で選んで、ダンスモーションとリップシンクを再生する.
/// </summary>
public class DanceAnimationManager
{
	private GameCharacter _character;
	private CharacterActionManager _action_manager;
	/// <summary>
	/// Captured at Initialize and restored by SetStartingPoint.
	/// </summary>
	private Vector3 _starting_position;

	private List<DanceMotionController> _motion_list = new List<DanceMotionController>();
	private List<LipSyncController> _lipsync_list = new List<LipSyncController>();	// リップシンクが無いアニメーションはnull
	/// <summary>
	/// -1 means nothing is playing, and Update then does nothing.
	/// </summary>
	private int _play_index = -1;

	public DanceAnimationManager()
	{
	}

	// 初期化(キャラクターのパーツを変更するたびに呼ばれる)
	public void Initialize(GameCharacter character, CharacterActionManager action_manager)
	{
		_character = character;
		_action_manager = action_manager;
		_starting_position = character.transform.position;
	}

	public void Update()
	{
		if(_play_index < 0){
			return;
		}
		_motion_list[_play_index].Update();
		// The lip-sync list holds null for animations that have no lip-sync keys.
		if(_lipsync_list[_play_index] != null){
			_lipsync_list[_play_index].Update();
		}
	}

	public void Remove()
	{
		for(int i = 0; i < _motion_list.Count; i++){
			_motion_list[i].Remove();
			if(_lipsync_list[i] != null){
				_lipsync_list[i].Remove();
			}
		}
		_motion_list.Clear();
		_lipsync_list.Clear();
		_play_index = -1;
		_character = null;
		_action_manager = null;
	}

	// ダンスのモーション(アニメーターコントローラー)を設定
	public void SetDanceAnimation(RuntimeAnimatorController controller)
	{
		_character.setAnimatorController(controller);
	}

	// アニメーションデータを追加(追加順が Play の番号になる)
	public void SetAnimation(DanceAnimationData animation_data, MaterialStore material_store)
	{
		DanceMotionController motion = new DanceMotionController();
		motion.Initialize(_action_manager, material_store);
		for(int i = 0; i < animation_data._motion_data_list.Count; i++){
			motion.AddAnimationData(animation_data._motion_data_list[i]);
		}
		_motion_list.Add(motion);

		LipSyncController lipsync = null;
		if(animation_data._lipsync_data_list.Count > 0){
			lipsync = new LipSyncController();
			for(int i = 0; i < animation_data._lipsync_data_list.Count; i++){
				lipsync.AddAnimationData(animation_data._lipsync_data_list[i]);
			}
		}
		_lipsync_list.Add(lipsync);
	}

	// 登録した番号のアニメーションを最初から再生
	public void Play(int animation_number)
	{
		// An out-of-range number is logged and leaves the current playback unchanged.
		if(animation_number < 0 || animation_number >= _motion_list.Count){
			Debug.Log("Dance animation not found : " + animation_number);
			return;
		}
		_play_index = animation_number;
		_motion_list[_play_index].Play();
		if(_lipsync_list[_play_index] != null){
			_lipsync_list[_play_index].Play(_character._face_parts);
		}
	}

	// 再生中のダンスと動作を止めて、初期位置とニュートラルポーズに戻す
	public void SetStartingPoint()
	{
		// Playback is stopped first so that Update no longer drives the character after the reset.
		_play_index = -1;
		_action_manager.RemoveAction();
		_character.transform.position = _starting_position;
		_action_manager.SetAnimationOfBody(0);
	}
}
