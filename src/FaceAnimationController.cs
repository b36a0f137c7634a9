/*
 * Plays one expression blend shape through a fade-in, a hold and a fade-out, driven by update
 * every frame. _animation_state is 0 when idle, 1 while rising, 2 while holding at full weight and
 * 3 while falling. startAnimation only takes effect when idle, and update must not run before init
 * sets the face.
 */
using UnityEngine;

/// <summary>
/// 表情アニメーション基本クラス
/// </summary>
public class FaceAnimationController {
	/// <summary>
	/// 表情アニメ用
	/// </summary>
	private PartsControl.CharacterFace _face_parts;
	
	//ステート
	private int _animation_state = 0;
	
	//開始時間
	private float _begin_time;
	
	//ブレンドシェイプ名
	private string _blend_shape_name="Smile";
	
	//mot用
	//モット用アニメーション補完時間
	private float _comp_time=0.1f;
	//モット用表情アニメーション時間
	private float _animation_time=1.5f;
	
	
	public FaceAnimationController() {
	}
	
	/// <summary>
	/// 初期化
	/// </summary>
	public void init( PartsControl.CharacterFace face_parts ){
		_face_parts = face_parts;
	}
	
	/// <summary>
	/// アニメーション開始
	/// </summary>
	public void startAnimation( string blendShapeName, float comp_time, float animation_time){
		// A new start is ignored while an animation is running or when the face has no blend shape
		// with that name (index below 0).
		if(_animation_state==0&&_face_parts.getBlendShapeIndex( blendShapeName )>=0){
			
			if( comp_time <= 0.0f ){
				
				// A zero or negative fade time becomes 0.001, so the divisions by _comp_time stay
				// defined.
				_comp_time = 0.001f ;
			}else{
				_comp_time = comp_time ;
			}
			_animation_time = animation_time;
			_blend_shape_name = blendShapeName;
			_animation_state = 1;
			_begin_time = Time.time;
		}
	}
	
	/// <summary>
	/// 表情アニメーション更新
	/// </summary>
	public void update(){
		float contTime = Time.time;
		switch(_animation_state){
		case 1:
			// Example with comp 0.1 and animation 1.5: at 0.05 s the weight is 0.5, the hold
			// begins at 0.1 s, and the fade runs from 1.6 s to 1.7 s.
			if( contTime - _begin_time < _comp_time ){
				_face_parts.setFaceAnimation( _blend_shape_name, (contTime - _begin_time)/_comp_time, true);
			}else{
				_face_parts.setFaceAnimation( _blend_shape_name, 1.0f, true);
				_animation_state = 2;
			}
			break;
		case 2:
			_face_parts.setFaceAnimation( _blend_shape_name, 1.0f, true);
			if( contTime - _begin_time >= _comp_time + _animation_time ){
				// On the frame that switches to state 3, the weight may already be slightly below
				// 1 if that frame arrives late.
				_face_parts.setFaceAnimation( _blend_shape_name, 1.0f - (contTime - _begin_time - _comp_time - _animation_time)/_comp_time, true);
				_animation_state = 3;
			}
			break;
		case 3:
			if( contTime - _begin_time < _comp_time*2 + _animation_time ){
				_face_parts.setFaceAnimation( _blend_shape_name, 1.0f - (contTime - _begin_time - _comp_time - _animation_time)/_comp_time, true);
			}else{
				// The shape is set to 0 here so no weight from the last fade frame remains.
				_face_parts.setFaceAnimation( _blend_shape_name, 0.0f, true);
				_animation_state = 0;
			}
			break;
		}
	}
};
