// Stand-in for the Unity engine (Component, Behaviour, MonoBehaviour): components on a GameObject,
// coroutines, Invoke and messages, run by Engine's player loop. Not Unity's code.
using System;
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } internal set { go = value; } }

		public Transform transform { get { return go?.transform; } }

		public string tag { get { return go.tag; } set { go.tag = value; } }

		public T GetComponent<T>() { return go.GetComponent<T>(); }

		public Component GetComponent(Type type) { return go.GetComponent(type); }

		public Component GetComponent(string type) { return go.GetComponent(type); }

		public T[] GetComponents<T>() { return go.GetComponents<T>(); }

		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }

		public T GetComponentInChildren<T>(bool includeInactive) { return go.GetComponentInChildren<T>(includeInactive); }

		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }

		public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }

		public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }

		public T[] GetComponentsInParent<T>() { return go.GetComponentsInParent<T>(); }

		/// <summary>
		/// Any string is compared here, while Unity reports an error for a tag that is not defined.
		/// </summary>
		public bool CompareTag(string t) { return go.tag == t; }

		public void SendMessage(string methodName) { go.SendMessage(methodName); }

		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }

		public void BroadcastMessage(string methodName) { go.BroadcastMessage(methodName); }

		public void BroadcastMessage(string methodName, object value) { go.BroadcastMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		bool m_Enabled = true;
		internal bool awoken, started, onEnableCalled;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				Engine.EnabledChanged(this);
			}
		}

		public bool isActiveAndEnabled { get { return m_Enabled && go != null && go.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		public bool useGUILayout = true;

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

		public Coroutine StartCoroutine(string methodName)
		{
			var m = Engine.FindMethod(GetType(), methodName);
			// A name with no such method gives null with no message here, while Unity logs an
			// error.
			return m == null ? null : StartCoroutine((IEnumerator)m.Invoke(this, null));
		}

		public void StopCoroutine(Coroutine routine) { Engine.StopCoroutine(this, routine, null); }

		public void StopCoroutine(IEnumerator routine) { Engine.StopCoroutine(this, null, routine); }

		public void StopAllCoroutines() { Engine.StopCoroutine(this, null, null); }

		public void Invoke(string methodName, float time) { Engine.Invoke(this, methodName, time, -1f); }

		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.Invoke(this, methodName, time, repeatRate); }

		public void CancelInvoke() { Engine.CancelInvoke(this, null); }

		public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }

		public bool IsInvoking(string methodName) { return Engine.IsInvoking(this, methodName); }

		public static void print(object message) { Debug.Log(message); }
	}
}
