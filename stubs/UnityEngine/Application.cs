// Stands in for the engine's Application, Time, Input, Screen, Debug, PlayerPrefs, attributes and small platform classes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17 }
	public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }
	public enum SystemLanguage { English = 10, Japanese = 22, Unknown = 42 }
	public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5, Landscape = 3 }
	public enum DeviceOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, FaceUp = 5, FaceDown = 6 }
	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }
	public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

	public static partial class Application
	{
		static string Under(string sub) { string p = Path.Combine(Directory.GetCurrentDirectory(), sub); Directory.CreateDirectory(p); return p; }
		public static string persistentDataPath { get { return Under("persistentData"); } }
		public static string temporaryCachePath { get { return Under("temporaryCache"); } }
		public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
		public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
		public static string version { get { return "1.0.0"; } }
		public static string unityVersion { get { return "5.6.0f3"; } }
		public static string bundleIdentifier { get { return "com.example.app"; } }
		public static string identifier { get { return bundleIdentifier; } }
		public static string productName { get { return "Game"; } }
		public static string companyName { get { return "Company"; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isMobilePlatform { get { return true; } }
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static bool isFocused { get { return true; } }
		public static bool runInBackground { get; set; }
		public static int targetFrameRate { get; set; } = -1;
		public static SystemLanguage systemLanguage { get { return SystemLanguage.Japanese; } }
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }
		public static void Quit() { Debug.Log("Application.Quit"); }
		public static void ExternalCall(string functionName, params object[] args) { Debug.Log("Application.ExternalCall: " + functionName + "(" + string.Join(", ", Array.ConvertAll(args ?? new object[0], a => "" + a)) + ")"); }
		public static void ExternalEval(string script) { Debug.Log("Application.ExternalEval: " + script); }

		public static void LoadLevel(string name) { UnityEngine.SceneManagement.SceneManager.LoadScene(name); }
		public static AsyncOperation LoadLevelAsync(string name) { return UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(name); }
		public static void LoadLevelAdditive(string name) { UnityEngine.SceneManagement.SceneManager.LoadScene(name); }
		public static string loadedLevelName { get { return SceneLoader.s_active; } }
		public static int loadedLevel { get { return 0; } }
		public static bool isLoadingLevel { get { return SceneLoader.Pending; } }
		public static bool CanStreamedLevelBeLoaded(string levelName) { return true; }
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		public static event LogCallback logMessageReceived;
		internal static void RaiseLog(string c, string st, LogType t) { LogCallback h = logMessageReceived; if (h != null) h(c, st, t); }
	}

	// Fixed step (1/30 s) so runs repeat exactly.
	public static partial class Time
	{
		internal const float s_step = 1f / 30f;
		internal static double s_time, s_unscaled, s_levelLoad;
		internal static int s_frame;
		static float s_scale = 1f;
		internal static void Reset() { s_time = 0; s_unscaled = 0; s_levelLoad = 0; s_frame = 0; s_scale = 1f; }
		internal static void BeginFrame() { s_frame++; s_time += s_step * s_scale; s_unscaled += s_step; }
		public static float deltaTime { get { return s_step * s_scale; } }
		public static float unscaledDeltaTime { get { return s_step; } }
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float maximumDeltaTime { get; set; } = 0.3333333f;
		public static float time { get { return (float)s_time; } }
		public static float unscaledTime { get { return (float)s_unscaled; } }
		public static float realtimeSinceStartup { get { return (float)s_unscaled; } }
		public static float timeSinceLevelLoad { get { return (float)(s_time - s_levelLoad); } }
		public static float fixedTime { get { return (float)s_time; } }
		public static int frameCount { get { return s_frame; } }
		public static int captureFramerate { get; set; }
		public static float timeScale { get { return s_scale; } set { s_scale = value < 0 ? 0 : value; } }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Insert = 277, Home = 278, End = 279, PageUp = 280, PageDown = 281,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308, LeftCommand = 310, RightCommand = 309, Menu = 319,
		Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6,
	}

	public partial struct Touch
	{
		public int fingerId; public Vector2 position, deltaPosition, rawPosition; public float deltaTime; public int tapCount; public TouchPhase phase;
	}

	// Keys come from EngineHost.PressKey; mouse and touch answer "nothing pressed".
	public static partial class Input
	{
		static readonly object s_lock = new object();
		static HashSet<KeyCode> s_next = new HashSet<KeyCode>(), s_down = new HashSet<KeyCode>(), s_up = new HashSet<KeyCode>(), s_last = new HashSet<KeyCode>();
		internal static void Reset() { lock (s_lock) { s_next.Clear(); s_down.Clear(); s_up.Clear(); s_last.Clear(); } }
		internal static void Press(KeyCode k) { lock (s_lock) s_next.Add(k); }
		internal static void BeginFrame()
		{
			lock (s_lock) { s_up = s_last; s_down = s_next; s_next = new HashSet<KeyCode>(); }
		}
		internal static void EndFrame() { s_last = s_down; s_down = new HashSet<KeyCode>(); }
		public static bool GetKeyDown(KeyCode k) { return s_down.Contains(k); }
		public static bool GetKey(KeyCode k) { return s_down.Contains(k); }
		public static bool GetKeyUp(KeyCode k) { return s_up.Contains(k); }
		public static bool GetKeyDown(string name) { KeyCode k; return Enum.TryParse(name, true, out k) && GetKeyDown(k); }
		public static bool GetKey(string name) { KeyCode k; return Enum.TryParse(name, true, out k) && GetKey(k); }
		public static bool GetKeyUp(string name) { KeyCode k; return Enum.TryParse(name, true, out k) && GetKeyUp(k); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
		public static bool GetButtonDown(string name) { return false; }
		public static bool GetButton(string name) { return false; }
		public static bool GetButtonUp(string name) { return false; }
		public static float GetAxis(string name) { return 0f; }
		public static float GetAxisRaw(string name) { return 0f; }
		public static bool anyKey { get { return s_down.Count > 0; } }
		public static bool anyKeyDown { get { return s_down.Count > 0; } }
		public static string inputString { get { return ""; } }
		public static Vector3 mousePosition { get { return Vector3.zero; } }
		public static Vector2 mouseScrollDelta { get { return Vector2.zero; } }
		public static Touch[] touches { get { return new Touch[0]; } }
		public static int touchCount { get { return 0; } }
		public static Touch GetTouch(int index) { throw new ArgumentException("Index out of bounds."); }
		public static bool multiTouchEnabled { get; set; } = true;
		public static bool touchSupported { get { return true; } }
		public static Vector3 acceleration { get { return Vector3.zero; } }
		public static DeviceOrientation deviceOrientation { get { return DeviceOrientation.Unknown; } }
	}

	public partial struct Resolution { public int width, height, refreshRate; }

	public static partial class Screen
	{
		public static int width { get; private set; } = 1280;
		public static int height { get; private set; } = 720;
		public static float dpi { get { return 320f; } }
		public static bool fullScreen { get; set; } = true;
		public static int sleepTimeout { get; set; } = -2;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
		public static bool autorotateToPortrait, autorotateToPortraitUpsideDown, autorotateToLandscapeLeft = true, autorotateToLandscapeRight = true;
		public static Resolution currentResolution { get { return new Resolution { width = width, height = height, refreshRate = 60 }; } }
		public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
		public static void SetResolution(int w, int h, bool full, int rate) { SetResolution(w, h, full); }
	}

	public static partial class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

	public static partial class SystemInfo
	{
		public static string deviceUniqueIdentifier { get { return "00000000000000000000000000000000"; } }
		public static string deviceModel { get { return "StandIn Device"; } }
		public static string deviceName { get { return "StandIn"; } }
		public static string operatingSystem { get { return "Android OS 7.0 / API-24"; } }
		public static int systemMemorySize { get { return 4096; } }
		public static int graphicsMemorySize { get { return 1024; } }
		public static int processorCount { get { return 4; } }
		public static string graphicsDeviceName { get { return "StandIn GPU"; } }
		public static bool supportsRenderTextures { get { return true; } }
		public static bool supportsImageEffects { get { return true; } }
		public static bool SupportsRenderTextureFormat(RenderTextureFormat f) { return true; }
	}

	public static partial class Debug
	{
		static readonly object s_lock = new object();
		public static bool isDebugBuild { get { return true; } }
		static string One(object m) { return (m == null ? "Null" : m.ToString()).Replace("\r", "").Replace("\n", "\\n"); }
		static void Out(string prefix, object message, LogType type)
		{
			string line = prefix + One(message);
			lock (s_lock) Console.Out.WriteLine(line);
			Application.RaiseLog(line, "", type);
		}
		public static void Log(object message) { Out("", message, LogType.Log); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
		public static void LogFormat(Object context, string format, params object[] args) { Log(string.Format(format, args)); }
		public static void LogWarning(object message) { Out("[Warning] ", message, LogType.Warning); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogWarningFormat(string format, params object[] args) { LogWarning(string.Format(format, args)); }
		public static void LogError(object message) { Out("[Error] ", message, LogType.Error); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }
		// One line on standard output, the stack on standard error; the loop goes on.
		public static void LogException(Exception e)
		{
			if (e == null) return;
			Out("[Exception] ", e.GetType().Name + ": " + e.Message, LogType.Exception);
			lock (s_lock) Console.Error.WriteLine(e.ToString());
		}
		public static void LogException(Exception e, Object context) { LogException(e); }
		public static void Assert(bool condition) { if (!condition) LogError("Assertion failed"); }
		public static void Assert(bool condition, object message) { if (!condition) LogError("Assertion failed: " + message); }
		public static void DrawLine(Vector3 a, Vector3 b) { }
		public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
		public static void DrawLine(Vector3 a, Vector3 b, Color c, float d) { }
		public static void DrawRay(Vector3 a, Vector3 b) { }
		public static void DrawRay(Vector3 a, Vector3 b, Color c) { }
		public static void DrawRay(Vector3 a, Vector3 b, Color c, float d) { }
		public static void Break() { }
	}

	// Kept in a file: $PLAYERPREFS_FILE, else PlayerPrefs.prefs in the working folder; one "key<TAB>type<TAB>value" a line.
	public static partial class PlayerPrefs
	{
		static readonly object s_lock = new object();
		static Dictionary<string, KeyValuePair<char, string>> s_data;
		static string s_file;

		static string FilePath
		{
			get
			{
				string f = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
				return string.IsNullOrEmpty(f) ? Path.Combine(Directory.GetCurrentDirectory(), "PlayerPrefs.prefs") : Path.GetFullPath(f);
			}
		}
		static Dictionary<string, KeyValuePair<char, string>> Data
		{
			get
			{
				string f = FilePath;
				if (s_data != null && s_file == f) return s_data;
				s_file = f;
				s_data = new Dictionary<string, KeyValuePair<char, string>>();
				if (File.Exists(f))
					foreach (string line in File.ReadAllLines(f, Encoding.UTF8))
					{
						string[] p = line.Split('\t');
						if (p.Length == 3 && p[1].Length == 1) s_data[Unesc(p[0])] = new KeyValuePair<char, string>(p[1][0], Unesc(p[2]));
					}
				return s_data;
			}
		}
		static string Esc(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unesc(string s)
		{
			StringBuilder b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length) { char c = s[++i]; b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c); }
				else b.Append(s[i]);
			}
			return b.ToString();
		}
		static void Write()
		{
			StringBuilder b = new StringBuilder();
			foreach (var kv in s_data) b.Append(Esc(kv.Key)).Append('\t').Append(kv.Value.Key).Append('\t').Append(Esc(kv.Value.Value)).Append('\n');
			string dir = Path.GetDirectoryName(s_file);
			if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
			File.WriteAllText(s_file, b.ToString(), new UTF8Encoding(false));
		}
		static void Set(string key, char type, string value) { lock (s_lock) { Data[key] = new KeyValuePair<char, string>(type, value); Write(); } }
		static bool TryGet(string key, char type, out string value)
		{
			lock (s_lock)
			{
				KeyValuePair<char, string> v;
				if (key != null && Data.TryGetValue(key, out v) && v.Key == type) { value = v.Value; return true; }
			}
			value = null; return false;
		}
		public static void SetInt(string key, int value) { Set(key, 'i', value.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set(key, 'f', value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, 's', value ?? ""); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { string v; return TryGet(key, 'i', out v) ? int.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { string v; return TryGet(key, 'f', out v) ? float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { string v; return TryGet(key, 's', out v) ? v : defaultValue; }
		public static bool HasKey(string key) { lock (s_lock) return key != null && Data.ContainsKey(key); }
		public static void DeleteKey(string key) { lock (s_lock) { if (key != null && Data.Remove(key)) Write(); } }
		public static void DeleteAll() { lock (s_lock) { Data.Clear(); Write(); } }
		public static void Save() { lock (s_lock) { Data.GetHashCode(); Write(); } }
	}

	public partial struct LayerMask
	{
		static readonly List<string> s_names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
		int m_mask;
		public int value { get { return m_mask; } set { m_mask = value; } }
		public static implicit operator int(LayerMask m) { return m.m_mask; }
		public static implicit operator LayerMask(int i) { return new LayerMask { m_mask = i }; }
		// The project's own layers aren't here: a new name gets the next free user layer (8..31).
		public static int NameToLayer(string layerName)
		{
			lock (s_names)
			{
				int i = s_names.IndexOf(layerName);
				if (i >= 0 && layerName != "") return i;
				while (s_names.Count < 8) s_names.Add("");
				if (s_names.Count >= 32) return -1;
				s_names.Add(layerName);
				return s_names.Count - 1;
			}
		}
		public static string LayerToName(int layer) { lock (s_names) return layer >= 0 && layer < s_names.Count ? s_names[layer] : ""; }
		public static int GetMask(params string[] layerNames) { int m = 0; foreach (string n in layerNames) { int l = NameToLayer(n); if (l >= 0) m |= 1 << l; } return m; }
	}

	public static partial class Gizmos
	{
		public static Color color { get; set; } = Color.white;
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
		public static void DrawWireSphere(Vector3 center, float radius) { }
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
		public static void DrawCube(Vector3 center, Vector3 size) { }
	}

	// No Java here: calls answer the type's default.
	public partial class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { }
		public void Call(string methodName, params object[] args) { }
		public T Call<T>(string methodName, params object[] args) { return default(T); }
		public void CallStatic(string methodName, params object[] args) { }
		public T CallStatic<T>(string methodName, params object[] args) { return default(T); }
		public T Get<T>(string fieldName) { return default(T); }
		public T GetStatic<T>(string fieldName) { return default(T); }
		public void Set<T>(string fieldName, T val) { }
		public void Dispose() { }
	}
	public partial class AndroidJavaClass : AndroidJavaObject { public AndroidJavaClass(string className) : base(className) { } }

	public static partial class Handheld
	{
		public static void Vibrate() { }
		public static void PlayFullScreenMovie(string path) { Debug.Log("Handheld.PlayFullScreenMovie: " + path); }
	}

	// ---- attributes ----
	[AttributeUsage(AttributeTargets.Field)] public sealed partial class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed partial class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public partial class HeaderAttribute : Attribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
	[AttributeUsage(AttributeTargets.Field)] public sealed partial class RangeAttribute : Attribute { public readonly float min, max; public RangeAttribute(float min, float max) { this.min = min; this.max = max; } }
	[AttributeUsage(AttributeTargets.Field)] public partial class TooltipAttribute : Attribute { public readonly string tooltip; public TooltipAttribute(string tooltip) { this.tooltip = tooltip; } }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public partial class SpaceAttribute : Attribute { public readonly float height; public SpaceAttribute() { height = 8; } public SpaceAttribute(float height) { this.height = height; } }
	[AttributeUsage(AttributeTargets.Field)] public partial class TextAreaAttribute : Attribute { public TextAreaAttribute() { } public TextAreaAttribute(int minLines, int maxLines) { } }
	[AttributeUsage(AttributeTargets.Field)] public partial class MultilineAttribute : Attribute { public MultilineAttribute() { } public MultilineAttribute(int lines) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed partial class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1, m_Type2;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; m_Type2 = requiredComponent3; }
	}
	[AttributeUsage(AttributeTargets.Class)] public sealed partial class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed partial class DisallowMultipleComponent : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed partial class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } public AddComponentMenu(string menuName, int order) { } }
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)] public sealed partial class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
	[AttributeUsage(AttributeTargets.Method)] public sealed partial class ImageEffectOpaque : Attribute { }
	[AttributeUsage(AttributeTargets.Method)] public sealed partial class RuntimeInitializeOnLoadMethodAttribute : Attribute { }
}
