// Stand-in for 2D Toolkit's tk2dCamera and its resolution override settings.
using UnityEngine;

public class tk2dCameraResolutionOverride
{
	public enum AutoScaleMode { None, FitWidth }
	public AutoScaleMode autoScaleMode = AutoScaleMode.None;
}

public class tk2dCamera : MonoBehaviour
{
	private tk2dCameraResolutionOverride m_override = new tk2dCameraResolutionOverride();

	public tk2dCameraResolutionOverride CurrentResolutionOverride { get { return m_override; } }

	/// <summary>The engine camera this one drives (on the same object).</summary>
	public Camera ScreenCamera
	{
		get
		{
			Camera cam = GetComponent<Camera>();
			return cam != null ? cam : gameObject.AddComponent<Camera>();
		}
	}
}
