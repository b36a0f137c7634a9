// Stand-in for the MediaPlayerCtrl video plug-in: no picture or sound; a loaded video is ready the next frame and ends after MovieSeconds of play.
using UnityEngine;

public class MediaPlayerCtrl : MonoBehaviour
{
	public enum MEDIAPLAYER_STATE { NOT_READY, READY, END, PLAYING, PAUSED, STOPPED, ERROR }

	public delegate void VideoReady();
	public delegate void VideoEnd();

	/// <summary>Length of every video here, in seconds of frames.</summary>
	public static float MovieSeconds = 3.0f;

	public VideoReady OnReady;
	public VideoEnd OnEnd;

	private MEDIAPLAYER_STATE m_state = MEDIAPLAYER_STATE.NOT_READY;
	private bool m_loading;
	private int m_loadWait;
	private float m_playTime;
	private float m_volume = 1.0f;
	private string m_url;

	public void Load(string url)
	{
		m_url = url;
		m_state = MEDIAPLAYER_STATE.NOT_READY;
		m_loading = true;
		m_loadWait = 1;
		m_playTime = 0;
	}

	public void Resize() { }

	public void Play()
	{
		if (m_state == MEDIAPLAYER_STATE.READY || m_state == MEDIAPLAYER_STATE.PAUSED || m_state == MEDIAPLAYER_STATE.STOPPED || m_state == MEDIAPLAYER_STATE.END)
		{
			if (m_state != MEDIAPLAYER_STATE.PAUSED) m_playTime = 0;
			m_state = MEDIAPLAYER_STATE.PLAYING;
		}
	}

	public void Pause() { if (m_state == MEDIAPLAYER_STATE.PLAYING) m_state = MEDIAPLAYER_STATE.PAUSED; }
	public void Stop() { if (m_state == MEDIAPLAYER_STATE.PLAYING || m_state == MEDIAPLAYER_STATE.PAUSED) m_state = MEDIAPLAYER_STATE.STOPPED; }
	public void SetVolume(float volume) { m_volume = volume; }
	public MEDIAPLAYER_STATE GetCurrentState() { return m_state; }

	void Update()
	{
		if (m_loading)
		{
			// Load counts as the first frame; ready on the one after it.
			if (m_loadWait-- > 0) return;
			m_loading = false;
			m_state = MEDIAPLAYER_STATE.READY;
			if (OnReady != null) OnReady();
		}
		else if (m_state == MEDIAPLAYER_STATE.PLAYING)
		{
			m_playTime += Time.deltaTime;
			if (m_playTime >= MovieSeconds)
			{
				m_state = MEDIAPLAYER_STATE.END;
				if (OnEnd != null) OnEnd();
			}
		}
	}
}
