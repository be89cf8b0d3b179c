using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test boots the game afresh on the engine stand-in in its own data folder, and fails when
// any error or exception was logged.
public abstract class GameTest : IDisposable {
	protected readonly string data = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
	protected string Edition { get { return TAMCXML.GetEditionPath(); } }

	protected GameTest() { Restart(); }

	// The game's static fields with their values at load (a type initializer does not run again).
	static readonly FieldInfo[] statics = typeof(GameManager).Assembly.GetTypes()
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)).Where(f => !f.IsLiteral && !f.IsInitOnly).ToArray();
	static readonly object[] atLoad = statics.Select(f => f.GetValue(null)).ToArray();

	// A fresh launch: no objects, the game's static state as at load, the same data folder.
	protected void Restart() {
		Host.Reset();
		for (int i = 0; i < statics.Length; i++)
			statics[i].SetValue(null, statics[i].FieldType.IsValueType || statics[i].FieldType == typeof(string) ? atLoad[i] : null);
		Boot.Setup(data);
	}

	// Boots from the first scene and runs until the main menu has started.
	protected void BootToMainMenu() {
		Host.Open(Boot.FirstLevel);
		while (Application.loadedLevelName != "main_menu" && Time.time < 30) Host.Step();
		Host.Step(1);
	}

	// Creates a profile through the main menu's name entry; its save is a copy of the template.
	protected void NewProfile(string name = "tester") {
		BootToMainMenu();
		var menu = GameObject.Find("MMenuManager").GetComponent<MMenuManager>();
		menu.playerNameInputText.text = name;
		menu.OnPlayerEnterOK();
		Host.Step();
	}

	// Loads a gameplay level whose objects the test builds, beside what every such scene holds.
	protected void Enter(string level, Action build = null) {
		Host.Scenes[level] = () => {
			Boot.MainCamera();
			Boot.Add<SceneManager>("SceneManager").gameObject.AddComponent<CommentManager>();
			if (build != null) build();
		};
		Application.LoadLevel(level);
		Host.Step(1.5f);
	}

	// Makes this system's locale write decimals with a comma and group digits with a point;
	// returns the culture to restore.
	protected static System.Globalization.CultureInfo CommaDecimals() {
		var culture = System.Globalization.CultureInfo.CurrentCulture;
		var comma = (System.Globalization.CultureInfo)System.Globalization.CultureInfo.InvariantCulture.Clone();
		comma.NumberFormat.NumberDecimalSeparator = ","; comma.NumberFormat.NumberGroupSeparator = ".";
		System.Globalization.CultureInfo.CurrentCulture = comma;
		return culture;
	}

	// A cut-scene's player as its scene holds it, with its sound, collider and quad.
	protected static RALLANEXVideoPlayer Cutscene() {
		var video = Boot.Add<UnityEngine.Video.VideoPlayer>("video");
		video.playOnAwake = false;
		video.gameObject.AddComponent<AudioSource>();
		video.gameObject.AddComponent<BoxCollider>();
		video.gameObject.AddComponent<Renderer>();
		return video.gameObject.AddComponent<RALLANEXVideoPlayer>();
	}

	// An inventory item picked from its slot and dropped on a hotspot.
	protected static void Use(string item, string hotspot) {
		var it = GameObject.Find(item);
		Host.Click(it);
		Host.MoveTo(GameObject.Find(hotspot).transform.position);
		Host.Click(it);
		Host.Step(1.2f);
	}

	public void Dispose() {
		var errors = Host.Errors.ToArray();
		Host.Reset();
		Directory.Delete(data, true);
		Assert.True(errors.Length == 0, string.Join("\n", errors));
	}
}
