// Stands in for the engine's Instantiate: clones a GameObject tree with its components; references inside the tree go to the clones.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public partial class Object
	{
		internal Object CloneAsset()
		{
			Object o = (Object)MemberwiseClone();
			o.m_id = s_nextId++;
			o.m_destroyed = false;
			o.m_name = m_name + "(Clone)";
			o.OnClonedAsset();
			return o;
		}
		internal virtual void OnClonedAsset() { }
	}

	internal static partial class Cloner
	{
		internal static Object Instantiate(Object original, Transform parent, bool worldStays, Vector3? pos, Quaternion? rot)
		{
			if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject;
			if (src == null && original is Component) src = ((Component)original).gameObject;
			if (src == null) return original.CloneAsset();

			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			GameObject clone = CloneTree(src, map, pairs);
			clone.name = src.name + "(Clone)";
			foreach (var p in pairs) CopyFields(p.Key, p.Value, map);

			// Place the clone (no messages yet).
			Transform st = src.m_transform, ct = clone.m_transform;
			Vector3 wpos = st.position; Quaternion wrot = st.rotation;
			if (!Object.IsNull(parent))
			{
				ct.m_parent = parent;
				parent.m_children.Add(ct);
			}
			if (pos.HasValue) { ct.position = pos.Value; ct.rotation = rot.Value; }
			else if (Object.IsNull(parent) || worldStays) { ct.position = wpos; ct.rotation = wrot; }

			List<MonoBehaviour> mbs = new List<MonoBehaviour>();
			foreach (var p in pairs) if (p.Value is MonoBehaviour) mbs.Add((MonoBehaviour)p.Value);
			foreach (MonoBehaviour mb in mbs)
				if (!mb.m_destroyed && mb.m_gameObject.activeInHierarchy) mb.AwakeAndEnable();

			Object result;
			if (original is GameObject) result = clone;
			else result = map.ContainsKey(original) ? map[original] : null;
			return result;
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject g = new GameObject(src.name);
			g.m_activeSelf = src.m_activeSelf;
			g.layer = src.layer; g.tag = src.tag;
			g.m_placeholder = src.m_placeholder; g.m_placeholderDepth = src.m_placeholderDepth;
			g.m_bornFrame = Time.frameCount;
			map[src] = g;
			Transform st = src.m_transform, gt = g.m_transform;
			map[st] = gt;
			gt.localPosition = st.localPosition; gt.localRotation = st.localRotation; gt.localScale = st.localScale;
			foreach (Component c in src.m_components.ToArray())
			{
				if (c.m_destroyed || c is Transform) continue;
				Component n;
				try { n = (Component)Activator.CreateInstance(c.GetType(), true); }
				catch (TargetInvocationException e) { Debug.LogException(e.InnerException); continue; }
				EngineHost.Attach(g, n);
				if (c is Behaviour) ((Behaviour)n).m_enabled = ((Behaviour)c).m_enabled;
				map[c] = n;
				pairs.Add(new KeyValuePair<Component, Component>(c, n));
			}
			foreach (Transform child in st.m_children.ToArray())
			{
				if (child.m_destroyed) continue;
				GameObject cg = CloneTree(child.m_gameObject, map, pairs);
				cg.m_transform.m_parent = gt;
				gt.m_children.Add(cg.m_transform);
			}
			return g;
		}

		static readonly Dictionary<Type, List<FieldInfo>> s_fields = new Dictionary<Type, List<FieldInfo>>();
		static readonly Assembly s_engine = typeof(Object).Assembly;

		// Fields copied on Instantiate: everything an engine/plug-in stand-in holds, and a script's serialized fields.
		static List<FieldInfo> FieldsOf(Type type)
		{
			List<FieldInfo> list;
			if (s_fields.TryGetValue(type, out list)) return list;
			list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
			{
				bool engine = t.Assembly == s_engine;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsLiteral || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					// UnityEvent fields are not copied, so a clone's events keep what its
					// constructor gave them, unlike Unity, which copies serialized events with
					// their persistent listeners.
					if (typeof(UnityEngine.Events.UnityEventBase).IsAssignableFrom(f.FieldType)) continue;
					if (!engine && !Placeholders.IsSerialized(f)) continue;
					list.Add(f);
				}
			}
			s_fields[type] = list;
			return list;
		}

		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in FieldsOf(src.GetType()))
			{
				try { f.SetValue(dst, Remap(f.GetValue(src), map)); }
				catch (Exception) { }
			}
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			if (v == null) return null;
			Object o = v as Object;
			if (!ReferenceEquals(o, null)) { Object m; return map.TryGetValue(o, out m) ? m : o; }
			Array arr = v as Array;
			if (arr != null && arr.Rank == 1)
			{
				Array n = Array.CreateInstance(arr.GetType().GetElementType(), arr.Length);
				for (int i = 0; i < arr.Length; i++) n.SetValue(Remap(arr.GetValue(i), map), i);
				return n;
			}
			if (arr != null) return arr.Clone();
			Type t = v.GetType();
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList n = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) n.Add(Remap(e, map));
				return n;
			}
			if (v is IDictionary && t.IsGenericType)
			{
				try { return Activator.CreateInstance(t, v); } catch (Exception) { return v; }
			}
			return v;
		}
	}
}
