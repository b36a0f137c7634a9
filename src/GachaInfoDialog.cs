/*
 * Shows a scrolling information dialog in one of two modes: a list of titled text rows built from
 * a prefab, or one block of history text. Each Draw method counts the dialog as open, plays the in
 * animation and starts a coroutine. That coroutine waits frames until temporary BoxColliders
 * report a height, then sets the scroll area's content length from those heights. CloseDialog
 * undoes either mode based on the public m_dialogType, which neither Draw method sets, so it must
 * match the mode used. Start must have run before any Draw call.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/*
 * @brief ガチャ画面のダイアログ
 */ 
public class GachaInfoDialog : MonoBehaviour
{
	public delegate void onComplete();
	private onComplete m_closeCallback = null;


	/// <summary>
	/// One list row: the instantiated prefab, its Base, F_Title and F_Text children, and the row
	/// height measured in PrefabSetting.
	/// </summary>
	public class ContentItem {
		public GameObject m_parentsObj = null;
		public GameObject m_baseObj = null;
		public GameObject m_titleObj = null;
		public GameObject m_contentObj = null;
		
		public float m_high = 0.0f;
	}

	public enum ButtonType {
		CLOSE = 0,
	}

	public enum DialogType {
		GACHA_INFO = 0,
		HISTORY_INFO,
	}
	
	public enum AnimationType {
		WAIT = 0,
		IN,
		OUT,
		WAIT2,
	}
	
	/// <summary>
	/// Indexed by (int)AnimationType, so the entries must stay in the enum's order.
	/// </summary>
	private string[] m_animationTypeStr = new string[] {
		"DialogWait_AN",
		"DialogIn_AN",
		"DialogOut_AN",
		"DialogWait2_AN",
	};

	private Animator m_animator = null;
	private GameObject m_content = null;

	public DialogType m_dialogType = DialogType.GACHA_INFO;

	private List<ContentItem> m_contentList = null;
	private tk2dUIScrollableArea m_scrollArea = null;
	
	private TextMesh m_dialogTitleTm = null;
	
	/// <summary>
	/// Guards CloseDialog so the open count and the teardown happen once per open.
	/// </summary>
	private bool m_openFlag = false;

	private BGMEffectManager m_soundManager = null;

	private tk2dUIScrollbar m_scrollbar = null;

	private GameObject m_historyTextMeshObj = null;

	// Use this for initialization
	void Start()
	{
		InitGameObjectSetting();
	}

	private void InitGameObjectSetting()
	{
		m_soundManager = GameObject.Find("SoundManager").GetComponent<BGMEffectManager>();

		m_contentList = new List<ContentItem>();
		m_contentList.Clear();

		m_animator = GetComponent<Animator>();

		m_scrollbar = transform.FindChild("W_Dialog/ScrollArea/Scrollbar").GetComponent<tk2dUIScrollbar>();
		m_content = transform.FindChild("W_Dialog/ScrollArea/Content").gameObject;
		m_scrollArea = transform.FindChild("W_Dialog/ScrollArea").GetComponent<tk2dUIScrollableArea>();

		m_dialogTitleTm = transform.FindChild("W_Dialog/F_TitleText").GetComponent<TextMesh>();

		transform.FindChild("W_Dialog/B_DialogClose").GetComponent<tk2dUIItem>().OnClick += delegate() {
			ButtonClick(ButtonType.CLOSE);
		};

		// The same F_Text1 object is reused for every history dialog and hidden on close.
		m_historyTextMeshObj = transform.FindChild("W_Dialog/ScrollArea/Content/F_Text1").gameObject;
	}
	
	// Update is called once per frame
	void Update()
	{
	}

	private void ButtonClick(ButtonType argButtonType)
	{
		switch(argButtonType)
		{
		case ButtonType.CLOSE:
			m_soundManager.EffectAudioPlayName(GlobalManager.Instance.GetSeFilename(3), false, 100, 0);
			CloseDialog();
			break;
		}
	}

