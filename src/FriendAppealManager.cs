/*
 * Two small holders for a friend appeal scene: FriendAppealCamera wraps the Camera and
 * StageAnimationManager found on one GameObject, and FriendAppealManager owns a
 * StageAnimationScriptReader and exposes it alongside a camera controller.
 * FriendAppealCamera.Initialize must run before that class's other methods.
 */
using UnityEngine;
using System.Collections.Generic;

public class FriendAppealCamera {
	//カメラ
	private Camera _friend_appeal_camera;
	private StageAnimationManager _camera_animation_manager;

	public void Initialize(GameObject friend_appeal_camera) {
		_friend_appeal_camera = friend_appeal_camera.GetComponent<Camera>();
		_camera_animation_manager = friend_appeal_camera.GetComponent<StageAnimationManager>();
	}

	public void SetCameraAnimation(RuntimeAnimatorController animator_controller) {
		// The Animator is looked up on the camera's own GameObject at each call, so that object
		// must carry one.
		_friend_appeal_camera.gameObject.GetComponent<Animator>().runtimeAnimatorController = animator_controller;
	}

	public void SetCamera(bool enable, int animation_status) {
		_friend_appeal_camera.gameObject.SetActive(enable);
		_camera_animation_manager.SetAnimation(animation_status);
	}

	/// <summary>
	/// Nothing is cleared unless the animation manager was found, and only the manager gets Remove;
	/// the camera reference is just dropped.
	/// </summary>
	public void Remove() {
		if(_camera_animation_manager != null) {
			_friend_appeal_camera = null;
			_camera_animation_manager.Remove();
		}
	}
}

public class FriendAppealManager {
	private StageAnimationScriptReader _stage_animation;
	private RuntimeAnimatorController _camera_animation;

	private float _first_appeal_time;
	private float _second_appeal_time;

	public void Initialize(ResourceManager resource_manager) {//主人公が必要であれば……
		_stage_animation = new StageAnimationScriptReader();
	}

	public void Remove() {
		if(_stage_animation != null) {
			_stage_animation.Remove();
			_stage_animation = null;
		}
	}

	public StageAnimationScriptReader GetStageAnimation() {
		return _stage_animation;
	}

	public RuntimeAnimatorController GetCameraAnimation() {
		return _camera_animation;
	}


}
