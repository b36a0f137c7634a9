// Stand-in for 2D Toolkit's tk2dUIItem (a touchable UI item): its events, and SimulateClick for the host's taps.
using UnityEngine;

public class tk2dUIItem : MonoBehaviour
{
	public event System.Action OnDown;
	public event System.Action OnUp;
	public event System.Action OnClick;

	/// <summary>A tap on this item as the touch manager would give it: OnDown, OnClick, OnUp.
	/// Ignored (returns false) while the item is disabled or inactive, or the UI manager is off.</summary>
	public bool SimulateClick()
	{
		tk2dUIManager manager = tk2dUIManager.Instance;
		if (!enabled || !gameObject.activeInHierarchy) return false;
		if (manager != null && (!manager.InputEnabled || !manager.gameObject.activeInHierarchy)) return false;
		Input.s_touches = new Touch[] { new Touch { fingerId = 0, position = new Vector2(transform.position.x, transform.position.y) } };
		try
		{
			if (OnDown != null) OnDown();
			if (OnClick != null) OnClick();
			if (OnUp != null) OnUp();
		}
		finally { Input.s_touches = new Touch[0]; }
		return true;
	}
}
