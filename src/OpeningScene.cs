/*
 * Builds a story movie URL from the global manager's base URL and open-term index, loads it into
 * the player on m_objVideo, and lifts the scene-change wait and plays it once the player reports
 * ready. MovieEnd runs when the movie finishes or when a tap arrives during playback. It sends
 * tutorial state 1 on to Story (setting state 2) and every other case back to StorySelect, and
 * m_stopFlg keeps it from running twice.
 */
using UnityEngine;
using System.Collections;

public class OpeningScene : MonoBehaviour
{
	string m_movieName;

	public GameObject			m_objVideo;

	MediaPlayerCtrl			m_mediaPlayerCtrl;

	bool		m_stopFlg;

	void Awake()
	{
		// For example, index 3 yields mainUrl + "IdolIncident/Movie/StoryMovie3.mp4".
		m_movieName = SingletonMonoBehaviour<GlobalManager>.Instance.mainUrl + "IdolIncident/Movie/StoryMovie" + SingletonMonoBehaviour<GlobalManager>.Instance.g_storySelectOpenTermIndex + ".mp4";

		m_mediaPlayerCtrl = m_objVideo.GetComponent<MediaPlayerCtrl>();

		// The handlers are attached before Load is called, so MovieStart runs when the player
		// reports ready.
		m_mediaPlayerCtrl.OnReady += MovieStart;
		m_mediaPlayerCtrl.OnEnd += MovieEnd;

		m_mediaPlayerCtrl.Load( m_movieName );
	}
	
	void Update()
	{
		
	}

	void MovieStart()
	{
		FadeInOut.SceneChangeWaitFlagSetting( false );

		m_mediaPlayerCtrl.Resize();
		m_mediaPlayerCtrl.Play();
	}

	void MovieEnd()
	{
		if( SingletonMonoBehaviour<GlobalManager>.Instance.g_tutorialState == 1 ){
			SingletonMonoBehaviour<GlobalManager>.Instance.g_tutorialState = 2;
			FadeInOut.SceneChangeWaitFlagSetting( true );
			FadeInOut.LoadSceneFade("Story", 0.5f, Color.white);
		}else{
			FadeInOut.SceneChangeWaitFlagSetting( true );
			FadeInOut.LoadSceneFade("StorySelect", 0.5f, Color.white);
		}

		// On a tap the movie is still playing, so its audio fades out alongside the 0.5 second
		// scene fade; a natural end skips this.
		if (m_mediaPlayerCtrl.GetCurrentState() != MediaPlayerCtrl.MEDIAPLAYER_STATE.END) {
			StartCoroutine( FadeVolume(0.5f) );
		}

		// Once this is set, OnFingerTap ignores every later tap.
		m_stopFlg = true;
	}

	IEnumerator FadeVolume(float time)
	{
		float timer = 0;
		while( timer < time ){
			// For example, with time 0.5 and timer 0.25, the volume is 1 - 0.5 = 0.5.
			m_mediaPlayerCtrl.SetVolume (Mathf.Max(0, 1 - timer / time));
			yield return null;
			timer += Time.deltaTime;
		}
		m_mediaPlayerCtrl.SetVolume (0);
	}

	//====================================================================================================
	// 画面タップでストーリーの選択に戻る
	//----------------------------------------------------------------------------------------------------
	protected virtual void OnEnable()
	{
		// Hook into the OnFingerTap event
		Lean.LeanTouch.OnFingerTap += OnFingerTap;
	}
	
	protected virtual void OnDisable()
	{
		// Unhook into the OnFingerTap event
		Lean.LeanTouch.OnFingerTap -= OnFingerTap;
	}
	
	public void OnFingerTap( Lean.LeanFinger finger )
	{
		if( m_stopFlg ){
			return;
		}
		// Taps arriving before playback starts are ignored.
		if (m_mediaPlayerCtrl.GetCurrentState() != MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING) {
			return;
		}
		MovieEnd();
	}
}
