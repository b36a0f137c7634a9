// Stands in for the engine's scene loading (SceneManager, Application.LoadLevel) and Resources: a scene is a root object holding the scene's script.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine.SceneManagement
{
	public partial struct Scene
	{
		internal string m_name;
		public string name { get { return m_name; } }
	}

	public static partial class SceneManager
	{
		public static Scene GetActiveScene() { return new Scene { m_name = SceneLoader.s_active }; }
		public static void LoadScene(string sceneName) { SceneLoader.Request(sceneName, null); }
		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			AsyncOperation op = new AsyncOperation();
			SceneLoader.Request(sceneName, op);
			return op;
		}
		// Only one scene is ever loaded here, and the engine refuses to unload the last one.
		[Obsolete] public static bool UnloadScene(string sceneName)
		{
			Debug.LogError("Unloading the last loaded scene " + sceneName + " is not supported");
			return false;
		}
	}
}

namespace UnityEngine
{
	using UnityEngine.SceneManagement;

	internal static partial class SceneLoader
	{
		internal static string s_active = "";
		static string s_pending;
		static AsyncOperation s_pendingOp;
		static readonly List<AsyncOperation> s_waiting = new List<AsyncOperation>();

		// Scenes whose script isn't named `NameScene`.
		internal static readonly Dictionary<string, string> ScriptNames = new Dictionary<string, string>
		{
			{ "BattleGame2", "BattleGameScene2" },
			{ "IdolTest", "IdolTestEffectScene" },
			{ "DressImprove", "DressImproveEffectScene" },
		};

		internal static bool Pending { get { return s_pending != null; } }
		internal static void Reset() { s_active = ""; s_pending = null; s_pendingOp = null; s_waiting.Clear(); }

		internal static void Request(string name, AsyncOperation op)
		{
			s_pending = name;
			if (s_pendingOp != null && s_pendingOp != op) s_waiting.Add(s_pendingOp);
			s_pendingOp = op;
		}

		// End of frame: destroy every root not kept by DontDestroyOnLoad, then place the scene's script on a root object.
		// That root is named "Scripts" (not after the scene): the game's scene assets hold the scene script on "Scripts",
		// and its code looks it up so (GameObject.Find("Scripts").GetComponent<IdolScene>(), 7 places).
		internal const string RootName = "Scripts";
		internal static void ProcessPending()
		{
			if (s_pending == null) return;
			if (s_pendingOp != null && !s_pendingOp.allowSceneActivation) { s_pendingOp.m_progress = 0.9f; return; }
			string name = s_pending;
			AsyncOperation op = s_pendingOp;
			s_pending = null; s_pendingOp = null;
			for (int pass = 0; pass < 3; pass++)
				foreach (GameObject root in EngineHost.RootObjects())
					if (!root.m_dontDestroy) EngineHost.DestroyNow(root);
			s_active = name;
			Time.s_levelLoad = Time.s_time;
			string scriptName;
			if (!ScriptNames.TryGetValue(name, out scriptName)) scriptName = name + "Scene";
			Type t = EngineHost.FindComponentType(scriptName);
			if (t != null && !typeof(MonoBehaviour).IsAssignableFrom(t)) t = null;
			GameObject go = new GameObject(RootName);
			go.m_placeholder = true;
			if (t == null) Debug.Log("scene " + name + ": no script for it in the build (empty scene)");
			else EngineHost.AddComponent(go, t, 0);
			Debug.Log("scene " + name + " loaded");
			if (op != null) op.Complete();
			foreach (AsyncOperation w in s_waiting) w.Complete();
			s_waiting.Clear();
		}
	}

	public static partial class Resources
	{
		static readonly Dictionary<string, Object> s_cache = new Dictionary<string, Object>();
		static int s_gen = -1;

		public static Object Load(string path) { return Load(path, null); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (path == null) return null;
			if (s_gen != EngineHost.s_generation) { s_cache.Clear(); s_gen = EngineHost.s_generation; }
			Type type = systemTypeInstance;
			string key = path + "|" + (type == null ? "" : type.FullName);
			Object o;
			if (s_cache.TryGetValue(key, out o) && !Object.IsNull(o)) return o;
			string file = FindFile(path);
			if (file != null && (type == null || type.IsAssignableFrom(typeof(TextAsset))))
			{
				byte[] bytes = File.ReadAllBytes(file);
				TextAsset ta = new TextAsset(bytes);
				ta.name = Path.GetFileName(path);
				o = ta;
			}
			else o = Placeholders.MakeAsset(type ?? GuessType(path), Path.GetFileName(path));
			s_cache[key] = o;
			return o;
		}
		public static ResourceRequest LoadAsync(string path)
		{
			ResourceRequest r = new ResourceRequest();
			r.m_asset = Load(path);
			r.Complete();
			return r;
		}
		public static AsyncOperation UnloadUnusedAssets() { AsyncOperation op = new AsyncOperation(); op.Complete(); return op; }

