// Stand-in for Unity's Transform and RectTransform (UnityEngine): a tree of local positions,
// rotations and scales, with world values computed through the parents.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public enum Space { World, Self }

	public class Transform : Component, IEnumerable {
		internal readonly List<Transform> children = new List<Transform>();
		[System.NonSerialized] Transform parentTransform;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent {
			get { return parentTransform; }
			set { SetParent(value, true); }
		}
		public void SetParent(Transform value, bool worldPositionStays) {
			Vector3 p = position;
			Quaternion r = rotation;
			if (parentTransform != null) parentTransform.children.Remove(this);
			var before = Host.ActiveTree(gameObject);
			parentTransform = value;
			if (value != null) { value.children.Add(this); gameObject.persistent = false; }
			if (worldPositionStays) { position = p; rotation = r; }
			Host.ActiveChanged(gameObject, before);
		}

		public Vector3 lossyScale {
			get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); }
		}
		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition); }
			set {
				if (parent == null) { localPosition = value; return; }
				var s = parent.lossyScale;
				var q = parent.rotation;
				var l = new Quaternion(-q.x, -q.y, -q.z, q.w) * (value - parent.position);
				localPosition = new Vector3(s.x == 0 ? 0 : l.x / s.x, s.y == 0 ? 0 : l.y / s.y, s.z == 0 ? 0 : l.z / s.z);
			}
		}
		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set {
				var q = parent == null ? Quaternion.identity : parent.rotation;
				localRotation = new Quaternion(-q.x, -q.y, -q.z, q.w) * value;
			}
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int i) { return children[i]; }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
		public Transform Find(string path) {
			Transform t = this;
			foreach (var part in path.Split('/')) {
				t = t.children.Find(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}
		/// <summary>
		/// A root transform keeps its place here. In Unity these two calls also reorder root
		/// objects within the scene.
		/// </summary>
		public void SetAsFirstSibling() { if (parent != null) { parent.children.Remove(this); parent.children.Insert(0, this); } }
		public void SetAsLastSibling() { if (parent != null) { parent.children.Remove(this); parent.children.Add(this); } }

		public void Translate(Vector3 v) { position = position + rotation * v; }
		public void Rotate(Vector3 e) { Rotate(e.x, e.y, e.z, Space.Self); }
		public void Rotate(float x, float y, float z) { Rotate(x, y, z, Space.Self); }
		public void Rotate(float x, float y, float z, Space space) {
			var q = Quaternion.Euler(x, y, z);
			if (space == Space.Self) localRotation = localRotation * q;
			else rotation = q * rotation;
		}
	}

	public class RectTransform : Transform {
		/// <summary>
		/// These are plain fields here: setting anchoredPosition or sizeDelta moves or sizes
		/// nothing. In Unity, setting anchoredPosition moves the transform.
		/// </summary>
		public Vector2 anchoredPosition, sizeDelta;
	}
}
