// Stands in for the engine's Application, Time, Input, Screen, Debug, PlayerPrefs, LayerMask, Gizmos, attributes and AndroidJavaObject.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public enum RuntimePlatform { WindowsPlayer = 2, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public static partial class Application
	{
		static string Under(string sub) { string p = Path.Combine(Directory.GetCurrentDirectory(), sub); Directory.CreateDirectory(p); return p; }
		/// <summary>
		/// Both paths are folders under the current working directory, created on each read, unlike
		/// Unity, whose paths depend on the platform and the app.
		/// </summary>
		public static string persistentDataPath { get { return Under("persistentData"); } }
		public static string temporaryCachePath { get { return Under("temporaryCache"); } }
		/// <summary>
		/// A fixed string, unlike Unity, which answers the version set for the project.
		/// </summary>
		public static string version { get { return "1.0.0"; } }
		public static string bundleIdentifier { get { return "com.example.app"; } }
		/// <summary>
		/// Always Android, whatever machine runs this, unlike Unity, which reports the platform it
		/// is running on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isPlaying { get { return true; } }
		/// <summary>
		/// Setting it leaves the frame step unchanged, since Time advances by a constant step,
		/// unlike Unity, where it sets the frame rate the player aims for.
		/// </summary>
		public static int targetFrameRate { get; set; } = -1;
		/// <summary>
		/// Only logs the address and opens nothing, unlike Unity, which opens it outside the
		/// player.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }
		/// <summary>
		/// Only logs, and the process keeps running, unlike a Unity player, which quits.
		/// </summary>
		public static void Quit() { Debug.Log("Application.Quit"); }
		/// <summary>
		/// Only logs the function name and arguments, unlike Unity, which calls the function in the
		/// hosting web page.
		/// </summary>
		public static void ExternalCall(string functionName, params object[] args) { Debug.Log("Application.ExternalCall: " + functionName + "(" + string.Join(", ", Array.ConvertAll(args ?? new object[0], a => "" + a)) + ")"); }

		public static void LoadLevel(string name) { UnityEngine.SceneManagement.SceneManager.LoadScene(name); }
		public static AsyncOperation LoadLevelAsync(string name) { return UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(name); }
		public static string loadedLevelName { get { return SceneLoader.s_active; } }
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
		public static float time { get { return (float)s_time; } }
		// Frame time too (not the wall clock), so runs repeat exactly.
		public static float realtimeSinceStartup { get { return (float)s_unscaled; } }
		public static int frameCount { get { return s_frame; } }
		public static float timeScale { get { return s_scale; } set { s_scale = value < 0 ? 0 : value; } }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
		Mouse0 = 323, Mouse1, Mouse2,
	}

	public partial struct Touch
	{
		public int fingerId;
		public Vector2 position;
	}

	// Keys come from EngineHost.PressKey (mouse buttons too, as Mouse0..; EngineHost.PressMouse also moves the pointer); touch answers "nothing pressed" but during a host's tap or press (one touch there).
	public static partial class Input
	{
		static readonly object s_lock = new object();
		static HashSet<KeyCode> s_next = new HashSet<KeyCode>(), s_down = new HashSet<KeyCode>(), s_up = new HashSet<KeyCode>(), s_last = new HashSet<KeyCode>();
		internal static void Reset() { lock (s_lock) { s_next.Clear(); s_down.Clear(); s_up.Clear(); s_last.Clear(); s_mouse = Vector3.zero; s_touches = new Touch[0]; } }
		internal static void Press(KeyCode k) { lock (s_lock) s_next.Add(k); }
		internal static void BeginFrame() { lock (s_lock) { s_up = s_last; s_down = s_next; s_next = new HashSet<KeyCode>(); } }
		internal static void EndFrame() { s_last = s_down; s_down = new HashSet<KeyCode>(); }
		public static bool GetKeyDown(KeyCode k) { return s_down.Contains(k); }
		/// <summary>
		/// Reads the same set as GetKeyDown, so it is true only in the frame after a press, unlike
		/// Unity, where GetKey stays true for as long as the key is held.
		/// </summary>
		public static bool GetKey(KeyCode k) { return s_down.Contains(k); }
		public static bool GetKeyUp(KeyCode k) { return s_up.Contains(k); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
		internal static Vector3 s_mouse;
		public static Vector3 mousePosition { get { return s_mouse; } }
		internal static Touch[] s_touches = new Touch[0];
		public static Touch[] touches { get { return (Touch[])s_touches.Clone(); } }
		public static int touchCount { get { return s_touches.Length; } }
	}

	public static partial class Screen
	{
		/// <summary>
		/// A fixed 1280 by 720, unlike Unity, which reports the real window or display size.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	// One line each on standard output.
	public static partial class Debug
	{
		static readonly object s_lock = new object();
		static void Out(string prefix, object message)
		{
			string line = prefix + (message == null ? "Null" : message.ToString()).Replace("\r", "").Replace("\n", "\\n");
			lock (s_lock) Console.Out.WriteLine(line);
		}
		public static void Log(object message) { Out("", message); }
		public static void LogFormat(string format, params object[] args) { Out("", string.Format(format, args)); }
		public static void LogWarning(object message) { Out("[Warning] ", message); }
		public static void LogError(object message) { Out("[Error] ", message); }
		// One line on standard output, the stack on standard error; the loop goes on.
		public static void LogException(Exception e)
		{
			if (e == null) return;
			Out("[Exception] ", e.GetType().Name + ": " + e.Message);
			lock (s_lock) Console.Error.WriteLine(e.ToString());
		}
	}

	// Kept in a file: $PLAYERPREFS_FILE, else PlayerPrefs.prefs in the working folder; one "key<TAB>type<TAB>value" a line.
	public static partial class PlayerPrefs
	{
		static readonly object s_lock = new object();
		static Dictionary<string, KeyValuePair<char, string>> s_data;
		static string s_file;

		static Dictionary<string, KeyValuePair<char, string>> Data
		{
			get
			{
				string f = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
				f = string.IsNullOrEmpty(f) ? Path.Combine(Directory.GetCurrentDirectory(), "PlayerPrefs.prefs") : Path.GetFullPath(f);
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
		// Written at every change (a run may end at any time).
		static void Write()
		{
			StringBuilder b = new StringBuilder();
			foreach (var kv in Data) b.Append(Esc(kv.Key)).Append('\t').Append(kv.Value.Key).Append('\t').Append(Esc(kv.Value.Value)).Append('\n');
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
		static System.Globalization.CultureInfo Inv { get { return System.Globalization.CultureInfo.InvariantCulture; } }
		public static void SetInt(string key, int value) { Set(key, 'i', value.ToString(Inv)); }
		public static void SetFloat(string key, float value) { Set(key, 'f', value.ToString("R", Inv)); }
		public static void SetString(string key, string value) { Set(key, 's', value ?? ""); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { string v; return TryGet(key, 'i', out v) ? int.Parse(v, Inv) : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { string v; return TryGet(key, 'f', out v) ? float.Parse(v, Inv) : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { string v; return TryGet(key, 's', out v) ? v : defaultValue; }
		public static bool HasKey(string key) { lock (s_lock) return key != null && Data.ContainsKey(key); }
		public static void DeleteAll() { lock (s_lock) { Data.Clear(); Write(); } }
		public static void Save() { lock (s_lock) Write(); }
	}

	public static partial class LayerMask
	{
		static readonly List<string> s_names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };
		// The project's own layers aren't here: a new name gets the next free user layer (8..31).
		public static int NameToLayer(string layerName)
		{
			lock (s_names)
			{
				int i = string.IsNullOrEmpty(layerName) ? -1 : s_names.IndexOf(layerName);
				if (i >= 0 || string.IsNullOrEmpty(layerName)) return i;
				// Unlike Unity, which answers -1 for any name not defined in the project, an
				// unknown name is added here, and -1 comes back only once all 32 layers are taken.
				if (s_names.Count >= 32) return -1;
				s_names.Add(layerName);
				return s_names.Count - 1;
			}
		}
	}

	public static partial class Gizmos
	{
		public static Color color { get; set; } = Color.white;
		/// <summary>
		/// Draws nothing, unlike Unity, which draws the sphere in the Scene view.
		/// </summary>
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}

	// No Java here: calls answer the type's default.
	public partial class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { }
		public T Call<T>(string methodName, params object[] args) { return default(T); }
		public void Dispose() { }
	}

	// ---- attributes ----
	[AttributeUsage(AttributeTargets.Field)] public sealed partial class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed partial class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public partial class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed partial class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed partial class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1, m_Type2;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
	}
}