		// A shipped file <base>/Resources/<path>.<any ext>.
		static string FindFile(string path)
		{
			string full = Path.Combine(AppContext.BaseDirectory, "Resources", path.Replace('\\', '/'));
			string dir = Path.GetDirectoryName(full), name = Path.GetFileName(full);
			if (!Directory.Exists(dir) || name.Length == 0) return null;
			foreach (string f in Directory.GetFiles(dir, name + ".*"))
				if (Path.GetFileNameWithoutExtension(f) == name && !f.EndsWith(".meta")) return f;
			return null;
		}

		// An untyped Load of an asset that isn't shipped: the kind its folder holds.
		static Type GuessType(string path)
		{
			if (path.StartsWith("TextAsset/")) return typeof(TextAsset);
			if (path.StartsWith("Animation/") || path.EndsWith("_AC")) return typeof(RuntimeAnimatorController);
			return typeof(GameObject);
		}
	}

	// Blank objects standing for the scene and prefab assets that are not here (see DESIGN.md, Placeholders).
	public static partial class Placeholders
	{
		// Length of a serialized array/List field, "Class.field" -> length (only the scene/prefab asset could say). Default 0.
		public static readonly Dictionary<string, int> ArrayLengths = new Dictionary<string, int>
		{
			{ "HomeScene.m_popButton", 6 },            // POP_BUTTON_TYPE.max
			{ "IpicRequestObj.m_button", 5 },          // ButtonType
			{ "IpicRequestObj.m_buttonOnObj", 5 },     // ButtonType
			{ "IpicRequestObj.m_detailExplicationTm", 4 }, // DetailExType
			{ "IdolProfileScene.m_profBase", 3 },      // one per tab
			{ "IdolProfileScene.m_idolProfTabObj", 3 },// [0]..[2]
			{ "IdolProfileScene.m_idolCommonObj", 14 },// IDOL_COMMON_OBJ
			{ "IdolProfileScene.m_idolStatusObj", 10 },// IDOL_STATUS_OBJ
			{ "IdolProfileScene.m_idolProfObj", 13 },  // one per ipdresPt entry (setTabData tab 3)
			{ "IdolProfileScene.m_statusAttBaner", 5 },// one per attribute (idIap)
			{ "IdolProfileScene.m_idolSkillObj", 5 },  // [4]
			{ "IdolProfileScene.m_idolProfVoiceObj", 2 },
			{ "IdolProfileScene.m_dressSkillObj", 4 }, // IDOL_DRESS_SKILLMAX
			{ "HomeScene.m_popNew", 6 },
			{ "LoginBonusScreen.itemListObj", 10 },     // LoginBonusScene.LoginBonusScreen.ITEM_MAX
			{ "LoginBonusScreen.stampListObj", 10 },
			{ "HomeScene.m_hideObj", 4 },
			{ "SlideBanner.m_bannerSprite", 2 },
			{ "SlideBanner.m_bannerNumObj", 5 },
			{ "FriendScene.m_tabButtonObj", 4 },
			{ "FriendScene.m_tabButtonOnObj", 4 },
			{ "FriendScene.m_rightViewObj", 5 },
			{ "FriendScene.m_sortBtnTm", 2 },
			{ "FriendScene.m_titleTm", 2 },
			{ "FriendScene.m_animator", 3 },
			{ "FriendScene.m_searchText", 2 },
			{ "GameScene.m_tapNotes", 4 },             // NotesScript2.LINE_TYPE.MAX
			{ "NotesScript2.m_tapNotesObj", 8 },       // the notes on screen at once
		};

		// How many levels of placeholder-made components fill their own fields (ends cycles).
		public const int MaxDepth = 3;

		public static bool IsPlaceholder(Object o) { return !Object.IsNull(o) && o.m_placeholder; }

