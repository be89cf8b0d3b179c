using System;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using UnityEngine;
using Xunit;

// Puzzles, part 1: each puzzle played through the stand-in's mouse from a save in which it is reachable.
public class PuzzleTests1 : GameTest {
	static XElement Node(string puzzle) { return TAMCXML.SaveGameXML().Descendants("puzzle").Single(p => p.Attribute("name").Value == puzzle); }
	static bool Done(string action) { return TAMCXML.CheckAction(action); }
	static XDocument Disk() { return XDocument.Load(TAMCXML.filepath); }

	// A new profile's save with these actions recorded.
	void Save(params string[] actions) {
		NewProfile();
		TAMCXML.SaveGameXML();
		foreach (var a in actions) TAMCXML.SetAction(a);
	}

	// A named scene object with a small box collider (and the given components), as the scene holds it.
	static GameObject Box(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null, params Type[] parts) {
		var g = Boot.Make(name, parent);
		g.transform.localPosition = new Vector3(x, y, z);
		g.AddComponent<BoxCollider>().size = new Vector3(0.1f, 0.1f, 0.1f);
		foreach (var t in parts) g.AddComponent(t);
		return g;
	}
	static GameObject Sprite(string name, GameObject parent = null) {
		var g = Boot.Make(name, parent);
		g.AddComponent<Renderer>(); g.AddComponent<tk2dSprite>(); g.AddComponent<SpriteMan>();
		return g;
	}
	static void Call(Component c, string method) { c.SendMessage(method); }

	// The world map the HUD holds, for "set location" and "update xml states", where the HUD brings none.
	static void Map() {
		if (UnityEngine.Object.FindObjectsOfType(typeof(MapManager)).Length > 0) return;
		var mm = Boot.Add<MapManager>("map"); var map = mm.gameObject;
		var names = new[] { "Houses", "houses_main", "GasStation", "gas_station_main", "University", "university_main", "DriveIn", "drivein_main",
			"Swamp", "swamp_main", "PathWay", "pathway_main", "Mansion", "mansion_cellar_main", "Hatch", "hatch_main" };
		foreach (var f in typeof(MapManager).GetFields().Where(f => f.FieldType == typeof(GameObject))) {
			var g = Boot.Make(f.Name, map);
			g.AddComponent<Renderer>();
			int i = Array.IndexOf(names, f.Name.Replace("teleport", ""));
			if (f.Name.StartsWith("teleport")) g.AddComponent<MapLocationManager>().mapLocation = names[i + 1];
			f.SetValue(mm, g);
		}
	}

