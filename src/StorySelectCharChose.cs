/*
 * Drives one entry of the story select list. Awake parses the entry's number from its GameObject
 * name and caches its child objects, and the button is bound only while the object is enabled. A
 * click on an opened entry passes the entry number and the stored character number to
 * m_selectCallback if one is set, otherwise to StorySelectScene. Icon loading reports back the
 * same way, through m_callback or DrawCharIconEvent.
 */
using UnityEngine;
using System;

public class StorySelectCharChose : MonoBehaviour {
	
	// メインオブジェクトのスクリプト
	private StorySelectScene m_mainScript;

	/************************
	デリゲート定義
	************************/		
		
	public delegate void onCompleteDele_1(int argIndex);
	public delegate void onCompleteDele_2(int argObjectNum, int argCharNum);
		
	/************************
	デリゲート定義(終)
	************************/	

	public onCompleteDele_1 m_callback;
	public onCompleteDele_2 m_selectCallback;
	
	private int m_ObjectNumber;
	/// <summary>
	/// Awake strips this prefix from the object's name and parses the rest, so
	/// "PR_IdolStorySelect3" gives 3; a name whose remainder is not a number makes Awake throw.
	/// </summary>
	private string m_objBaseName = "PR_IdolStorySelect";
	private int m_charNumber = 0;

	// 各オブジェクト
	private GameObject m_newImageObj;
	private GameObject m_notOpenObj;
	public GameObject m_idolIconObj;
	public IdolIconManager m_idolIconScript;
	private TextMesh m_idolNameTm;
	private TextMesh m_storyNumberTm;
	private tk2dUIItem m_button;
	private GameObject m_storyTextObj;
	
	// Use this for initialization
	void Awake () {
	
		// メインオブジェクトのスクリプトを取得
		m_mainScript = GameObject.Find("Scripts").GetComponent<StorySelectScene>();
		// オブジェクト番号取得
		m_ObjectNumber = System.Convert.ToInt32(transform.name.Replace(m_objBaseName, string.Empty));
		
		m_newImageObj = transform.FindChild("S_MenuNew").gameObject;
		m_notOpenObj = transform.FindChild("S_Notopen").gameObject;
		m_idolNameTm = transform.FindChild ("F_IdolName").GetComponent<TextMesh>();
		m_storyNumberTm = transform.FindChild("F_StoryNumber").GetComponent<TextMesh>();
		m_button = transform.FindChild("B_Button").GetComponent<tk2dUIItem>();
		m_storyTextObj = transform.FindChild("F_Story").gameObject;
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	// タッチイベントバインド
	void OnEnable() {
		
		// Awake runs before OnEnable, so m_button is already set here. Removing the handler in
		// OnDisable keeps repeated enables from adding it twice.
		m_button.OnClick += CharacterSelectEvent;
	}

	// タッチイベントアンバインド
	void OnDisable() {
		
		m_button.OnClick -= CharacterSelectEvent;
	}
	
	// キャラ選択スクリプトのコール
	private void CharacterSelectEvent()
	{
		// The not-open overlay blocks selection; it is shown after SetNotOpenImage(false).
		if(!m_notOpenObj.activeInHierarchy)
		{
			Debug.Log("Object Number : " + m_ObjectNumber);
			if(m_selectCallback != null)
			{
				// A set m_selectCallback replaces the scene call entirely.
				m_selectCallback(m_ObjectNumber, m_charNumber);
			}else{
				// 各対象オブジェクトの呼び出し
				m_mainScript.SelectCharacterEvent(m_ObjectNumber, m_charNumber);
			}
		}
		else
		{
			Debug.Log("Object Number : " + m_ObjectNumber + " not open.");
		}
	}
	
	public void SetCharIconLoad(int argCharNumber)
	{
		Debug.Log("SetCharIconLoad : " + argCharNumber);
		
		m_idolIconScript.Init();
		// Init runs for every value, but a number of 0 or below loads nothing, so
		// LoadCharIconEvent is not reached.
		if(argCharNumber>0)
		{
			m_idolIconScript.LoadIcon(argCharNumber, LoadCharIconEvent);
		}
	}
	
	private void LoadCharIconEvent()
	{
		Debug.Log("[LoadCharIconEvent] : " + m_ObjectNumber);
		if(m_callback != null)
		{
			m_callback(m_ObjectNumber);
		}else{
			// 各対象オブジェクトの呼び出し
			m_mainScript.DrawCharIconEvent(m_ObjectNumber);
		}
	}
	
	public void SetNewImage(bool argFlag)
	{
		m_newImageObj.SetActive(argFlag);
	}
	
	public void SetNotOpenImage(bool argFlag)
	{
		// オブジェクトの表示・非表示処理
		if(argFlag)
		{
			// The flag means opened: true hides the overlay and allows selection, while false
			// shows the overlay.
			m_notOpenObj.SetActive(false);
		}
		else
		{
			m_notOpenObj.SetActive(true);
		}
	}
	
	public void SetIdolName(string argIdolName)
	{
		m_idolNameTm.text = argIdolName;
	}
	
	public void SetStoryNumber(int argStoryNumber)
	{
		// -1 clears the number and hides the story text; any other value, for example 5, shows "5"
		// followed by the CHART_ROUND text.
		if(argStoryNumber != -1)
		{
			m_storyNumberTm.text = "" + argStoryNumber +
									StorySelectTextData.TextData[(int)StorySelectTextData.StorySelectTextIndex.CHART_ROUND];
			m_storyTextObj.SetActive(true);
		}
		else
		{
			m_storyNumberTm.text = "";
			m_storyTextObj.SetActive(false);
		}
	}
	
	public void SetCharNumber(int argCharNumber)
	{
		// This number is passed along with the entry number when the entry is selected.
		m_charNumber = argCharNumber;
	}
	
	public int GetCharNumber()
	{
		return m_charNumber;
	}
	
	// Method activated when callback is set with this class.
	public void SetCallback(onCompleteDele_1 argCallback){
		m_callback = argCallback;
	}
	
	// Method activated when callback select is set with this class.
	public void SetSelectCallback(onCompleteDele_2 argSelectCallback){
		m_selectCallback = argSelectCallback;
	}
}
