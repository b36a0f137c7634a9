// Stands in for the engine's Animator/Animation (state names and times kept, nothing moves) and AudioSource/AudioClip (nothing sounds).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public enum AnimatorCullingMode { AlwaysAnimate = 0, CullUpdateTransforms = 1, CullCompletely = 2 }
	public enum AnimatorUpdateMode { Normal = 0, AnimatePhysics = 1, UnscaledTime = 2 }
	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
	public enum AnimationCullingType { AlwaysAnimate = 0, BasedOnRenderers = 1 }

	public partial class AnimationClip : Object
	{
		public AnimationClip() { }
		// A placeholder clip lasts 1 s.
		public float length { get; set; } = 1f;
		public float frameRate { get; set; } = 30f;
		public WrapMode wrapMode { get; set; }
		public bool legacy { get; set; }
		public bool isLooping { get { return wrapMode == WrapMode.Loop; } }
		public void SampleAnimation(GameObject go, float time) { }
		public void AddEvent(AnimationEvent e) { }
	}
	public partial class AnimationEvent { public string functionName; public float time; public int intParameter; public float floatParameter; public string stringParameter; }

	public partial class RuntimeAnimatorController : Object
	{
		public RuntimeAnimatorController() { }
		public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
		// Clip length of a state (1 s unless set).
		public readonly Dictionary<string, float> stateLengths = new Dictionary<string, float>();
		internal float LengthOf(string state) { float l; return stateLengths.TryGetValue(state ?? "", out l) ? l : 1f; }
	}
	public partial class AnimatorOverrideController : RuntimeAnimatorController
	{
		readonly Dictionary<string, AnimationClip> m_over = new Dictionary<string, AnimationClip>();
		public AnimatorOverrideController() { }
		public AnimatorOverrideController(RuntimeAnimatorController controller) { runtimeAnimatorController = controller; }
		public RuntimeAnimatorController runtimeAnimatorController { get; set; }
		public AnimationClip this[string name] { get { AnimationClip c; m_over.TryGetValue(name, out c); return c; } set { m_over[name] = value; } }
		public AnimationClip this[AnimationClip clip] { get { return clip == null ? null : this[clip.name]; } set { if (clip != null) this[clip.name] = value; } }
	}
	public partial class Avatar : Object { public bool isValid { get { return true; } } public bool isHuman { get { return true; } } }

	public partial struct AnimatorStateInfo
	{
		internal string m_name;
		internal float m_time, m_length;
		internal bool m_loop;
		public bool IsName(string name) { return m_name != null && (name == m_name || name == "Base Layer." + m_name); }
		public bool IsTag(string tag) { return false; }
		public int fullPathHash { get { return Animator.StringToHash("Base Layer." + m_name); } }
		public int nameHash { get { return fullPathHash; } }
		public int shortNameHash { get { return Animator.StringToHash(m_name ?? ""); } }
		public int tagHash { get { return 0; } }
		public float normalizedTime { get { return m_length > 0 ? m_time / m_length : 0f; } }
		public float length { get { return m_length; } }
		public float speed { get { return 1f; } }
		public float speedMultiplier { get { return 1f; } }
		public bool loop { get { return m_loop; } }
	}
	public partial struct AnimatorClipInfo { public AnimationClip clip; public float weight; }
	public partial struct AnimatorTransitionInfo { public bool IsName(string name) { return false; } public float normalizedTime; }

	// Keeps its state: Play records the state name and restarts its time; time runs with the frames while active and enabled.
	public partial class Animator : Behaviour
	{
		static readonly List<Animator> s_all = new List<Animator>();
		RuntimeAnimatorController m_controller;
		Dictionary<int, string> m_states = new Dictionary<int, string>();
		Dictionary<int, float> m_times = new Dictionary<int, float>();
		Dictionary<int, float> m_weights = new Dictionary<int, float>();
		Dictionary<string, object> m_params = new Dictionary<string, object>();
		Dictionary<int, string> m_hashNames = new Dictionary<int, string>();
		bool m_playback;

		public Animator() { lock (s_all) s_all.Add(this); }
		internal override void FillPlaceholder(int depth) { if (m_controller == null) m_controller = (RuntimeAnimatorController)Placeholders.MakeAsset(typeof(RuntimeAnimatorController), name); }
		internal override void OnDestroyedByEngine() { lock (s_all) s_all.Remove(this); }

		public RuntimeAnimatorController runtimeAnimatorController
		{
			get { return m_controller; }
			set { m_controller = value; m_states.Clear(); m_times.Clear(); }
		}
		public Avatar avatar { get; set; }
		public float speed { get; set; } = 1f;
		public float playbackTime { get; set; }
		public bool applyRootMotion { get; set; }
		public AnimatorCullingMode cullingMode { get; set; }
		public AnimatorUpdateMode updateMode { get; set; }
		public bool isInitialized { get { return m_controller != null && m_gameObject != null && m_gameObject.activeInHierarchy; } }
		public bool hasBoundPlayables { get { return m_controller != null; } }
		public bool isHuman { get { return true; } }
		public bool hasRootMotion { get { return false; } }
		public int layerCount { get { return 1; } }
		public bool keepAnimatorControllerStateOnDisable { get; set; }
		public bool fireEvents { get; set; } = true;
		public bool logWarnings { get; set; } = true;
		public Vector3 deltaPosition { get { return Vector3.zero; } }
		public Quaternion deltaRotation { get { return Quaternion.identity; } }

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
		float Length(string state) { return m_controller != null ? m_controller.LengthOf(state) : 1f; }

		public void Play(string stateName) { Play(stateName, -1, float.NegativeInfinity); }
		public void Play(string stateName, int layer) { Play(stateName, layer, float.NegativeInfinity); }
		public void Play(string stateName, int layer, float normalizedTime)
		{
			m_hashNames[StringToHash(stateName)] = stateName;
			m_states[L(layer)] = stateName;
			m_times[L(layer)] = float.IsInfinity(normalizedTime) || normalizedTime < 0 ? 0f : normalizedTime * Length(stateName);
		}
		public void Play(int stateNameHash) { Play(stateNameHash, -1, float.NegativeInfinity); }
		public void Play(int stateNameHash, int layer) { Play(stateNameHash, layer, float.NegativeInfinity); }
		public void Play(int stateNameHash, int layer, float normalizedTime) { Play(NameOf(stateNameHash), layer, normalizedTime); }
		public void PlayInFixedTime(string stateName) { PlayInFixedTime(stateName, -1, 0f); }
		public void PlayInFixedTime(string stateName, int layer) { PlayInFixedTime(stateName, layer, 0f); }
		public void PlayInFixedTime(string stateName, int layer, float fixedTime) { Play(stateName, layer, 0f); m_times[L(layer)] = float.IsInfinity(fixedTime) || fixedTime < 0 ? 0f : fixedTime; }
		public void PlayInFixedTime(int hash, int layer, float fixedTime) { PlayInFixedTime(NameOf(hash), layer, fixedTime); }
		public void CrossFade(string stateName, float duration) { Play(stateName, -1, 0f); }
		public void CrossFade(string stateName, float duration, int layer) { Play(stateName, layer, 0f); }
		public void CrossFade(string stateName, float duration, int layer, float normalizedTime) { Play(stateName, layer, normalizedTime); }
		public void CrossFade(int hash, float duration, int layer, float normalizedTime) { Play(hash, layer, normalizedTime); }
		public void CrossFadeInFixedTime(string stateName, float duration) { Play(stateName, -1, 0f); }
		public void CrossFadeInFixedTime(string stateName, float duration, int layer) { Play(stateName, layer, 0f); }
		public void CrossFadeInFixedTime(string stateName, float duration, int layer, float fixedTime) { PlayInFixedTime(stateName, layer, fixedTime); }
		string NameOf(int hash) { string n; return m_hashNames.TryGetValue(hash, out n) ? n : "#" + hash; }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			string s; m_states.TryGetValue(L(layerIndex), out s);
			float t; m_times.TryGetValue(L(layerIndex), out t);
			return new AnimatorStateInfo { m_name = s ?? "", m_time = t, m_length = Length(s) };
		}
		// For the host: the state last played on layer 0 (null if none).
		public string CurrentStateName { get { string s; return m_states.TryGetValue(0, out s) ? s : null; } }
		public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }
		public AnimatorTransitionInfo GetAnimatorTransitionInfo(int layerIndex) { return new AnimatorTransitionInfo(); }
		public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex) { return new AnimatorClipInfo[0]; }
		public AnimatorClipInfo[] GetNextAnimatorClipInfo(int layerIndex) { return new AnimatorClipInfo[0]; }
		public bool IsInTransition(int layerIndex) { return false; }
		public string GetLayerName(int layerIndex) { return layerIndex == 0 ? "Base Layer" : "Layer " + layerIndex; }
		public int GetLayerIndex(string layerName) { return layerName == "Base Layer" ? 0 : -1; }
		public float GetLayerWeight(int layerIndex) { float w; return m_weights.TryGetValue(layerIndex, out w) ? w : (layerIndex == 0 ? 1f : 0f); }
		public void SetLayerWeight(int layerIndex, float weight) { m_weights[layerIndex] = weight; }

		T P<T>(string n) { object v; return m_params.TryGetValue(n, out v) && v is T ? (T)v : default(T); }
		string PN(int id) { string n; return m_hashNames.TryGetValue(id, out n) ? n : "#" + id; }
		void SetP(string n, object v) { m_hashNames[StringToHash(n)] = n; m_params[n] = v; }
		public void SetInteger(string name, int value) { SetP(name, value); }
		public void SetInteger(int id, int value) { SetP(PN(id), value); }
		public int GetInteger(string name) { return P<int>(name); }
		public int GetInteger(int id) { return P<int>(PN(id)); }
		public void SetFloat(string name, float value) { SetP(name, value); }
		public void SetFloat(string name, float value, float dampTime, float deltaTime) { SetP(name, value); }
		public void SetFloat(int id, float value) { SetP(PN(id), value); }
		public float GetFloat(string name) { return P<float>(name); }
		public float GetFloat(int id) { return P<float>(PN(id)); }
		public void SetBool(string name, bool value) { SetP(name, value); }
		public void SetBool(int id, bool value) { SetP(PN(id), value); }
		public bool GetBool(string name) { return P<bool>(name); }
		public bool GetBool(int id) { return P<bool>(PN(id)); }
		public void SetTrigger(string name) { SetP(name, true); }
		public void SetTrigger(int id) { SetP(PN(id), true); }
		public void ResetTrigger(string name) { SetP(name, false); }
		public void ResetTrigger(int id) { SetP(PN(id), false); }
		public bool IsParameterControlledByCurve(string name) { return false; }

		public void StartPlayback() { m_playback = true; }
		public void StopPlayback() { m_playback = false; }
		public void StartRecording(int frameCount) { }
		public void StopRecording() { }
		public void Rebind() { m_states.Clear(); m_times.Clear(); }
		public void Update(float deltaTime) { Advance(deltaTime); }
		public void SetTarget(AvatarTarget targetIndex, float targetNormalizedTime) { }
		public Transform GetBoneTransform(HumanBodyBones humanBoneId) { return null; }
		public void SetLookAtPosition(Vector3 p) { }
		public void SetLookAtWeight(float w) { }
		public void MatchTarget(Vector3 p, Quaternion r, AvatarTarget t, MatchTargetWeightMask m, float s, float e) { }

		internal override void OnClonedAsset() { }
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
	public enum AvatarTarget { Root = 0, Body = 1, LeftFoot = 2, RightFoot = 3, LeftHand = 4, RightHand = 5 }
	public enum HumanBodyBones { Hips = 0, Spine = 7, Chest = 8, Neck = 9, Head = 10, LeftEye = 21, RightEye = 22, Jaw = 23, LastBone = 55 }
	public partial struct MatchTargetWeightMask { public MatchTargetWeightMask(Vector3 p, float r) { } }

	public partial class AnimationState
	{
		internal Animation m_owner;
		public string name { get; set; }
		public AnimationClip clip { get; set; }
		public float time { get; set; }
		public float speed { get; set; } = 1f;
		public float weight { get; set; } = 1f;
		public bool enabled { get; set; }
		public WrapMode wrapMode { get; set; }
		public int layer { get; set; }
		public float length { get { return clip != null ? clip.length : 1f; } }
		public float normalizedTime { get { return time / length; } set { time = value * length; } }
		public float normalizedSpeed { get { return speed / length; } set { speed = value * length; } }
		public AnimationBlendMode blendMode { get; set; }
	}
	public enum AnimationBlendMode { Blend = 0, Additive = 1 }

	// Legacy Animation: Play enables a state whose time runs; a non-looping state stops after its clip length (1 s placeholder).
	public partial class Animation : Behaviour, IEnumerable
	{
		static readonly List<Animation> s_all = new List<Animation>();
		Dictionary<string, AnimationState> m_states = new Dictionary<string, AnimationState>();
		public Animation() { lock (s_all) s_all.Add(this); }
		internal override void OnDestroyedByEngine() { lock (s_all) s_all.Remove(this); }
		public AnimationClip clip { get; set; }
		public bool playAutomatically { get; set; } = true;
		public WrapMode wrapMode { get; set; }
		public bool animatePhysics { get; set; }
		public AnimationCullingType cullingType { get; set; }
		public AnimationState this[string name] { get { return State(name); } }
		AnimationState State(string name)
		{
			if (name == null) return null;
			AnimationState s;
			if (!m_states.TryGetValue(name, out s))
			{
				AnimationClip c = clip != null && clip.name == name ? clip : new AnimationClip { name = name };
				s = new AnimationState { name = name, clip = c, m_owner = this, wrapMode = wrapMode };
				m_states[name] = s;
			}
			return s;
		}
		public bool isPlaying { get { foreach (AnimationState s in m_states.Values) if (s.enabled) return true; return false; } }
		public bool IsPlaying(string name) { AnimationState s; return m_states.TryGetValue(name, out s) && s.enabled; }
		public bool Play() { return Play(clip != null ? clip.name : "", PlayMode.StopSameLayer); }
		public bool Play(PlayMode mode) { return Play(); }
		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
		public bool Play(string animation, PlayMode mode)
		{
			foreach (AnimationState o in m_states.Values) o.enabled = false;
			AnimationState s = State(animation);
			if (s == null) return false;
			s.time = 0; s.enabled = true;
			return true;
		}
		public void CrossFade(string animation) { Play(animation); }
		public void CrossFade(string animation, float fadeLength) { Play(animation); }
		public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation); }
		public void Blend(string animation) { Play(animation); }
		public void Blend(string animation, float targetWeight, float fadeLength) { Play(animation); }
		public AnimationState PlayQueued(string animation) { Play(animation); return State(animation); }
		public AnimationState PlayQueued(string animation, QueueMode queue) { Play(animation); return State(animation); }
		public AnimationState CrossFadeQueued(string animation) { Play(animation); return State(animation); }
		public AnimationState CrossFadeQueued(string animation, float fadeLength) { Play(animation); return State(animation); }
		public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue) { Play(animation); return State(animation); }
		public void Stop() { foreach (AnimationState s in m_states.Values) { s.enabled = false; s.time = 0; } }
		public void Stop(string name) { AnimationState s; if (m_states.TryGetValue(name, out s)) { s.enabled = false; s.time = 0; } }
		public void Rewind() { foreach (AnimationState s in m_states.Values) s.time = 0; }
		public void Rewind(string name) { AnimationState s; if (m_states.TryGetValue(name, out s)) s.time = 0; }
		public void Sample() { }
		public void AddClip(AnimationClip c, string newName) { if (c != null) { AnimationState s = State(newName); s.clip = c; } }
		public void RemoveClip(string name) { m_states.Remove(name); }
		public void RemoveClip(AnimationClip c) { if (c != null) m_states.Remove(c.name); }
		public int GetClipCount() { return m_states.Count; }
		public AnimationClip GetClip(string name) { AnimationState s; return m_states.TryGetValue(name, out s) ? s.clip : null; }
		public IEnumerator GetEnumerator() { return new List<AnimationState>(m_states.Values).GetEnumerator(); }
		internal override void OnClonedAsset() { }
		void Advance(float dt)
		{
			foreach (AnimationState s in m_states.Values)
			{
				if (!s.enabled) continue;
				s.time += dt * s.speed;
				WrapMode w = s.wrapMode != WrapMode.Default ? s.wrapMode : (s.clip != null ? s.clip.wrapMode : WrapMode.Default);
				if (w != WrapMode.Loop && w != WrapMode.PingPong && w != WrapMode.ClampForever && s.time >= s.length) { s.enabled = false; s.time = 0; }
			}
		}
		internal static void AdvanceAll(float dt)
		{
			Animation[] all; lock (s_all) all = s_all.ToArray();
			foreach (Animation a in all)
				if (!a.m_destroyed && a.m_gameObject != null && a.m_enabled && a.m_gameObject.activeInHierarchy) a.Advance(dt);
		}
	}

	// ---- sound: nothing plays, a clip "plays" for its length ----
	public enum AudioClipLoadType { DecompressOnLoad = 0, CompressedInMemory = 1, Streaming = 2 }
	public enum AudioDataLoadState { Unloaded = 0, Loading = 1, Loaded = 2, Failed = 3 }
	public enum AudioType { UNKNOWN = 0, ACC = 1, MPEG = 13, OGGVORBIS = 14, WAV = 20 }
	public enum AudioRolloffMode { Logarithmic = 0, Linear = 1, Custom = 2 }

	public partial class AudioClip : Object
	{
		public AudioClip() { }
		public float length { get; set; } = 1f;
		public int samples { get { return (int)(length * frequency); } }
		public int frequency { get; set; } = 44100;
		public int channels { get; set; } = 2;
		public AudioDataLoadState loadState { get { return AudioDataLoadState.Loaded; } }
		public AudioClipLoadType loadType { get { return AudioClipLoadType.DecompressOnLoad; } }
		public bool preloadAudioData { get { return true; } }
		public bool LoadAudioData() { return true; }
		public bool UnloadAudioData() { return true; }
		public bool GetData(float[] data, int offsetSamples) { return true; }
		public bool SetData(float[] data, int offsetSamples) { return true; }
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) { return new AudioClip { name = name, frequency = frequency, channels = channels, length = (float)lengthSamples / frequency }; }
	}

	public partial class AudioSource : Behaviour
	{
		double m_start = -1;
		bool m_paused;
		float m_pausedAt;
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public bool playOnAwake { get; set; } = true;
		public int priority { get; set; } = 128;
		public float panStereo { get; set; }
		public float spatialBlend { get; set; }
		public float minDistance { get; set; } = 1f;
		public float maxDistance { get; set; } = 500f;
		public AudioRolloffMode rolloffMode { get; set; }
		public bool ignoreListenerPause { get; set; }
		public bool bypassEffects { get; set; }
		float Length { get { return clip != null ? clip.length : 0f; } }
		public float time
		{
			get { if (m_start < 0) return 0f; float t = m_paused ? m_pausedAt : (float)(Time.s_unscaled - m_start); return loop && Length > 0 ? t % Length : Math.Min(t, Length); }
			set { if (m_start >= 0) m_start = Time.s_unscaled - value; }
		}
		public int timeSamples { get { return (int)(time * (clip != null ? clip.frequency : 44100)); } set { } }
		public bool isPlaying { get { return m_start >= 0 && !m_paused && (loop || Time.s_unscaled - m_start < Length); } }
		public void Play() { if (clip == null) return; m_start = Time.s_unscaled; m_paused = false; }
		public void Play(ulong delay) { Play(); }
		public void PlayDelayed(float delay) { Play(); }
		public void PlayScheduled(double time) { Play(); }
		public void Stop() { m_start = -1; m_paused = false; }
		public void Pause() { if (isPlaying) { m_pausedAt = (float)(Time.s_unscaled - m_start); m_paused = true; } }
		public void UnPause() { if (m_paused) { m_start = Time.s_unscaled - m_pausedAt; m_paused = false; } }
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
		public void GetOutputData(float[] samples, int channel) { }
		public void GetSpectrumData(float[] samples, int channel, FFTWindow window) { }
	}
	public enum FFTWindow { Rectangular = 0, Triangle = 1, Hamming = 2, Hanning = 3, Blackman = 4, BlackmanHarris = 5 }

	public partial class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
		public static bool pause { get; set; }
	}
	public static partial class AudioSettings
	{
		public static double dspTime { get { return Time.s_unscaled; } }
		public static int outputSampleRate { get { return 44100; } }
	}

	public partial class ParticleSystem : Component
	{
		bool m_playing;
		public bool isPlaying { get { return m_playing; } }
		public bool isStopped { get { return !m_playing; } }
		public bool isPaused { get; private set; }
		public float time { get; set; }
		public bool loop { get; set; }
		public bool playOnAwake { get; set; } = true;
		public float duration { get { return 1f; } }
		public float startDelay { get; set; }
		public float startLifetime { get; set; } = 1f;
		public float startSpeed { get; set; } = 1f;
		public float startSize { get; set; } = 1f;
		public Color startColor { get; set; } = Color.white;
		public float playbackSpeed { get; set; } = 1f;
		public int particleCount { get { return 0; } }
		public void Play() { m_playing = true; isPaused = false; }
		public void Play(bool withChildren) { Play(); }
		public void Stop() { m_playing = false; }
		public void Stop(bool withChildren) { Stop(); }
		public void Pause() { isPaused = true; }
		public void Pause(bool withChildren) { Pause(); }
		public void Clear() { }
		public void Clear(bool withChildren) { }
		public void Simulate(float t) { }
		public void Simulate(float t, bool withChildren, bool restart) { }
		public void Emit(int count) { }
		public bool IsAlive() { return m_playing; }
		public bool IsAlive(bool withChildren) { return m_playing; }
	}
}
