/*
 * Drives an Animator integer parameter from a status number, restarting from a neutral state on
 * each change. init must run first to supply the Animator, parameter name and neutral state name.
 * Status changes come through ChangeAnimationStatus or by writing _animation_status, which
 * LateUpdate picks up. _before_status holds the last applied value so repeats are ignored.
 */
using UnityEngine;

public class AnimationStatusManager {
    //runtimecontrollerのパラメータ名
    public string _parameter_name;
    public string _neutral_animation_name;
    public int _animation_status;
    private int _before_status;
    private Animator _animator;

	public AnimationStatusManager() {

	}

	public void init(Animator animator, string parameter_name, string neutral_animation_name) {
		_parameter_name = parameter_name;
        _neutral_animation_name = neutral_animation_name;
		_animator = animator;
	}

    public void Remove() {
        _animator = null;
    }

    public void LateUpdate() {
        if (_before_status != _animation_status) {
            ChangeAnimationStatus (_animation_status);
        }
    }

    public void ChangeAnimationStatus(int animation_status) {
        if (_before_status == animation_status) {
            return;
        }
		if (_animator != null) {
            _animator.Play(_neutral_animation_name);
			_animator.SetInteger (_parameter_name, animation_status);
            // A tiny step makes the Animator evaluate the new state and parameter at once, not on
            // its next update.
            _animator.Update(0.0001f);
		}
		_animation_status = animation_status;
        _before_status = _animation_status;
	}

    public void StopAnimation() {
        if (_animator != null) {
            _animator.Play(_neutral_animation_name);
        }
        _animation_status = 0;
        _before_status = 0;
    }
}
