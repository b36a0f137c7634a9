/*
 * Moves a controlled object by the same displacement as a tracked target. Init sets both objects
 * and clears the baseline flag. The next Update records the target's position. Each LateUpdate
 * after that adds the target's movement since the stored position, then stores the new one.
 */
using UnityEngine;

public class ObjectTracking : TransformControlBase
{
	public GameObject _control_object;
	public GameObject _tracking_target;
	private Vector3 _target_before;
	private bool _get_first_before = false;
	private bool _lock_vertical = false;

	public void Init(GameObject tracking_target, GameObject control_object, bool lock_vertical)
	{
		_tracking_target = tracking_target;
		_control_object = control_object;
		_get_first_before = false;
		_lock_vertical = lock_vertical;
	}

	public override void Update()
	{
		if(_get_first_before == false)
		{
			_target_before = _tracking_target.transform.position;
			_get_first_before = true;
		}
	}

	public override void LateUpdate()
	{
		if(_get_first_before == true)
		{
			if(_lock_vertical == false) _control_object.transform.position += _tracking_target.transform.position - _target_before;
			else
			{
				// With the vertical lock, a target move of (1, 2, 3) shifts the controlled object
				// by (1, 0, 3).
				Vector3 gap = _tracking_target.transform.position - _target_before;
				_control_object.transform.position += new Vector3(gap.x, 0.0f, gap.z);
			}
			_target_before = _tracking_target.transform.position;
		}
	}

	public override void Remove()
	{
		_control_object = null;
		_tracking_target = null;
	}
}
