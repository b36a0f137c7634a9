/*
 * Plays a timed list of dance steps, passing each step to a CharacterActionManager call once its
 * begin time has passed since Play. Initialize supplies the manager and material store,
 * AddAnimationData appends steps, and Play resets the clock and index. Update must then run every
 * frame and fires at most one step per call. Remove drops the list and both references, so
 * Initialize is needed again before reuse.
 */
using UnityEngine;
using System.Collections.Generic;

public class DanceMotionController {
	
	/** アクションマネージャー */
	private CharacterActionManager _action_manager;
	/** マテリアル */
	private MaterialStore _material_store;
	/** ステータスリスト */
	private List<DanceMotionControlDataBase> _status_list;
	/** インデックス */
	private int _index;
	/** 開始時間 */
	private float _start_time;
	/** 再生 */
	private bool _play = false;
	
	public DanceMotionController() {
	}
	
	/// <summary>
	/// ダンスモーション初期化 初めに呼ぶこと
	/// </summary>
	public void Initialize(CharacterActionManager action_manager, MaterialStore material_store){
		// Every Action method calls through _action_manager, so Initialize has to run before the
		// first step fires.
		_action_manager = action_manager;
		_material_store = material_store;
	}
	
	/// <summary>
	/// アニメーションデータ追加
	/// </summary>
	public void AddAnimationData(DanceMotionControlDataBase data){
		// The list is created on first add. Update only ever checks the step at _index, so steps
		// must be added in ascending _begin_time order; a step with an earlier time than the one
		// before it fires on the frame after its predecessor.
		if(_status_list == null) _status_list = new List<DanceMotionControlDataBase>();
		_status_list.Add(data);
	}
	
	/// <summary>
	/// 再生
	/// </summary>
	public void Play(){
		// Playback restarts at the first step without clearing the list, so calling Play again
		// replays the same steps.
		_play = true;
		_start_time = Time.time;
		_index = 0;
	}
	
	public void Update(){
		// Nothing happens before Play, with no data added, or after the last step has fired.
		if(_play)
		if(_status_list != null)
		if(_index < _status_list.Count){
			float cont_time = Time.time - _start_time;
			// Example: a step with _begin_time 2.0 after Play at Time.time 10 fires on the first
			// frame where Time.time is at least 12. Because one step fires per call, two steps
			// sharing a begin time fire on consecutive frames.
			if(cont_time >= _status_list[_index]._begin_time){
				UpdateAction(_status_list[_index]);
				_index ++;
			}
		}
	}
	
	
	/// <summary>
	/// 削除
	/// </summary>
	public void Remove(){
		// With the list set to null, Update does nothing until new data is added.
		if(_status_list != null){
			_status_list.Clear();
			_status_list = null;
		}
		_action_manager = null;
		_material_store = null;
	}
	
	private void UpdateAction(DanceMotionControlDataBase data){
		// The _type code selects the subclass used for the cast, so a step whose _type does not
		// match its class throws InvalidCastException. Unknown codes do nothing, but the index
		// still advances past them.
		switch(data._type){
		case 4:
			ActionPlayAnimation((DanceMotionControlDataPlayAnim)data);
			break;
		case 1:
			ActionMove((DanceMotionControlDataMove)data);
			break;
			case 2:
			ActionMoveSimple((DanceMotionControlDataMoveSimple)data);
			break;
		case 3:
			ActionMoveCurve((DanceMotionControlDataMoveCurve)data);
			break;
		case 5:
			ActionChangeMaterial((DanceMotionControlDataChangeMaterial)data);
			break;
		
		case 6:
			ActionSetIndividualLight((DanceMotionControlDataSetIndividualLight)data);
			break;
			
		case 7:
			ActionSetSphereMapParam((DanceMotionControlDataSetSphereMapParam)data);
			break;
			
		case 8:
			ActionFlashParts((DanceMotionControlDataFlashParts)data);
			break;
			
			
			case 9:
				ActionMoveDirectSimple((DanceMotionControlDataMoveDirectSimple)data);
			break;
			case 10:
				ActionMoveCurveSimple((DanceMotionControlDataMoveCurveSimple)data);
			break;
			
			case 11:
				ActionSetPosition((DanceMotionControlDataSetPosition)data);
			break;
		}
	}
	
	private void ActionPlayAnimation(DanceMotionControlDataPlayAnim data){
		_action_manager.SetAnimationOfBody(data._animation_status);
	}
		
	private void ActionMove(DanceMotionControlDataMove data){
		// The step is given the manager before CustomMove starts, and its onMoveEnd is passed in
		// as the completion callback.
		data._action_manager = _action_manager;
		_action_manager.CustomMove(data._move_time, data._move, data._direct, data._move_animation, new Callback(data.onMoveEnd));
	}
		
	private void ActionMoveSimple(DanceMotionControlDataMoveSimple data){
		// A null callback means nothing is notified when this move ends, and the same applies to
		// the other simple moves.
		_action_manager.Move(data._move, data._move_time, null);
	}
		
	private void ActionMoveCurve(DanceMotionControlDataMoveCurve data){
		data._action_manager = _action_manager;
		_action_manager.CustomMoveBezierCurve(data._move_time, data._interpolation_time, data._end, data._point1, data._move_animation, new Callback(data.onMoveEnd));
	}
		
	private void ActionChangeMaterial(DanceMotionControlDataChangeMaterial data){
		// The name "ORIGINAL_MATERIAL" passes null to SetMaterialAll instead of a looked-up
		// material. Any other name is fetched from _material_store.
		if(data._material_name == "ORIGINAL_MATERIAL"){
			_action_manager.SetMaterialAll(null);
		}else{	
			_action_manager.SetMaterialAll(_material_store.GetMaterial(data._material_name));
		}
	}
		
	private void ActionSetIndividualLight(DanceMotionControlDataSetIndividualLight data){
		_action_manager.SetIndividualLight(data._enable, data._light_color);
	}
		
	private void ActionSetSphereMapParam(DanceMotionControlDataSetSphereMapParam data){
		_action_manager.SetSphereMapParam(data._use_original_param, data._color, data._power);
	}
		
	private void ActionFlashParts(DanceMotionControlDataFlashParts data){
		_action_manager.FlashParts(data._parts_type, data._emission_color, data._emission_power, data._flash_time);
	}
		
	private void ActionMoveDirectSimple(DanceMotionControlDataMoveDirectSimple data){
		_action_manager.Move(data._move, data._direct, data._move_time, data._interpolation_time, null);
	}
		
	private void ActionMoveCurveSimple(DanceMotionControlDataMoveCurveSimple data){
		_action_manager.CustomMoveBezierSimple(data._move_time, data._interpolation_time, data._end, data._point1, null);
	}
		
	private void ActionSetPosition(DanceMotionControlDataSetPosition data){
		_action_manager.SetCharacterPosition(data._position);
	}
		

};
