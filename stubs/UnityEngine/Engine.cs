// Stand-in for Unity's static services (UnityEngine): application and scenes, simulated time,
// input set by the host, screen, log, Resources, PlayerPrefs, raycasts, and the platform services
// the game calls (Social answers "not signed in", the cursor and GUI draw nothing).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, IPhonePlayer, Android, WSAPlayerARM, WindowsEditor }
	public enum LogType { Error, Assert, Warning, Log, Exception }
	public enum KeyCode { None, R = 114, Escape = 27 }
	public enum CursorMode { Auto, ForceSoftware }

	public static class Application {
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		public static event LogCallback logMessageReceived;
		public static string dataRoot, persistentDataPath;
		/// <summary>
		/// Always false, and platform is always WindowsPlayer, whatever machine runs the code;
		/// Unity reports the platform actually running.
		/// </summary>
		public static bool isMobilePlatform { get { return false; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.WindowsPlayer; } }
		public static string loadedLevelName { get { return Host.loadedLevelName; } }
		public static string streamingAssetsPath { get { return dataRoot + "/Assets/StreamingAssets"; } }
		public static int targetFrameRate;
		public static void LoadLevel(string name) { Host.LoadLevel(name); }
		public static void Quit() { Host.Quit(); }
		public static void CancelQuit() { Host.quitCancelled = true; }
		/// <summary>
		/// Does nothing in this stub; Unity hands the address to the system's browser or handler.
		/// </summary>
		public static void OpenURL(string url) { }
		internal static void Log(string message, string stack, LogType type) {
			if (type == LogType.Error || type == LogType.Exception) Host.Errors.Add(message + "\n" + stack);
			if (logMessageReceived != null) logMessageReceived(message, stack, type);
		}
	}

	public static class Debug {
		public static void Log(object message) { Application.Log(message + "", "", LogType.Log); }
		public static void LogError(object message) { Application.Log(message + "", Environment.StackTrace, LogType.Error); }
		public static void LogException(Exception e) { Application.Log(e.GetType().Name + ": " + e.Message, e.StackTrace, LogType.Exception); }
	}

	public static class Time {
		public static float time { get { return Host.time; } }
		/// <summary>
		/// Gives Host's fixed frame step times timeScale, unlike Unity, where it is the measured
		/// length of the last frame, scaled.
		/// </summary>
		public static float deltaTime { get { return Host.deltaTime * timeScale; } }
		public static float timeScale = 1;
	}

	public struct Touch { public Vector2 position; }

	public static class Input {
		internal static bool held, wasHeld;
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static Vector3 mousePosition;
		public static string inputString = "";
		/// <summary>
		/// Only button 0 is ever held here, so any other button always reads as up, unlike Unity,
		/// which tracks each mouse button.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && held && !wasHeld; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !held && wasHeld; }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
		// The host types text and keys for the next frame.
		public static void Type(string text, params KeyCode[] pressed) { inputString = text; keys.UnionWith(pressed); }
		internal static void EndFrame() { wasHeld = held; keys.Clear(); inputString = ""; }
		internal static void Clear() { held = wasHeld = false; EndFrame(); mousePosition = Vector3.zero; }
	}

	public static class Screen {
		public static int width = 1920, height = 1080;
		public static bool fullScreen = true, lockCursor;
		public static Resolution currentResolution { get { return new Resolution { width = 1920, height = 1080 }; } }
		public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
	}

	public static class Cursor {
		public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode mode) { }
	}

	public struct LayerMask {
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "GUI" };
		public static int NameToLayer(string name) { return Array.IndexOf(names, name); }
	}

	public static class Physics {
		// The project's gravity setting; the start (Boot.Setup) sets it as the project does, and Host.Reset restores the default.
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance) { return Host.Raycast(ray, out hit, distance); }
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance) {
			RaycastHit hit;
			return Host.Raycast(new Ray(origin, direction), out hit, distance);
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit) { return Host.Raycast(new Ray(origin, direction), out hit, float.MaxValue); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance) {
			return Host.Raycast(new Ray(origin, direction), out hit, distance);
		}
	}

	public static class Resources {
		public static Object Load(string path) { return Prefab.Load(path); }
		public static Object Load(string path, Type type) {
			return typeof(Object).IsAssignableFrom(type) && type != typeof(GameObject) ? Prefab.Blank(type, path) : Load(path);
		}
	}

	// Unity's PlayerPrefs, kept as key=value lines in persistentDataPath.
	public static class PlayerPrefs {
		static string File { get { return Application.persistentDataPath + "/PlayerPrefs.txt"; } }
		static Dictionary<string, string> Read() {
			return System.IO.File.Exists(File) ? System.IO.File.ReadAllLines(File).Select(l => l.Split('=')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
		}
		static void Write(Dictionary<string, string> prefs) { System.IO.File.WriteAllLines(File, prefs.Select(p => p.Key + "=" + p.Value)); }
		public static bool HasKey(string key) { return Read().ContainsKey(key); }
		public static int GetInt(string key) { string v; return Read().TryGetValue(key, out v) ? int.Parse(v) : 0; }
		public static void SetInt(string key, int value) { var p = Read(); p[key] = value + ""; Write(p); }
		public static void DeleteKey(string key) { var p = Read(); p.Remove(key); Write(p); }
	}

	public static class Social {
		public static void ReportProgress(string id, double progress, Action<bool> callback) { callback(false); }
		public static void ShowAchievementsUI() { }
	}

	public static class GUI {
		public static void Box(Rect r, string text) { }
		public static void Label(Rect r, string text) { }
		public static bool Button(Rect r, string text) { return false; }
	}

	public static class Gizmos {
		public static Color color;
		public static void DrawCube(Vector3 center, Vector3 size) { }
	}

	// Reads a local file, which is all the game asks of it.
	public class WWW {
		public readonly byte[] bytes;
		public readonly string error;
		/// <summary>
		/// The file is read at once and a missing file throws here, so error stays null; Unity's
		/// WWW loads in the background and reports a failure through error.
		/// </summary>
		public WWW(string url) { bytes = File.ReadAllBytes(url.Replace("file://", "")); }
	}
}
