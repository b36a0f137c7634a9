// Stands in for the engine's MonoBehaviour, coroutines and yield instructions (StartCoroutine, Invoke, WaitForSeconds...).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class MonoBehaviour : Behaviour
	{
		internal bool m_awoken, m_started, m_enableCalled;
		internal readonly List<Coroutine> m_coroutines = new List<Coroutine>();

		internal void AwakeAndEnable()
		{
			if (!m_awoken) { m_awoken = true; EngineHost.CallMessage(this, "Awake"); }
			if (!m_destroyed && m_enabled && !m_enableCalled && m_gameObject != null && m_gameObject.activeInHierarchy) CallOnEnable();
		}
		internal void CallOnEnable() { if (m_enableCalled) return; m_enableCalled = true; EngineHost.CallMessage(this, "OnEnable"); }
		internal void CallOnDisable() { if (!m_enableCalled) return; m_enableCalled = false; EngineHost.CallMessage(this, "OnDisable"); }

		public Coroutine StartCoroutine(IEnumerator routine) { return EngineHost.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			System.Reflection.MethodInfo m = EngineHost.FindMethod(GetType(), methodName, value != null);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			object r;
			try { r = m.Invoke(this, m.GetParameters().Length == 1 ? new object[] { value } : null); }
			catch (System.Reflection.TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
			IEnumerator it = r as IEnumerator;
			if (it == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return EngineHost.StartCoroutine(this, it, methodName);
		}
		public void StopCoroutine(string methodName) { foreach (Coroutine c in m_coroutines.ToArray()) if (c.m_method == methodName) EngineHost.FinishCoroutine(c); }
		public void StopCoroutine(IEnumerator routine) { foreach (Coroutine c in m_coroutines.ToArray()) if (c.m_root == routine) EngineHost.FinishCoroutine(c); }
		public void StopCoroutine(Coroutine routine) { if (routine != null && routine.m_owner == this) EngineHost.FinishCoroutine(routine); }
		public void StopAllCoroutines() { foreach (Coroutine c in m_coroutines.ToArray()) EngineHost.FinishCoroutine(c); }

		public void Invoke(string methodName, float time) { EngineHost.AddInvoke(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { EngineHost.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { EngineHost.CancelInvoke(this, null); }
		public void CancelInvoke(string methodName) { EngineHost.CancelInvoke(this, methodName); }
		public bool IsInvoking() { return EngineHost.IsInvoking(this, null); }
		public bool IsInvoking(string methodName) { return EngineHost.IsInvoking(this, methodName); }

		public static void print(object message) { Debug.Log(message); }
	}

	public partial class YieldInstruction { }

	public sealed partial class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_owner;
		internal IEnumerator m_root;
		internal string m_method;
		internal readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
		internal bool m_done;
		internal object m_wait;
		internal int m_waitFrame;
		internal double m_until;
		internal Coroutine() { }
	}

	public sealed partial class WaitForSeconds : YieldInstruction
	{
		internal float m_seconds;
		public WaitForSeconds(float seconds) { m_seconds = seconds; }
	}
	public sealed partial class WaitForEndOfFrame : YieldInstruction { }
}
