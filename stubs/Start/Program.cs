// The start program: runs the game from its first scene on the engine stand-in, prints the log,
// and ends once the main menu has run for two seconds (or after a minute of game time).
using System;
using System.IO;
using UnityEngine;

public static class Program {
	public static int Main(string[] args) {
		Boot.Setup(args.Length > 0 ? args[0] : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "hidden-object-game"));
		Application.logMessageReceived += (message, stack, type) =>
			Console.WriteLine("[" + Time.time.ToString("0.00") + "] " + type + ": " + message + (type == LogType.Exception ? "\n" + stack : ""));
		Host.Open(Boot.FirstLevel);
		while (Application.loadedLevelName != "main_menu" && Time.time < 60 && !Host.HasQuit) Host.Step();
		Host.Step(2);
		Console.WriteLine("[" + Time.time.ToString("0.00") + "] now in " + Application.loadedLevelName + "; " + Host.Errors.Count + " errors logged");
		return Host.Errors.Count == 0 && Application.loadedLevelName == "main_menu" ? 0 : 1;
	}
}
