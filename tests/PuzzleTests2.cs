using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using Xunit;

// Puzzles, part 2: each test loads a save where its puzzle is reachable, builds the puzzle's objects
// as its scene holds them and plays it through the stand-in.
public class PuzzleTests2 : GameTest {
	readonly List<string> heard = new List<string>();

	// Records what a puzzle tells a manager that its test scene leaves out (the tablet).
	void Hear(params string[] names) {
		foreach (var n in names) {
			if (n.EndsWith(" log")) Messenger<int>.AddListener(n, i => heard.Add(n + " " + i));
			else Messenger.AddListener(n, () => heard.Add(n));
		}
	}

	static GameObject Box(string name, float x, float y, GameObject parent = null, float size = 0.2f) {
		var g = Boot.Make(name, parent);
		g.transform.localPosition = new Vector3(x, y, 0);
		g.AddComponent<BoxCollider>().size = new Vector3(size, size, 0.1f);
		g.AddComponent<Renderer>();
		return g;
	}

	static T Sprite<T>(string name, GameObject parent = null) where T : Component {
		var g = Boot.Make(name, parent);
		g.AddComponent<Renderer>();
		g.AddComponent<tk2dSprite>();
		g.AddComponent<SpriteMan>();
		return g.GetComponent<T>() ?? g.AddComponent<T>();
	}

	static XElement Puzzle(string name, XDocument doc = null) {
		return (doc ?? TAMCXML.SaveGameXML()).Descendants("puzzle").Single(p => (string)p.Attribute("name") == name);
	}
	static XDocument Saved() { return XDocument.Load(TAMCXML.filepath); }
	static bool Done(string action) { return TAMCXML.CheckAction(action); }
	static void Act(params string[] actions) { TAMCXML.SaveGameXML(); foreach (var a in actions) TAMCXML.SetAction(a); }
	static void Clicks(GameObject g, int n) { for (int i = 0; i < n; i++) Host.Click(g); }

	[Fact]
	public void FridgeMagnetsTurnedToStepsFourTwoSixSolveAndSaveOnTheirPanel() {
		NewProfile();
		Act("magnet1_fit", "magnet3_fit");
		Puzzle("zzone_frizider").Element("magnet1").Value = "3";
		Hear("tablet display glow", "tablet set log");
		GameObject caller = null;
		PuzzleMagnetManager m = null;
		Enter("drivein_airstream", () => {
			Camera.main.gameObject.AddComponent<CameraZoom>();
			caller = Box("fridge", -1, 0.5f);
			caller.AddComponent<ZZoneCall>().zzoneName = "zzone_frizider";
			var panel = Boot.Make("zzone_frizider");
			panel.transform.position = new Vector3(0, 3, 0);
			panel.AddComponent<ZZoneShow>();
			m = Boot.Add<PuzzleMagnetManager>("PuzzleManager");
			GameObject[] magnets = new GameObject[3], places = new GameObject[3];
			for (int i = 0; i < 3; i++) {
				string n = new[] { "1", "3", "4" }[i];
				magnets[i] = Box("magnet" + n, i * 0.5f - 0.5f, 0, panel);
				magnets[i].AddComponent<PuzzleMagnetRotate>();
				magnets[i].GetComponent<Renderer>().enabled = magnets[i].GetComponent<Collider>().enabled = false;
				places[i] = Box("place" + n, i * 0.5f - 0.5f, -0.4f, panel);
				places[i].tag = "Hotspot";
				var h = places[i].AddComponent<Hotspot>();
				h.myAction = "magnet" + n + "_fit";
				h.resultAction = new[] { "OnMagnetT", "OnMagnetN", "OnMagnetE" }[i];
			}
			m.magnet1 = magnets[0]; m.magnet3 = magnets[1]; m.magnet4 = magnets[2];
			m.magnetPlaceT = places[0]; m.magnetPlaceN = places[1]; m.magnetPlaceE = places[2];
		});
		Assert.Equal(-135f, m.magnet1.transform.eulerAngles.z - 360, 2);
		Host.Click(caller);
		Host.Step(1);
		// The last magnet is fitted inside the open panel, as using its item on its place does.
		Act("magnet4_fit");
		m.magnetPlaceE.GetComponent<Hotspot>().OnDoAction();
		Host.Step(1);
		Assert.True(m.magnet4.GetComponent<Renderer>().enabled);
		Host.Click(m.magnet1);
		Clicks(m.magnet3, 2);
		Clicks(m.magnet4, 5);
		Assert.False(Done("puzzle_magnets"));
		Host.Click(m.magnet4);
		Assert.True(Done("puzzle_magnets"));
		var saved = Puzzle("zzone_frizider", Saved());
		Assert.Equal("true", (string)saved.Attribute("solved"));
		Assert.Equal("4 2 6", string.Join(" ", saved.Elements().Select(e => e.Value)));
		Assert.Equal(new[] { "tablet display glow", "tablet set log 6" }, heard);
		Host.Click(m.magnet4);
		Assert.Equal(6, m.magnet4.GetComponent<PuzzleMagnetRotate>().number_magnet_rotation);
		Host.Step(1);
		Assert.Equal(0, GameObject.Find("zzone_frizider").transform.localScale.x, 3);
	}
}
