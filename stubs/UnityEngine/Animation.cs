// Stands in for the engine's Animator/Animation (state names and times kept, nothing moves) and AudioSource/AudioClip (nothing sounds).
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public partial class RuntimeAnimatorController : Object
	{
		public RuntimeAnimatorController() { }
	}

	public partial struct AnimatorStateInfo
	{
		internal string m_name;
		internal float m_time, m_length;
		public bool IsName(string name) { return m_name != null && (name == m_name || name == "Base Layer." + m_name); }
		public int fullPathHash { get { return Animator.StringToHash("Base Layer." + m_name); } }
		public float normalizedTime { get { return m_length > 0 ? m_time / m_length : 0f; } }
		public float length { get { return m_length; } }
	}

	// Keeps its state: Play records the state name and restarts its time; time runs with the frames while active and enabled.
	public partial class Animator : Behaviour
	{
		static readonly List<Animator> s_all = new List<Animator>();
		RuntimeAnimatorController m_controller;
		Dictionary<int, string> m_states = new Dictionary<int, string>();
		Dictionary<int, float> m_times = new Dictionary<int, float>();
		Dictionary<string, object> m_params = new Dictionary<string, object>();
		Dictionary<int, string> m_hashNames = new Dictionary<int, string>();
		bool m_playback;

		public Animator() { lock (s_all) s_all.Add(this); }
		internal override void OnDestroyedByEngine() { lock (s_all) s_all.Remove(this); }
		internal override void FillPlaceholder(int depth) { if (m_controller == null) m_controller = (RuntimeAnimatorController)Placeholders.MakeAsset(typeof(RuntimeAnimatorController), name); }

		public RuntimeAnimatorController runtimeAnimatorController
		{
			get { return m_controller; }
			set { m_controller = value; m_states.Clear(); m_times.Clear(); }
		}
		public float speed { get; set; } = 1f;
		public bool applyRootMotion { get; set; }
		public bool isInitialized { get { return m_controller != null && m_gameObject != null && m_gameObject.activeInHierarchy; } }

		// The engine's hash of a state/parameter name (CRC-32).
		public static int StringToHash(string name)
		{
			uint crc = 0xFFFFFFFF;
			foreach (byte b in Encoding.UTF8.GetBytes(name ?? ""))
			{
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
			}
			return (int)~crc;
		}
		int L(int layer) { return layer < 0 ? 0 : layer; }
		// Every clip here is a placeholder's: 1 s long.
		float Length(string state) { return 1f; }

		public void Play(string stateName) { Play(stateName, -1, float.NegativeInfinity); }
		public void Play(string stateName, int layer) { Play(stateName, layer, float.NegativeInfinity); }
		public void Play(string stateName, int layer, float normalizedTime)
		{
			// Any name is taken and recorded as the layer's state, even one no controller holds;
			// Unity's Animator instead warns that the state could not be found and leaves the
			// current state as it was.
			m_hashNames[StringToHash(stateName)] = stateName;
			m_states[L(layer)] = stateName;
			m_times[L(layer)] = float.IsInfinity(normalizedTime) || normalizedTime < 0 ? 0f : normalizedTime * Length(stateName);
		}
		public void Play(int stateNameHash) { Play(stateNameHash, -1, float.NegativeInfinity); }
		public void Play(int stateNameHash, int layer) { Play(stateNameHash, layer, float.NegativeInfinity); }
		public void Play(int stateNameHash, int layer, float normalizedTime) { string n; Play(m_hashNames.TryGetValue(stateNameHash, out n) ? n : "#" + stateNameHash, layer, normalizedTime); }
		public void PlayInFixedTime(string stateName) { PlayInFixedTime(stateName, -1, 0f); }
		public void PlayInFixedTime(string stateName, int layer) { PlayInFixedTime(stateName, layer, 0f); }
		public void PlayInFixedTime(string stateName, int layer, float fixedTime) { Play(stateName, layer, 0f); m_times[L(layer)] = float.IsInfinity(fixedTime) || fixedTime < 0 ? 0f : fixedTime; }

		// For the host: the state last played on layer 0 (null if none).
		public string CurrentStateName { get { string s; return m_states.TryGetValue(0, out s) ? s : null; } }
		// For the host: the integer parameters set (a controller's state picks), "name=value" apart by spaces (null if none).
		public string IntParameters { get { List<string> l = new List<string>(); foreach (KeyValuePair<string, object> kv in m_params) if (kv.Value is int) l.Add(kv.Key + "=" + kv.Value); return l.Count == 0 ? null : string.Join(" ", l); } }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			string s; m_states.TryGetValue(L(layerIndex), out s);
			float t; m_times.TryGetValue(L(layerIndex), out t);
			return new AnimatorStateInfo { m_name = s ?? "", m_time = t, m_length = Length(s) };
		}

		T P<T>(string n) { object v; return m_params.TryGetValue(n, out v) && v is T ? (T)v : default(T); }
		public void SetInteger(string name, int value) { m_params[name] = value; }
		public int GetInteger(string name) { return P<int>(name); }
		public void SetFloat(string name, float value) { m_params[name] = value; }
		public float GetFloat(string name) { return P<float>(name); }
		public void SetBool(string name, bool value) { m_params[name] = value; }
		/// <summary>
		/// The trigger stays true until it is set again, since nothing here consumes it; in Unity a
		/// trigger resets once a transition uses it.
		/// </summary>
		public void SetTrigger(string name) { m_params[name] = true; }

		public void StopPlayback() { m_playback = false; }
		public void Update(float deltaTime) { Advance(deltaTime); }

		void Advance(float dt)
		{
			if (m_playback) return;
			foreach (int k in new List<int>(m_times.Keys)) m_times[k] += dt * speed;
		}
		// Called by the frame loop after Update.
		internal static void AdvanceAll(float dt)
		{
			Animator[] all; lock (s_all) all = s_all.ToArray();
			foreach (Animator a in all)
				if (!a.m_destroyed && a.m_gameObject != null && a.m_enabled && a.m_gameObject.activeInHierarchy) a.Advance(dt);
		}
	}

	// Legacy Animation: Play runs a clip for its length (1 s, a placeholder's).
	public partial class Animation : Behaviour
	{
		static readonly List<Animation> s_all = new List<Animation>();
		string m_playing;
		float m_time;
		public Animation() { lock (s_all) s_all.Add(this); }
		internal override void OnDestroyedByEngine() { lock (s_all) s_all.Remove(this); }
		public bool isPlaying { get { return m_playing != null; } }
		/// <summary>
		/// Always returns true and starts any name; Unity's Animation.Play returns false when the
		/// component has no clip of that name.
		/// </summary>
		public bool Play(string animation) { m_playing = animation; m_time = 0; return true; }
		public void Stop() { m_playing = null; m_time = 0; }
		internal static void AdvanceAll(float dt)
		{
			Animation[] all; lock (s_all) all = s_all.ToArray();
			foreach (Animation a in all)
				if (!a.m_destroyed && a.m_gameObject != null && a.m_enabled && a.m_gameObject.activeInHierarchy && a.m_playing != null && (a.m_time += dt) >= 1f) a.Stop();
		}
	}

	// ---- sound: nothing plays, a clip "plays" for its length ----
	public partial class AudioClip : Object
	{
		public AudioClip() { }
		/// <summary>
		/// Settable here and 1 s by default; in Unity a clip's length is read-only and comes from
		/// its audio data.
		/// </summary>
		public float length { get; set; } = 1f;
	}

	public partial class AudioSource : Behaviour
	{
		double m_start = -1;
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }
		float m_offset;
		public bool isPlaying { get { return m_start >= 0 && (loop || Time.s_unscaled - m_start < (clip != null ? clip.length : 0f)); } }
		// Play position in seconds; set before Play, the clip starts there.
		public float time
		{
			// For a looping clip this keeps growing past the clip's length, whereas Unity's
			// AudioSource.time wraps within the clip.
			get { return m_start < 0 ? m_offset : (float)(Time.s_unscaled - m_start); }
			set { if (m_start >= 0) m_start = Time.s_unscaled - value; else m_offset = value; }
		}
		public void Play() { if (clip != null) { m_start = Time.s_unscaled - m_offset; m_offset = 0; } }
		public void Stop() { m_start = -1; }
	}
}
