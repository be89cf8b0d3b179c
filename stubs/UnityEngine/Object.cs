// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour): Unity is not here, so Host (Host.cs) does the engine's part for these classes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		string objectName = "";
		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b) {
			if (!a || !b) return !a && !b;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && !this; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		public static void Destroy(Object o) { Host.Destroy(o, 0); }
		public static void Destroy(Object o, float t) { Host.Destroy(o, t); }
		public static void DontDestroyOnLoad(Object o) {
			var go = o as GameObject ?? (o as Component)?.gameObject;
			// A child object is ignored here with no message, while Unity logs a warning that
			// DontDestroyOnLoad only works for root objects.
			if (go != null && go.transform.parent == null) go.persistent = true;
		}
		public static Object Instantiate(Object o) { return Host.Clone(o); }
		public static T Instantiate<T>(T o) where T : Object { return (T)Host.Clone(o); }
		public static Object Instantiate(Object o, Vector3 position, Quaternion rotation) {
			return Host.Clone(o, position, rotation);
		}
		public static Object[] FindObjectsOfType(Type type) {
			var found = Host.Live().Where(g => g.activeInHierarchy).SelectMany(g => type == typeof(GameObject)
				? new Object[] { g } : g.components.Where(type.IsInstanceOfType).ToArray()).ToArray();
			var result = Array.CreateInstance(type, found.Length);
			Array.Copy(found, result, found.Length);
			return (Object[])result;
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool persistent, isPrefab;
		bool active = true;
		public Transform transform { get; internal set; }
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Host.Register(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy {
			get { return active && !isPrefab && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		public void SetActive(bool value) {
			if (value == active) return;
			var before = Host.ActiveTree(this);
			active = value;
			Host.ActiveChanged(this, before);
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T GetComponentInChildren<T>() {
			if (!activeInHierarchy) return default(T);
			var own = GetComponent<T>();
			if (own != null) return own;
			foreach (Transform child in transform) {
				var found = child.gameObject.GetComponentInChildren<T>();
				if (found != null) return found;
			}
			return default(T);
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type) { return Host.AddComponent(this, type); }
		public void SendMessage(string methodName) { Host.SendMessage(this, methodName, null, true); }

		public static GameObject Find(string path) {
			if (string.IsNullOrEmpty(path)) return null;
			var parts = path.TrimStart('/').Split('/');
			foreach (var g in Host.Live().Where(g => g.name == parts[0] && g.activeInHierarchy && (!path.StartsWith("/") || g.transform.parent == null))) {
				var t = g.transform;
				for (int i = 1; i < parts.Length && t != null; i++) t = t.Find(parts[i]);
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Host.Live().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
	}

	public class Behaviour : Component {
		bool isEnabled = true;
		internal bool awoken, started;
		public bool enabled {
			get { return isEnabled; }
			set {
				if (value == isEnabled) return;
				isEnabled = value;
				if (awoken && gameObject.activeInHierarchy) Host.Message(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value) {
			var m = Host.FindMethod(GetType(), methodName, value == null ? 0 : 1);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return Host.Call(m, this, value == null ? null : new[] { value }) as Coroutine;
		}
		public void StopAllCoroutines() { Host.StopCoroutines(this); }
		/// <summary>
		/// This stub's body is empty, so nothing is cancelled. Unity's CancelInvoke cancels every
		/// pending Invoke call on this behaviour.
		/// </summary>
		public void CancelInvoke() { }
	}

	public sealed class Coroutine {
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal int frame;
		internal bool done;
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }
}
