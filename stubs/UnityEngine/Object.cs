// Stands in for the engine's object model: Object, GameObject, Component, Behaviour (Instantiate, Destroy, components, messages).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public partial class Object
	{
		static int s_nextId = 1;
		int m_id = s_nextId++;
		string m_name = "";
		internal bool m_destroyed;
		// Made blank on demand for an asset that isn't here (see Placeholders).
		internal bool m_placeholder;

		public string name { get { return GetName(); } set { SetName(value); } }
		internal virtual string GetName() { return m_name; }
		internal virtual void SetName(string v) { m_name = v ?? ""; }
		// True for an object made blank by the stand-in (placeholder scene/prefab object or asset).
		public bool IsPlaceholder { get { return m_placeholder; } }

		// Destroyed objects compare equal to null, as in the engine.
		internal static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_destroyed; }
		/// <summary>
		/// A MonoBehaviour made with new and never attached counts as live here; in Unity it
		/// compares equal to null.
		/// </summary>
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : (o == null && IsNull(this)); }
		public override int GetHashCode() { return m_id; }
		public override string ToString() { return (IsNull(this) ? "null" : name) + " (" + GetType().FullName + ")"; }

		// ---- creation / destruction ----
		public static Object Instantiate(Object original) { return Cloner.Instantiate(original, null, false, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Instantiate(original, null, false, position, rotation); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Instantiate((Object)original, position, rotation); }

		// At the end of the frame (or t seconds later).
		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if (!IsNull(obj)) EngineHost.ScheduleDestroy(obj, t); }
		public static void DestroyObject(Object obj) { Destroy(obj, 0f); }
		public static void DestroyObject(Object obj, float t) { Destroy(obj, t); }
		public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) EngineHost.DestroyNow(obj); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target is Component ? ((Component)target).gameObject : null);
			if (IsNull(go)) return;
			go.transform.root.gameObject.m_dontDestroy = true;
		}

		// Only existing, active objects; never makes one.
		public static Object FindObjectOfType(Type type)
		{
			foreach (Object o in EngineHost.FindAllOfType(type, false)) return o;
			return null;
		}
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

		internal virtual void OnDestroyedByEngine() { }
	}

	public sealed partial class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();
		internal Transform m_transform;
		internal bool m_activeSelf = true;
		internal bool m_dontDestroy;
		internal int m_placeholderDepth;
		// A prefab asset (Resources/AssetBundle): not in any scene, never active, gets no messages.
		internal bool m_asset;
		// Frame an Instantiate made it (-1: not a clone).
		internal int m_bornFrame = -1;
		/// <summary>
		/// Any int is kept here; Unity rejects a layer outside 0 to 31 with an error.
		/// </summary>
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			m_transform = new Transform();
			m_transform.m_gameObject = this;
			m_components.Add(m_transform);
			EngineHost.RegisterObject(this);
		}
		internal GameObject(string name, bool placeholder, int depth) : this(name) { m_placeholder = placeholder; m_placeholderDepth = depth; }

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return m_transform; } }
		/// <summary>
		/// Any string is taken here; Unity throws when a tag that is not defined is set.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		/// <summary>
		/// A plain string compare in this stub; Unity reports a tag that is not defined rather than
		/// just returning false.
		/// </summary>
		public bool CompareTag(string t) { return tag == t; }
		public bool activeSelf { get { return m_activeSelf; } }
		public bool activeInHierarchy
		{
			get { return !m_destroyed && !m_asset && m_activeSelf && (m_transform.m_parent == null || m_transform.m_parent.m_gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (m_destroyed || m_activeSelf == value) return;
			bool was = activeInHierarchy;
			m_activeSelf = value;
			bool now = activeInHierarchy;
			if (was != now) EngineHost.HierarchyActiveChanged(this, now);
		}

		// ---- components (on a placeholder, a missing one is added, as its asset would have held it) ----
		public Component GetComponent(Type type)
		{
			Component c = GetComponentNoAdd(type);
			if (c == null && m_placeholder) c = Placeholders.AutoAdd(this, type);
			return c;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(string type)
		{
			Type t = EngineHost.FindComponentType(type);
			return t == null ? null : GetComponent(t);
		}
		internal Component GetComponentNoAdd(Type type)
		{
			foreach (Component c in m_components) if (!c.m_destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public Component GetComponentInChildren(Type type)
		{
			Component c = FindInChildren(this, type);
			if (c == null && m_placeholder) c = Placeholders.AutoAdd(this, type);
			return c;
		}
		public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }
		static Component FindInChildren(GameObject go, Type type)
		{
			if (!go.activeInHierarchy) return null;
			Component c = go.GetComponentNoAdd(type);
			if (c != null) return c;
			foreach (Transform t in go.m_transform.m_children)
			{
				c = FindInChildren(t.m_gameObject, type);
				if (c != null) return c;
			}
			return null;
		}
		public T[] GetComponents<T>() { return m_components.FindAll(c => !c.m_destroyed && c is T).ConvertAll(c => (T)(object)c).ToArray(); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<Component> list = new List<Component>();
			CollectInChildren(this, typeof(T), includeInactive, list);
			return list.ConvertAll(c => (T)(object)c).ToArray();
		}
		static void CollectInChildren(GameObject go, Type type, bool includeInactive, List<Component> list)
		{
			if (!includeInactive && !go.activeInHierarchy) return;
			foreach (Component c in go.m_components) if (!c.m_destroyed && type.IsInstanceOfType(c)) list.Add(c);
			foreach (Transform t in go.m_transform.m_children.ToArray()) CollectInChildren(t.m_gameObject, type, includeInactive, list);
		}

		public Component AddComponent(Type type) { return EngineHost.AddComponent(this, type, -1); }
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		// ---- messages (not to inactive objects) ----
		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!EngineHost.SendMessageTo(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		// An active object by name or path; a missing one (each missing step) is made (placeholder).
		public static GameObject Find(string name) { return Placeholders.FindGameObject(name); }
	}

	public partial class Component : Object
	{
		internal GameObject m_gameObject;
		internal override string GetName() { return !ReferenceEquals(m_gameObject, null) ? m_gameObject.name : base.GetName(); }
		internal override void SetName(string v) { if (!ReferenceEquals(m_gameObject, null)) m_gameObject.name = v; else base.SetName(v); }
		public GameObject gameObject { get { return m_gameObject; } }
		public Transform transform { get { return !ReferenceEquals(m_gameObject, null) ? m_gameObject.m_transform : null; } }
		// An engine component standing for an asset's: the references the asset would hold get placeholders.
		internal virtual void FillPlaceholder(int depth) { }

		public Component GetComponent(Type type) { return m_gameObject.GetComponent(type); }
		public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return m_gameObject.GetComponent(type); }
		public T GetComponentInChildren<T>() { return m_gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponents<T>() { return m_gameObject.GetComponents<T>(); }
		public T[] GetComponentsInChildren<T>() { return m_gameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_gameObject.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessage(string methodName) { m_gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { m_gameObject.SendMessage(methodName, value); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { m_gameObject.SendMessage(methodName, value, options); }
	}

	public partial class Behaviour : Component
	{
		internal bool m_enabled = true;
		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if (m_enabled == value) return;
				m_enabled = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if (mb != null && !m_destroyed && m_gameObject != null && m_gameObject.activeInHierarchy && mb.m_awoken)
				{
					if (value) mb.CallOnEnable(); else mb.CallOnDisable();
				}
			}
		}
		public bool isActiveAndEnabled { get { return m_enabled && m_gameObject != null && m_gameObject.activeInHierarchy; } }
	}
}
