// Stand-in for Unity's built-in components (UnityEngine): colliders, renderers, sound, animation,
// particles, cameras and bodies, with only the state the game's scripts read and write. Art is a
// blank placeholder: clips and sprites are empty objects of length zero.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Collider : Component {
		public bool enabled = true, isTrigger;
		public Vector3 center, size = Vector3.one;
		public Bounds bounds {
			get {
				var t = transform;
				// Rotation moves the center but doesn't widen the box, while Unity's bounds
				// enclose the rotated box.
				var s = Vector3.Scale(t.lossyScale, size);
				return new Bounds(t.position + t.rotation * Vector3.Scale(t.lossyScale, center), new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
			}
		}
		internal bool Hit(Ray ray, out float distance) {
			var b = bounds;
			float near = float.MinValue, far = float.MaxValue;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { b.min.x, b.min.y, b.min.z }, hi = { b.max.x, b.max.y, b.max.z };
			for (int i = 0; i < 3; i++) {
				if (Math.Abs(d[i]) < 1e-9) { if (o[i] < lo[i] || o[i] > hi[i]) { distance = 0; return false; } continue; }
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			distance = near;
			return near <= far && near > 0;
		}
		internal bool Overlaps(Collider other) {
			Bounds a = bounds, b = other.bounds;
			return a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y && a.min.z <= b.max.z && b.min.z <= a.max.z;
		}
	}
	public class BoxCollider : Collider { }
	/// <summary>
	/// A MeshCollider is only a box of size here, while Unity tests against its mesh.
	/// </summary>
	public class MeshCollider : Collider { }

	public class Material { public Color color = Color.white; }
	public class Renderer : Component {
		public bool enabled = true;
		public Material material = new Material();
	}
	public class SpriteRenderer : Renderer { public Color color = Color.white; }
	public class TrailRenderer : Renderer { }

	public class Sprite : Object { }
	public class Texture2D : Object { }
	public class AudioClip : Object { public float length; }

	public class AudioSource : Behaviour {
		public AudioClip clip, lastOneShot;
		public float volume = 1, pitch = 1;
		public bool loop;
		bool playing;
		float startedAt;
		public bool isPlaying { get { return playing && clip != null && (loop || Time.time - startedAt < clip.length); } }
		public void Play() { playing = true; startedAt = Time.time; }
		public void Stop() { playing = false; }
		public void PlayOneShot(AudioClip oneShot) { lastOneShot = oneShot; }
	}

	public class AnimationClip : Object { public float length; }
	public class AnimationState { public float time, speed = 1, length; }
	public class Animation : Behaviour {
		public AnimationClip clip = new AnimationClip();
		public string playing;
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationState this[string name] {
			get {
				AnimationState s;
				if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState();
				return s;
			}
		}
		public bool Play() { playing = clip.name; return true; }
		/// <summary>
		/// Any name plays here and never ends by itself, while Unity returns false for a clip the
		/// component lacks.
		/// </summary>
		public bool Play(string name) { playing = name; return true; }
		public void Stop() { playing = null; }
		public void Stop(string name) { if (playing == name) playing = null; }
	}

	public class ParticleSystem : Component {
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Stop(bool withChildren) { isPlaying = false; }
	}

	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }
	public class Rigidbody : Component {
		public Vector3 velocity;
		public bool useGravity = true, isKinematic;
		/// <summary>
		/// The mode is ignored and the force goes straight into velocity, as
		/// ForceMode.VelocityChange does in Unity.
		/// </summary>
		public void AddForce(Vector3 force, ForceMode mode) { velocity = velocity + force; }
		internal void Move(float dt) {
			if (isKinematic) return;
			if (useGravity) velocity = velocity + Physics.gravity * dt;
			transform.position = transform.position + velocity * dt;
		}
	}

	public class CanvasGroup : Component {
		public float alpha = 1;
		public bool interactable = true;
	}

	public class Camera : Behaviour {
		public float orthographicSize = 5, depth;
		public int cullingMask = -1;
		public Rect rect = new Rect(0, 0, 1, 1);
		public static Camera main { get { return All().FirstOrDefault(c => c.tag == "MainCamera"); } }
		internal static IEnumerable<Camera> All() {
			return Host.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Camera>()).Where(c => c.enabled);
		}
		float HalfWidth { get { return orthographicSize * Screen.width * rect.width / (Screen.height * rect.height); } }
		public Vector3 ScreenToWorldPoint(Vector3 p) {
			float vx = (p.x / Screen.width - rect.x) / rect.width * 2 - 1, vy = (p.y / Screen.height - rect.y) / rect.height * 2 - 1;
			var c = transform.position;
			return new Vector3(c.x + vx * HalfWidth, c.y + vy * orthographicSize, c.z + p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p) {
			var c = transform.position;
			float vx = (p.x - c.x) / HalfWidth, vy = (p.y - c.y) / orthographicSize;
			return new Vector3(((vx + 1) / 2 * rect.width + rect.x) * Screen.width, ((vy + 1) / 2 * rect.height + rect.y) * Screen.height, p.z - c.z);
		}
		/// <summary>
		/// Camera rotation is ignored and the ray runs along +z from the camera's own depth, while
		/// Unity starts it on the near plane.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), Vector3.forward); }
	}
}
