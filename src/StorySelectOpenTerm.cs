/*
 * Drives one story entry in the story select list. A scene script sets the entry's title,
 * condition, progress count, reward, new mark and whether it shows the story or the movie layout.
 * A button click then reports the entry back to StorySelectScene. Both SetState and SetUnit switch
 * the not-open cover, so whichever runs last decides it. A click is passed on only while that
 * cover is hidden, together with the flags stored by SetState, SetReward and SetMovieIcon.
 */
using UnityEngine;

public class StorySelectOpenTerm : MonoBehaviour {

	private StorySelectScene	m_mainScript;

	private int		m_ObjectNumber = 0;
	private int		m_storyID = 0;
	private bool	m_newFlag;
	private bool	m_movieFlag;
	private bool	m_itemFlag;

	private GameObject	m_newImageObj;
	private GameObject	m_notOpenObj;
	private GameObject	m_openConditionObj;
	private GameObject	m_achievedrateObj;
	private GameObject	m_movieIconObj;
	private GameObject	m_RewardTextObj;
	private GameObject	m_buttonUpObj;
	private GameObject	m_base2Obj;
	private GameObject	m_base2UpObj;

	private TextMesh	m_titleTm;
	private TextMesh	m_conditionTm;
	private TextMesh	m_unitTm;
	private TextMesh	m_RewardTm;
	private TextMesh	m_RewardTextTm;

	private tk2dUIItem	m_button;

	private string		m_objBaseName = "PR_OpenTermsSelect";



