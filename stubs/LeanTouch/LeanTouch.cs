// Stand-in for Lean Touch's LeanTouch and LeanFinger: the static finger events, raised by the host's Simulate* calls.
using UnityEngine;

namespace Lean
{
	public class LeanFinger
	{
		public Vector2 ScreenPosition;
		public Vector2 LastScreenPosition;
		public Vector2 StartScreenPosition;

		public Vector2 DeltaScreenPosition { get { return ScreenPosition - LastScreenPosition; } }
		public Vector2 SwipeDelta { get { return ScreenPosition - StartScreenPosition; } }
	}

	public class LeanTouch : MonoBehaviour
	{
		public static LeanTouch Instance;

		public static System.Action<LeanFinger> OnFingerDown;
		public static System.Action<LeanFinger> OnFingerTap;
		public static System.Action<LeanFinger> OnFingerDrag;
		public static System.Action<LeanFinger> OnFingerSwipe;

		void OnEnable() { Instance = this; }

		/// <summary>Touch input is off while the scene's LeanTouch object is inactive (fades switch it off).</summary>
		private static bool Listening { get { return Instance == null || Instance.gameObject.activeInHierarchy; } }

		/// <summary>A tap at a screen position: OnFingerDown, then OnFingerTap.</summary>
		public static bool SimulateTap(Vector2 screenPosition)
		{
			if (!Listening) return false;
			LeanFinger finger = new LeanFinger { ScreenPosition = screenPosition, LastScreenPosition = screenPosition, StartScreenPosition = screenPosition };
			if (OnFingerDown != null) OnFingerDown(finger);
			if (OnFingerTap != null) OnFingerTap(finger);
			return true;
		}

		/// <summary>A finger moved by delta in one frame (OnFingerDrag).</summary>
		public static bool SimulateDrag(Vector2 start, Vector2 delta)
		{
			if (!Listening) return false;
			LeanFinger finger = new LeanFinger { StartScreenPosition = start, LastScreenPosition = start, ScreenPosition = start + delta };
			if (OnFingerDrag != null) OnFingerDrag(finger);
			return true;
		}

		/// <summary>A finger put down at start and lifted at start + delta quickly (OnFingerSwipe).</summary>
		public static bool SimulateSwipe(Vector2 start, Vector2 delta)
		{
			if (!Listening) return false;
			LeanFinger finger = new LeanFinger { StartScreenPosition = start, LastScreenPosition = start + delta, ScreenPosition = start + delta };
			if (OnFingerSwipe != null) OnFingerSwipe(finger);
			return true;
		}
	}
}
