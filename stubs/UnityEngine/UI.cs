// Stands in for the engine's UI (UnityEngine.UI Text/Image/Button/Slider/InputField/Dropdown..., Canvas) and UnityEngine.Events (UnityEvent).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
	public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);

	public abstract partial class UnityEventBase
	{
		protected readonly List<Delegate> m_calls = new List<Delegate>();
		public void RemoveAllListeners() { m_calls.Clear(); }
		public int GetPersistentEventCount() { return 0; }
		protected void Call(params object[] args)
		{
			foreach (Delegate d in m_calls.ToArray())
			{
				try { d.DynamicInvoke(args); }
				catch (System.Reflection.TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			}
		}
	}
	[Serializable] public partial class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { m_calls.Add(call); }
		public void RemoveListener(UnityAction call) { m_calls.Remove(call); }
		public void Invoke() { Call(); }
	}
	[Serializable] public abstract partial class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { m_calls.Add(call); }
		public void RemoveListener(UnityAction<T0> call) { m_calls.Remove(call); }
		public void Invoke(T0 arg0) { Call(arg0); }
	}
	[Serializable] public abstract partial class UnityEvent<T0, T1> : UnityEventBase
	{
		public void AddListener(UnityAction<T0, T1> call) { m_calls.Add(call); }
		public void RemoveListener(UnityAction<T0, T1> call) { m_calls.Remove(call); }
		public void Invoke(T0 arg0, T1 arg1) { Call(arg0, arg1); }
	}
}

namespace UnityEngine.EventSystems
{
	public partial class UIBehaviour : MonoBehaviour
	{
		public virtual bool IsActive() { return isActiveAndEnabled; }
	}
	public partial class EventSystem : UIBehaviour
	{
		public static EventSystem current { get; set; }
		public GameObject currentSelectedGameObject { get; private set; }
		public void SetSelectedGameObject(GameObject go) { currentSelectedGameObject = go; }
		public bool IsPointerOverGameObject() { return false; }
		public bool IsPointerOverGameObject(int pointerId) { return false; }
	}
}

