/*
 * Plays a rank-up result scene. It builds the response from the global JSON data, creates three
 * item icons and a 2D character under the center object, and keeps that object hidden until all of
 * them have loaded. Start launches LoadCheck, which shows the scene about one second after loading
 * finishes and plays a sound effect and a voice line. Update watches the center Animator: a click
 * before the loop state jumps straight to it. Once the loop state is reached, Update starts
 * DialogCheckLoop, and after that coroutine sets END, a click fades to the "Idol" scene.
 */
using UnityEngine;
using System.Collections;

public class IdolTestEffectScene : MonoBehaviour {

	/// <summary>
	/// The state only moves forward (NON, OPEN, END, STOP), so the dialog coroutine starts once and
	/// the scene change is requested once.
	/// </summary>
	private enum DialogState{
		NON = 0	,
		OPEN		,
		END			,
		STOP
	}

	private const int ITEM_MAX = 3;


	private IdolRankupUpdateResponse	m_idolRankupResponse;
	private int							m_itemLoadNum;

	public GameObject	m_centerBaseObj;
	public GameObject	m_leftBaseObj;
	public GameObject	m_rightBaseObj;
	private GameObject[] m_itemIconBase;
	private GameObject[] m_itemIcon;
	private GameObject	m_2DcharObj;

	private bool		m_dialogOpenFlg;
	private BGMEffectManager m_soundManager;
	private int m_dialogState;

	public GameObject m_dialog0210;


	// Use this for initialization
	void Start () {

		m_soundManager = GameObject.Find ("SoundManager").GetComponent<BGMEffectManager> ();
		Debug.Log ("jsonData = " + GlobalManager.Instance.g_jsonData["ideuresIl"]);

		m_dialogState = (int)DialogState.NON;

		m_idolRankupResponse = new IdolRankupUpdateResponse();
		m_idolRankupResponse.setData( GlobalManager.Instance.g_jsonData );

		m_itemLoadNum = 0;

		GameObject item_prefab = (GameObject)Resources.Load( "Prefabs/Icon/PR_ItemIcon" );
		m_itemIconBase = new GameObject[ITEM_MAX];
		m_itemIcon = new GameObject[ITEM_MAX];
		// Slot i uses child "Item0" + (i + 1), i.e. Item01 to Item03, and icon data ideresUil[i],
		// so ideresUil needs at least ITEM_MAX entries.
		for( int i = 0; i < ITEM_MAX ; i++ ){
			m_itemIconBase[i] = m_centerBaseObj.transform.FindChild("Item0" + (i + 1) ).gameObject;
			m_itemIcon[i] = Instantiate( item_prefab ) as GameObject;
			m_itemIcon[i].name = "PR_ItemIcon";
			m_itemIcon[i].transform.SetParent( m_itemIconBase[i].transform );
			m_itemIcon[i].transform.localPosition = new Vector3(0,0,-2);
			m_itemIcon[i].GetComponent<ItemIconManager>().Init( false );
			m_itemIcon[i].GetComponent<ItemIconManager>().LoadIcon(m_idolRankupResponse.ideresUil[i],null,false);
			// Counts the icons created; LoadCheck polls only this many.
			m_itemLoadNum++;
		}
		m_2DcharObj = new GameObject();
		m_2DcharObj.transform.parent = m_centerBaseObj.transform.FindChild("Character").transform;
		m_2DcharObj.transform.localPosition = new Vector3(0, 0, -10);
		m_2DcharObj.layer = LayerMask.NameToLayer( "UI" );
		m_2DcharObj.name = "IdolTest_Character";
		m_2DcharObj.AddComponent<Char2DManager>();
		m_2DcharObj.GetComponent<Char2DManager>().Init(m_idolRankupResponse.ideuresIl,1,0);

		m_dialog0210 = m_centerBaseObj.transform.parent.FindChild( "Dialog/Dialog_0210" ).gameObject;

		this.StartCoroutine( "LoadCheck" );
		AnimatorStateInfo anim_info = m_centerBaseObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
		Debug.Log( "IdolTestDirection_AN = " + anim_info.IsName( "IdolTestDirection_AN" ) );
		Debug.Log( "IdolTestDirection_02_AN = " + anim_info.IsName( "IdolTestDirection_02_AN" ) );
		Debug.Log( "IdolTestDirection_Loop_AN = " + anim_info.IsName( "IdolTestDirection_Loop_AN" ) );
	}
	
