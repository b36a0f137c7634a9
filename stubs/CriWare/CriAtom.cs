// Stand-in for CRI ADX2's CriAtom, CriAtomSource and CriAtomExLatencyEstimator: keep the values set on them, play no sound.
using UnityEngine;

public class CriAtom : MonoBehaviour
{
	public static void AddCueSheet(string name, string acbFile, string awbFile, object binder) { }
	public static void RemoveCueSheet(string name) { }
}

public class CriAtomSource : MonoBehaviour
{
	public enum Status { Stop, Prep, Playing, PlayEnd, Error }

	public string cueSheet = string.Empty;
	public string cueName = string.Empty;
	public bool loop;
	public float volume = 1.0f;
	public bool androidUseLowLatencyVoicePool;
	private Status m_status = Status.Stop;
	private bool m_paused;

	/// <summary>Playing from Play until Stop (nothing ends by itself here).</summary>
	public Status status { get { return m_status; } }

	public void Play(string cueName) { this.cueName = cueName; m_status = Status.Playing; m_paused = false; }
	public void Pause(bool sw) { m_paused = sw; }
	public bool IsPaused() { return m_paused; }
	public void Stop() { m_status = Status.Stop; m_paused = false; }
}

public static class CriAtomExLatencyEstimator
{
	public enum Status { Stop, Processing, Done, Error }

	public struct EstimatorInfo
	{
		public Status status;
		public uint estimated_latency;
	}

	public static void InitializeModule() { }
	public static void FinalizeModule() { }

	/// <summary>Measured at once: Done, no latency.</summary>
	public static EstimatorInfo GetCurrentInfo() { return new EstimatorInfo { status = Status.Done, estimated_latency = 0 }; }
}
