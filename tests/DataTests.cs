/*
 * Checks the game's data against its code. Both tests read every .cs file directly under the src
 * folder as one string and pull out string literals passed to TAMCXML lookups and preference
 * reads. They then make sure a fresh profile's save document and the player preferences answer
 * each of those names. Failures in the first test go into one list, so a single run reports every
 * missing name at once.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using UnityEngine;
using Xunit;

public class DataTests : GameTest {
	static string Source { get { return string.Join("\n", Directory.GetFiles(Application.dataRoot + "/src", "*.cs").Select(File.ReadAllText)); } }

	[Fact]
	public void ANewProfilesSaveAnswersEveryLookupTheCodeMakesByALiteralName() {
		NewProfile();
		var save = TAMCXML.SaveGameXML();
		// True only when exactly one element of the group has that name, so a missing action and a
		// duplicated action both count as failures.
		Func<string, string, bool> has = (group, name) => save.Descendants(group).Elements().Count(e => (string)e.Element("name") == name) == 1;
		var failed = new System.Collections.Generic.List<string>();
		// Only a literal first argument followed by a comma or closing parenthesis is caught.
		// TAMCXML.SetAction("bottle_picked") yields method SetAction and name bottle_picked, while
		// a call that passes a variable is skipped. Methods the switch does not list are matched
		// but not checked.
		foreach (Match m in Regex.Matches(Source, @"TAMCXML\.(\w+)\s*\(\s*""(\w+)""\s*[,)]")) {
			string method = m.Groups[1].Value, name = m.Groups[2].Value;
			try {
				switch (method) {
					case "SetAction": TAMCXML.SetAction(name); break;
					case "SetAvailable": TAMCXML.SetAvailable(name); break;
					case "GetActionScene": TAMCXML.GetActionScene(name); break;
					case "CheckAction": if (!has("actions", name)) throw new Exception("no action"); TAMCXML.CheckAction(name); break;
					case "SetItemAvailable": TAMCXML.SetItemAvailable(name); break;
					case "GetItemTooltip": TAMCXML.GetItemTooltip(name); break;
					case "GetLocationState": if (TAMCXML.GetLocationState(name) == "") throw new Exception("no state"); break;
					case "SetGetAchSHP": if (TAMCXML.SetGetAchSHP(name, "", "") != "|||") throw new Exception("no timer"); break;
					case "SetGetShoTimers": if (!save.Descendants("sho_timers").Elements(name).Any()) throw new Exception("no timer"); break;
					case "SetSceneAvailable": case "SetSceneUnAvailable": case "SaveLocationState": case "SetSkippable":
						if (!save.Descendants("map").Descendants(name).Any()) throw new Exception("not in the map"); break;
					case "SetAchievement": case "CheckExtra":
						if (!save.Descendants(method == "CheckExtra" ? "extras" : "achievements").Elements().Any(e => (string)e.Attribute("id") == name)) throw new Exception("no id"); break;
				}
			}
			catch (Exception e) { failed.Add(method + " " + name + ": " + e.Message); }
		}
		// These calls and the next loop sit outside the try, so an exception there fails the test
		// at once instead of joining the list.
		for (int i = 1; i <= 13; i++) TAMCXML.GetActionScene("tutorial" + i);
		foreach (Match m in Regex.Matches(Source, @"""siluet show"",\s*""(\w+)""")) TAMCXML.SetAvailable(m.Groups[1].Value);
		foreach (Match m in Regex.Matches(Source, @"Attribute\s*\(""name""\)\.Value\s*==\s*""(\w+)"""))
			if (save.Descendants("puzzles").Elements("puzzle").Count(p => (string)p.Attribute("name") == m.Groups[1].Value) != 1) failed.Add("puzzle " + m.Groups[1].Value);
		Assert.True(failed.Count == 0, string.Join("\n", failed));
	}

	[Fact]
	public void PlayerPreferencesAnswerEveryKeyTheCodeNamesAndWriteBack() {
		BootToMainMenu();
		foreach (Match m in Regex.Matches(Source, @"(?:GetPrefs|HasKey)\s*\(\s*""(\w+)""")) TAMCXML.GetPrefs(m.Groups[1].Value);
		Assert.Equal(1f, float.Parse(TAMCXML.GetPrefs("GameMusicVolume")));
		Assert.Equal(1f, float.Parse(TAMCXML.GetPrefs("GameSFXVolume")));
		TAMCXML.SetPrefs("GameSFXVolume", "0.5");
		Assert.Equal("0.5", XDocument.Load(Edition + "PlayerPreferences.xml").Root.Element("GameSFXVolume").Value);
	}
}
