// Stand-in for the Unity player loop (not Unity): it owns every live object, wakes components,
// sends the engine's messages by name, runs coroutines over simulated time, loads scenes that the
// start or a test builds, and turns the mouse into OnMouse* messages through colliders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine {
	public static class Host {
		/// <summary>
		/// Each Step advances Time.time by this fixed amount (one thirtieth of a second, times
		/// timeScale), where Unity advances it by the real length of each frame.
		/// </summary>
		public static float deltaTime = 1f / 30f;
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		public static readonly List<string> Errors = new List<string>();
		public static event Action OnFrame;
		public static event Action OnReset;
		public static bool HasQuit { get; private set; }
		internal static float time;
		internal static int frameCount;
		internal static string loadedLevelName = "";
		internal static bool quitCancelled;
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Behaviour> toStart = new List<Behaviour>();
		static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static readonly HashSet<string> touching = new HashSet<string>();
		static List<Component> building;
		static bool quiet, quitRequested;
		static string pendingLevel;
		static GameObject hover, pressed;

		internal static IEnumerable<GameObject> Live() { return objects.ToArray().Where(g => !g.destroyed); }
		static IEnumerable<Behaviour> Behaviours(GameObject g) { return g.components.OfType<Behaviour>().ToArray(); }

		internal static void Register(GameObject g) { if (!quiet) objects.Add(g); }

		// Builds objects as a scene or prefab holds them: their fields are set before any Awake.
		public static void Build(Action build) {
			if (building != null) { build(); return; }
			building = new List<Component>();
			try { build(); }
			finally {
				var woken = building;
				building = null;
				foreach (var c in woken) Wake(c);
			}
		}

		// Makes a prefab's objects without putting them in the scene.
		internal static T Quietly<T>(Func<T> make) {
			quiet = true;
			try { return make(); } finally { quiet = false; }
		}

		internal static Component AddComponent(GameObject g, Type type) {
			if (type == typeof(Transform)) return g.transform;
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = g;
			if (c is Transform) {
				((Transform)c).localPosition = g.transform.localPosition;
				g.components[0] = g.transform = (Transform)c;
				return c;
			}
			g.components.Add(c);
			if (building != null || quiet) Deserialized(c);
			if (building != null) building.Add(c);
			else Wake(c);
			return c;
		}

		// A scene's or prefab's component comes with Unity's serialized defaults: "" and empty arrays, not null.
		static void Deserialized(Component c) {
			if (c.GetType().Assembly == typeof(Host).Assembly) return;
			foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
				if (f.GetValue(c) == null && (f.FieldType == typeof(string) || f.FieldType.IsArray))
					f.SetValue(c, f.FieldType == typeof(string) ? (object)"" : Array.CreateInstance(f.FieldType.GetElementType(), 0));
		}

		static void Wake(Component c) {
			var b = c as Behaviour;
			if (b == null || b.awoken || quiet || c.gameObject.destroyed || !c.gameObject.activeInHierarchy) return;
			b.awoken = true;
			toStart.Add(b);
			Message(b, "Awake");
			if (b.enabled && !c.gameObject.destroyed && c.gameObject.activeInHierarchy) Message(b, "OnEnable");
		}

		static IEnumerable<GameObject> Tree(GameObject g) {
			yield return g;
			foreach (var child in g.transform.children.ToArray())
				foreach (var d in Tree(child.gameObject)) yield return d;
		}
		internal static HashSet<GameObject> ActiveTree(GameObject g) { return new HashSet<GameObject>(Tree(g).Where(d => d.activeInHierarchy)); }
		internal static void ActiveChanged(GameObject g, HashSet<GameObject> before) {
			if (building != null || quiet || g.isPrefab) return;
			foreach (var d in Tree(g).ToArray()) {
				bool now = d.activeInHierarchy;
				if (now && !before.Contains(d)) {
					foreach (var b in Behaviours(d)) {
						if (!b.awoken) Wake(b);
						else if (b.enabled) Message(b, "OnEnable");
					}
				}
				else if (!now && before.Contains(d)) {
					foreach (var b in Behaviours(d).Where(b => b.awoken && b.enabled)) Message(b, "OnDisable");
					coroutines.RemoveAll(co => co.owner.gameObject == d);
				}
			}
		}

		internal static MethodInfo FindMethod(Type type, string name, int argc) {
			string key = type.FullName + "." + name + "/" + argc;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (var t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == argc);
			return methods[key] = m;
		}

		// Calls a method as the engine does: an exception is rethrown as itself, a coroutine starts.
		internal static object Call(MethodInfo m, Component target, object[] args) {
			object result;
			try { result = m.Invoke(target, args); }
			catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
			var routine = result as IEnumerator;
			return routine != null && target is MonoBehaviour ? ((MonoBehaviour)target).StartCoroutine(routine) : result;
		}

		// Sends an engine message; the argument is passed only where the method takes one.
		internal static bool Message(Component c, string name, object arg = null, bool hasArg = false) {
			var m = hasArg ? FindMethod(c.GetType(), name, 1) ?? FindMethod(c.GetType(), name, 0) : FindMethod(c.GetType(), name, 0);
			if (m == null) return false;
			var parameters = m.GetParameters();
			if (parameters.Length == 1 && arg is IConvertible && !parameters[0].ParameterType.IsInstanceOfType(arg)) arg = Convert.ChangeType(arg, parameters[0].ParameterType);
			try { Call(m, c, parameters.Length == 1 ? new[] { arg } : null); }
			catch (Exception e) { Debug.LogException(e); }
			return true;
		}

		internal static void SendMessage(GameObject g, string name, object arg, bool requireReceiver, bool hasArg = false) {
			bool received = false;
			foreach (var b in Behaviours(g)) received |= Message(b, name, arg, hasArg);
			if (!received && requireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		static void SendAll(string name, object arg = null, bool hasArg = false) {
			foreach (var g in Live().Where(g => g.activeInHierarchy))
				foreach (var b in Behaviours(g).Where(b => b.awoken && b.enabled && !g.destroyed)) Message(b, name, arg, hasArg);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
			if (!owner.gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = owner };
			co.stack.Push(routine);
			Step(co);
			if (!co.done) coroutines.Add(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner) { foreach (var co in coroutines.Where(co => co.owner == owner)) co.done = true; }

		static void Step(Coroutine co) {
			co.frame = frameCount;
			while (true) {
				var top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); co.done = true; return; }
				if (!more) {
					co.stack.Pop();
					if (co.stack.Count == 0) { co.done = true; return; }
					continue;
				}
				var y = top.Current;
				if (y is IEnumerator) { co.stack.Push((IEnumerator)y); continue; }
				co.wait = y is WaitForSeconds ? (object)(time + ((WaitForSeconds)y).seconds) : y;
				return;
			}
		}

		static void Resume(bool endOfFrame) {
			foreach (var co in coroutines.ToArray()) {
				if (co.done || !co.owner || !co.owner.gameObject.activeInHierarchy) { co.done = true; coroutines.Remove(co); continue; }
				bool ready = co.wait is WaitForEndOfFrame ? endOfFrame
					: !endOfFrame && co.frame < frameCount && (co.wait is float ? time >= (float)co.wait - 1e-4f
					: co.wait is Coroutine ? ((Coroutine)co.wait).done : true);
				if (!ready) continue;
				Step(co);
				if (co.done) coroutines.Remove(co);
			}
		}

		internal static void Destroy(Object o, float delay) { if (o) doomed.Add(new KeyValuePair<Object, float>(o, time + delay)); }

		static void DestroyDue() {
			foreach (var d in doomed.Where(d => d.Value <= time + 1e-4f).ToArray()) {
				doomed.Remove(d);
				var g = d.Key as GameObject;
				if (g != null) DestroyNow(g);
				else if (d.Key is Component && d.Key) {
					var c = (Component)d.Key;
					if (c is Behaviour && ((Behaviour)c).awoken) {
						if (((Behaviour)c).enabled && c.gameObject.activeInHierarchy) Message(c, "OnDisable");
						Message(c, "OnDestroy");
					}
					c.gameObject.components.Remove(c);
					c.destroyed = true;
				}
			}
		}

		static void DestroyNow(GameObject g) {
			if (g.destroyed) return;
			var tree = Tree(g).ToArray();
			foreach (var d in tree.Where(d => d.activeInHierarchy))
				foreach (var b in Behaviours(d).Where(b => b.awoken && b.enabled)) Message(b, "OnDisable");
			foreach (var d in tree) {
				foreach (var b in Behaviours(d).Where(b => b.awoken)) Message(b, "OnDestroy");
				d.destroyed = true;
				foreach (var c in d.components) c.destroyed = true;
				objects.Remove(d);
			}
			coroutines.RemoveAll(co => co.owner.gameObject.destroyed);
			if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
		}

		internal static void LoadLevel(string name) { pendingLevel = name; }
		internal static void Quit() { quitRequested = true; }

		// Opens the first scene: its objects wake, but no OnLevelWasLoaded is sent.
		public static void Open(string name) {
			loadedLevelName = name;
			Action build;
			Build(() => { if (Scenes.TryGetValue(name, out build)) build(); });
		}

		static void LoadNow(string name) {
			foreach (var g in Live().Where(g => g.transform.parent == null && !g.persistent)) DestroyNow(g);
			loadedLevelName = name;
			Action build;
			Build(() => { if (Scenes.TryGetValue(name, out build)) build(); });
			DestroyDue();
			// The level index passed is always 0; Unity passes the build index of the scene just
			// loaded.
			SendAll("OnLevelWasLoaded", 0, true);
		}

		// Copies an object tree as Instantiate does; references inside the tree point into the copy,
		// and a serializable class (an event's saved calls) is copied with it.
		internal static Object Clone(Object original, Vector3? position = null, Quaternion? rotation = null) {
			var source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<object, object>();
			GameObject copy = null;
			Build(() => {
				copy = CopyTree(source, map);
				foreach (var pair in map.ToArray()) if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
				copy.name = source.name + "(Clone)";
				if (position.HasValue) { copy.transform.position = position.Value; copy.transform.rotation = rotation.Value; }
			});
			return original is GameObject ? copy : (Object)map[original];
		}

		static GameObject CopyTree(GameObject g, Dictionary<object, object> map) {
			var copy = new GameObject(g.name) { tag = g.tag, layer = g.layer };
			map[g] = copy;
			if (!g.activeSelf) copy.SetActive(false);
			foreach (var c in g.components) map[c] = AddComponent(copy, c.GetType());
			foreach (Transform child in g.transform) CopyTree(child.gameObject, map).transform.SetParent(copy.transform, false);
			return copy;
		}

		static void CopyFields(object from, object to, Dictionary<object, object> map) {
			bool engine = from.GetType().Assembly == typeof(Host).Assembly;
			for (var t = from.GetType(); t != typeof(object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if ((!engine && !f.IsPublic) || f.IsNotSerialized || f.IsInitOnly || f.IsLiteral || f.FieldType.IsSubclassOf(typeof(Delegate))) continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			if (from is Behaviour) ((Behaviour)to).enabled = ((Behaviour)from).enabled;
		}

		static object Remap(object value, Dictionary<object, object> map) {
			object mapped;
			if (value is Object && map.TryGetValue(value, out mapped)) return mapped;
			var array = value as Array;
			if (array != null) {
				var copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			var list = value as IList;
			if (list != null && value.GetType().IsGenericType) {
				var copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (var item in list) copy.Add(Remap(item, map));
				return copy;
			}
			if (value != null && value.GetType().IsClass && value.GetType().IsSerializable && !(value is Object) && value.GetType().Assembly != typeof(object).Assembly) {
				var copy = Activator.CreateInstance(value.GetType());
				CopyFields(value, copy, map);
				return copy;
			}
			return value;
		}

		static IEnumerable<Collider> Colliders() {
			return Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToArray();
		}

		internal static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int mask = -1) {
			hit = new RaycastHit { distance = float.MaxValue };
			foreach (var c in Colliders()) {
				float d;
				if ((mask & (1 << c.gameObject.layer)) == 0 || c.gameObject.layer == 2 || !c.Hit(ray, out d) || d > maxDistance || d >= hit.distance) continue;
				hit = new RaycastHit { collider = c, distance = d };
			}
			return hit.collider != null;
		}

		// The collider under the mouse: the nearest hit through the camera of greatest depth that sees one.
		static GameObject Pick() {
			foreach (var cam in Camera.All().OrderByDescending(c => c.depth)) {
				RaycastHit hit;
				if (Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit, float.MaxValue, cam.cullingMask)) return hit.collider.gameObject;
			}
			return null;
		}

		static void Mouse() {
			var hit = Pick();
			if (hit != hover) {
				if (hover) SendMessage(hover, "OnMouseExit", null, false);
				hover = hit;
				if (hit) SendMessage(hit, "OnMouseEnter", null, false);
			}
			if (hit) SendMessage(hit, "OnMouseOver", null, false);
			if (Input.GetMouseButtonDown(0) && hit) { pressed = hit; SendMessage(hit, "OnMouseDown", null, false); }
			else if (Input.GetMouseButton(0) && pressed) SendMessage(pressed, "OnMouseDrag", null, false);
			if (Input.GetMouseButtonUp(0) && pressed) {
				var item = pressed.GetComponent<tk2dUIItem>();
				// Only OnMouseUp is sent on release; Unity also sends OnMouseUpAsButton when the
				// button comes up over the same object it went down on.
				SendMessage(pressed, "OnMouseUp", null, false);
				if (item && hit == pressed) item.Click();
				pressed = null;
			}
		}

		static void Triggers() {
			var all = Colliders().ToList();
			var now = new HashSet<string>();
			var pairs = new Dictionary<string, Collider[]>();
			// Any enabled trigger overlapping another enabled collider gets trigger messages, with
			// no Rigidbody needed on either; Unity sends them only when at least one of the two
			// has a Rigidbody.
			foreach (var a in all.Where(c => c.isTrigger))
				foreach (var b in all.Where(b => b != a && !(b.isTrigger && all.IndexOf(b) < all.IndexOf(a)) && a.Overlaps(b))) {
					string key = a.GetHashCode() + "/" + b.GetHashCode();
					now.Add(key);
					pairs[key] = new[] { a, b };
					string message = touching.Contains(key) ? "OnTriggerStay" : "OnTriggerEnter";
					SendMessage(a.gameObject, message, b, false, true);
					if (a && b) SendMessage(b.gameObject, message, a, false, true);
				}
			foreach (var key in touching.Where(k => !now.Contains(k)).ToArray()) {
				Collider[] pair;
				if (!lastPairs.TryGetValue(key, out pair) || !pair[0] || !pair[1] || !pair[0].enabled || !pair[1].enabled) continue; // no exit for a disabled collider, as in Unity
				SendMessage(pair[0].gameObject, "OnTriggerExit", pair[1], false, true);
				SendMessage(pair[1].gameObject, "OnTriggerExit", pair[0], false, true);
			}
			touching.Clear();
			touching.UnionWith(now);
			lastPairs = pairs;
		}
		static Dictionary<string, Collider[]> lastPairs = new Dictionary<string, Collider[]>();

		static void Each(string message) {
			foreach (var g in Live())
				foreach (var b in Behaviours(g))
					if (b.started && b.enabled && !g.destroyed && g.activeInHierarchy) Message(b, message);
		}

		// One frame of the player loop.
		public static void Step() {
			frameCount++;
			time += deltaTime * Time.timeScale;
			Mouse();
			for (var ready = toStart.ToArray(); ready.Length > 0; ready = toStart.ToArray()) {
				toStart.Clear();
				foreach (var b in ready) {
					if (!b || !b.gameObject.activeInHierarchy || !b.enabled) { if (b) toStart.Add(b); continue; }
					b.started = true;
					Message(b, "Start");
				}
				if (toStart.All(b => ready.Contains(b))) break;
			}
			// Each active Rigidbody moves once per frame by the frame's scaled step, and no
			// FixedUpdate message is ever sent, unlike Unity, whose physics runs on its own fixed
			// timestep.
			foreach (var body in Live().Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Rigidbody>()).Where(r => r != null)) body.Move(deltaTime * Time.timeScale);
			Triggers();
			Each("Update");
			Resume(false);
			if (OnFrame != null) OnFrame();
			Each("LateUpdate");
			DestroyDue(); // objects destroyed in the frame are gone before the end of the frame, as in Unity
			Resume(true);
			DestroyDue();
			if (pendingLevel != null) { var level = pendingLevel; pendingLevel = null; LoadNow(level); }
			if (quitRequested) {
				quitRequested = quitCancelled = false;
				SendAll("OnApplicationQuit");
				HasQuit = !quitCancelled;
			}
			Input.EndFrame();
		}

		public static void Step(float seconds) {
			for (float end = time + seconds; time < end - 1e-4f && !HasQuit; ) Step();
		}

		public static void Focus(bool focused) { SendAll("OnApplicationFocus", focused, true); }

		// Clicks an object's collider as a player would: press over it for a frame, then release.
		public static void Click(GameObject g) { Press(g); Release(); }
		// Clicks at a point of the world as the main camera sees it.
		public static void Click(Vector3 world) {
			Input.mousePosition = Camera.main.WorldToScreenPoint(world);
			Input.held = true;
			Step();
			Release();
		}
		public static void Press(GameObject g) {
			Input.mousePosition = ScreenPoint(g);
			Input.held = true;
			Step();
		}
		public static void MoveTo(Vector3 world, Camera cam = null) {
			Input.mousePosition = (cam ?? Camera.main).WorldToScreenPoint(world);
			Step();
		}
		public static void Release() { Input.held = false; Step(); }
		public static Vector3 ScreenPoint(GameObject g) {
			var c = g.GetComponent<Collider>();
			var cam = Camera.All().OrderByDescending(x => x.depth).First(x => (x.cullingMask & (1 << g.layer)) != 0);
			return cam.WorldToScreenPoint(c != null ? c.bounds.center : g.transform.position);
		}

		public static void Reset() {
			foreach (var g in Live().Where(g => g.transform.parent == null)) DestroyNow(g);
			objects.Clear(); coroutines.Clear(); toStart.Clear(); doomed.Clear(); touching.Clear(); Errors.Clear();
			time = 0; frameCount = 0; Time.timeScale = 1; loadedLevelName = ""; Physics.gravity = new Vector3(0, -9.81f, 0);
			pendingLevel = null; quitRequested = HasQuit = false; hover = pressed = null;
			Input.Clear();
			MessengerTable.events.Clear();
			Prefab.Clear();
			if (OnReset != null) OnReset();
		}
	}
}