		// For the host: an object as a scene asset would hold it (a placeholder: lookups below it make what is missing).
		public static GameObject SceneObject(string name, Transform parent) { return NewObject(name, parent, 0); }
		// For the host: a component as a scene asset would hold it (serialized fields filled before its Awake).
		public static Component Place(GameObject go, Type type) { return EngineHost.AddComponent(go, type, go.m_placeholder ? go.m_placeholderDepth : 0); }

		static GameObject NewObject(string name, Transform parent, int depth)
		{
			GameObject go = new GameObject(name, true, depth);
			if (parent != null)
			{
				go.m_transform.m_parent = parent;
				parent.m_children.Add(go.m_transform);
				go.m_bornFrame = parent.m_gameObject.m_bornFrame;
				if (parent.m_gameObject.m_asset) { go.m_asset = true; EngineHost.Unregister(go); }
			}
			return go;
		}

		internal static Transform FindDirectPreferActive(Transform t, string name)
		{
			Transform inactive = null;
			foreach (Transform c in t.m_children)
			{
				if (c.m_destroyed || c.name != name) continue;
				if (c.m_gameObject.m_activeSelf) return c;
				if (inactive == null) inactive = c;
			}
			return inactive;
		}

		// Transform.Find: path a/b/c among children (inactive too); a missing step is made (placeholder).
		internal static Transform FindChild(Transform t, string path)
		{
			if (path == null) return null;
			string[] parts = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
			Transform cur = t;
			int i = 0;
			for (; i < parts.Length; i++)
			{
				Transform next = FindDirectPreferActive(cur, parts[i]);
				if (next == null) break;
				cur = next;
			}
			int depth = cur.m_gameObject.m_placeholder ? cur.m_gameObject.m_placeholderDepth : 0;
			for (; i < parts.Length; i++) cur = NewObject(parts[i], cur, depth).m_transform;
			return cur;
		}

		// GameObject.Find: an active object by name or path; a missing one (each missing step) is made.
		internal static GameObject FindGameObject(string path)
		{
			if (string.IsNullOrEmpty(path)) return null;
			bool rootOnly = path.StartsWith("/");
			string[] parts = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length == 0) return null;
			// Objects of the loaded scene come before those kept by DontDestroyOnLoad.
			List<GameObject> all = System.Linq.Enumerable.ToList(System.Linq.Enumerable.OrderBy(EngineHost.AllObjects(), g => g.m_transform.root.m_gameObject.m_dontDestroy ? 1 : 0));
			List<GameObject> starts = all.FindAll(g => g.m_transform.m_parent == null && g.name == parts[0]);
			if (!rootOnly) starts.AddRange(all.FindAll(g => g.m_transform.m_parent != null && g.name == parts[0]));
			if (parts.Length == 1)
			{
				foreach (GameObject g in starts) if (g.activeInHierarchy) return g;
				if (starts.Count > 0) return null;
				return NewObject(parts[0], null, 0);
			}
			// Deepest match of the path over the candidate starts; the full path active wins.
			Transform best = null; int bestLen = -1;
			foreach (GameObject s in starts)
			{
				Transform cur = s.m_transform; int n = 1;
				while (n < parts.Length) { Transform nx = FindDirectPreferActive(cur, parts[n]); if (nx == null) break; cur = nx; n++; }
				if (n == parts.Length && cur.m_gameObject.activeInHierarchy) return cur.m_gameObject;
				if (n > bestLen || (n == bestLen && cur.m_gameObject.activeInHierarchy && !best.m_gameObject.activeInHierarchy)) { best = cur; bestLen = n; }
			}
			if (bestLen == parts.Length) return null;
			Transform at;
			int k;
			if (best == null) { at = NewObject(parts[0], null, 0).m_transform; k = 1; }
			else { if (!best.m_gameObject.activeInHierarchy) return null; at = best; k = bestLen; }
			int depth = at.m_gameObject.m_placeholder ? at.m_gameObject.m_placeholderDepth : 0;
			for (; k < parts.Length; k++) at = NewObject(parts[k], at, depth).m_transform;
			return at.m_gameObject;
		}

