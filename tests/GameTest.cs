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

	static readonly System.Collections.Generic.Dictionary<FieldInfo, object> atLaunch = new System.Collections.Generic.Dictionary<FieldInfo, object>();

	protected GameTest() { Restart(); }

	// A fresh launch: no objects, the game's static state as at load, the same data folder.
	protected void Restart() {
		Host.Reset();
		foreach (var type in typeof(GameManager).Assembly.GetTypes()) {
			// A type initializer does not run again, so each field gets back the value it had at the first launch.
			foreach (var f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => !f.IsLiteral && !f.IsInitOnly)) {
				if (!atLaunch.ContainsKey(f)) atLaunch[f] = f.GetValue(null);
				f.SetValue(null, atLaunch[f]);
			}
		}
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

	public void Dispose() {
		var errors = Host.Errors.ToArray();
		Host.Reset();
		Directory.Delete(data, true);
		Assert.True(errors.Length == 0, string.Join("\n", errors));
	}
}