namespace UnityEngine
{
	public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1, WorldSpace = 2 }
	public partial class Canvas : Behaviour
	{
		public RenderMode renderMode { get; set; }
		public Camera worldCamera { get; set; }
		public int sortingOrder { get; set; }
		public string sortingLayerName { get; set; } = "Default";
		public float planeDistance { get; set; } = 100f;
		public float scaleFactor { get; set; } = 1f;
		public bool overrideSorting { get; set; }
		public bool pixelPerfect { get; set; }
		public static void ForceUpdateCanvases() { }
	}
	public partial class CanvasGroup : Component
	{
		public float alpha { get; set; } = 1f;
		public bool interactable { get; set; } = true;
		public bool blocksRaycasts { get; set; } = true;
		public bool ignoreParentGroups { get; set; }
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;
	using UnityEngine.EventSystems;

	public partial class Graphic : UIBehaviour
	{
		public virtual Color color { get; set; } = Color.white;
		public bool raycastTarget { get; set; } = true;
		public virtual Material material { get; set; }
		public Canvas canvas { get { return GetComponentInParent<Canvas>(); } }
		public void SetAllDirty() { }
		public void SetVerticesDirty() { }
		public void SetMaterialDirty() { }
		public virtual void SetNativeSize() { }
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { Color c = color; c.a = alpha; color = c; }
		public void CrossFadeColor(Color target, float duration, bool ignoreTimeScale, bool useAlpha) { color = target; }
	}
	public partial class MaskableGraphic : Graphic { public bool maskable { get; set; } = true; }

	public enum HorizontalWrapMode { Wrap = 0, Overflow = 1 }
	public enum VerticalWrapMode { Truncate = 0, Overflow = 1 }
	public partial class Text : MaskableGraphic
	{
		public virtual string text { get; set; } = "";
		public Font font { get; set; }
		public int fontSize { get; set; } = 14;
		public FontStyle fontStyle { get; set; }
		public TextAnchor alignment { get; set; }
		public bool supportRichText { get; set; } = true;
		public bool resizeTextForBestFit { get; set; }
		public int resizeTextMinSize { get; set; } = 10;
		public int resizeTextMaxSize { get; set; } = 40;
		public float lineSpacing { get; set; } = 1f;
		public HorizontalWrapMode horizontalOverflow { get; set; }
		public VerticalWrapMode verticalOverflow { get; set; }
		public float preferredWidth { get { return text.Length * fontSize * 0.6f; } }
		public float preferredHeight { get { return fontSize * 1.2f * (1 + text.Split('\n').Length - 1); } }
	}

	public partial class Image : MaskableGraphic
	{
		public enum Type { Simple = 0, Sliced = 1, Tiled = 2, Filled = 3 }
		public enum FillMethod { Horizontal = 0, Vertical = 1, Radial90 = 2, Radial180 = 3, Radial360 = 4 }
		public enum OriginHorizontal { Left = 0, Right = 1 }
		public enum OriginVertical { Bottom = 0, Top = 1 }
		public Sprite sprite { get; set; }
		public Sprite overrideSprite { get; set; }
		public Type type { get; set; }
		public FillMethod fillMethod { get; set; }
		public float fillAmount { get { return m_fill; } set { m_fill = Mathf.Clamp01(value); } }
		float m_fill = 1f;
		public bool fillClockwise { get; set; } = true;
		public int fillOrigin { get; set; }
		public bool preserveAspect { get; set; }
		public bool fillCenter { get; set; } = true;
		public Texture mainTexture { get { return sprite != null ? sprite.texture : null; } }
	}

	public partial class RawImage : MaskableGraphic
	{
		public Texture texture { get; set; }
		public Rect uvRect { get; set; } = new Rect(0, 0, 1, 1);
	}

	public partial class Selectable : UIBehaviour
	{
		public bool interactable { get; set; } = true;
		public Graphic targetGraphic { get; set; }
		public Image image { get { return targetGraphic as Image; } set { targetGraphic = value; } }
		public virtual void Select() { }
		public bool IsInteractable() { return interactable && isActiveAndEnabled; }
	}

	public partial class Button : Selectable
	{
		[Serializable] public partial class ButtonClickedEvent : UnityEvent { }
		ButtonClickedEvent m_onClick = new ButtonClickedEvent();
		public ButtonClickedEvent onClick { get { return m_onClick; } set { m_onClick = value; } }
		// What a tap does: the listeners run when the button is active and interactable.
		public void Press() { if (IsInteractable()) m_onClick.Invoke(); }
	}

	public partial class Toggle : Selectable
	{
		[Serializable] public partial class ToggleEvent : UnityEvent<bool> { }
		bool m_on;
		public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();
		public ToggleGroup group { get; set; }
		public Graphic graphic { get; set; }
		public bool isOn { get { return m_on; } set { if (m_on == value) return; m_on = value; onValueChanged.Invoke(value); } }
	}
	public partial class ToggleGroup : UIBehaviour { public bool allowSwitchOff { get; set; } public void SetAllTogglesOff() { } public bool AnyTogglesOn() { return false; } }

	public partial class Slider : Selectable
	{
		public enum Direction { LeftToRight = 0, RightToLeft = 1, BottomToTop = 2, TopToBottom = 3 }
		[Serializable] public partial class SliderEvent : UnityEvent<float> { }
		float m_value, m_min = 0f, m_max = 1f;
		public SliderEvent onValueChanged { get; set; } = new SliderEvent();
		public Direction direction { get; set; }
		public bool wholeNumbers { get; set; }
		public float minValue { get { return m_min; } set { m_min = value; Set(m_value, false); } }
		public float maxValue { get { return m_max; } set { m_max = value; Set(m_value, false); } }
		public float value { get { return m_value; } set { Set(value, true); } }
		public float normalizedValue { get { return Mathf.Approximately(m_min, m_max) ? 0 : Mathf.InverseLerp(m_min, m_max, m_value); } set { value = Mathf.Lerp(m_min, m_max, value); } }
		void Set(float v, bool notify)
		{
			v = Mathf.Clamp(v, Math.Min(m_min, m_max), Math.Max(m_min, m_max));
			if (wholeNumbers) v = Mathf.Round(v);
			if (m_value == v) return;
			m_value = v;
			if (notify) onValueChanged.Invoke(v);
		}
	}

	public partial class Scrollbar : Selectable
	{
		[Serializable] public partial class ScrollEvent : UnityEvent<float> { }
		float m_value;
		public ScrollEvent onValueChanged { get; set; } = new ScrollEvent();
		public float size { get; set; } = 0.2f;
		public int numberOfSteps { get; set; }
		public float value { get { return m_value; } set { float v = Mathf.Clamp01(value); if (v == m_value) return; m_value = v; onValueChanged.Invoke(v); } }
	}

	public partial class ScrollRect : UIBehaviour
	{
		[Serializable] public partial class ScrollRectEvent : UnityEvent<Vector2> { }
		public ScrollRectEvent onValueChanged { get; set; } = new ScrollRectEvent();
		public bool horizontal { get; set; } = true;
		public bool vertical { get; set; } = true;
		public float horizontalNormalizedPosition { get; set; }
		public float verticalNormalizedPosition { get; set; } = 1f;
		public Vector2 normalizedPosition { get { return new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition); } set { horizontalNormalizedPosition = value.x; verticalNormalizedPosition = value.y; } }
		public Vector2 velocity { get; set; }
		public void StopMovement() { velocity = Vector2.zero; }
	}

	public partial class InputField : Selectable
	{
		public enum ContentType { Standard = 0, Autocorrected = 1, IntegerNumber = 2, DecimalNumber = 3, Alphanumeric = 4, Name = 5, EmailAddress = 6, Password = 7, Pin = 8, Custom = 9 }
		public enum InputType { Standard = 0, AutoCorrect = 1, Password = 2 }
		public enum CharacterValidation { None = 0, Integer = 1, Decimal = 2, Alphanumeric = 3, Name = 4, EmailAddress = 5 }
		public enum LineType { SingleLine = 0, MultiLineSubmit = 1, MultiLineNewline = 2 }
		[Serializable] public partial class OnChangeEvent : UnityEvent<string> { }
		[Serializable] public partial class SubmitEvent : UnityEvent<string> { }
		string m_text = "";
		public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
		[Obsolete] public OnChangeEvent onValueChange { get { return onValueChanged; } set { onValueChanged = value; } }
		public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
		public int characterLimit { get; set; }
		public ContentType contentType { get; set; }
		public InputType inputType { get; set; }
		public CharacterValidation characterValidation { get; set; }
		public LineType lineType { get; set; }
		public TouchScreenKeyboardType keyboardType { get; set; }
		public bool readOnly { get; set; }
		public bool multiLine { get { return lineType != LineType.SingleLine; } }
		public bool isFocused { get; private set; }
		public bool shouldHideMobileInput { get; set; }
		public Text textComponent { get; set; }
		public Graphic placeholder { get; set; }
		public int caretPosition { get; set; }
		public char asteriskChar { get; set; } = '*';
		// Setting the text (code or the Player's `type`) tells onValueChanged, as the engine does.
		public string text
		{
			get { return m_text; }
			set
			{
				string v = value ?? "";
				if (characterLimit > 0 && v.Length > characterLimit) v = v.Substring(0, characterLimit);
				if (v == m_text) return;
				m_text = v;
				if (textComponent != null) textComponent.text = v;
				onValueChanged.Invoke(v);
			}
		}
		public void ActivateInputField() { isFocused = true; }
		public void DeactivateInputField() { isFocused = false; }
		public void ForceLabelUpdate() { }
		// What typing then leaving the field does: set the text, then onEndEdit.
		public void Type(string s) { text = s; onEndEdit.Invoke(m_text); }
	}

	public partial class Dropdown : Selectable
	{
		public partial class OptionData
		{
			public string text { get; set; }
			public Sprite image { get; set; }
			public OptionData() { }
			public OptionData(string text) { this.text = text; }
			public OptionData(Sprite image) { this.image = image; }
			public OptionData(string text, Sprite image) { this.text = text; this.image = image; }
		}
		[Serializable] public partial class DropdownEvent : UnityEvent<int> { }
		int m_value;
		public List<OptionData> options { get; set; } = new List<OptionData>();
		public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();
		public Text captionText { get; set; }
		public Image captionImage { get; set; }
		public Text itemText { get; set; }
		public int value
		{
			get { return m_value; }
			set
			{
				int v = options.Count == 0 ? 0 : Mathf.Clamp(value, 0, options.Count - 1);
				if (v == m_value) return;
				m_value = v;
				RefreshShownValue();
				onValueChanged.Invoke(v);
			}
		}
		public void RefreshShownValue() { if (captionText != null && m_value < options.Count) captionText.text = options[m_value].text; }
		public void AddOptions(List<OptionData> o) { options.AddRange(o); RefreshShownValue(); }
		public void AddOptions(List<string> o) { foreach (string s in o) options.Add(new OptionData(s)); RefreshShownValue(); }
		public void AddOptions(List<Sprite> o) { foreach (Sprite s in o) options.Add(new OptionData(s)); RefreshShownValue(); }
		public void ClearOptions() { options.Clear(); m_value = 0; RefreshShownValue(); }
		public void Show() { }
		public void Hide() { }
	}

	public partial class Mask : UIBehaviour { public bool showMaskGraphic { get; set; } = true; }
	public partial class Outline : UIBehaviour { public Color effectColor { get; set; } = Color.black; public Vector2 effectDistance { get; set; } }
	public partial class Shadow : UIBehaviour { public Color effectColor { get; set; } = Color.black; public Vector2 effectDistance { get; set; } }
	public partial class CanvasScaler : UIBehaviour
	{
		public enum ScaleMode { ConstantPixelSize = 0, ScaleWithScreenSize = 1, ConstantPhysicalSize = 2 }
		public ScaleMode uiScaleMode { get; set; }
		public Vector2 referenceResolution { get; set; } = new Vector2(800, 600);
		public float matchWidthOrHeight { get; set; }
	}
	public partial class GraphicRaycaster : UIBehaviour { }
	public partial class LayoutElement : UIBehaviour { public float preferredWidth { get; set; } public float preferredHeight { get; set; } }
	public partial class ContentSizeFitter : UIBehaviour { }
	public partial class HorizontalLayoutGroup : UIBehaviour { public float spacing { get; set; } }
	public partial class VerticalLayoutGroup : UIBehaviour { public float spacing { get; set; } }
	public partial class GridLayoutGroup : UIBehaviour { public Vector2 cellSize { get; set; } public Vector2 spacing { get; set; } }
}

namespace UnityEngine
{
	public enum TouchScreenKeyboardType { Default = 0, ASCIICapable = 1, NumbersAndPunctuation = 2, URL = 3, NumberPad = 4, PhonePad = 5, NamePhonePad = 6, EmailAddress = 7 }
	public partial class TouchScreenKeyboard
	{
		public string text { get; set; } = "";
		public bool active { get; set; }
		public bool done { get { return true; } }
		public bool wasCanceled { get { return false; } }
		public static bool hideInput { get; set; }
		public static bool isSupported { get { return true; } }
		public static TouchScreenKeyboard Open(string text) { return new TouchScreenKeyboard { text = text }; }
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type) { return Open(text); }
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type, bool autocorrection, bool multiline, bool secure) { return Open(text); }
	}
}
