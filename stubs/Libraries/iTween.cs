// Stand-in for the iTween tweening library (written from its callers): moves, scales, rotates and
// values over simulated time with the named easing, then sends oncomplete by name to its target
// (no receiver needed). Keys are case-insensitive; ints and doubles count as floats.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class iTween {
	public enum EaseType { linear, easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic, easeInQuart, easeOutQuart, easeInOutQuart,
		easeInQuint, easeOutQuint, easeInOutQuint, easeInSine, easeOutSine, easeInOutSine, easeInCirc, easeOutCirc, easeInOutCirc, easeOutBounce, easeOutBack }
	public enum LoopType { none, loop, pingPong }

	class Tween {
		public GameObject target;
		public string kind;
		public Dictionary<string, object> args;
		public float time, delay, elapsed;
		public int frame;
		public Action<float> apply;
		public bool started, backwards;
	}

	static readonly List<Tween> tweens = new List<Tween>();

	static iTween() {
		Host.OnFrame += Tick;
		Host.OnReset += tweens.Clear;
	}

	public static Hashtable Hash(params object[] args) {
		var h = new Hashtable();
		// An odd trailing argument is dropped here, while iTween logs an error and returns null.
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Add(target, "move", args); }
	public static void MoveBy(GameObject target, Hashtable args) { Add(target, "moveby", args); }
	public static void MoveAdd(GameObject target, Hashtable args) { Add(target, "moveby", args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Add(target, "scale", args); }
	public static void ScaleFrom(GameObject target, Hashtable args) { Add(target, "scalefrom", args); }
	public static void ScaleAdd(GameObject target, Hashtable args) { Add(target, "scaleadd", args); }
	public static void RotateTo(GameObject target, Hashtable args) { Add(target, "rotate", args); }
	public static void RotateAdd(GameObject target, Hashtable args) { Add(target, "rotateadd", args); }
	public static void RotateBy(GameObject target, Hashtable args) { Add(target, "rotateby", args); }
	public static void ValueTo(GameObject target, Hashtable args) { Add(target, "value", args); }
	public static void PunchScale(GameObject target, Hashtable args) { Add(target, "punch", args); }
	/// <summary>
	/// ShakeScale runs the same wobble as PunchScale here, while iTween shakes by random amounts
	/// that shrink over the time.
	/// </summary>
	public static void ShakeScale(GameObject target, Hashtable args) { Add(target, "punch", args); }
	public static void Stop(GameObject target) { tweens.RemoveAll(t => t.target == target); }

	static void Add(GameObject target, string kind, Hashtable hash) {
		var args = hash.Cast<DictionaryEntry>().ToDictionary(e => (string)e.Key, e => e.Value, StringComparer.OrdinalIgnoreCase);
		// A tween identical to one still running is dropped.
		if (tweens.Any(t => t.target == target && t.kind == kind && t.args.Count == args.Count && t.args.All(e => args.ContainsKey(e.Key) && Equals(args[e.Key], e.Value)))) return;
		tweens.Add(new Tween { target = target, kind = kind, args = args, time = Number(args, "time", 1), delay = Number(args, "delay", 0), frame = Host.frameCount });
	}

	static float Number(Dictionary<string, object> args, string key, float otherwise) {
		object v;
		return args.TryGetValue(key, out v) ? Convert.ToSingle(v) : otherwise;
	}

	static Vector3 With(Dictionary<string, object> args, Vector3 v) {
		return new Vector3(Number(args, "x", v.x), Number(args, "y", v.y), Number(args, "z", v.z));
	}

	// Captures where the tween starts and what it sets, as it begins after its delay.
	static void Begin(Tween t) {
		var a = t.args;
		var tr = t.target.transform;
		bool local = a.ContainsKey("islocal") && (bool)a["islocal"];
		object v;
		Vector3 amount = a.TryGetValue("amount", out v) ? (Vector3)v : Vector3.zero;
		Func<Vector3> get = () => local ? tr.localPosition : tr.position;
		Action<Vector3> set = p => { if (local) tr.localPosition = p; else tr.position = p; };
		Vector3 from, to;
		switch (t.kind) {
			case "move":
				from = get();
				var points = a.TryGetValue("path", out v) ? (v as Vector3[] ?? ((Transform[])v).Select(x => x.position).ToArray()) : null;
				if (points != null) {
					points = new[] { from }.Concat(points).ToArray();
					t.apply = f => set(Along(points, f));
					Speed(t, points.Skip(1).Select((p, i) => (p - points[i]).magnitude).Sum());
					break;
				}
				to = With(a, a.TryGetValue("position", out v) ? (Vector3)v : from);
				t.apply = f => set(from + (to - from) * f);
				Speed(t, (to - from).magnitude);
				break;
			case "moveby":
				// As iTween does, it moves by the change since the last frame, so a parent's motion carries it along.
				var step = tr.rotation * With(a, amount);
				float done = 0;
				t.apply = f => { tr.position = tr.position + step * (f - done); done = f; };
				Speed(t, step.magnitude);
				break;
			// Scale and punch tweens ignore speed here and always run for time, while iTween's
			// ScaleTo also accepts speed.
			case "scale": case "scalefrom": case "scaleadd":
				from = tr.localScale;
				to = t.kind == "scaleadd" ? from + amount : With(a, a.TryGetValue("scale", out v) ? (Vector3)v : from);
				if (t.kind == "scalefrom") { var swap = from; from = to; to = swap; }
				t.apply = f => tr.localScale = from + (to - from) * f;
				break;
			case "rotate":
				from = tr.localEulerAngles;
				to = a.TryGetValue("rotation", out v) ? (Vector3)v : With(a, from);
				to = from + new Vector3(Shortest(to.x - from.x), Shortest(to.y - from.y), Shortest(to.z - from.z));
				t.apply = f => tr.localEulerAngles = from + (to - from) * f;
				Speed(t, (to - from).magnitude);
				break;
			case "rotateadd": case "rotateby":
				var start = tr.localRotation;
				var by = With(a, amount) * (t.kind == "rotateby" ? 360 : 1);
				bool world = a.TryGetValue("space", out v) && "world".Equals(v as string ?? v.ToString(), StringComparison.OrdinalIgnoreCase);
				t.apply = f => {
					tr.localRotation = start;
					var d = by * f;
					tr.Rotate(d.x, d.y, d.z, world ? Space.World : Space.Self);
				};
				Speed(t, by.magnitude);
				break;
			case "value":
				float low = Number(a, "from", 0), high = Number(a, "to", 0);
				var receiver = a.TryGetValue("onupdatetarget", out v) ? (GameObject)v : t.target;
				string update = a.TryGetValue("onupdate", out v) ? (string)v : null;
				t.apply = f => { if (update != null && receiver) Host.SendMessage(receiver, update, low + (high - low) * f, false, true); };
				break;
			case "punch":
				from = tr.localScale;
				// The wobble here is a damped sine of two periods that is fed the eased fraction,
				// while iTween's punch follows its own curve and ignores easetype.
				t.apply = f => tr.localScale = f >= 1 ? from : from + amount * (float)(Math.Sin(f * Math.PI * 4) * (1 - f));
				break;
		}
	}

	static void Speed(Tween t, float distance) {
		if (t.args.ContainsKey("speed")) t.time = distance / Number(t.args, "speed", 1);
	}

	static float Shortest(float d) { d %= 360; return d > 180 ? d - 360 : d < -180 ? d + 360 : d; }

	/// <summary>
	/// The path here is straight segments, each given an equal share of the time, while iTween
	/// follows a smooth curve through the nodes.
	/// </summary>
	static Vector3 Along(Vector3[] points, float f) {
		float at = f * (points.Length - 1);
		int i = Math.Min((int)at, points.Length - 2);
		return points[i] + (points[i + 1] - points[i]) * (at - i);
	}

	static void Tick() {
		foreach (var t in tweens.ToArray()) {
			if (!t.target) { tweens.Remove(t); continue; }
			if (!t.target.activeInHierarchy) continue;
			// As iTween's own component, a tween added during a frame first updates in the next one.
			if (t.frame == Host.frameCount) continue;
			t.elapsed += Time.deltaTime;
			if (t.elapsed < t.delay) continue;
			if (!tweens.Contains(t)) continue;
			// As it starts (after its delay), a tween replaces a running one of the same type on the same object.
			if (!t.started) { tweens.RemoveAll(o => o != t && o.started && o.target == t.target && o.kind == t.kind); t.started = true; Begin(t); }
			float f = t.time <= 0 ? 1 : Math.Min(1, (t.elapsed - t.delay) / t.time);
			t.apply(Ease(t, t.backwards ? 1 - f : f));
			if (f < 1) continue;
			object loop;
			string loopType = t.args.TryGetValue("looptype", out loop) ? loop.ToString() : "none";
			if (loopType != "none") {
				t.elapsed = t.delay;
				if (loopType == "pingPong") t.backwards = !t.backwards;
				continue;
			}
			tweens.Remove(t);
			object complete, receiver;
			if (t.args.TryGetValue("oncomplete", out complete)) {
				var to = t.args.TryGetValue("oncompletetarget", out receiver) ? (GameObject)receiver : t.target;
				if (to) Host.SendMessage(to, (string)complete, null, false);
			}
		}
	}

	static float Ease(Tween t, float f) {
		object v;
		string full = t.args.TryGetValue("easetype", out v) ? v.ToString() : "easeOutExpo";
		if (full == "linear") return f;
		string name = full.Substring(4);
		if (name == "OutBounce") return Bounce(f);
		Func<float, float> easeIn = x => (float)Math.Pow(x, 2);
		if (name.EndsWith("Cubic")) easeIn = x => x * x * x;
		if (name.EndsWith("Quart")) easeIn = x => x * x * x * x;
		if (name.EndsWith("Quint")) easeIn = x => x * x * x * x * x;
		if (name.EndsWith("Sine")) easeIn = x => 1 - (float)Math.Cos(x * Math.PI / 2);
		if (name.EndsWith("Circ")) easeIn = x => 1 - (float)Math.Sqrt(1 - x * x);
		if (name.EndsWith("Back")) easeIn = x => x * x * (2.70158f * x - 1.70158f);
		if (name.EndsWith("Expo")) easeIn = x => x == 0 ? 0 : (float)Math.Pow(2, 10 * (x - 1));
		if (name.StartsWith("InOut")) return f < 0.5f ? easeIn(2 * f) / 2 : 1 - easeIn(2 - 2 * f) / 2;
		if (name.StartsWith("Out")) return 1 - easeIn(1 - f);
		return easeIn(f);
	}

	static float Bounce(float f) {
		if (f < 1 / 2.75f) return 7.5625f * f * f;
		if (f < 2 / 2.75f) { f -= 1.5f / 2.75f; return 7.5625f * f * f + 0.75f; }
		if (f < 2.5f / 2.75f) { f -= 2.25f / 2.75f; return 7.5625f * f * f + 0.9375f; }
		f -= 2.625f / 2.75f;
		return 7.5625f * f * f + 0.984375f;
	}
}

// The path-editor component of iTween: named paths of nodes in the scene.
public class iTweenPath : MonoBehaviour {
	public string pathName = "";
	public Vector3[] nodes = new Vector3[0];
	public static Vector3[] GetPath(string requestedName) {
		var path = ((iTweenPath[])FindObjectsOfType(typeof(iTweenPath))).FirstOrDefault(p => p.pathName == requestedName);
		return path == null ? null : path.nodes;
	}
}
