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
	// A new profile whose save is loaded, as the game has it once a level was played.
	void Profile() { NewProfile(); TAMCXML.SaveGameXML(); }
	static XDocument Saved() { return XDocument.Load(TAMCXML.filepath); }
	static bool Done(string action) { return TAMCXML.CheckAction(action); }
	static void Act(params string[] actions) { TAMCXML.SaveGameXML(); foreach (var a in actions) TAMCXML.SetAction(a); }
	static void Clicks(GameObject g, int n) { for (int i = 0; i < n; i++) Host.Click(g); }

	// The HUD's skip button calls this once charged.
	static void Skip() { Messenger.Broadcast("check skip"); }
	// A level a puzzle returns to: what every gameplay scene holds.
	static void Plain(params string[] levels) {
		foreach (var l in levels) Host.Scenes[l] = () => { Boot.MainCamera(); Boot.Add<SceneManager>("SceneManager").gameObject.AddComponent<CommentManager>(); };
	}
	static string Comment() {
		var box = GameObject.Find("comment_message_box/comment_text");
		return box ? box.GetComponent<tk2dTextMesh>().text : null;
	}
	static void Left(string level, float seconds) {
		Plain(level);
		Host.Step(seconds);
		Assert.Equal(level, Application.loadedLevelName);
	}

	[Fact]
	public void FridgeMagnetsTurnedToStepsFourTwoSixSolveAndSaveOnTheirPanel() {
		Profile();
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

	PuzzleMindhuntingMachineManager MindMachine() {
		PuzzleMindhuntingMachineManager m = null;
		Enter("mansion_mindhunting_puzzle", () => {
			m = Boot.Add<PuzzleMindhuntingMachineManager>("PuzzleManager");
			System.Func<string, string, int, int, GameObject> piece = (name, type, at, final) => {
				var g = Box(name, 0, 0, null, 0.15f);
				var l = g.AddComponent<PuzzleMindhuntingLamp>();
				l.lampType = type; l.tempPosition = at; l.finalPosition = final;
				return g;
			};
			int[] swapped = { 2, 1, 3, 4, 5, 6 };
			m.lampFat1Pos = piece("valve_fat_01", "fat", 1, 2); m.lampFat2Pos = piece("valve_fat_02", "fat", 2, 1);
			m.lampFat3Pos = piece("valve_fat_03", "fat", 3, 3); m.lampFat4Pos = piece("valve_fat_04", "fat", 4, 4);
			m.lampScale1Pos = piece("valve_size_01", "size", 1, 2); m.lampScale2Pos = piece("valve_size_02", "size", 2, 1);
			m.lampScale3Pos = piece("valve_size_03", "size", 3, 3); m.lampScale4Pos = piece("valve_size_04", "size", 4, 4);
			m.lampScale5Pos = piece("valve_size_05", "size", 5, 5); m.lampScale6Pos = piece("valve_size_06", "size", 6, 6);
			m.tape1Pos = piece("tape_01", "tape", 0, 2); m.tape2Pos = piece("tape_02_part", "tape", 0, 1);
			m.tape1Pos.transform.position = new Vector3(-0.3f, 0.6f, 0); m.tape2Pos.transform.position = new Vector3(0.3f, 0.6f, 0);
			for (int i = 1; i <= 4; i++) {
				Box("aim" + i, i * 0.2f - 0.8f, 0.85f, null, 0.15f).AddComponent<PuzzleMindhuntingAim>().aimID = i;
				Sprite<tk2dSprite>("screen_pointer" + i);
				Boot.Add<Renderer>("button_number_press0" + i);
			}
			m.lampSize = Boot.Make("lamp_size"); m.lampFat = Boot.Make("lamp_fat"); m.lampTape = Boot.Make("lamp_tape"); m.lampAim = Boot.Make("lamp_aim");
			foreach (var g in new[] { m.lampSize, m.lampFat, m.lampTape, m.lampAim }) g.AddComponent<Renderer>();
		});
		return m;
	}

	[Fact]
	public void MindhuntingMachineSolvesWithItsPiecesSwappedIntoPlaceAndTheFourPointersAimed() {
		Profile();
		var m = MindMachine();
		Host.Click(m.lampFat1Pos);
		Host.Click(m.lampScale1Pos);
		Assert.Equal(1, m.lampFat1Pos.GetComponent<PuzzleMindhuntingLamp>().tempPosition);
		foreach (var pair in new[] { m.lampFat1Pos, m.lampFat2Pos, m.lampScale1Pos, m.lampScale2Pos, m.tape1Pos, m.tape2Pos }) Host.Click(pair);
		Host.Step(1);
		Assert.Equal(new Vector3(-0.1f, 0.3f, 0), m.lampFat1Pos.transform.position);
		Assert.True(m.lampFat.GetComponent<Renderer>().enabled && m.lampSize.GetComponent<Renderer>().enabled && m.lampTape.GetComponent<Renderer>().enabled);
		for (int i = 1; i <= 4; i++) {
			Host.Click(GameObject.Find("aim" + i));
			Assert.Equal(i, m.selectedAim);
			for (int k = 0; k < 3; k++) { m.SendMessage("MoveSelectedAimRight"); m.SendMessage("MoveSelectedAimUp"); }
		}
		Assert.True(Done("solve_mindhunting_machine_puzzle"));
		Assert.Equal("Success message", Comment());
		Left("mansion_lab", 1.5f);
		var saved = Puzzle("mansion_mindhunting_puzzle", Saved());
		Assert.Equal("true", (string)saved.Attribute("solved"));
		Assert.Equal("(-0.190, -0.390, 0.000)", (string)saved.Element("scp4").Attribute("vector3"));
		Assert.Equal("1", (string)saved.Element("tape2").Attribute("tempPosition"));
	}

	[Fact]
	public void MindhuntingMachineSkipSolvesItToo() {
		Profile();
		Act("enable_mindhunting_machine");
		MindMachine();
		Skip();
		Assert.True(Done("solve_mindhunting_machine_puzzle"));
		Left("mansion_lab", 1.5f);
	}
}
