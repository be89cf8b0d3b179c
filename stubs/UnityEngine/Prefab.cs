// Stand-in for Unity's asset loading (not Unity): a prefab under Assets/Resources is a JSON tree
// of objects {name, tag, layer, active, position, scale, rotation, components: {Type: {field:
// value}}, children: [...]}. A reference is the path of an object inside the prefab ("" is the
// root); art fields take a name and get a blank placeholder; a serializable class (an event's
// saved calls) is an object of its fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine {
	internal static class Prefab {
		static readonly Dictionary<string, GameObject> loaded = new Dictionary<string, GameObject>();
		static Dictionary<string, Type> types;

		internal static Object Load(string path) {
			GameObject prefab;
			if (loaded.TryGetValue(path, out prefab)) return prefab;
			string file = Application.dataRoot + "/Assets/Resources/" + path + ".prefab";
			if (!File.Exists(file)) return null;
			using (var json = JsonDocument.Parse(File.ReadAllText(file))) {
				var refs = new List<Action<GameObject>>();
				prefab = Host.Quietly(() => Make(json.RootElement, Path.GetFileName(path), refs));
				prefab.isPrefab = true;
				foreach (var r in refs) r(prefab);
			}
			return loaded[path] = prefab;
		}

		internal static Object Blank(Type type, string name) {
			var o = (Object)Activator.CreateInstance(type);
			o.name = name;
			return o;
		}

		static GameObject Make(JsonElement e, string name, List<Action<GameObject>> refs) {
			var g = new GameObject(Text(e, "name") ?? name);
			g.tag = Text(e, "tag") ?? g.tag;
			JsonElement v;
			if (e.TryGetProperty("layer", out v)) g.layer = v.GetInt32();
			if (e.TryGetProperty("active", out v) && !v.GetBoolean()) g.SetActive(false);
			if (e.TryGetProperty("components", out v))
				foreach (var c in v.EnumerateObject()) {
					var component = g.AddComponent(TypeNamed(c.Name));
					foreach (var f in c.Value.EnumerateObject()) Set(component, f.Name, f.Value, refs);
				}
			if (e.TryGetProperty("position", out v)) g.transform.localPosition = (Vector3)Value(typeof(Vector3), v, refs, null);
			if (e.TryGetProperty("scale", out v)) g.transform.localScale = (Vector3)Value(typeof(Vector3), v, refs, null);
			if (e.TryGetProperty("rotation", out v)) g.transform.localRotation = Quaternion.Euler((Vector3)Value(typeof(Vector3), v, refs, null));
			if (e.TryGetProperty("children", out v))
				foreach (var child in v.EnumerateArray()) Make(child, "", refs).transform.SetParent(g.transform, false);
			return g;
		}

		static string Text(JsonElement e, string key) { JsonElement v; return e.TryGetProperty(key, out v) ? v.GetString() : null; }

		internal static Type TypeNamed(string name) {
			var own = typeof(Prefab).Assembly;
			if (types == null || !types.ContainsKey(name))
				types = AppDomain.CurrentDomain.GetAssemblies().Where(a => a == own || a.GetReferencedAssemblies().Any(r => r.Name == own.GetName().Name)).SelectMany(a => a.GetTypes())
					.Where(t => typeof(Component).IsAssignableFrom(t)).GroupBy(t => t.Name).ToDictionary(t => t.Key, t => t.First());
			return types[name];
		}

		static void Set(object c, string name, JsonElement json, List<Action<GameObject>> refs) {
			const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			var field = c.GetType().GetField(name, all);
			var property = field == null ? c.GetType().GetProperty(name, all) : null;
			var type = field != null ? field.FieldType : property.PropertyType;
			Action<object> assign = x => { if (field != null) field.SetValue(c, x); else property.SetValue(c, x); };
			assign(Value(type, json, refs, assign));
		}

		// A reference inside the prefab is bound once the whole tree exists.
		static object Value(Type type, JsonElement json, List<Action<GameObject>> refs, Action<object> assign) {
			if (type == typeof(string)) return json.GetString();
			if (type == typeof(bool)) return json.GetBoolean();
			if (type == typeof(int)) return json.GetInt32();
			if (type == typeof(float)) return json.GetSingle();
			if (type.IsEnum) return Enum.Parse(type, json.GetString());
			if (type == typeof(Vector3) || type == typeof(Vector2) || type == typeof(Color)) {
				var n = json.EnumerateArray().Select(x => x.GetSingle()).Concat(new float[] { 0, 0, 1 }).ToArray();
				if (type == typeof(Vector3)) return new Vector3(n[0], n[1], n[2]);
				if (type == typeof(Vector2)) return new Vector2(n[0], n[1]);
				return new Color(n[0], n[1], n[2], json.GetArrayLength() > 3 ? n[3] : 1);
			}
			if (type.IsArray) {
				var items = json.EnumerateArray().ToArray();
				var array = Array.CreateInstance(type.GetElementType(), items.Length);
				for (int i = 0; i < items.Length; i++) {
					int at = i;
					array.SetValue(Value(type.GetElementType(), items[i], refs, x => array.SetValue(x, at)), i);
				}
				return array;
			}
			if (typeof(GameObject) == type || typeof(Component).IsAssignableFrom(type)) {
				string path = json.GetString();
				refs.Add(root => {
					var t = path == "" ? root.transform : root.transform.Find(path);
					// A component reference binds to the first component of that type on the named
					// object. A Unity saved reference points at one particular component, so two
					// components of one type on one object can resolve differently here.
					assign(type == typeof(GameObject) ? (object)t.gameObject : t.gameObject.components.FirstOrDefault(type.IsInstanceOfType));
				});
				return null;
			}
			if (typeof(Object).IsAssignableFrom(type)) return Blank(type, json.GetString());
			if (json.ValueKind == JsonValueKind.Object) {
				var o = Activator.CreateInstance(type);
				foreach (var f in json.EnumerateObject()) Set(o, f.Name, f.Value, refs);
				return o;
			}
			throw new NotSupportedException("prefab value of type " + type);
		}

		internal static void Clear() { loaded.Clear(); }
	}
}