	/// <summary>
	/// Awake runs before OnEnable on the same object, so m_button is found before the click handler
	/// is attached. Each child is looked up by path, so a missing or renamed child throws here.
	/// </summary>
	void Awake() {
		m_mainScript = GameObject.Find("Scripts").GetComponent<StorySelectScene>();

		// The entry number is the object name with the base name removed: PR_OpenTermsSelect3
		// gives 3. Any other leftover text, or none at all, makes Convert.ToInt32 throw.
		m_ObjectNumber = System.Convert.ToInt32( transform.name.Replace( m_objBaseName, string.Empty ) );

		m_newImageObj = transform.FindChild("S_MenuNew").gameObject;
		m_notOpenObj = transform.FindChild("S_Notopen").gameObject;

		m_openConditionObj = transform.FindChild("F_OpenCondition").gameObject;
		m_achievedrateObj = transform.FindChild("F_Achievedrate").gameObject;
		m_movieIconObj = transform.FindChild("S_MovieIcon").gameObject;
		m_RewardTextObj = transform.FindChild("F_RewardText").gameObject;
		m_buttonUpObj = transform.FindChild("B_Button/Up").gameObject;
		m_base2Obj = transform.FindChild("B_Button/Down/Base/Base2").gameObject;
		m_base2UpObj = transform.FindChild("B_Button/Up/Base/Base2").gameObject;

		m_titleTm		= transform.FindChild("F_StoryTitle").GetComponent<TextMesh>();
		m_conditionTm	= transform.FindChild("F_ConditionText").GetComponent<TextMesh>();
		m_unitTm		= transform.FindChild("F_Unit").GetComponent<TextMesh>();
		// This reads the same F_RewardText child as m_RewardTextObj. This field sets the text, and
		// the other shows or hides the child.
		m_RewardTm		= transform.FindChild("F_RewardText").GetComponent<TextMesh>();
		m_button		= transform.FindChild("B_Button").GetComponent<tk2dUIItem>();
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// The handler is attached on enable and removed on disable, so a disabled entry ignores clicks
	/// and re-enabling does not attach it twice.
	/// </summary>
	void OnEnable()
	{
		m_button.OnClick += OpenTermsSelectEvent;
	}

	void OnDisable()
	{
		m_button.OnClick -= OpenTermsSelectEvent;
	}

	void OpenTermsSelectEvent() {
		
		// activeInHierarchy is also false when a parent is inactive, so the cover counts as hidden
		// then too.
		if( !m_notOpenObj.activeInHierarchy ) {
			Debug.Log("Object Number : " + m_ObjectNumber );
			// The branches make the third argument equal to m_newFlag && m_itemFlag. A new entry
			// with an item reward passes true, a new entry without one passes false, and an entry
			// that is not new passes false.
			if( m_newFlag ) {
				if( m_itemFlag ) {
					m_mainScript.SelectOpenTermsEvent( m_ObjectNumber, m_storyID, m_newFlag, m_movieFlag );
				}
				else {
					m_mainScript.SelectOpenTermsEvent( m_ObjectNumber, m_storyID, m_itemFlag, m_movieFlag );
				}
			}
			else {
				m_mainScript.SelectOpenTermsEvent( m_ObjectNumber, m_storyID, m_newFlag, m_movieFlag );
			}
		}
		else {
			Debug.Log("Object Number : " + m_ObjectNumber + " not open." );
		}
	}

	public void SetStoryID(int argID) {
		m_storyID = argID;
	}

	public void SetNewImage( bool argFlag ) {
		m_newImageObj.SetActive( argFlag );
	}


	/// <summary>
	/// State 1 means new: the new mark is shown and the cover hidden. State 2 hides the cover
	/// without a mark. Any other value leaves the cover shown and the mark hidden. m_newFlag is
	/// true only for state 1.
	/// </summary>
	public void SetState(int state) {
		m_notOpenObj.SetActive( true );
		m_newImageObj.SetActive( false );

		m_newFlag = false;
		if(state == 1)	{
			m_newImageObj.SetActive( true );
			m_notOpenObj.SetActive( false );
			m_newFlag = true;
		}
		else if(state == 2) {
			m_notOpenObj.SetActive( false );
		}
	}

	public void SetAchive(string text)
	{
		// The TextMesh is looked up on each call instead of being kept in a field like the other
		// texts.
		m_achievedrateObj.GetComponent<TextMesh>().text = text;
	}

	public void SetTitle( string argTitle ) {
		m_titleTm.text = argTitle;
	}

	public void SetCondition( string argCondition ) {
		Debug.Log("[SetCondition] : " + argCondition);
		m_conditionTm.text = argCondition;
	}

	//開放する為の条件
	public void SetUnit( int argNowNumber, int argMaxNumber ) {
		m_unitTm.text = argNowNumber + "/" + argMaxNumber;
		

		// The cover is hidden only when the counts are equal: 5/5 hides it, while 3/5 and 6/5 show
		// it. This overrides what SetState set.
		if(argNowNumber == argMaxNumber)
		{
			m_notOpenObj.SetActive( false );
		}
		else
		{
			m_notOpenObj.SetActive( true );
		}

	}
	//開放後の報酬
	public void SetReward( ItemData argItemData ) {
		// A null item clears the reward text and the item flag.
		if( null != argItemData ) {
			if( argItemData.idIn != string.Empty && argItemData.idIn != null ) {
				// TextData[9] is a format string, filled with idIn as {0} and idIgu as {1}. An
				// empty or null idIn gives no reward text.
				m_RewardTm.text = string.Format( StorySelectTextData.TextData[9], argItemData.idIn, argItemData.idIgu );
			}
			else {
				m_RewardTm.text = string.Empty;
			}

			// m_itemFlag is read at click time, where it decides the third argument for new
			// entries.
			if( argItemData.idIi > 0 ) {
				m_itemFlag = true;
			}
			else {
				m_itemFlag = false;
			}
		}
		else {
			m_RewardTm.text = string.Empty;
			m_itemFlag = false;
		}
	}
	//ムービー再生する為のマーク
	public void SetMovieIcon(int argFlag) {
		// 0 selects the story layout. Any other value selects the movie layout, which hides the
		// condition, the achievement rate, the reward and the button's Up and Base2 parts, and
		// sets m_movieFlag for the click.
		if(argFlag == 0)
		{
			m_movieFlag = false;
			m_movieIconObj.SetActive(false);
			//ストーリー
			m_openConditionObj.SetActive(true);		//開放条件
			m_achievedrateObj.SetActive(true);		//達成率
			m_RewardTextObj.SetActive(true);		//開放後の報酬
			m_buttonUpObj.SetActive(true);
			m_base2Obj.SetActive(true);
			m_base2UpObj.SetActive(true);
		}
		else
		{
			//ムービー
			m_movieFlag = true;
			m_movieIconObj.SetActive(true);
			m_openConditionObj.SetActive(false);	//開放条件
			m_achievedrateObj.SetActive(false);		//達成率
			m_RewardTextObj.SetActive(false);		//開放後の報酬
			m_buttonUpObj.SetActive(false);
			m_base2Obj.SetActive(false);
			m_base2UpObj.SetActive(false);
		}
	}
}
