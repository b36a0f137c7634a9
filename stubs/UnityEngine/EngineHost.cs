// Stands in for the engine's player loop: the frame loop, messages found by reflection, coroutines, invokes, destroys, scene switches.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
	public static partial class EngineHost
	{
		static List<GameObject> s_objects = new List<GameObject>();
		static List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
		static List<Coroutine> s_coroutines = new List<Coroutine>();
		static List<InvokeEntry> s_invokes = new List<InvokeEntry>();
		static List<KeyValuePair<Object, double>> s_destroys = new List<KeyValuePair<Object, double>>();
		static ConcurrentQueue<Action> s_posted = new ConcurrentQueue<Action>();
		static int s_work;
		internal static int s_generation;

		class InvokeEntry { public MonoBehaviour owner; public string method; public double due; public float repeat; }

		// ---------------- host API ----------------

		// Destroys everything (no script messages), fresh world, time, input and random seed. PlayerPrefs stay.
		public static void Reset()
		{
			foreach (GameObject go in s_objects)
			{
				foreach (Component c in go.m_components) c.m_destroyed = true;
				go.m_destroyed = true;
			}
			s_objects = new List<GameObject>();
			s_behaviours = new List<MonoBehaviour>();
			foreach (Coroutine c in s_coroutines) c.m_done = true;
			s_coroutines = new List<Coroutine>();
			s_invokes = new List<InvokeEntry>();
			s_destroys = new List<KeyValuePair<Object, double>>();
			s_posted = new ConcurrentQueue<Action>();
			Interlocked.Exchange(ref s_work, 0);
			s_generation++;
			SceneLoader.Reset();
			Time.Reset();
			Input.Reset();
			Random.Reseed();
		}

		// One frame: Start, posted actions, Update, invokes, coroutines, LateUpdate, end-of-frame coroutines, destroys, scene load.
		public static void Frame()
		{
			Time.BeginFrame();
			Input.BeginFrame();
			foreach (MonoBehaviour mb in s_behaviours.ToArray())
			{
				if (mb.m_destroyed || mb.m_started || !mb.m_awoken || !mb.isActiveAndEnabled) continue;
				mb.m_started = true;
				CallMessage(mb, "Start");
			}
			// Posted completions (HTTP) arrive where the engine's network callbacks do: after Start, before Update.
			Action a;
			int n = s_posted.Count;
			while (n-- > 0 && s_posted.TryDequeue(out a)) Safe(a);
			// No FixedUpdate message is sent anywhere in this loop, unlike Unity, which calls it
			// on each fixed physics step.
			RunMessage("Update");
			RunInvokes();
			foreach (Coroutine co in s_coroutines.ToArray())
				if (!co.m_done && IsReady(co)) Step(co);
			Animator.AdvanceAll(Time.deltaTime);
			Animation.AdvanceAll(Time.deltaTime);
			RunMessage("LateUpdate");
			foreach (Coroutine co in s_coroutines.ToArray())
				if (!co.m_done && co.m_wait is WaitForEndOfFrame) Step(co);

			RunDestroys();
			SceneLoader.ProcessPending();
			s_objects.RemoveAll(g => g.m_destroyed);
			s_behaviours.RemoveAll(b => b.m_destroyed);
			s_coroutines.RemoveAll(c => c.m_done);
			Input.EndFrame();
		}

		public static void Frames(int n) { for (int i = 0; i < n; i++) Frame(); }

		// Thread-safe: runs `a` on the frame loop early in the next frame (after Start, before Update).
		public static void Post(Action a) { if (a != null) { s_posted.Enqueue(a); s_postedSignal.Set(); } }
		static readonly AutoResetEvent s_postedSignal = new AutoResetEvent(false);
		public static void BeginWork() { Interlocked.Increment(ref s_work); }
		public static void EndWork() { if (Interlocked.Decrement(ref s_work) < 0) Interlocked.Exchange(ref s_work, 0); }
		// Async work (HTTP requests) in flight; the Player's `frames N` lets it finish before each frame.
		public static int InFlight { get { return Volatile.Read(ref s_work); } }
		public static bool Busy { get { return Volatile.Read(ref s_work) > 0 || !s_posted.IsEmpty || SceneLoader.Pending || s_behaviours.Exists(mb => !mb.m_destroyed && !mb.m_started && mb.m_awoken && mb.isActiveAndEnabled); } }

		// Runs frames (at least one) until nothing is in flight; returns the frames run.
		public static int RunUntilIdle(int maxFrames = 6000)
		{
			int n = 0;
			do
			{
				Frame(); n++;
				// Waiting on work only: a frame lasts at most its real 1/30 s, so game time doesn't outrun the requests.
				if (Volatile.Read(ref s_work) > 0 && s_posted.IsEmpty && !SceneLoader.Pending) s_postedSignal.WaitOne(33);
			} while (Busy && n < maxFrames);
			return n;
		}

		// Live root objects (all scenes incl. DontDestroyOnLoad), in creation order.
		public static List<GameObject> RootObjects() { return s_objects.FindAll(g => !g.m_destroyed && g.m_transform.m_parent == null); }

		// Input.GetKeyDown(k) (and GetKey) answer true during the next frame only.
		public static void PressKey(KeyCode k) { Input.Press(k); }
		public static void PressMouse(Vector3 at) { Input.s_mouse = at; Input.Press(KeyCode.Mouse0); }

		// ---------------- registries ----------------

		internal static void RegisterObject(GameObject go) { s_objects.Add(go); }
		internal static void Unregister(GameObject go) { s_objects.Remove(go); }
		internal static List<GameObject> AllObjects() { return s_objects.FindAll(g => !g.m_destroyed); }

		internal static List<Object> FindAllOfType(Type type, bool includeInactive)
		{
			List<Object> r = new List<Object>();
			if (type == typeof(GameObject)) { foreach (GameObject go in AllObjects()) if (includeInactive || go.activeInHierarchy) r.Add(go); return r; }
			foreach (GameObject go in AllObjects())
			{
				if (!includeInactive && !go.activeInHierarchy) continue;
				foreach (Component c in go.m_components)
				{
					if (!c.m_destroyed && type.IsInstanceOfType(c)) r.Add(c);
				}
			}
			return r;
		}

		static Dictionary<string, Type> s_types;
		static int s_typesAsm = -1;
		// A Component type by its simple (or full) name, in any loaded assembly.
		internal static Type FindComponentType(string name)
		{
			Type t = LookupType(name);
			if (t == null) { LoadReferencedAssemblies(); t = LookupType(name); }
			return t;
		}
		static Type LookupType(string name)
		{
			Assembly[] asms = AppDomain.CurrentDomain.GetAssemblies();
			if (s_types == null || s_typesAsm != asms.Length)
			{
				Dictionary<string, Type> d = new Dictionary<string, Type>();
				foreach (Assembly asm in asms)
				{
					Type[] ts;
					try { ts = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { ts = Array.FindAll(e.Types, x => x != null); } catch { continue; }
					foreach (Type x in ts)
					{
						if (!typeof(Component).IsAssignableFrom(x)) continue;
						if (!d.ContainsKey(x.Name)) d[x.Name] = x;
						if (x.FullName != null && !d.ContainsKey(x.FullName)) d[x.FullName] = x;
					}
				}
				s_types = d; s_typesAsm = asms.Length;
			}
			Type r; return s_types.TryGetValue(name, out r) ? r : null;
		}
		static bool s_refsLoaded;
		static void LoadReferencedAssemblies()
		{
			if (s_refsLoaded) return;
			s_refsLoaded = true;
			foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
			{
				if (asm.IsDynamic) continue;
				AssemblyName[] refs;
				try { refs = asm.GetReferencedAssemblies(); } catch { continue; }
				foreach (AssemblyName an in refs)
					if (an.Name == "Game") { try { Assembly.Load(an); } catch { } }
			}
			try { Assembly.Load("Game"); } catch { }
		}

		// ---------------- components ----------------

		// fillDepth >= 0: the component stands for a scene/prefab one; its serialized fields get placeholders before Awake.
		internal static Component AddComponent(GameObject go, Type type, int fillDepth)
		{
			if (Object.IsNull(go) || type == null) return null;
			if (typeof(Transform).IsAssignableFrom(type)) return go.m_transform;
			if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type.IsInterface || type.ContainsGenericParameters)
			{
				Debug.LogError("AddComponent asking for invalid type " + type.Name);
				return null;
			}
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type req in new Type[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
					if (req != null && go.GetComponentNoAdd(req) == null) AddComponent(go, req, fillDepth);
			Component c;
			try { c = (Component)Activator.CreateInstance(type, true); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
			c.m_gameObject = go;
			go.m_components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null) s_behaviours.Add(mb);
			if (fillDepth >= 0) Placeholders.Fill(c, fillDepth);
			if (mb != null && go.activeInHierarchy) mb.AwakeAndEnable();
			return c;
		}

		// Attach a component made elsewhere (clone) without messages.
		internal static void Attach(GameObject go, Component c)
		{
			c.m_gameObject = go;
			go.m_components.Add(c);
			if (c is MonoBehaviour) s_behaviours.Add((MonoBehaviour)c);
		}

		internal static void HierarchyActiveChanged(GameObject go, bool now)
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			CollectActiveSubtree(go, list, true);
			foreach (MonoBehaviour mb in list)
			{
				if (mb.m_destroyed) continue;
				if (now) { if (mb.m_gameObject.activeInHierarchy) mb.AwakeAndEnable(); }
				else { mb.CallOnDisable(); mb.StopAllCoroutines(); }
			}
		}
		static void CollectActiveSubtree(GameObject go, List<MonoBehaviour> list, bool top)
		{
			if (!top && !go.m_activeSelf) return;
			foreach (Component c in go.m_components) if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
			foreach (Transform t in go.m_transform.m_children.ToArray()) CollectActiveSubtree(t.m_gameObject, list, false);
		}

		// ---------------- destroy ----------------

		internal static void ScheduleDestroy(Object o, float t) { s_destroys.Add(new KeyValuePair<Object, double>(o, Time.s_time + Math.Max(0f, t))); }

		static void RunDestroys()
		{
			if (s_destroys.Count == 0) return;
			List<KeyValuePair<Object, double>> due = s_destroys.FindAll(p => p.Value <= Time.s_time + 1e-9);
			s_destroys.RemoveAll(p => p.Value <= Time.s_time + 1e-9);
			foreach (var p in due) if (!Object.IsNull(p.Key)) DestroyNow(p.Key);
		}

		internal static void DestroyNow(Object o)
		{
			if (Object.IsNull(o)) return;
			GameObject go = o as GameObject;
			if (go != null) { DestroyGameObject(go); return; }
			if (o is Transform) { Debug.LogError("Can't destroy Transform component of '" + o.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead."); return; }
			Component c = o as Component;
			if (c != null)
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null)
				{
					mb.CallOnDisable();
					mb.StopAllCoroutines(); CancelInvoke(mb, null);
					if (mb.m_awoken) CallMessage(mb, "OnDestroy");
				}
				c.m_destroyed = true;
				if (c.m_gameObject != null) c.m_gameObject.m_components.Remove(c);
				c.OnDestroyedByEngine();
				return;
			}
			o.m_destroyed = true;
			o.OnDestroyedByEngine();
		}

		static void DestroyGameObject(GameObject go)
		{
			List<GameObject> tree = new List<GameObject>();
			CollectTree(go, tree);
			if (go.activeInHierarchy)
			{
				List<MonoBehaviour> active = new List<MonoBehaviour>();
				CollectActiveSubtree(go, active, true);
				foreach (MonoBehaviour mb in active) if (!mb.m_destroyed) mb.CallOnDisable();
			}
			foreach (GameObject g in tree)
				foreach (Component c in g.m_components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || mb.m_destroyed) continue;
					mb.StopAllCoroutines(); CancelInvoke(mb, null);
					if (mb.m_awoken) CallMessage(mb, "OnDestroy");
				}
			foreach (GameObject g in tree)
			{
				foreach (Component c in g.m_components) { c.m_destroyed = true; c.OnDestroyedByEngine(); }
				g.m_destroyed = true;
			}
			Transform p = go.m_transform.m_parent;
			if (p != null) p.m_children.Remove(go.m_transform);
		}
		static void CollectTree(GameObject go, List<GameObject> list)
		{
			list.Add(go);
			foreach (Transform t in go.m_transform.m_children) CollectTree(t.m_gameObject, list);
		}

		// ---------------- messages ----------------

		static readonly Dictionary<string, MethodInfo> s_methods = new Dictionary<string, MethodInfo>();

		// Method `name` of `type` or its bases, private ones too: without an argument one taking none; with one, one taking a parameter (else none).
		internal static MethodInfo FindMethod(Type type, string name, bool withArg)
		{
			string key = type.AssemblyQualifiedName + "|" + name + "|" + withArg;
			MethodInfo m;
			if (s_methods.TryGetValue(key, out m)) return m;
			MethodInfo zero = null, one = null;
			for (Type t = type; t != null && t != typeof(object) && (zero == null || one == null); t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (mi.Name != name || mi.ContainsGenericParameters) continue;
					int n = mi.GetParameters().Length;
					if (n == 0 && zero == null) zero = mi;
					else if (n == 1 && one == null) one = mi;
				}
			m = withArg ? (one ?? zero) : zero;
			s_methods[key] = m;
			return m;
		}

		// Calls a message (if the script has it); an IEnumerator result starts as a coroutine. Exceptions are logged.
		internal static bool CallMessage(MonoBehaviour mb, string name) { return CallMessage(mb, name, null, false); }
		internal static bool CallMessage(MonoBehaviour mb, string name, object arg, bool withArg)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, withArg);
			if (m == null) return false;
			object r;
			try
			{
				ParameterInfo[] ps = m.GetParameters();
				object[] args = null;
				if (ps.Length == 1)
				{
					object v = arg;
					if (v == null && ps[0].ParameterType.IsValueType) v = Activator.CreateInstance(ps[0].ParameterType);
					args = new object[] { v };
				}
				r = m.Invoke(mb, args);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return true; }
			catch (ArgumentException e) { Debug.LogException(e); return true; }
			IEnumerator it = r as IEnumerator;
			if (it != null && m.ReturnType != typeof(void)) StartCoroutine(mb, it, name);
			return true;
		}

		// Messages don't reach inactive objects.
		internal static bool SendMessageTo(GameObject go, string name, object value)
		{
			bool any = false;
			if (!go.activeInHierarchy) return true;
			foreach (Component c in go.m_components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.m_destroyed) continue;
				any |= CallMessage(mb, name, value, value != null);
			}
			return any;
		}

		static void RunMessage(string name)
		{
			foreach (MonoBehaviour mb in s_behaviours.ToArray())
			{
				if (mb.m_destroyed || !mb.m_started || !mb.isActiveAndEnabled) continue;
				CallMessage(mb, name);
			}
		}

		static void Safe(Action a)
		{
			try { a(); } catch (Exception e) { Debug.LogException(e); }
		}

		// ---------------- coroutines ----------------

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
		{
			if (routine == null) { Debug.LogError("StartCoroutine: routine is null"); return null; }
			if (ReferenceEquals(owner.m_gameObject, null))
			{
				Debug.LogError("Coroutine couldn't be started: " + owner.GetType().Name + " is not on a GameObject (made with new)");
				return null;
			}
			if (owner.m_destroyed)
			{
				Debug.LogError("Coroutine couldn't be started: the " + owner.GetType().Name + " of '" + owner.m_gameObject.name + "' has been destroyed");
				return null;
			}
			if (!owner.m_gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine();
			co.m_owner = owner; co.m_root = routine; co.m_method = method;
			co.m_stack.Push(routine);
			owner.m_coroutines.Add(co);
			s_coroutines.Add(co);
			Step(co);
			return co;
		}

		internal static void FinishCoroutine(Coroutine co)
		{
			co.m_done = true;
			co.m_owner.m_coroutines.Remove(co);
		}

		static bool IsReady(Coroutine co)
		{
			object w = co.m_wait;
			bool later = Time.frameCount > co.m_waitFrame;
			if (w == null) return later;
			if (w is WaitForEndOfFrame) return false;
			if (w is WaitForSeconds) return later && Time.s_time + 1e-9 >= co.m_until;
			if (w is Coroutine) return ((Coroutine)w).m_done;
			if (w is WWW) return later && ((WWW)w).isDone;
			if (w is AsyncOperation) return later && ((AsyncOperation)w).isDone;
			// Any other yielded value, WaitForFixedUpdate included, resumes on a later frame,
			// since this loop has no physics step, unlike Unity, which resumes WaitForFixedUpdate
			// after the next fixed update.
			return later;
		}

		static void Step(Coroutine co)
		{
			while (!co.m_done)
			{
				IEnumerator top = co.m_stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); FinishCoroutine(co); return; }
				if (co.m_done) return;
				if (!moved)
				{
					co.m_stack.Pop();
					if (co.m_stack.Count == 0)
					{
						// Coroutines waiting on this one go on at once, as in the engine.
						FinishCoroutine(co);
						foreach (Coroutine w in s_coroutines.ToArray()) if (!w.m_done && ReferenceEquals(w.m_wait, co)) Step(w);
						return;
					}
					continue;
				}
				object y = top.Current;
				IEnumerator nested = y as IEnumerator;
				if (nested != null) { co.m_stack.Push(nested); continue; }
				co.m_wait = y;
				co.m_waitFrame = Time.frameCount;
				if (y is WaitForSeconds) co.m_until = Time.s_time + ((WaitForSeconds)y).m_seconds;
				return;
			}
		}

		// ---------------- invokes ----------------

		internal static void AddInvoke(MonoBehaviour mb, string method, float time, float repeat)
		{
			if (ReferenceEquals(mb.m_gameObject, null)) { Debug.LogError("Invoke " + method + ": " + mb.GetType().Name + " is not on a GameObject (made with new)"); return; }
			s_invokes.Add(new InvokeEntry { owner = mb, method = method, due = Time.s_time + Math.Max(0f, time), repeat = repeat });
		}
		internal static void CancelInvoke(MonoBehaviour mb, string method) { s_invokes.RemoveAll(e => ReferenceEquals(e.owner, mb) && (method == null || e.method == method)); }
		internal static bool IsInvoking(MonoBehaviour mb, string method) { return s_invokes.Exists(e => ReferenceEquals(e.owner, mb) && (method == null || e.method == method)); }

		static void RunInvokes()
		{
			foreach (InvokeEntry e in s_invokes.ToArray())
			{
				if (e.owner.m_destroyed) { s_invokes.Remove(e); continue; }
				if (e.due > Time.s_time + 1e-9 || !s_invokes.Contains(e)) continue;
				if (e.repeat > 0) e.due += e.repeat; else if (e.repeat == 0) e.due = Time.s_time + Time.s_step; else s_invokes.Remove(e);
				if (!e.owner.m_gameObject.activeInHierarchy) continue;
				if (!CallMessage(e.owner, e.method)) Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called.");
			}
		}
	}
}
