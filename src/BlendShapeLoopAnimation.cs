using UnityEngine;

/// <summary>
/// 表情アニメーションクラス
/// </summary>
public class BlendShapeLoopAnimation {
	
	/// <summary>
	/// アニメーションするBlendShape名
	/// </summary>
	private string _blendshape_name="A01";
	private PartsControl.CharacterFace _character_face;
	/// <summary>
	/// アニメーションの時間
	/// </summary>
	private float _animation_time = 0.3f;
	/// <summary>
	/// アニメーションしているかどうかのフラグ
	/// </summary>
	private bool _animation_flag=false;
	
	/// <summary>
	/// アニメーションの開始時間
	/// </summary>
	private float _begin_time=-1.0f;
	
	/// <summary>
	/// アニメーションの終了フラグ
	/// </summary>
	private bool _end_flag=false;
	
	
	/// <summary>
	/// 初期化
	/// </summary>
	public void init( PartsControl.CharacterFace character_face ){
		_character_face=character_face;
	}
	/// <summary>
	/// アニメーションの再生
	/// </summary>
	/// <param name="blendshape_name">BlendShape名</param>
	/// <param name="animation_speed">アニメーションの再生時間</param>
	public void play(string blendshape_name, float animation_speed){
		_blendshape_name=blendshape_name;
		// The value is the length of one full up-and-down cycle in seconds, not a speed factor;
		// zero or less makes the update divide by zero or end at once.
		_animation_time=animation_speed;
		_animation_flag=true;
		_begin_time=Time.time;
	}
	
	/// <summary>
	/// アニメーションを次で止める
	/// </summary>
	public void stop(){
		// The loop only ends at the next cycle boundary, so the shape is always back at weight 0
		// when it stops.
		_end_flag = true;
	}
	/// <summary>
	/// アニメーションのアップデート
	/// </summary>
	public void update(){
		if(_animation_flag==true){
			//アニメーションの時間を取得します。
			float animation_time = Time.time-_begin_time;
			//前半のアニメーション、0に-> 1へ
			if( animation_time < _animation_time/2.0f ){
				_character_face.setFaceAnimation( _blendshape_name, animation_time/(_animation_time/2.0f), false );
			}
			//後半のアニメーション1に->0へ
			else{
				_character_face.setFaceAnimation( _blendshape_name, 1.0f-(animation_time-_animation_time/2.0f)/(_animation_time/2.0f) , false );
			}
			
			//アニメーションの終了時間を過ぎた場合の処理
			if(animation_time>=_animation_time){
				//アニメーションを続ける処理
				if(_end_flag==false){
					//Blendshapeをリセットして再開
					_character_face.setFaceAnimation( _blendshape_name, 0.0f, false );
					// Restarting from the current time, not from _begin_time + _animation_time,
					// lets each cycle drift by however late the frame landed.
					_begin_time=Time.time;
				}
				//アニメーションを抜ける処理
				else{
					_character_face.setFaceAnimation( _blendshape_name, 0.0f, false );
					_end_flag=false;
					_animation_flag=false;
				}
			}
		}
	}
};
