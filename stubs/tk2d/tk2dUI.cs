// Stand-in for 2D Toolkit's UI controls (tk2dUIManager, tk2dUIProgressBar, tk2dUIScrollableArea, tk2dUIScrollbar): keep their values.
using UnityEngine;

public class tk2dUIManager : MonoBehaviour
{
	private static tk2dUIManager m_instance;
	public bool InputEnabled = true;
	public bool UseMultiTouch = false;

	/// <summary>The manager in the loaded scenes, or null.</summary>
	public static tk2dUIManager Instance
	{
		get
		{
			if (m_instance == null) m_instance = (tk2dUIManager)FindObjectOfType(typeof(tk2dUIManager));
			return m_instance;
		}
	}

	void Awake() { if (m_instance == null) m_instance = this; }
}

public class tk2dUIProgressBar : MonoBehaviour
{
	public float Value;
}

public class tk2dUIScrollbar : MonoBehaviour
{
	public float Value;
	public void SetScrollPercentWithoutEvent(float newScrollPercent) { Value = Mathf.Clamp01(newScrollPercent); }
}

public class tk2dUIScrollableArea : MonoBehaviour
{
	public float ContentLength;
	private GameObject m_contentContainer;
	private tk2dUIScrollbar m_scrollBar;

	/// <summary>The moving content; the scene asset would hold it, here it is a child made on first use.</summary>
	public GameObject contentContainer
	{
		get { if (m_contentContainer == null) m_contentContainer = Part("contentContainer"); return m_contentContainer; }
		set { m_contentContainer = value; }
	}

	public tk2dUIScrollbar scrollBar
	{
		get
		{
			if (m_scrollBar == null)
			{
				GameObject part = Part("scrollBar");
				m_scrollBar = part.GetComponent<tk2dUIScrollbar>();
				if (m_scrollBar == null) m_scrollBar = part.AddComponent<tk2dUIScrollbar>();
			}
			return m_scrollBar;
		}
		set { m_scrollBar = value; }
	}

	private GameObject Part(string partName)
	{
		Transform t = transform.Find(partName);
		if (t != null) return t.gameObject;
		GameObject go = new GameObject(partName);
		go.transform.SetParent(transform, false);
		return go;
	}
}