		// GetComponent on a placeholder: add the component the asset would have held.
		internal static Component AutoAdd(GameObject go, Type type)
		{
			if (type == null || type.IsAbstract || type.IsInterface || !typeof(Component).IsAssignableFrom(type) || type.ContainsGenericParameters) return null;
			if (typeof(Transform).IsAssignableFrom(type)) return go.m_transform;
			Component c = EngineHost.AddComponent(go, type, go.m_placeholderDepth);
			// The asset's component has been there since the scene loaded: once the scene runs, it has had its Start too.
			MonoBehaviour mb = c as MonoBehaviour;
			// Placeholders are made active, so the asset's component woke before the code hid its object.
			if (mb != null && !mb.m_awoken) { mb.m_awoken = true; EngineHost.CallMessage(mb, "Awake"); }
			// (Not on an instance made this frame: the engine starts that one's components next frame.)
			if (mb != null && Time.s_time > Time.s_levelLoad && go.m_bornFrame < Time.frameCount && mb.m_awoken && !mb.m_started && mb.isActiveAndEnabled)
			{
				mb.m_started = true;
				EngineHost.CallMessage(mb, "Start");
			}
			return c;
		}

		// A blank asset of the asked type (a prefab GameObject by default).
		public static Object MakeAsset(Type type, string name)
		{
			if (type == null || type == typeof(Object) || type == typeof(GameObject))
			{
				GameObject go = new GameObject(name, true, 0);
				go.m_asset = true;
				EngineHost.Unregister(go);
				return go;
			}
			if (typeof(Component).IsAssignableFrom(type))
			{
				GameObject go = (GameObject)MakeAsset(typeof(GameObject), name);
				return go.GetComponent(type);
			}
			if (type.IsAbstract || !typeof(Object).IsAssignableFrom(type)) return null;
			if (type == typeof(Sprite))
			{
				Texture2D tex = (Texture2D)MakeAsset(typeof(Texture2D), name);
				return Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
			}
			Object o;
			try { o = (Object)Activator.CreateInstance(type, true); }
			catch (Exception) { return null; }
			o.name = name;
			o.m_placeholder = true;
			return o;
		}

