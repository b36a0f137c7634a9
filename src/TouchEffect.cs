/*
 * On each primary mouse press, moves m_effect to that point in world space and turns it off then
 * on, so it is re-enabled even if already active.
 */
using UnityEngine;

public class TouchEffect : MonoBehaviour
{
	public tk2dCamera m_camera2D;

	public GameObject m_effect;

	private void Start()
	{
	}

	private void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			Vector3 position = m_camera2D.ScreenCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, -200f));
			m_effect.transform.localPosition = position;
			m_effect.SetActive(false);
			m_effect.SetActive(true);
		}
	}
}
