// The host's part (what the engine's player and the first scene's asset would do): boots the game on the server stand-in, and the Player's commands (tap, type, key, scene, show). Tests reuse it.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using UnityEngine;
using Server;

public static class Host
{
	/// <summary>The server stand-in of the last Boot (null before).</summary>
	public static GameServer Server { get; private set; }

	// FadeInOut's parts (its SetHandle/SetDialog look them up by these names).
	static readonly string[] FadeParts = {
		"S_BackGround", "S_Loading", "ADSprite", "GaugeBack", "Gauge",
		"GuideLeft", "GuideRight", "S_NotesLine1", "S_NotesLine2", "NotesObjectUp", "NotesObjectDown",
		"Dialog_0011/B_DialogOK", "Dialog_0011/F_DialogText", "Dialog_0011/B_DialogContact", "Dialog_0011/B_DialogCancel", "Dialog_0011/B_DialogRetry",
		"CutInObject/StarObject/StarSet" };

	/// <summary>Fresh world, server stand-in on dataDir (GAME_SERVER_URL points at it), the first scene's objects placed, scene loaded and run until idle.</summary>
	public static GameServer Boot(string dataDir, string scene = "Title")
	{
		EngineHost.Reset();
		s_held = null;
		// Plug-in statics a fresh process would start without (Reset sends no OnDisable to unhook them).
		Lean.LeanTouch.OnFingerDown = Lean.LeanTouch.OnFingerTap = Lean.LeanTouch.OnFingerDrag = Lean.LeanTouch.OnFingerSwipe = null;
		if (Server != null) Server.Stop();
		Server = GameServer.Start(dataDir);
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", Server.Url);

		Type global = Type.GetType("GlobalManager, Game");
		if (global != null)
		{
			GameObject go = Placeholders.SceneObject("GlobalManager", null);
			UnityEngine.Object.DontDestroyOnLoad(go);
			Placeholders.Place(go, global);
		}
		Type fade = Type.GetType("FadeInOut, Game");
		if (fade != null)
		{
			GameObject go = Placeholders.SceneObject("Scripts", null);
			UnityEngine.Object.DontDestroyOnLoad(go);
			foreach (string part in FadeParts) go.transform.Find(part);
			Placeholders.Place(go, fade);
		}
		UnityEngine.SceneManagement.SceneManager.LoadScene(scene);
		EngineHost.RunUntilIdle();
		return Server;
	}

	/// <summary>Stops the server stand-in.</summary>
	public static void Shutdown()
	{
		if (Server != null) Server.Stop();
		Server = null;
	}

	/// <summary>Runs n frames; HTTP in flight is let finish (up to 10 s) before each one, so a local reply lands the frame after its request, as on a fast line.</summary>
	public static void Frames(int n)
	{
		for (int i = 0; i < n; i++)
		{
			System.Diagnostics.Stopwatch sw = System.Diagnostics.Stopwatch.StartNew();
			while (EngineHost.InFlight > 0 && sw.ElapsedMilliseconds < 10000) System.Threading.Thread.Sleep(1);
			EngineHost.Frame();
		}
	}

	public static void Scene(string name)
	{
		UnityEngine.SceneManagement.SceneManager.LoadScene(name);
		EngineHost.RunUntilIdle();
	}

