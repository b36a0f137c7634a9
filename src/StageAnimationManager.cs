/*
 * Drives one stage prop by wrapping the Animator on this object in an AnimationStatusManager,
 * adding a cyalume shader parameter setter when a renderer is assigned, and picking up any
 * LaserEffect or LaserEffectManager on the same object. Awake builds these helpers, so every other
 * method relies on it having run. Child objects are registered through the required
 * EffectChildManager with the parent transform and offset rotation fixed in Awake. Each laser
 * method changes this object's own laser and then repeats the change on every active child that
 * has the same laser component. Remove releases the helpers and destroys the object.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(EffectChildManager))]
public class StageAnimationManager : MonoBehaviour {
	/// <summary>
	/// Static, so one value is shared by every instance; any instance's SetCameraTarget call
	/// replaces it for all.
	/// </summary>
	static private GameObject _camera_target;
	static public void SetCameraTarget(GameObject camera_target){
		_camera_target = camera_target;
	}

	public string _category = "default";

	public Transform _parent; // 親子関係
	public Renderer _renderer;
	/// <summary>
	/// Normalized in Awake, so only its direction matters; the default is the z axis.
	/// </summary>
	public Vector3 _offset_angle_axis = new Vector3(0.0f, 0.0f, 1.0f);
	/// <summary>
	/// Degrees, as Quaternion.AngleAxis takes them.
	/// </summary>
	public float _offset_angle;

	private AnimationStatusManager _status_manager;
	private CyalumeShaderParamSetter _cyalume_param_setter;
	private LaserEffect _single_laser;
	private LaserEffectManager _multi_laser;

	private GameObject _follow_target;
	private EffectChildManager _child_manager;
	/// <summary>
	/// Computed only when _parent is set; otherwise it keeps the zero-filled struct value, not
	/// Quaternion.identity, and that value is what AddChild receives.
	/// </summary>
	private Quaternion _offset_rotation;

	void Awake(){
		_status_manager = new AnimationStatusManager();
		// Binds the status manager to this object's Animator; both strings are passed to it
		// unchanged.
		_status_manager.init(transform.GetComponent<Animator>(), "animation_status", "Neutral");
		_single_laser = GetComponent<LaserEffect>();
		_multi_laser = GetComponent<LaserEffectManager>();
		_child_manager = transform.gameObject.GetComponent<EffectChildManager>();

		// Without a renderer no setter is created, so SetCyalumeColor and SetCyalumeParameter do
		// nothing.
		if(_renderer != null){
			_cyalume_param_setter = new CyalumeShaderParamSetter();
			_cyalume_param_setter.Initialize(_renderer);
		}

		if(_parent != null){
			_offset_rotation = Quaternion.AngleAxis(_offset_angle, _offset_angle_axis.normalized);
		}
	}

	void Update () {
	}

	/// <summary>
	/// Forwarded every frame so the status manager runs after all Update calls.
	/// </summary>
	void LateUpdate () {
		_status_manager.LateUpdate();
	}

	/// <summary>
	/// After this, methods that use _child_manager without a null check (Stop, the laser methods
	/// and others) would throw, so none may be called.
	/// </summary>
	public void Remove(){
		if(_cyalume_param_setter != null){
			_cyalume_param_setter.Remove();
			_cyalume_param_setter = null;
		}

		if(_child_manager != null){
			_child_manager.Remove();
			_child_manager = null;
		}

		_parent = null;
		_renderer = null;
		_follow_target = null;

		_single_laser = null;
		_multi_laser = null;
		Destroy(gameObject);
	}

	/// <summary>
	/// No null check here: RequireComponent guarantees the child manager until Remove clears it.
	/// </summary>
	public void Stop(){
		_child_manager.HideChildObject();
		_status_manager.ChangeAnimationStatus(0);
	}

	public void StopChildAnimation(){
		_child_manager.HideChildObject();
	}

	public void SetAnimationChildObject(GameObject child_object, string child_name){
		// Every child gets the same parent and offset rotation captured in Awake.
		_child_manager.AddChild(child_object, child_name, _parent, _offset_rotation);
	}

	public bool HasChild(string child_name){
		return _child_manager.HasChild(child_name);
	}

	public void SetAnimation(int animation_status){
		if(_child_manager != null){
			_child_manager.HideChildObject();
		}
		_status_manager.ChangeAnimationStatus(animation_status);
	}

	public void SetMaterial(Material material){
		if(material != null){
			if(_renderer != null){
				_renderer.material = material;
			}
		}
	}

	public void SetFollowTarget(GameObject follow_target){
		_follow_target = follow_target;
	}

	/// <summary>
	/// The child is shown first, then the status changes to the given number.
	/// </summary>
	public void ShowChildObject(string file_pass, int animation_num){
		_child_manager.ShowChildObject(file_pass);
		_status_manager.ChangeAnimationStatus(animation_num);
	}

	/// <summary>
	/// Only objects with a Light are affected; animation is stopped before the color is written,
	/// and nothing happens without a Light.
	/// </summary>
	public void SetLightColor(Color color){
		Light light = transform.GetComponent<Light>();
		if(light != null){
			_status_manager.StopAnimation();
			light.color = color;
		}
	}

	public void SetCyalumeColor(Color color){
		if(_cyalume_param_setter != null){
			_cyalume_param_setter.baseColor = color;
		}
	}

	/// <summary>
	/// All eight values are written together; with no renderer the call does nothing.
	/// </summary>
	public void SetCyalumeParameter(float wave_x, float wave_y, float wave_z, float wave_correction, float pitch, float delay, float bend, int swing_type){
		if(_cyalume_param_setter != null){
			_cyalume_param_setter.waveX = wave_x;
			_cyalume_param_setter.waveY = wave_y;
			_cyalume_param_setter.waveZ = wave_z;
			_cyalume_param_setter.waveCorrection = wave_correction;
			_cyalume_param_setter.wavePitch = pitch;
			_cyalume_param_setter.delayByDistance = delay;
			_cyalume_param_setter.bend = bend;
			_cyalume_param_setter.swingType = swing_type;
		}
	}

	public void SetSingleLaserColor(Color color){
		if(_single_laser != null){
			// Keeps the current widths, length and billboard setting and replaces only the color.
			_single_laser.SetLaserParam(_single_laser._start_width, _single_laser._end_width, _single_laser._length, color, _single_laser._bill_board);
		}

		// 子らもいじる
		List<GameObject> child_list = _child_manager.GetActiveChild();
		// Runs even when this object has no LaserEffect; only active children are visited and
		// those without one are skipped.
		for(int i = 0; i < child_list.Count; i++){
			LaserEffect laser = child_list[i].GetComponent<LaserEffect>();
			if(laser != null){
				laser.SetLaserParam(laser._start_width, laser._end_width, laser._length, color, laser._bill_board);
			}
		}
	}

	public void SetSingleLaserParam(float start_width, float end_width, float length){
		if(_single_laser != null){
			// Each laser keeps its own color and billboard setting.
			_single_laser.SetLaserParam(start_width, end_width, length, _single_laser._color, _single_laser._bill_board);
		}

		// 子らもいじる
		List<GameObject> child_list = _child_manager.GetActiveChild();
		for(int i = 0; i < child_list.Count; i++){
			LaserEffect laser = child_list[i].GetComponent<LaserEffect>();
			if(laser != null){
				laser.SetLaserParam(start_width, end_width, length, laser._color, laser._bill_board);
			}
		}
	}

	/// <summary>
	/// Same pattern as the single-laser setters, but through LaserEffectManager.
	/// </summary>
	public void SetMultiLaserColor(Color color){
		if(_multi_laser != null){
			_multi_laser.SetLaserColor(color);
		}

		// 子らもいじる
		List<GameObject> child_list = _child_manager.GetActiveChild();
		for(int i = 0; i < child_list.Count; i++){
			LaserEffectManager laser = child_list[i].GetComponent<LaserEffectManager>();
			if(laser != null){
				laser.SetLaserColor(color);
			}
		}
	}

	public void SetMultiLaserParam(float start_width, float end_width, float length){
		if(_multi_laser != null){
			_multi_laser.SetLaserParam(start_width, end_width, length);
		}

		// 子らもいじる
		List<GameObject> child_list = _child_manager.GetActiveChild();
		for(int i = 0; i < child_list.Count; i++){
			LaserEffectManager laser = child_list[i].GetComponent<LaserEffectManager>();
			if(laser != null){
				laser.SetLaserParam(start_width, end_width, length);
			}
		}
	}

	/// <summary>
	/// Forwards slide time and loop flag unchanged to this object and each active child.
	/// </summary>
	public void LaserSlide(float slide_time, bool loop){
		if(_multi_laser != null){
			_multi_laser.Slide(slide_time, loop);
		}

		// 子らもいじる
		List<GameObject> child_list = _child_manager.GetActiveChild();
		for(int i = 0; i < child_list.Count; i++){
			LaserEffectManager laser = child_list[i].GetComponent<LaserEffectManager>();
			if(laser != null){
				laser.Slide(slide_time, loop);
			}
		}
	}

	public void LaserSpread(float spread_time){
		if(_multi_laser != null){
			_multi_laser.Spread(spread_time);
		}

		// 子らもいじる
		List<GameObject> child_list = _child_manager.GetActiveChild();
		for(int i = 0; i < child_list.Count; i++){
			LaserEffectManager laser = child_list[i].GetComponent<LaserEffectManager>();
			if(laser != null){
				laser.Spread(spread_time);
			}
		}
	}

	public void LaserConvergence(float convergence_time){
		if(_multi_laser != null){
			_multi_laser.Convergence(convergence_time);
		}

		// 子らもいじる
		List<GameObject> child_list = _child_manager.GetActiveChild();
		for(int i = 0; i < child_list.Count; i++){
			LaserEffectManager laser = child_list[i].GetComponent<LaserEffectManager>();
			if(laser != null){
				laser.Convergence(convergence_time);
			}
		}
	}

	/// <summary>
	/// Applied to this object first, then to every active child with a LaserEffectManager.
	/// </summary>
	public void RemoveLaserControl(){
		if(_multi_laser != null){
			_multi_laser.RemoveLaserControl();
		}

		// 子らもいじる
		List<GameObject> child_list = _child_manager.GetActiveChild();
		for(int i = 0; i < child_list.Count; i++){
			LaserEffectManager laser = child_list[i].GetComponent<LaserEffectManager>();
			if(laser != null){
				laser.RemoveLaserControl();
			}
		}
	}
}
