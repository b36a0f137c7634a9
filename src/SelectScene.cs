/*
 * Runs a tool-mode selection screen that sets up a game from typed values. Start fills
 * GlobalManager with default selection data, finds each control under m_baseObj by child name,
 * shows the defaults, restores saved timing and starts LatencyCheck. The start button acts only
 * once that coroutine has stored the measured latency. It then copies every control into
 * GlobalManager and fades to Game. The timing button instead opens TutorialGame in timing-only
 * mode with Select as the return scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class SelectScene : MonoBehaviour
{

	/// <summary>
	/// Indexes m_sceneObj, and MAX sizes the array, so a new control needs an entry before MAX and
	/// a lookup in Start.
	/// </summary>
	private enum SCENE_OBJ
	{
		Music = 0,
		Stage,
		Difficulty,
		StartButton,
		TimingButton,
		Auto,
		Mode3D,
		MusicDef,
		FriendTime1,
		FriendTime2,
		CharmTime,
		NamePlate,
		LineType,
		MAX
	};

	public GameObject		m_baseObj;
	private GameObject[]	m_sceneObj;

	private EstimateSoundLatency m_estimateSoundLatency;
	/// <summary>
	/// Set only by LatencyCheck; until then the start button does nothing.
	/// </summary>
	private bool m_latencyCheck;

	///	<summary>
	///	開始処理
	///	</summary>
	private void Start () 
	{	
		Application.targetFrameRate = 30;
		SingletonMonoBehaviour<GlobalManager>.Instance.TOOL_MODE = true;
		// SelectData is a struct filled field by field, so the compiler requires every field to be
		// set before it is copied into g_selectData.
		GlobalManager.SelectData data;
		data.stageId	= 1;
		data.musicId	= 1;
		data.Difficulty = 1;
		data.friendTime1	= 0;
		data.friendTime2	= 0;
		data.charmTime		= 0;
		data.namePlate		= 0;
		SingletonMonoBehaviour<GlobalManager>.Instance.g_selectData = data;

		m_sceneObj = new GameObject[(int)SCENE_OBJ.MAX];
		// Child names must match the scene hierarchy; if a child is missing, FindChild gives null
		// and reading .gameObject fails with a null reference.
		m_sceneObj[(int)SCENE_OBJ.Music] = m_baseObj.transform.FindChild("Music").gameObject;
		m_sceneObj[(int)SCENE_OBJ.Stage] = m_baseObj.transform.FindChild("Stage").gameObject;
		m_sceneObj[(int)SCENE_OBJ.Difficulty] = m_baseObj.transform.FindChild("Difficulty").gameObject;
		m_sceneObj[(int)SCENE_OBJ.StartButton] = m_baseObj.transform.FindChild("StartButton").gameObject;
		m_sceneObj[(int)SCENE_OBJ.TimingButton] = m_baseObj.transform.FindChild("TimingButton").gameObject;
		m_sceneObj[(int)SCENE_OBJ.Auto] = m_baseObj.transform.FindChild("Auto").gameObject;
		m_sceneObj[(int)SCENE_OBJ.Mode3D] = m_baseObj.transform.FindChild("3DMode").gameObject;
		m_sceneObj[(int)SCENE_OBJ.MusicDef] = m_baseObj.transform.FindChild("MusicDef").gameObject;
		m_sceneObj[(int)SCENE_OBJ.FriendTime1] = m_baseObj.transform.FindChild("FriendTime1").gameObject;
		m_sceneObj[(int)SCENE_OBJ.FriendTime2] = m_baseObj.transform.FindChild("FriendTime2").gameObject;
		m_sceneObj[(int)SCENE_OBJ.CharmTime] = m_baseObj.transform.FindChild("CharmTime").gameObject;
		m_sceneObj[(int)SCENE_OBJ.NamePlate] = m_baseObj.transform.FindChild("NamePlate").gameObject;
		m_sceneObj[(int)SCENE_OBJ.LineType] = m_baseObj.transform.FindChild("LineType").gameObject;
        // Both buttons route through ButtonClick by name.
        m_sceneObj[(int)SCENE_OBJ.StartButton].transform.GetComponent<Button>().onClick.AddListener(delegate{ ButtonClick("start"); });
        m_sceneObj[(int)SCENE_OBJ.TimingButton].transform.GetComponent<Button>().onClick.AddListener(delegate{ ButtonClick("timing"); });
		

		Debug.Log ("musicID = " + SingletonMonoBehaviour<GlobalManager>.Instance.g_selectData.musicId);

		m_sceneObj[(int)SCENE_OBJ.Music].transform.FindChild("InputField").GetComponent<InputField>().text		= "" + SingletonMonoBehaviour<GlobalManager>.Instance.g_selectData.musicId;
		m_sceneObj[(int)SCENE_OBJ.Stage].transform.FindChild("InputField").GetComponent<InputField>().text		= "" + SingletonMonoBehaviour<GlobalManager>.Instance.g_selectData.stageId;
		// The dropdown is zero-based while Difficulty starts at 1, so the default 1 selects entry
		// 0; ButtonClick adds 1 back.
		m_sceneObj[(int)SCENE_OBJ.Difficulty].transform.FindChild("Dropdown").GetComponent<Dropdown>().value = SingletonMonoBehaviour<GlobalManager>.Instance.g_selectData.Difficulty - 1;

		// Entry 0 is the one ButtonClick maps to AUTO_MODE false.
		m_sceneObj[(int)SCENE_OBJ.Auto].transform.FindChild("Dropdown").GetComponent<Dropdown>().value = 0;


		m_sceneObj[(int)SCENE_OBJ.MusicDef].transform.FindChild("InputField").GetComponent<InputField>().text		= "0";

		m_sceneObj[(int)SCENE_OBJ.FriendTime1].transform.FindChild("InputField").GetComponent<InputField>().text		= "0";
		m_sceneObj[(int)SCENE_OBJ.FriendTime2].transform.FindChild("InputField").GetComponent<InputField>().text		= "0";
		m_sceneObj[(int)SCENE_OBJ.CharmTime].transform.FindChild("InputField").GetComponent<InputField>().text		= "0";
		m_sceneObj[(int)SCENE_OBJ.NamePlate].transform.FindChild("InputField").GetComponent<InputField>().text		= "0";
		
		m_sceneObj[(int)SCENE_OBJ.LineType].transform.FindChild("Dropdown").GetComponent<Dropdown>().value = SingletonMonoBehaviour<GlobalManager>.Instance.gameLine;

		SingletonMonoBehaviour<GlobalManager>.Instance.AUTO_MODE = false;

		FadeInOut.SceneChangeWaitFlagSetting(false);

		m_estimateSoundLatency = GameObject.Find("EstimateSoundLatency").GetComponent<EstimateSoundLatency>();
		// Saved timing values are restored only when timingNum exists, and audioDelay is read
		// under that same condition.
		if( PlayerPrefs.HasKey( "timingNum" ) ) {
			SingletonMonoBehaviour<GlobalManager>.Instance.g_timingNum = PlayerPrefs.GetInt( "timingNum" );
			SingletonMonoBehaviour<GlobalManager>.Instance.g_audioDelay = PlayerPrefs.GetFloat( "audioDelay" );
		}
		GameObject.Find( "Loading_PF/CutInObject" ).SetActive( false );
		m_latencyCheck = false;
		StartCoroutine("LatencyCheck");
	}

	///	<summary>
	///	更新処理
	///	</summary>
	private void Update () {}

	///	<summary>
	///	ボタンクリックイベント
	///	</summary>
	///	<param name="name">			ボタン名を入れる							</param>
	private void ButtonClick(string name)
	{
		if (name == "start")
		{
			// Clicks made before the latency measurement finishes are dropped.
			if(m_latencyCheck == true){
				GlobalManager.SelectData tmp;
				// If any of these fields holds text that int.Parse cannot read, it throws and the
				// handler stops before g_selectData or gameLine is changed.
				tmp.musicId		= int.Parse(m_sceneObj[(int)SCENE_OBJ.Music].transform.FindChild("InputField").GetComponent<InputField>().text);
				tmp.stageId		= int.Parse(m_sceneObj[(int)SCENE_OBJ.Stage].transform.FindChild("InputField").GetComponent<InputField>().text);
				tmp.Difficulty	= m_sceneObj[(int)SCENE_OBJ.Difficulty].transform.FindChild("Dropdown").GetComponent<Dropdown>().value + 1;

				tmp.friendTime1	= int.Parse(m_sceneObj[(int)SCENE_OBJ.FriendTime1].transform.FindChild("InputField").GetComponent<InputField>().text);
				tmp.friendTime2	= int.Parse(m_sceneObj[(int)SCENE_OBJ.FriendTime2].transform.FindChild("InputField").GetComponent<InputField>().text);
				tmp.charmTime	= int.Parse(m_sceneObj[(int)SCENE_OBJ.CharmTime].transform.FindChild("InputField").GetComponent<InputField>().text);
				tmp.namePlate	= int.Parse(m_sceneObj[(int)SCENE_OBJ.NamePlate].transform.FindChild("InputField").GetComponent<InputField>().text);
				SingletonMonoBehaviour<GlobalManager>.Instance.gameLine = m_sceneObj[(int)SCENE_OBJ.LineType].transform.FindChild("Dropdown").GetComponent<Dropdown>().value;
				
				SingletonMonoBehaviour<GlobalManager>.Instance.g_selectData	= tmp;
				SingletonMonoBehaviour<GlobalManager>.Instance.gameLevel	= tmp.Difficulty;
				// Auto entry 0 means manual play; any other entry turns AUTO_MODE on.
				if(m_sceneObj[(int)SCENE_OBJ.Auto].transform.FindChild("Dropdown").GetComponent<Dropdown>().value == 0)
					SingletonMonoBehaviour<GlobalManager>.Instance.AUTO_MODE = false;
				else
					SingletonMonoBehaviour<GlobalManager>.Instance.AUTO_MODE = true;

				// The 3D mode dropdown index is stored directly as the quality level.
				SingletonMonoBehaviour<GlobalManager>.Instance.g_quality = m_sceneObj[(int)SCENE_OBJ.Mode3D].transform.FindChild("Dropdown").GetComponent<Dropdown>().value;

				// MusicDef is parsed last, after the selection globals have already been written.
				SingletonMonoBehaviour<GlobalManager>.Instance.musicDifferenceMilli = int.Parse(m_sceneObj[(int)SCENE_OBJ.MusicDef].transform.FindChild("InputField").GetComponent<InputField>().text);

				FadeInOut.SceneChangeWaitFlagSetting(true);
				FadeInOut.LoadSceneFade("Game", 0.5f, Color.white);
			}
		}
		else if (name == "timing")
		{
			// Select is passed as the scene to return to after the timing-only tutorial.
			TutorialGameScene.SetSceneType( TutorialGameScene.SceneType.TimingOnly, SceneDataList.SCENE_ID.Select );
			FadeInOut.LoadSceneFade("TutorialGame", 0.5f, Color.white);
		}
	}

	IEnumerator LatencyCheck()
	{
		m_estimateSoundLatency.InitializeEstimator();
		
		// Polls once per frame until CheckEstimatorStatus returns true.
		while( m_estimateSoundLatency.CheckEstimatorStatus() == false )
		{
			Debug.Log("計測中");
			yield return null;
		}

		Debug.Log ("計測結果 = " + m_estimateSoundLatency.GetEstimatedLatency());
		// The estimate is truncated to an int before it is stored; the estimator is then finalised
		// and the start button unlocked.
		SingletonMonoBehaviour<GlobalManager>.Instance.criLatencyMilli = (int)m_estimateSoundLatency.GetEstimatedLatency ();

		m_estimateSoundLatency.FinalizeEstimator();
		m_latencyCheck = true;
	}
}