	// Update is called once per frame
	void Update () {
		if (m_centerBaseObj.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName ("IdolTestDirection_Loop_AN")) {
			if (m_dialogState == (int)DialogState.NON) {
				this.StartCoroutine ("DialogCheckLoop");
				m_dialogState = (int)DialogState.OPEN;
			} 
			else if (m_dialogState == (int)DialogState.END) {
				if (Input.GetKeyDown (KeyCode.Mouse0)) {
					FadeInOut.SceneChangeWaitFlagSetting (true);
					FadeInOut.LoadSceneFade ("Idol", 0.5f, Color.white);
					m_dialogState = (int)DialogState.STOP;
				}
			}
		} else {
			if (Input.GetKeyDown (KeyCode.Mouse0)) {
				m_centerBaseObj.GetComponent<Animator> ().Play ("IdolTestDirection_Loop_AN");
			}
		}
	}

	IEnumerator LoadCheck()
	{
		m_centerBaseObj.SetActive( false );
		// Waits frame by frame until the character's Char2DManager reports m_settingFlag.
		while( !m_2DcharObj.GetComponent<Char2DManager>().m_settingFlag ){
			yield return 0;
		}
		bool iconLoadCheck = false;
		// Rechecks every icon each frame; one unfinished icon makes the whole check wait another
		// frame.
		while( !iconLoadCheck ){
			yield return null;
			iconLoadCheck = true;
			for( int i = 0; i < m_itemLoadNum; i++ ){
				if( !m_itemIcon[i].GetComponent<ItemIconManager>().GetLoadState() ){
					iconLoadCheck = false;
					break;
				}
			}
		}
		Debug.Log("表示");
		//読み込み終わったら表示
		int time = 0;
		int endTime = 1000;
		// Adds frame time in whole milliseconds. Truncation drops the fraction each frame, so a
		// 16.7 ms frame adds 16, and the delay runs slightly past one second.
		while( time <= endTime ){
			time += (int)(Time.deltaTime*1000.0f);
			yield return 0;
		}
		// Resets the wait flag once the scene is shown; Update sets it back to true just before
		// fading out.
		FadeInOut.SceneChangeWaitFlagSetting (false);
		m_centerBaseObj.SetActive( true );
		m_soundManager.EffectAudioPlayName (GlobalManager.Instance.GetSeFilename (101), false, 100, 0);
		GlobalManager.Instance.SerihuVoicePlay (m_soundManager, m_idolRankupResponse.ideuresIl, 105);
	}

	//resultのdialog情報を作成
	IEnumerator DialogCheckLoop(){
		RankUpDialog rankUpDialog = m_dialog0210.GetComponent<RankUpDialog>();
		rankUpDialog.DrawIdolRankUpDialog( m_idolRankupResponse, null );
		while(	rankUpDialog.GetDialogOpenFlg() ){
			yield return null;
		}
		// The player rank-up dialog follows only when both ideuresPl values are positive and
		// differ. For example, 3 and 4 show it, while 4 and 4 skip it. There is a 0.33 s pause
		// between the two dialogs.
		if(	m_idolRankupResponse.ideuresPl != null 
		   	&& m_idolRankupResponse.ideuresPl[0] > 0 
		   	&& m_idolRankupResponse.ideuresPl[1] > 0 
		   	&& m_idolRankupResponse.ideuresPl[0] != m_idolRankupResponse.ideuresPl[1])
		{
			yield return new WaitForSeconds( 0.33f );
			rankUpDialog.PlayerRankUpDialog( m_idolRankupResponse, null );
			while( rankUpDialog.GetDialogOpenFlg() ){
				yield return null;
			}
		}
		// END lets the next click in Update start the fade to the "Idol" scene.
		m_dialogState = (int)DialogState.END;

	}
}
