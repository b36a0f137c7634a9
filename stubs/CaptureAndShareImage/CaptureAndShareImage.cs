// Stand-in for the screenshot-and-share plug-in (CaptureAndShareImage): no screen and no share sheet here, so Shoot only logs.
using UnityEngine;

public class CaptureAndShareImage : MonoBehaviour
{

	public void Shoot()
	{
		Debug.Log("CaptureAndShareImage.Shoot: share not available");
	}
}
