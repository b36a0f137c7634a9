/*
 * Plays a timed list of mouth shapes by crossfading face blend shapes. Play sets the face and the
 * clock, and each Update then passes every entry whose time has come to SetLipSync. UpdateMorph
 * blends the previous shape out and the new one in over _morph_time. Entries should be added in
 * ascending _time, since scanning stops at the first entry that is not yet due.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// リップシンクデータ
/// </summary>
public class LipSyncAnimationData {
	public float _time;
	public float _weight;
	public int _type;
}

/// <summary>
/// リップシンクコントローラ
/// </summary>
public class LipSyncController {
	
	/** タイプ */
	public const int LIPSYNC_TYPE_NEUTRAL = 0;
	/// <summary>
	/// Type values index BLEND_SHAPE_NAME, so 0 to 5 select the name at that position; any other
	/// value throws IndexOutOfRangeException in SetBlendShapeState.
	/// </summary>
	public const int LIPSYNC_TYPE_A = 1;
	public const int LIPSYNC_TYPE_I = 2;
	public const int LIPSYNC_TYPE_U = 3;
	public const int LIPSYNC_TYPE_E = 4;
	public const int LIPSYNC_TYPE_O = 5;
	
	/** リップシンク用のブレンドシェイプ名 */
	public static readonly string[] BLEND_SHAPE_NAME = {"Morph.Niya","Morph.A_01","Morph.I_01","Morph.U_01","Morph.E_01","Morph.O_01"};
	
	/** リップシンクリスト */
	private List<LipSyncAnimationData> _animation_data_list;
	private PartsControl.CharacterFace _face_parts;
	
	/** 開始フラグ */
	private bool _start_flag = false;
	/** 開始時間 */
	private float _start_time;
	/** 配列参照位置 */
	private int _data_index;
	
	/** モーフ時の前回 */
	private int _before_blendshape;
	/** モーフ時の前回 */
	private float _before_weight;
	/** モーフ時の現在のリップシンク */
	private int _current_blendshape;
	private float _current_weight;
	
	/** モーフ時間カウント用 */
	private float _morph_time_count = 0;
	/** モーフ時間 */
	private float _morph_time = 0.1f;
	
	public LipSyncController () { }
	
	/// <summary>
	/// 削除
	/// </summary>
	public void Remove(){
		RemoveAnimation();
		_face_parts = null;
	}
	
	/// <summary>
	/// アニメーション削除
	/// </summary>
	public void RemoveAnimation(){
		if(_animation_data_list != null){
			_animation_data_list.Clear();
			_animation_data_list = null;
		}
		// Playback stops with the data; Play starts it again.
		_start_flag = false;
		_start_time = Time.time;
		_data_index = 0;
	}
	
	/// <summary>
	/// 実行
	/// </summary>
	public void Update(){
		if(_start_flag){
			UpdateScript();
			UpdateMorph();
		}
	}
	
	/// <summary>
	/// 再生開始
	/// </summary>
	public void Play(PartsControl.CharacterFace face_parts){
		_start_flag = true;
		_start_time = Time.time;
		_data_index = 0;
		_face_parts = face_parts;
		// Both shapes return to index 0 (neutral), but the weights and morph counter keep their
		// earlier values.
		_before_blendshape = 0;
		_current_blendshape = 0;
	}
	
	/// <summary>
	/// リップシンク追加
	/// </summary>
	public void AddAnimationData(LipSyncAnimationData animation_data){
		if(_animation_data_list == null) _animation_data_list = new List<LipSyncAnimationData>();
		_animation_data_list.Add (animation_data);
	}
	
	/// <summary>
	/// The old target becomes the fade-out shape at its full target weight, not at the weight it
	/// had mid-fade. Resetting the counter restarts the crossfade.
	/// </summary>
	public void SetLipSync(int type, float weight){
		_before_blendshape = _current_blendshape;
		_before_weight  =_current_weight;
		_current_blendshape = type;
		_current_weight = weight;
		
		_morph_time_count = 0;
	}
	
	/// <summary>
	/// モーフィング更新
	/// </summary>
	private void UpdateMorph(){
		// Once the counter passes _morph_time, nothing more is written, so the final blend stays.
		// Example: with _morph_time 0.1 and 0.02 s frames, the blend goes 0.2, 0.4 … 1.0, then one
		// more frame clamps to 1 before stopping.
		if(_morph_time_count > _morph_time) return;
		_morph_time_count += Time.deltaTime;
		SetBlendShapeState( Mathf.Min(_morph_time_count / _morph_time, 1) );
	}
	
	private void SetBlendShapeState(float time){

		// The face is reset on every crossfade frame before the two weights are written.
		_face_parts.InitFaceAnimation();
		_face_parts.setFaceAnimation(BLEND_SHAPE_NAME[_before_blendshape], _before_weight * (1-time), false);
		_face_parts.setFaceAnimation(BLEND_SHAPE_NAME[_current_blendshape], _current_weight * (time), false);
	}
	
	private void UpdateScript(){
		float contTime = Time.time - _start_time;
		// All entries that came due since the last frame are applied in one pass. Only the last
		// two then take part in the crossfade, so any in-between shapes are never shown.
		while(_data_index < _animation_data_list.Count && _animation_data_list[_data_index]._time <= contTime){
			SetLipSync(_animation_data_list[_data_index]._type, _animation_data_list[_data_index]._weight);
			_data_index ++;
		}
	}
	
};