	/// <summary>
	/// CloseDialog invokes argCloseCallback in HISTORY_INFO mode without a null check, so that mode
	/// needs a non-null callback.
	/// </summary>
	public void DrawHistoryDialog(string argDialogTitle, string argTextData, onComplete argCloseCallback)
	{
		GlobalManager.Instance.g_dialogOpenCount += 1;
		m_animator.Play(m_animationTypeStr[(int)AnimationType.IN]);

		m_openFlag = true;
		m_dialogTitleTm.text = argDialogTitle;
		m_closeCallback = argCloseCallback;

		Debug.Log ("[DrawHistoryDialog] : " + argTextData);

		StartCoroutine(HistoryPrefabSetting(argTextData));
	}

	IEnumerator HistoryPrefabSetting(string argTextData)
	{
		m_historyTextMeshObj.SetActive(true);
		// Waits one frame at a time until the object is active in the hierarchy; if a parent stays
		// inactive, the coroutine gets no further.
		while(m_historyTextMeshObj.activeInHierarchy == false)
		{
			yield return null;
		}
		
		TextMesh _tmpTextMesh = m_historyTextMeshObj.GetComponent<TextMesh>();

		_tmpTextMesh.text = string.Empty;
		
		_tmpTextMesh.anchor = TextAnchor.UpperLeft;
		_tmpTextMesh.alignment = TextAlignment.Left;		
		
		m_historyTextMeshObj.transform.localPosition = new Vector3(-5.63f, -0.41f, -0.06f);
		m_historyTextMeshObj.transform.localScale = Vector3.one;
		
		_tmpTextMesh.text = argTextData;
		
		// The collider exists only to read the text's height. The loop waits until its bounds are
		// non-zero, and then the collider is destroyed.
		BoxCollider _tmpBoxCollider = m_historyTextMeshObj.AddComponent<BoxCollider>();
		while(_tmpBoxCollider.bounds.size.y <= 0.0f)
		{
			yield return null;
		}

		float _tmpHigh = 0.0f;
		_tmpHigh = _tmpBoxCollider.bounds.size.y;

		// A measured height of 3.2 gives a content length of 3.7.
		m_scrollArea.ContentLength = _tmpHigh + 0.5f;
		m_scrollbar.Value = 1.0f;

		GameObject.Destroy(_tmpBoxCollider);
	}
	
	public void DrawDialog(string argDialogTitle, string[] argItemTitle, params string[] argTextData)
	{
		GlobalManager.Instance.g_dialogOpenCount += 1;
		m_animator.Play(m_animationTypeStr[(int)AnimationType.IN]);
		m_openFlag = true;

		m_scrollbar.Value = 0.0f;
		
		m_dialogTitleTm.text = argDialogTitle;
		
		StartCoroutine(PrefabSetting(argItemTitle, argTextData));
	}
	