	/// <summary>One frame with the key down (KeyCode name, e.g. "Escape"), then until idle.</summary>
	public static void Key(string name)
	{
		EngineHost.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), name, true));
		EngineHost.RunUntilIdle();
	}

	/// <summary>The live object at PATH ("a/b/c", from a root, else ending anywhere); active ones first. "PATH#N" is the Nth active one of several. Makes nothing.</summary>
	public static GameObject Find(string path)
	{
		GameObject inactive = null;
		int nth = 1, hash = path.LastIndexOf('#');
		bool numbered = hash > 0 && int.TryParse(path.Substring(hash + 1), out nth);
		if (numbered) path = path.Substring(0, hash);
		else nth = 1;
		string[] parts = path.Trim('/').Split('/');
		foreach (GameObject root in EngineHost.RootObjects())
			foreach (GameObject go in Walk(root))
			{
				GameObject at = go;
				int i = parts.Length - 1;
				while (i >= 0 && at != null && at.name == parts[i]) { at = at.transform.parent != null ? at.transform.parent.gameObject : null; i--; }
				if (i >= 0) continue;
				if (go.activeInHierarchy) { if (--nth == 0) return go; }
				else if (inactive == null) inactive = go;
			}
		return numbered ? null : inactive;
	}

	static IEnumerable<GameObject> Walk(GameObject go)
	{
		yield return go;
		for (int i = 0; i < go.transform.childCount; i++)
			foreach (GameObject c in Walk(go.transform.GetChild(i).gameObject)) yield return c;
	}

	static T Existing<T>(GameObject go) where T : Component
	{
		T[] found = go.GetComponents<T>();
		return found.Length > 0 ? found[0] : null;
	}

	/// <summary>Taps the object at PATH: its tk2dUIItem (OnDown, OnClick, OnUp), else its UI Button, else a Lean Touch tap there (and a mouse click where it holds a Collider); then runs until idle. Returns what was done.</summary>
	public static string Tap(string path)
	{
		GameObject go = Find(path);
		if (go == null) return "no object " + path;
		string done;
		tk2dUIItem item = Existing<tk2dUIItem>(go);
		UnityEngine.UI.Button button = Existing<UnityEngine.UI.Button>(go);
		if (item != null) done = item.SimulateClick() ? "tapped tk2dUIItem " + path : "tap ignored (" + Off(item) + ") " + path;
		else if (button != null)
		{
			if (button.interactable && button.isActiveAndEnabled) { button.onClick.Invoke(); done = "tapped Button " + path; }
			else done = "tap ignored (button off) " + path;
		}
		else
		{
			Vector3 p = go.transform.position;
			done = Lean.LeanTouch.SimulateTap(new Vector2(p.x, p.y)) ? "tapped (touch) " + path : "tap ignored (touch off) " + path;
			// A 3D object: mouse button 0 down at its screen point through the main camera, up the next frame.
			Collider col = Existing<Collider>(go);
			if (col != null) { EngineHost.PressMouse(Camera.main.WorldToScreenPoint(col.bounds.center)); EngineHost.Frame(); done = "tapped (mouse) " + path; }
		}
		EngineHost.RunUntilIdle();
		return done;
	}

	static tk2dUIItem s_held;

	/// <summary>Puts a touch down on the tk2dUIItem at PATH and holds it across frames (OnDown) until Release; then runs until idle.</summary>
	public static string Press(string path)
	{
		GameObject go = Find(path);
		tk2dUIItem item = go == null ? null : Existing<tk2dUIItem>(go);
		if (item == null) return "no tk2dUIItem at " + path;
		if (!item.SimulatePress()) return "press ignored (" + Off(item) + ") " + path;
		s_held = item;
		EngineHost.RunUntilIdle();
		return "pressed " + path;
	}

	/// <summary>Moves the held touch by (dx, dy) screen points.</summary>
	public static string Slide(float dx, float dy)
	{
		if (s_held == null) return "no touch held";
		s_held.SimulateSlide(new Vector2(dx, dy));
		return "slid by " + dx + " " + dy;
	}

	/// <summary>Lifts the held touch (OnClick, OnUp); then runs until idle.</summary>
	public static string Release()
	{
		if (s_held == null) return "no touch held";
		tk2dUIItem item = s_held;
		s_held = null;
		item.SimulateRelease();
		EngineHost.RunUntilIdle();
		return "released " + item.name;
	}

	static string Off(tk2dUIItem item)
	{
		if (!item.enabled || !item.gameObject.activeInHierarchy) return "item off";
		tk2dUIManager m = tk2dUIManager.Instance;
		return m != null && !m.InputEnabled ? "input off" : "input manager inactive";
	}

	/// <summary>Sets the text of the input at PATH (UI InputField, tk2dTextMesh, TextMesh, or any component with a string `text`), then runs until idle.</summary>
	public static string TypeText(string path, string text)
	{
		GameObject go = Find(path);
		if (go == null) return "no object " + path;
		foreach (Component c in go.GetComponents<Component>())
		{
			PropertyInfo p = c.GetType().GetProperty("text", BindingFlags.Public | BindingFlags.Instance);
			FieldInfo f = c.GetType().GetField("text", BindingFlags.Public | BindingFlags.Instance);
			if (p != null && p.PropertyType == typeof(string) && p.CanWrite) p.SetValue(c, text);
			else if (f != null && f.FieldType == typeof(string)) f.SetValue(c, text);
			else continue;
			EngineHost.RunUntilIdle();
			return "typed into " + c.GetType().Name + " " + path;
		}
		return "no text input at " + path;
	}

	/// <summary>The active tree below PATH (all roots without one): names, components, texts, sprite names, animator and video states, sound cues.</summary>
	public static string Show(string path = null)
	{
		StringBuilder sb = new StringBuilder();
		if (string.IsNullOrEmpty(path)) { foreach (GameObject root in EngineHost.RootObjects()) ShowTree(root, 0, sb); }
		else
		{
			GameObject go = Find(path);
			if (go == null) sb.AppendLine("no object " + path);
			else if (!go.activeInHierarchy) sb.AppendLine(go.name + " (inactive)");
			else ShowTree(go, 0, sb);
		}
		return sb.ToString();
	}

	static void ShowTree(GameObject go, int depth, StringBuilder sb)
	{
		if (!go.activeSelf) return;
		sb.Append(' ', depth * 2).Append(go.name);
		List<string> parts = new List<string>();
		foreach (Component c in go.GetComponents<Component>())
		{
			if (c is Transform) continue;
			string d = Describe(c);
			parts.Add(d == null ? c.GetType().Name : c.GetType().Name + " " + d);
		}
		if (parts.Count > 0) sb.Append(" [").Append(string.Join(", ", parts)).Append("]");
		sb.AppendLine();
		for (int i = 0; i < go.transform.childCount; i++) ShowTree(go.transform.GetChild(i).gameObject, depth + 1, sb);
	}

	static string Describe(Component c)
	{
		if (c is TextMesh) return Quote(((TextMesh)c).text);
		if (c is tk2dTextMesh) return Quote(((tk2dTextMesh)c).text);
		if (c is UnityEngine.UI.Text) return Quote(((UnityEngine.UI.Text)c).text);
		if (c is UnityEngine.UI.InputField) return Quote(((UnityEngine.UI.InputField)c).text);
		if (c is tk2dBaseSprite) { string n = ((tk2dBaseSprite)c).CurrentSprite.name; return n == null ? null : "sprite=" + n; }
		if (c is UnityEngine.UI.Image) { Sprite s = ((UnityEngine.UI.Image)c).sprite; return s == null ? null : "sprite=" + s.name; }
		if (c is SpriteRenderer) { Sprite s = ((SpriteRenderer)c).sprite; return s == null ? null : "sprite=" + s.name; }
		if (c is MediaPlayerCtrl) return "state=" + ((MediaPlayerCtrl)c).GetCurrentState();
		if (c is Animator) { string s = ((Animator)c).CurrentStateName, p = ((Animator)c).IntParameters; s = s == null ? null : "state=" + s; return p == null ? s : s == null ? p : s + " " + p; }
		if (c is CriAtomSource) { CriAtomSource a = (CriAtomSource)c; return a.cueName == "" ? null : "cue=" + a.cueName + " " + a.status; }
		return null;
	}

	static string Quote(string s) { return s == null ? "\"\"" : "\"" + s.Replace("\n", "\\n") + "\""; }
}
