/*
 * Holds the inspector-set start and final positions, the left and right spotlights and the camera
 * for the battle movie. Initialize must run first: it hides the lights and camera and builds the
 * light array that SetSpotLightActive indexes with the SPOT_LIGHT_NUMBER constants.
 */
using UnityEngine;

/// <summary>
/// 勝敗の結果に応じてムービーカメラ等の差し替えを管理する
/// </summary>
public class BattleMovieEffectData : MonoBehaviour
{
	/// <summary>
	/// スポットライトの番号。
	/// </summary>
	public const int SPOT_LIGHT_NUMBER_LEFT  = 0;
	public const int SPOT_LIGHT_NUMBER_RIGHT = 1;

	public Vector3 _start_position_center;
	public Vector3 _start_position_left;
	public Vector3 _start_position_right;

	public GameObject _spot_light_left;
	public GameObject _spot_light_right;
	private GameObject[] _spot_light_array;

	public Vector3 _final_position_center;
	public Vector3 _final_position_left;
	public Vector3 _final_position_right;

	public StageAnimationManager _camera;

	public void Initialize()
	{
		_spot_light_left.SetActive(false);
		_spot_light_right.SetActive(false);

		// Array order matches SPOT_LIGHT_NUMBER_LEFT (0) and SPOT_LIGHT_NUMBER_RIGHT (1).
		_spot_light_array = new GameObject[]
		{
			_spot_light_left,
			_spot_light_right
		};

		_camera.gameObject.SetActive(false);
	}

	public void Remove()
	{
		_spot_light_array = null;
		_spot_light_left = null;
		_spot_light_right = null;

		_camera = null;

		// Destroys the whole GameObject this component sits on.
		Destroy(this.gameObject);
	}

	public void PlayCameraAnimation(int animation_number)
	{
		_camera.SetAnimation(animation_number);
	}

	/// <summary>
	/// Sets only the chosen light to status and switches the other off; any number other than 0 or
	/// 1 switches both off.
	/// </summary>
	public void SetSpotLightActive(int spot_light_number, bool status)
	{
		for(int i = 0; i < _spot_light_array.Length; i++)
		{
			if(i == spot_light_number)
			{
				_spot_light_array[i].SetActive(status);
			}
			else
			{
				_spot_light_array[i].SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Each getter builds a new array ordered center, left, right; spotlight positions are local to
	/// their parents.
	/// </summary>
	public Vector3[] GetStartPositions()
	{
		return new Vector3[]
		{
			_start_position_center,
			_start_position_left,
			_start_position_right
		};
	}

	public Vector3[] GetSpotLightPositions()
	{
		return new Vector3[]
		{
			_spot_light_left.transform.localPosition,
			_spot_light_right.transform.localPosition
		};
	}
	
	public Vector3[] GetFinalPositions()
	{
		return new Vector3[]
		{
			_final_position_center,
			_final_position_left,
			_final_position_right
		};
	}
}