	/// <summary>
	/// Each iteration indexes m_contentList[i], which assumes the list was empty when the coroutine
	/// began, as CloseDialog leaves it in GACHA_INFO mode. argItemTitle needs at least as many
	/// entries as argTextData.
	/// </summary>
	IEnumerator PrefabSetting(string[] argItemTitle, params string[] argTextData)
	{
		float _tmpY = 0.0f;
		for(int i = 0; i < argTextData.Length; i++) {
			// インスタンス化
			m_contentList.Add(new ContentItem());
			
			m_contentList[i].m_parentsObj = Instantiate((GameObject)Resources.Load("Prefabs/List/PR_GachaRateList"), Vector3.zero, m_content.transform.rotation) as GameObject;
			m_contentList[i].m_parentsObj.transform.SetParent(m_content.transform);
			// The row is parked at y = 100 while it is measured and moved into place at the end of
			// the iteration.
			m_contentList[i].m_parentsObj.transform.localPosition = new Vector3(0.0f, 100.0f, 0.0f);
			m_contentList[i].m_parentsObj.transform.localScale = Vector3.one;
			
			m_contentList[i].m_baseObj = m_contentList[i].m_parentsObj.transform.FindChild("Base").gameObject;
			m_contentList[i].m_titleObj = m_contentList[i].m_parentsObj.transform.FindChild("F_Title").gameObject;
			m_contentList[i].m_contentObj = m_contentList[i].m_parentsObj.transform.FindChild("F_Text").gameObject;
			
			m_contentList[i].m_titleObj.GetComponent<TextMesh>().text = argItemTitle[i];
			m_contentList[i].m_contentObj.GetComponent<TextMesh>().text = argTextData[i];
			
			// ---------------------------------------------------------------------
			// このフレームでは当たり判定の付与が出来ないため、次のフレームを待つ
			while(m_contentList[i].m_baseObj.activeInHierarchy == false)
			{
				yield return null;
			}
			
			m_contentList[i].m_baseObj.AddComponent<BoxCollider>();
			
			while(m_contentList[i].m_baseObj.GetComponent<BoxCollider>().bounds.size.y <= 0.0f)
			{
				yield return null;
			}
			
			Vector3 _tmpCenter = new Vector3(-1.721491f, -0.571898f, -0.2f);
			Vector3 _tmpSize = new Vector3(8.096996f, 0.3514051f, 0.0f);
			// The Base collider is given a fixed center and size before its height is read below.
			m_contentList[i].m_baseObj.GetComponent<BoxCollider>().center = _tmpCenter;
			m_contentList[i].m_baseObj.GetComponent<BoxCollider>().size = _tmpSize;
			
			m_contentList[i].m_contentObj.AddComponent<BoxCollider>();
			while(m_contentList[i].m_contentObj.GetComponent<BoxCollider>().bounds.size.y <= 0.0f)
			{
				yield return null;
			}
			float _tmpHigh = 0.0f;
			// Row height is the Base height plus the text height, and _tmpY keeps the running
			// total.
			_tmpHigh = m_contentList[i].m_baseObj.GetComponent<BoxCollider>().bounds.size.y;
			_tmpHigh += m_contentList[i].m_contentObj.GetComponent<BoxCollider>().bounds.size.y;
			
			m_contentList[i].m_high = _tmpHigh;
			_tmpY += _tmpHigh;
			Debug.Log("High : " + m_contentList[i].m_high);
			
			m_contentList[i].m_baseObj.GetComponent<BoxCollider>().enabled = false;
			m_contentList[i].m_contentObj.GetComponent<BoxCollider>().enabled = false;
			
			m_contentList[i].m_parentsObj.transform.localPosition = Vector3.zero;
			// Each row sits at minus the sum of the rows above it. With heights 0.8 and 1.1, row 0
			// stays at 0 and row 1 goes to -0.8, and the content length becomes 1.9 + 0.2 = 2.1.
			if(i > 0)
			{
				m_contentList[i].m_parentsObj.transform.localPosition = new Vector3(m_contentList[i].m_parentsObj.transform.localPosition.x, 
				                                                                    -(_tmpY - m_contentList[i].m_high),
				                                                                    m_contentList[i].m_parentsObj.transform.localPosition.z);
			}
		}
		
		m_scrollArea.ContentLength = _tmpY + 0.2f;
	}
	
	public void CloseDialog()
	{

		// Calls made while the dialog is closed do nothing.
		if(m_openFlag == true)
		{
			GlobalManager.Instance.g_dialogOpenCount -= 1;
			
			m_animator.Play(m_animationTypeStr[(int)AnimationType.OUT]);
			
			switch(m_dialogType)
			{
				case DialogType.GACHA_INFO:
					// Destroys each row's prefab and empties the list, so the next DrawDialog
					// starts indexing from zero.
					for(int i = 0; i < m_contentList.Count; i++)
					{
						GameObject.Destroy(m_contentList[i].m_parentsObj);
						
						m_contentList[i].m_parentsObj = null;
						m_contentList[i].m_baseObj = null;
						m_contentList[i].m_contentObj = null;
						m_contentList[i].m_titleObj = null;
						
						m_contentList[i].m_high = 0.0f;
					}
					m_contentList.Clear();
					break;
				
				case DialogType.HISTORY_INFO:
					m_historyTextMeshObj.GetComponent<TextMesh>().text = string.Empty;
					m_historyTextMeshObj.SetActive(false);
					m_closeCallback();
					break;
			}
			
			// Both modes leave the scroll area at zero length and the scrollbar at zero.
			m_scrollArea.ContentLength = 0.0f;
			m_scrollbar.Value = 0.0f;
			m_openFlag = false;
		}
	}

	public bool GetDialogOpenFlag()
	{
		return m_openFlag;
	}
}