		internal static bool IsSerialized(System.Reflection.FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
			if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) return false;
			return IsSerializableType(f.FieldType, true);
		}
		static bool IsSerializableType(Type t, bool allowCollection)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return allowCollection && t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType(), false);
			if (t.IsGenericType) return allowCollection && t.GetGenericTypeDefinition() == typeof(List<>) && IsSerializableType(t.GetGenericArguments()[0], false);
			if (t.Namespace == "UnityEngine" && t.IsValueType) return true;
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract || t == typeof(object)) return false;
			return t.IsDefined(typeof(SerializableAttribute), false);
		}

		static readonly System.Reflection.Assembly s_engine = typeof(Object).Assembly;

		// Serialized fields of a component placed by a scene load or made on a placeholder, filled before its Awake.
		internal static void Fill(Component c, int depth)
		{
			c.FillPlaceholder(depth);
			DialogLayout(c);
			for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
			{
				if (t.Assembly == s_engine) continue;
				foreach (System.Reflection.FieldInfo f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
				{
					if (!IsSerialized(f) || f.GetValue(c) != null) continue;
					Type ft = f.FieldType;
					object v = null;
					try
					{
						if (ft == typeof(string)) v = "";
						else if (ft.IsArray)
						{
							Type et = ft.GetElementType();
							int len = ObjectType(et) ? ArrayLength(c.GetType(), t, f.Name) : 0;
							Array a = Array.CreateInstance(et, len);
							for (int i = 0; i < len; i++) a.SetValue(MakeFor(c, f.Name + "[" + i + "]", et, depth), i);
							v = a;
						}
						else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
						{
							Type et = ft.GetGenericArguments()[0];
							int len = ObjectType(et) ? ArrayLength(c.GetType(), t, f.Name) : 0;
							System.Collections.IList l = (System.Collections.IList)Activator.CreateInstance(ft);
							for (int i = 0; i < len; i++) l.Add(MakeFor(c, f.Name + "[" + i + "]", et, depth));
							v = l;
						}
						else if (ObjectType(ft)) v = MakeFor(c, f.Name, ft, depth);
						else if (!ft.IsValueType && !ft.IsAbstract && ft.GetConstructor(Type.EmptyTypes) != null) { v = Activator.CreateInstance(ft); FillNested(v, c, f.Name, depth); }
					}
					catch (Exception e) { Debug.LogException(e); }
					if (v != null) f.SetValue(c, v);
				}
			}
		}

		static bool ObjectType(Type t) { return typeof(Object).IsAssignableFrom(t); }

		// Dialogs found by a name with no number: their layout number (only the asset could say).
		public static readonly Dictionary<string, int> DialogNumbers = new Dictionary<string, int>
		{
			{ "m_buyQuestionDialog", 16 },  // GachaDirectionScene, GachaScene: OK/cancel question
		};

		// A dialog prefab's layout is set in its asset; here it follows the number its name ends in ("Dialog_0003" -> 3):
		// the bool fields m_dialogNNN are true only for that number, an enum field with a member DIALOG_NNN takes it;
		// an enum field with a member ALL_BTN (the layout's button setting) takes it: the asset shows the layout's buttons.
		static void DialogLayout(Component c)
		{
			int n;
			System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(c.gameObject.name, @"(\d+)$");
			if (m.Success) n = int.Parse(m.Groups[1].Value);
			else if (!DialogNumbers.TryGetValue(c.gameObject.name, out n)) return;
			List<System.Reflection.FieldInfo> flags = new List<System.Reflection.FieldInfo>();
			foreach (System.Reflection.FieldInfo f in c.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public))
			{
				System.Text.RegularExpressions.Match fm = System.Text.RegularExpressions.Regex.Match(f.Name, @"^m_dialog(\d+)$");
				if (f.FieldType == typeof(bool) && fm.Success) flags.Add(f);
				else if (f.FieldType.IsEnum && Enum.IsDefined(f.FieldType, "DIALOG_" + n.ToString("D3"))) f.SetValue(c, Enum.Parse(f.FieldType, "DIALOG_" + n.ToString("D3")));
				else if (f.FieldType.IsEnum && Enum.IsDefined(f.FieldType, "ALL_BTN")) f.SetValue(c, Enum.Parse(f.FieldType, "ALL_BTN"));
			}
			if (flags.Exists(f => int.Parse(f.Name.Substring(8)) == n))
				foreach (System.Reflection.FieldInfo f in flags) f.SetValue(c, int.Parse(f.Name.Substring(8)) == n);
		}

		// A [Serializable] class held in a serialized field: its object fields (and arrays of them) get placeholder children named "field.sub[i]".
		static void FillNested(object target, Component owner, string prefix, int depth)
		{
			Type t = target.GetType();
			if (t.Assembly == s_engine || !t.IsDefined(typeof(SerializableAttribute), false)) return;
			foreach (System.Reflection.FieldInfo f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic))
			{
				if (!IsSerialized(f) || f.GetValue(target) != null) continue;
				Type ft = f.FieldType;
				if (ft.IsArray && ObjectType(ft.GetElementType()))
				{
					int len = ArrayLength(t, t, f.Name);
					Array a = Array.CreateInstance(ft.GetElementType(), len);
					for (int i = 0; i < len; i++) a.SetValue(MakeFor(owner, prefix + "." + f.Name + "[" + i + "]", ft.GetElementType(), depth), i);
					f.SetValue(target, a);
				}
				else if (ObjectType(ft)) f.SetValue(target, MakeFor(owner, prefix + "." + f.Name, ft, depth));
			}
		}

		static int ArrayLength(Type actual, Type declaring, string field)
		{
			int n;
			for (Type t = actual; t != null && t != declaring.BaseType; t = t.BaseType)
				if (ArrayLengths.TryGetValue(t.Name + "." + field, out n)) return n;
			return 0;
		}

		static Object MakeFor(Component owner, string name, Type type, int depth)
		{
			if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				if (depth >= MaxDepth) return null;
				if (type.IsAbstract || type.IsInterface || type == typeof(Component) || type == typeof(Behaviour) || type == typeof(MonoBehaviour)) return null;
				// A link to a component of one of the owner's parents (e.g. a part's link to its scene script) points at that one.
				for (Transform up = owner.transform; up != null && type != typeof(GameObject) && !typeof(Transform).IsAssignableFrom(type); up = up.m_parent)
				{
					Component above = up.gameObject.GetComponentNoAdd(type);
					if (above != null && above != owner) return above;
				}
				// Two scripts on one object linking the same field name share the object (as in the asset).
				Transform same = FindDirectPreferActive(owner.transform, name);
				GameObject child = same != null && same.m_gameObject.m_placeholder ? same.m_gameObject : NewObject(name, owner.transform, depth + 1);
				if (same != null && child == same.m_gameObject && typeof(Component).IsAssignableFrom(type) && !typeof(Transform).IsAssignableFrom(type))
					return child.GetComponentNoAdd(type) ?? EngineHost.AddComponent(child, type, depth + 1);
				if (type == typeof(GameObject)) return child;
				if (typeof(Transform).IsAssignableFrom(type)) return child.m_transform;
				return EngineHost.AddComponent(child, type, depth + 1);
			}
			return MakeAsset(type, name);
		}
	}
}
