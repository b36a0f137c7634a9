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
		if (!SimulatePress()) return false;
		SimulateRelease();
		return true;
	}

	/// <summary>A touch put down on this item (OnDown) and held: Input.touches holds it until SimulateRelease. Ignored as SimulateClick is.</summary>
	public bool SimulatePress()
	{
		tk2dUIManager manager = tk2dUIManager.Instance;
		if (!enabled || !gameObject.activeInHierarchy) return false;
		if (manager != null && (!manager.InputEnabled || !manager.gameObject.activeInHierarchy)) return false;
		Input.s_touches = new Touch[] { new Touch { fingerId = 0, position = new Vector2(transform.position.x, transform.position.y) } };
		if (OnDown != null) OnDown();
		return true;
	}

	/// <summary>The held touch moved by delta (screen points).</summary>
	public void SimulateSlide(Vector2 delta) { Input.s_touches[0].position += delta; }

	/// <summary>The held touch lifted: OnClick, OnUp (the touch is still in Input.touches while they run).</summary>
	public void SimulateRelease()
	{
		try
		{
			if (OnClick != null) OnClick();
			if (OnUp != null) OnUp();
		}
		finally { Input.s_touches = new Touch[0]; }
	}
}