	// Waits for the HUD's skip button to charge, then presses it.
	void Skip() {
		var skip = GameObject.Find("skip_button");
		float frame = Host.deltaTime;
		Host.deltaTime = 0.5f;
		while (!skip.GetComponent<Collider>().enabled && Time.time < 1000) Host.Step();
		Host.deltaTime = frame;
		// The HUD's inventory slot 13 lies over the button in the stand-in's HUD, so its click is raised as the button raises it.
		typeof(tk2dUIItem).GetMethod("Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(skip.GetComponent<tk2dUIItem>(), null);
		Host.Step();
	}

	// The level a puzzle returns to, as its scene holds what its loading looks up.
	void Next(string level, Action build = null) {
		Host.Scenes[level] = () => {
			Boot.MainCamera();
			Boot.Add<SceneManager>("SceneManager").gameObject.AddComponent<CommentManager>();
			if (build != null) build();
		};
	}
	void Leaves(string level, float seconds = 3) {
		Host.Step(seconds);
		Assert.Equal(level, Application.loadedLevelName);
	}

	// ---- J11 steering action scene
	ActionBlowTireManager Steering() {
		ActionBlowTireManager leds = null;
		Next("gas_station_main", () => {
			var car = Boot.Make("phantom_car");
			car.AddComponent<Renderer>(); car.AddComponent<Animation>();
		});
		Enter("actionscene_blow_tire_drive", () => {
			Map();
			var car = Boot.Add<ActionWheelCar>("car");
			car.minimumX = -1.5f; car.maximumX = 1.5f;
			foreach (var s in new[] { "rotate_wheel_left", "rotate_wheel_right" })
				Box(s, s.EndsWith("left") ? -1 : 1, -0.5f, 0, null, typeof(ActionWheelColliderScript), typeof(tk2dSprite), typeof(Renderer));
			Boot.Make("volan");
			leds = Boot.Add<ActionBlowTireManager>("ActionBlowTireManager");
			leds.carLed1 = Boot.Add<tk2dSprite>("led1"); leds.carLed2 = Boot.Add<tk2dSprite>("led2");
			leds.carLed3 = Boot.Add<tk2dSprite>("led3"); leds.carLed4 = Boot.Add<tk2dSprite>("led4");
		});
		return leds;
	}
	void Steer(string row) {
		var arrow = GameObject.Find("rotate_wheel_left").GetComponent<Collider>();
		while (!arrow.enabled) Host.Step();
		foreach (var c in row) Host.Click(GameObject.Find(c == 'L' ? "rotate_wheel_left" : "rotate_wheel_right"));
	}

	[Fact]
	public void SteeringRowsWinTheActionSceneAndAWrongArrowReplaysTheRow() {
		Save();
		var leds = Steering();
		Steer("R");
		Host.Step(4);
		Assert.Equal("blow_tire_drive_light_led", leds.carLed1.spriteName);
		Steer("LRR");
		Assert.Equal("blow_tire_drive_light_led_green", leds.carLed1.spriteName);
		Steer("RRLR"); Steer("RLRRR"); Steer("LRLLRL");
		Assert.True(Done("tireblow_action_sequence"));
		Assert.Equal("current", TAMCXML.GetLocationState("gas_station_main"));
		Leaves("gas_station_main", 1.5f);
	}

	[Fact]
	public void SteeringSceneSkips() {
		Save();
		Steering();
		Skip();
		Assert.True(Done("tireblow_action_sequence"));
		Leaves("gas_station_main", 1.5f);
	}

	// ---- J12 laptop antenna
	[Fact]
	public void AntennaAtAzimuthFourElevationFourSolvesTheLaptopAndIsRestored() {
		Save("fix_antena_cable", "fix_antena");
		Node("drivein_airstream_laptop_puzzle").Element("azimuth").Value = "2";
		AzimuthChange az = null; ElevationChange el = null; PuzzleComputer pc = null;
		Enter("drivein_airstream_laptop_puzzle", () => {
			pc = Boot.Add<PuzzleComputer>("PuzzleComputer");
			pc.warningDialog = Boot.Make("warning_dialog");
			pc.computerGUI = Box("laptop_dialog");
			pc.antennaSetDialog = Boot.Make("antenna_set_dialog");
			Boot.Add<tk2dTextMesh>("antenna_text", pc.antennaSetDialog);
			az = Boot.Add<AzimuthChange>("graph1_line", pc.computerGUI); az.azimuthLine = az.gameObject;
			el = Boot.Add<ElevationChange>("graph2_line", pc.computerGUI); el.elevationLine = el.gameObject;
			Box("check_button", 0.5f, 0.5f, 0, pc.computerGUI, typeof(HotspotClick)).GetComponent<HotspotClick>().actionMessage = "computer puzzle change";
			Boot.Make("microphone");
		});
		Assert.Equal(2, az.number_moved_azimuth);
		Assert.Equal(-90, Math.Round(az.transform.eulerAngles.z - 360));
		Call(az, "OnAzimuthPositive");
		Host.Click(GameObject.Find("check_button"));
		Assert.Contains("wrong position", GameObject.Find("antenna_text").GetComponent<tk2dTextMesh>().text);
		Assert.False(Done("computer_fix_puzzle"));
		Call(az, "OnAzimuthPositive");
		for (int i = 0; i < 4; i++) Call(el, "OnElevationPositive");
		Host.Click(GameObject.Find("check_button"));
		Assert.Contains("right position", GameObject.Find("antenna_text").GetComponent<tk2dTextMesh>().text);
		Assert.True(Done("computer_fix_puzzle") && Done("drivein_airstream_laptop_puzzle"));
		Leaves("drivein_airstream_desk");
		var node = Disk().Descendants("puzzle").Single(p => p.Attribute("name").Value == "drivein_airstream_laptop_puzzle");
		Assert.Equal("true", node.Attribute("solved").Value);
		Assert.Equal("4", node.Element("elevation").Value);
	}

	// ---- J13 gate keys, in the zoom panel zzone_gate_lock
	GameObject Panel(string zone, Action<GameObject> build) {
		GameObject call = null;
		Enter("houses_gate", () => {
			Camera.main.gameObject.AddComponent<CameraZoom>();
			var panel = Boot.Make(zone);
			panel.AddComponent<ZZoneShow>();
			panel.transform.position = new Vector3(5, 5, 0);
			build(panel);
			call = Box("call_" + zone, -1.5f, 0.8f);
			call.AddComponent<ZZoneCall>().zzoneName = zone;
			call.GetComponent<ZZoneCall>().dontCheck = true;
		});
		Host.Click(call);
		Host.Step(1);
		return GameObject.Find(zone);
	}

	[Fact]
	public void GateKeysThreeOneTwoOpenTheGateAndAWrongKeyResets() {
		Save("tv_puzzle");
		Panel("zzone_gate_lock", p => {
			Boot.Add<GatePuzzleManager>("gate_puzzlemanager", p);
			for (int i = 1; i <= 3; i++) Box("gate_key_" + i, -0.3f + 0.3f * i, 0.5f, 0, p, typeof(GatePuzzleKey));
		});
		var keys = GameObject.Find("gate_puzzlemanager").GetComponent<GatePuzzleManager>();
		Host.Click(GameObject.Find("gate_key_3"));
		Host.Click(GameObject.Find("gate_key_2"));
		Assert.Equal(0, keys.keyChain);
		Host.Step(0.5f);
		foreach (var k in new[] { 3, 1, 2 }) { Host.Click(GameObject.Find("gate_key_" + k)); Host.Step(0.5f); }
		Assert.True(Done("open_gate"));
		Assert.Equal("true", TAMCXML.SaveGameXML().Descendants("item").Single(i => i.Element("name").Value == "item_shoe").Element("available").Value);
		Host.Step(1);
		Assert.Equal(Vector3.zero, GameObject.Find("zzone_gate_lock").transform.localScale);
	}

	// ---- J14 rocket launch, controls in commandNumber order
	static readonly string[] Controls = { "red_button", "green_button", "handle_fuel", "handle_lid", "handle_lift", "slide_door", "cosmonaut_body" };
	void Bunker() {
		Save("mount_decompression_hose", "insert_launch_key", "complete_space_suit");
		Next("video_ce_ending");
		Enter("houses_bunker_inside", () => {
			Boot.Add<LaunchPuzzleManager>("PuzzleManager");
			foreach (var m in new[] { "green_meter", "red_meter", "lid" }) Boot.Add<tk2dSpriteAnimator>(m);
			Boot.Add<Animation>("rocket");
			for (int i = 0; i < 7; i++) {
				var c = Box(Controls[i], -1.2f + 0.4f * i, 0.5f, 0, null, typeof(LaunchCommand));
				c.GetComponent<LaunchCommand>().commandNumber = i + 1;
				c.GetComponent<Collider>().enabled = false;
				c.AddComponent(i < 2 ? typeof(Renderer) : typeof(tk2dSpriteAnimator));
			}
		});
	}

	[Fact]
	public void RocketControlsInOrderLaunchAndAControlOutOfOrderResets() {
		Bunker();
		Assert.True(Done("launch_puzzle_started"));
		Host.Click(GameObject.Find("green_button"));
		Assert.Equal(0, GameObject.Find("PuzzleManager").GetComponent<LaunchPuzzleManager>().orderNumber);
		Assert.False(GameObject.Find("red_button").GetComponent<Collider>().enabled);
		Host.Step(2.5f);
		Assert.True(GameObject.Find("green_button").GetComponent<Renderer>().enabled);
		foreach (var c in Controls) Host.Click(GameObject.Find(c));
		Assert.True(Done("ce_finished"));
		Assert.Equal("video_ce_ending", Application.loadedLevelName);
	}

	[Fact]
	public void RocketLaunchSkips() {
		Bunker();
		Skip();
		Assert.True(Done("ce_finished"));
		Assert.Equal("video_ce_ending", Application.loadedLevelName);
	}

	// ---- J15 letter tiles: 11 letters on a grid one unit apart (at z 1, behind the HUD's colliders that the tiles' rays would
	// meet); "letter_k" is one slide from its target
	[Fact]
	public void LetterTileSlidIntoPlaceSolvesTheScrabbleAndItsPositionIsRestoredAndSaved() {
		Save();
		var node = Node("universisty_inside_scrabble_puzzle");
		for (int y = 0, n = 0; y < 3; y++) for (int x = 0; x < 4; x++) if (x != 1 || y != 0)
			node.Add(new XElement("letter_" + n++, new XAttribute("vector3", "(" + (x - 1.5f) + ", " + (0.5f - y) + ", 1.0)"),
				new XAttribute("curx", x), new XAttribute("cury", y), new XAttribute("finx", x), new XAttribute("finy", x == 1 && y == 1 ? 0 : y)));
		Next("university_inside_main_hall");
		Enter("university_inside_scrabble_puzzle", () => {
			for (int y = 0, n = 0; y < 3; y++) for (int x = 0; x < 4; x++) if (x != 1 || y != 0) {
				var t = Box("tile" + n, 5, 5, 1, null, typeof(MoveTile));
				t.tag = "letter";
				t.GetComponent<MoveTile>().finalX = x; t.GetComponent<MoveTile>().finalY = n == 4 ? 0 : y;
				Boot.Add<tk2dSprite>("letter_" + n++, t);
			}
			for (int i = -1; i <= 4; i++) { Box("border", i - 1.5f, 1.5f, 1); Box("border", i - 1.5f, -2.5f, 1); }
			for (int y = 0; y < 3; y++) { Box("border", -2.5f, 0.5f - y, 1); Box("border", 2.5f, 0.5f - y, 1); }
			Boot.Add<tk2dSpriteAnimator>("slot_anim");
			Result("item_book");
			Boot.Add<PuzzleScribbleManager>("PuzzleScrabbleManager");
		});
		var k = GameObject.Find("tile4").GetComponent<MoveTile>();
		Assert.Equal(new Vector3(-0.5f, -0.5f, 1), k.transform.position);
		Host.Click(GameObject.Find("tile5"));
		Assert.Equal(new Vector3(0.5f, -0.5f, 1), GameObject.Find("tile5").transform.position);
		Assert.False(Done("scrabble_puzzle"));
		Host.Click(k.gameObject);
		Host.Step(0.5f);
		Assert.Equal(0.5f, k.transform.position.y, 3);
		Assert.True(Done("scrabble_puzzle"));
		Leaves("university_inside_main_hall", 6.5f);
		node = Disk().Descendants("puzzle").Single(p => p.Attribute("name").Value == "universisty_inside_scrabble_puzzle");
		Assert.Equal("true", node.Attribute("solved").Value);
		Assert.Equal("0", node.Element("letter_4").Attribute("cury").Value);
	}

	// The reward shown and given by "activate result item".
	static void Result(string item) {
		Boot.Add<ResultItem>("ResultItem").resultItemName = item;
		Sprite("result_item_holder"); Sprite("result_item");
		var name = Sprite("result_item_name"); name.AddComponent<tk2dTextMesh>();
	}

	// ---- J16 arcade machine: the bird game's score reaching 10
	void Arcade() {
		Next("hatch_living_room");
		Enter("hatch_arcade_puzzle", () => {
			var pm = Boot.Add<PuzzleArcadeManager>("PuzzleManager");
			pm.joystickNeutral = Sprite("joystick_neutral"); pm.joystickMoved = Sprite("joystick_moved");
			Boot.Add<FFGameManager>("FFGameManager");
			Boot.Add<tk2dTextMesh>("pointsText");
			Boot.Add<FFDialogManagerPause>("gui_pause");
			var parrot = Box("parrot", -1, 0.5f);
			parrot.AddComponent<Rigidbody>().isKinematic = true;
			for (int i = 1; i <= 10; i++) {
				var totem = Box("totem", -1 + 0.3f * i, 0.5f, 0, null, typeof(TotemManager));
				totem.GetComponent<Collider>().isTrigger = true;
			}
		});
	}

	[Fact]
	public void ArcadeBirdPassingTenTotemsSolvesTheArcade() {
		Save();
		Arcade();
		Host.Step(3.9f);
		Assert.False(Done("solve_arcade_puzzle"));
		Assert.Equal("9", GameObject.Find("pointsText").GetComponent<tk2dTextMesh>().text);
		Host.Step(0.7f);
		Assert.True(Done("solve_arcade_puzzle"));
		Assert.Equal("Success message", GameObject.Find("comment_text").GetComponent<tk2dTextMesh>().text);
		Leaves("hatch_living_room", 1.5f);
		Assert.Equal("true", TAMCXML.SaveGameXML().Descendants("item").Single(i => i.Element("name").Value == "item_rc_toy").Element("available").Value);
	}

	[Fact]
	public void ArcadeSkips() {
		Save();
		Arcade();
		Skip();
		Assert.True(Done("solve_arcade_puzzle"));
		Leaves("hatch_living_room", 1.5f);
	}
}
