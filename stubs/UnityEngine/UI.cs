// Stands in for the engine's UI (UnityEngine.UI Text/Image/Button/Slider/InputField/Dropdown) and UnityEngine.Events (UnityEvent).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public abstract partial class UnityEventBase
	{
		protected readonly List<Delegate> m_calls = new List<Delegate>();
		public void RemoveAllListeners() { m_calls.Clear(); }
	}
	[Serializable] public partial class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { m_calls.Add(call); }
		// A listener that throws is logged; the others still run.
		public void Invoke()
		{
			foreach (Delegate d in m_calls.ToArray())
			{
				try { ((UnityAction)d)(); }
				catch (Exception e) { Debug.LogException(e); }
			}
		}
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public partial class Graphic : MonoBehaviour
	{
		public Color color { get; set; } = Color.white;
	}

	public partial class Text : Graphic
	{
		public string text { get; set; } = "";
	}

	public partial class Image : Graphic
	{
		float m_fill = 1f;
		public Sprite sprite { get; set; }
		public float fillAmount { get { return m_fill; } set { m_fill = Mathf.Clamp01(value); } }
	}

	public partial class Selectable : MonoBehaviour
	{
		public bool interactable { get; set; } = true;
	}

	public partial class Button : Selectable
	{
		[Serializable] public partial class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
	}

	public partial class Slider : Selectable
	{
		float m_value;
		/// <summary>
		/// This stub has no minValue or maxValue, so the value is always clamped to 0..1. Unity
		/// clamps to those two bounds, which default to 0 and 1.
		/// </summary>
		public float value { get { return m_value; } set { m_value = Mathf.Clamp01(value); } }
	}

	public partial class InputField : Selectable
	{
		string m_text = "";
		public string text { get { return m_text; } set { m_text = value ?? ""; } }
	}

	public partial class Dropdown : Selectable
	{
		public partial class OptionData
		{
			public string text { get; set; }
			public OptionData() { }
			public OptionData(string text) { this.text = text; }
		}
		int m_value;
		public List<OptionData> options { get; set; } = new List<OptionData>();
		// Kept within the options; a dropdown with no options known (its asset isn't here) keeps what is set.
		public int value { get { return m_value; } set { m_value = options.Count == 0 ? value : Mathf.Clamp(value, 0, options.Count - 1); } }
	}
}
