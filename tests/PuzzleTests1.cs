/*
 * Plays each puzzle scene through simulated clicks, presses and drags, then checks the save data
 * the scene leaves behind. Each test starts from a new profile via Save, may edit the in-memory
 * save XML through Node before the scene loads, and registers a return level with Next. It then
 * builds the puzzle scene from named objects with Enter, or with Panel for zoom panels. Time
 * advances only through Host.Step, and results are read from recorded actions (Done), availability
 * flags, scene object state and the save file reloaded from disk (Saved). Skip tests use the HUD
 * skip button instead of solving the puzzle.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using Xunit;

// Puzzles, part 1: each puzzle played through the stand-in's mouse from a save in which it is reachable.
public class PuzzleTests1 : GameTest {
	/// <summary>
	/// Reads from the in-memory save, so tests that edit it before Enter set the state the scene
	/// starts from. Single throws if no puzzle element, or more than one, has that name.
	/// </summary>
	static XElement Node(string puzzle) { return TAMCXML.SaveGameXML().Descendants("puzzle").Single(p => p.Attribute("name").Value == puzzle); }
	static bool Done(string action) { return TAMCXML.CheckAction(action); }
	/// <summary>
	/// Reloads the file at TAMCXML.filepath rather than the in-memory XML, so assertions on it
	/// check what had been written to disk by the time the level changed.
	/// </summary>
	static XElement Saved(string puzzle) { return XDocument.Load(TAMCXML.filepath).Descendants("puzzle").Single(p => p.Attribute("name").Value == puzzle); }
	/// <summary>
	/// True only when the matching element's available child is exactly the string "true". kind is
	/// the element name, such as "item" or "action", and name must match exactly one element.
	/// </summary>
	static bool Available(string kind, string name) {
		return TAMCXML.SaveGameXML().Descendants(kind).Single(i => i.Element("name").Value == name).Element("available").Value == "true";
	}

	// A new profile's save with these actions recorded.
	void Save(params string[] actions) {
		// The profile is created before the save is fetched and before any action is recorded. An
		// empty actions array records nothing.
		NewProfile();
		TAMCXML.SaveGameXML();
		foreach (var a in actions) TAMCXML.SetAction(a);
	}

	// A named scene object with a small box collider (and the given components), as the scene holds it.
	static GameObject Box(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null, params Type[] parts) {
		// The 0.1-unit cube collider is what clicks, presses and drags hit. Position is local, so
		// under a parent such as a zoom panel at (5, 5, 0) the coordinates are offsets from it.
		// Extra component types are added after the collider, in the given order.
		var g = Boot.Make(name, parent);
		g.transform.localPosition = new Vector3(x, y, z);
		g.AddComponent<BoxCollider>().size = new Vector3(0.1f, 0.1f, 0.1f);
		foreach (var t in parts) g.AddComponent(t);
		return g;
	}
	static GameObject Sprite(string name, GameObject parent = null) {
		// Sprites get no collider; the one caller that needs a clickable sprite, the door knob,
		// adds a BoxCollider itself.
		var g = Boot.Make(name, parent);
		g.AddComponent<Renderer>(); g.AddComponent<tk2dSprite>(); g.AddComponent<SpriteMan>();
		return g;
	}
	/// <summary>
	/// Unity's SendMessage calls the named method on every MonoBehaviour of the component's
	/// GameObject, so a handler such as OnAzimuthPositive runs without a click.
	/// </summary>
	static void Call(Component c, string method) { c.SendMessage(method); }

	// Waits for the HUD's skip button to charge, then presses it.
	void Skip() {
		var skip = GameObject.Find("skip_button");
		// The frame length is 0.5 only for the wait and is restored before the click, so later
		// steps in the test keep the length they had.
		float frame = Host.deltaTime;
		Host.deltaTime = 0.5f;
		while (!skip.GetComponent<Collider>().enabled && Time.time < 1000) Host.Step();
		Host.deltaTime = frame;
		// The click happens even if the loop stopped at the Time.time bound of 1000 with the
		// collider still off.
		Host.Click(skip);
	}

	// The level a puzzle returns to, as its scene holds what its loading looks up.
	void Next(string level, Action build = null) {
		// Stores a builder for level in Host.Scenes instead of building now. Every such builder
		// adds a main camera and a SceneManager carrying a CommentManager, then any extra objects
		// the test passes.
		Host.Scenes[level] = () => {
			Boot.MainCamera();
			Boot.Add<SceneManager>("SceneManager").gameObject.AddComponent<CommentManager>();
			if (build != null) build();
		};
	}
	void Leaves(string level, float seconds = 3) {
		// seconds must cover the delay before the puzzle changes level; callers pass between 1.5
		// and 8.5.
		Host.Step(seconds);
		Assert.Equal(level, Application.loadedLevelName);
	}

	// ---- J11 steering action scene
	ActionBlowTireManager Steering() {
		// leds is assigned inside the builder, so it is only non-null once Enter has run that
		// builder.
		ActionBlowTireManager leds = null;
		Next("gas_station_main", () => {
			var car = Boot.Make("phantom_car");
			car.AddComponent<Renderer>(); car.AddComponent<Animation>();
		});
		Enter("actionscene_blow_tire_drive", () => {
			var car = Boot.Add<ActionWheelCar>("car");
			car.minimumX = -1.5f; car.maximumX = 1.5f;
			// One arrow per side: rotate_wheel_left at x -1 and rotate_wheel_right at x 1, both at
			// y -0.5, each with the wheel-collider script, a sprite and a renderer.
			foreach (var s in new[] { "rotate_wheel_left", "rotate_wheel_right" })
				Box(s, s.EndsWith("left") ? -1 : 1, -0.5f, 0, null, typeof(ActionWheelColliderScript), typeof(tk2dSprite), typeof(Renderer));
			Boot.Make("volan");
			leds = Boot.Add<ActionBlowTireManager>("ActionBlowTireManager");
			// The test reads carLed1's sprite name to tell whether the first row was won.
			leds.carLed1 = Boot.Add<tk2dSprite>("led1"); leds.carLed2 = Boot.Add<tk2dSprite>("led2");
			leds.carLed3 = Boot.Add<tk2dSprite>("led3"); leds.carLed4 = Boot.Add<tk2dSprite>("led4");
		});
		return leds;
	}
	void Steer(string row) {
		// Only the left arrow's collider is waited on, and the loop has no time bound, so the
		// arrows must eventually be enabled.
		var arrow = GameObject.Find("rotate_wheel_left").GetComponent<Collider>();
		while (!arrow.enabled) Host.Step();
		// 'L' clicks the left arrow and any other character clicks the right one. An empty row
		// only waits for the arrows to be enabled.
		foreach (var c in row) Host.Click(GameObject.Find(c == 'L' ? "rotate_wheel_left" : "rotate_wheel_right"));
	}

	[Fact]
	public void SteeringRowsWinTheActionSceneAndAWrongArrowReplaysTheRow() {
		Save();
		var leds = Steering();
		// A wrong first row: a single R. Four seconds later LED 1 still has the unlit sprite name,
		// so the row was not counted.
		Steer("R");
		Host.Step(4);
		Assert.Equal("blow_tire_drive_light_led", leds.carLed1.spriteName);
		// The correct first row, LRR, turns LED 1 green.
		Steer("LRR");
		Assert.Equal("blow_tire_drive_light_led_green", leds.carLed1.spriteName);
		// The next row is shown once: one arrow sound a step.
		int beeps = 0;
		// Counts arrow sounds broadcast while the second row is shown. The expected 4 matches the
		// four arrows of RRLR played next.
		Messenger.AddListener("driving arrow sfx", () => beeps++);
		Steer("");
		Assert.Equal(4, beeps);
		// Rows of four, five and six arrows finish the scene: with LRR that is 3 + 4 + 5 + 6 = 18
		// correct clicks.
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

	[Fact]
	public void SteeringSkippedWhileARowIsShownStopsIt() {
		Save();
		Steering();
		var skip = GameObject.Find("skip_button");
		while (!skip.GetComponent<Collider>().enabled && Time.time < 1000) Host.Step(0.5f);
		// By this point the skip button has charged; LRR then wins the first row, so the next row
		// is being shown when skip is pressed half a second later.
		Steer("LRR");
		Host.Step(0.5f);
		Host.Click(skip);
		Host.Step(0.6f);
		// 0.6 seconds after the skip, the left arrow's renderer is off, so the skip stopped the
		// row display as well as recording the action.
		Assert.False(GameObject.Find("rotate_wheel_left").GetComponent<Renderer>().enabled);
		Assert.True(Done("tireblow_action_sequence"));
		Leaves("gas_station_main", 1.5f);
	}

	// ---- J12 laptop antenna
	PuzzleComputer Laptop() {
		PuzzleComputer pc = null;
		// The desk level builds its own microphone object, separate from the one built in the
		// puzzle scene.
		Next("drivein_airstream_desk", () => Boot.Make("microphone"));
		Enter("drivein_airstream_laptop_puzzle", () => {
			pc = Boot.Add<PuzzleComputer>("PuzzleComputer");
			pc.warningDialog = Boot.Make("warning_dialog");
			// laptop_dialog is a Box, so it has a collider; the graph lines and check_button are
			// built as its children.
			pc.computerGUI = Box("laptop_dialog");
			pc.antennaSetDialog = Boot.Make("antenna_set_dialog");
			Boot.Add<tk2dTextMesh>("antenna_text", pc.antennaSetDialog);
			// Each line component is given its own GameObject as the line it turns; the azimuth
			// line's rotation is asserted below.
			var az = Boot.Add<AzimuthChange>("graph1_line", pc.computerGUI); az.azimuthLine = az.gameObject;
			var el = Boot.Add<ElevationChange>("graph2_line", pc.computerGUI); el.elevationLine = el.gameObject;
			// check_button sits at local (0.5, 0.5) under laptop_dialog and sends "computer puzzle
			// change" when clicked.
			Box("check_button", 0.5f, 0.5f, 0, pc.computerGUI, typeof(HotspotClick)).GetComponent<HotspotClick>().actionMessage = "computer puzzle change";
			Boot.Make("microphone");
		});
		return pc;
	}

	[Fact]
	public void AntennaSkipsAndMakesTheMicrophoneHintable() {
		// The skip test records frequency_find and puzzle_magnets as well as the two antenna
		// actions; the solving test records only the antenna actions.
		Save("fix_antena_cable", "fix_antena", "puzzle_magnets", "frequency_find");
		Laptop();
		Skip();
		Assert.True(Done("computer_fix_puzzle") && Done("drivein_airstream_laptop_puzzle"));
		Assert.Equal("hintableobject", GameObject.Find("microphone").tag);
		Leaves("drivein_airstream_desk");
	}

	[Fact]
	public void AntennaAtAzimuthFourElevationFourSolvesTheLaptopAndIsRestored() {
		Save("fix_antena_cable", "fix_antena");
		// A preset azimuth of 2 makes the scene start with number_moved_azimuth 2 and the line at
		// -90 degrees, that is eulerAngles.z 270, since 270 - 360 = -90.
		Node("drivein_airstream_laptop_puzzle").Element("azimuth").Value = "2";
		var pc = Laptop();
		var az = GameObject.Find("graph1_line").GetComponent<AzimuthChange>();
		var el = GameObject.Find("graph2_line").GetComponent<ElevationChange>();
		Assert.Equal(2, az.number_moved_azimuth);
		Assert.Equal(-90, Math.Round(az.transform.eulerAngles.z - 360));
		// One positive azimuth step is not enough: the check reports "wrong position" and records
		// no action.
		Call(az, "OnAzimuthPositive");
		Host.Click(GameObject.Find("check_button"));
		Assert.Contains("wrong position", GameObject.Find("antenna_text").GetComponent<tk2dTextMesh>().text);
		Assert.False(Done("computer_fix_puzzle"));
		// A second azimuth step plus four elevation steps reach the solving position; elevation is
		// later saved as "4".
		Call(az, "OnAzimuthPositive");
		for (int i = 0; i < 4; i++) Call(el, "OnElevationPositive");
		Host.Click(GameObject.Find("check_button"));
		Assert.Contains("right position", GameObject.Find("antenna_text").GetComponent<tk2dTextMesh>().text);
		Assert.True(Done("computer_fix_puzzle") && Done("drivein_airstream_laptop_puzzle"));
		Leaves("drivein_airstream_desk");
		// Read from disk after the level change, so it shows the solved flag and elevation as
		// written.
		var node = Saved("drivein_airstream_laptop_puzzle");
		Assert.Equal("true", node.Attribute("solved").Value);
		Assert.Equal("4", node.Element("elevation").Value);
	}

	// ---- J13 gate keys, in the zoom panel zzone_gate_lock
	GameObject Panel(string zone, Action<GameObject> build, string level = "houses_gate") {
		// call is assigned by the builder during Enter and clicked only after Enter returns.
		GameObject call = null;
		Enter(level, () => {
			// Camera.main must already exist when this builder runs, or this line throws.
			Camera.main.gameObject.AddComponent<CameraZoom>();
			var panel = Boot.Make(zone);
			panel.AddComponent<ZZoneShow>();
			// The panel sits away from the origin at (5, 5, 0); children built with Box take local
			// coordinates relative to it.
			panel.transform.position = new Vector3(5, 5, 0);
			build(panel);
			// The call box is a root object at (-1.5, 0.8), named "call_" plus the zone name, with
			// dontCheck set on its ZZoneCall.
			call = Box("call_" + zone, -1.5f, 0.8f);
			call.AddComponent<ZZoneCall>().zzoneName = zone;
			call.GetComponent<ZZoneCall>().dontCheck = true;
		});
		// One second is stepped after the click before the panel is looked up by name. Tests later
		// expect its localScale to be zero once the puzzle is solved.
		Host.Click(call);
		Host.Step(1);
		return GameObject.Find(zone);
	}

	[Fact]
	public void GateKeysThreeOneTwoOpenTheGateAndAWrongKeyResets() {
		Save("tv_puzzle");
		Panel("zzone_gate_lock", p => {
			Boot.Add<GatePuzzleManager>("gate_puzzlemanager", p);
			// Key i sits at local x -0.3 + 0.3 i, giving 0, 0.3 and 0.6 for keys 1 to 3, all at y
			// 0.5.
			for (int i = 1; i <= 3; i++) Box("gate_key_" + i, -0.3f + 0.3f * i, 0.5f, 0, p, typeof(GatePuzzleKey));
		});
		var keys = GameObject.Find("gate_puzzlemanager").GetComponent<GatePuzzleManager>();
		Host.Click(GameObject.Find("gate_key_3"));
		Host.Click(GameObject.Find("gate_key_2"));
		// Key 3 then key 2 is a wrong sequence, so keyChain is back at 0.
		Assert.Equal(0, keys.keyChain);
		Host.Step(0.5f);
		// The order 3, 1, 2, with half a second after each click, opens the gate and makes
		// item_shoe available.
		foreach (var k in new[] { 3, 1, 2 }) { Host.Click(GameObject.Find("gate_key_" + k)); Host.Step(0.5f); }
		Assert.True(Done("open_gate"));
		Assert.True(Available("item", "item_shoe"));
		Host.Step(1);
		Assert.Equal(Vector3.zero, GameObject.Find("zzone_gate_lock").transform.localScale);
	}

	// ---- J14 rocket launch, controls in commandNumber order
	static readonly string[] Controls = { "red_button", "green_button", "handle_fuel", "handle_lid", "handle_lift", "slide_door", "cosmonaut_body" };
	/// <summary>
	/// Records the three prerequisite actions and registers video_ce_ending as the level loaded on
	/// success.
	/// </summary>
	void Bunker() {
		Save("mount_decompression_hose", "insert_launch_key", "complete_space_suit");
		Next("video_ce_ending");
		Enter("houses_bunker_inside", () => {
			Boot.Add<LaunchPuzzleManager>("PuzzleManager");
			foreach (var m in new[] { "green_meter", "red_meter", "lid" }) Boot.Add<tk2dSpriteAnimator>(m);
			Boot.Add<Animation>("rocket");
			for (int i = 0; i < 7; i++) {
				// Controls[i] gets commandNumber i + 1 at x -1.2 + 0.4 i, so the array order is
				// the solving order. Every collider starts disabled; the two buttons get a
				// Renderer and the other five a tk2dSpriteAnimator.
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
		// launch_puzzle_started is already recorded when Enter returns, before any click.
		Assert.True(Done("launch_puzzle_started"));
		Host.Click(GameObject.Find("green_button"));
		// Green, command 2, clicked first is out of order: orderNumber stays 0 and red_button's
		// collider is off.
		Assert.Equal(0, GameObject.Find("PuzzleManager").GetComponent<LaunchPuzzleManager>().orderNumber);
		Assert.False(GameObject.Find("red_button").GetComponent<Collider>().enabled);
		Host.Step(2.5f);
		// After 2.5 seconds green_button's renderer is on again, and all seven controls in order
		// then complete the launch.
		Assert.True(GameObject.Find("green_button").GetComponent<Renderer>().enabled);
		foreach (var c in Controls) Host.Click(GameObject.Find(c));
		Assert.True(Done("ce_finished"));
		// Success changes straight to video_ce_ending, so no Leaves wait is needed.
		Assert.Equal("video_ce_ending", Application.loadedLevelName);
	}

	[Fact]
	public void RocketLaunchSkips() {
		Bunker();
		Skip();
		Assert.True(Done("ce_finished"));
		Assert.Equal("video_ce_ending", Application.loadedLevelName);
	}

	// ---- J15 letter tiles: the template's board, 11 letters and 4 blank tiles on a 4 x 4 grid one unit apart (at z 1, clear of
	// the HUD's colliders that the tiles' rays would otherwise meet), each tile's target cell as the scene holds it
	[Fact]
	public void LetterTilesSlidIntoPlaceOnAFirstVisitSolveTheScrabbleAndTheirPositionsAreSaved() {
		Save();
		Next("university_inside_main_hall");
		Enter("university_inside_scrabble_puzzle", () => {
			int n = 0;
			// One tile per child element of the save's puzzle node, named as it stands. Each tile
			// starts off the board at (5, 5, 1).
			foreach (var e in Node("universisty_inside_scrabble_puzzle").Elements()) {
				var t = Box("tile" + n++, 5, 5, 1, null, typeof(MoveTile));
				// blank_tile elements are tagged "tile"; every other element is tagged "letter".
				t.tag = e.Name == "blank_tile" ? "tile" : "letter";
				// The explicit int conversions throw if a finx or finy attribute is missing.
				t.GetComponent<MoveTile>().finalX = (int)e.Attribute("finx"); t.GetComponent<MoveTile>().finalY = (int)e.Attribute("finy");
				Boot.Add<tk2dSprite>(e.Name.LocalName, t);
			}
			// Four borders per side at ±2.5, one unit beyond the outer cells at ±1.5. For i = 0
			// these are (-1.5, 2.5), (-1.5, -2.5), (-2.5, 1.5) and (2.5, 1.5).
			for (int i = 0; i < 4; i++) { Box("border", i - 1.5f, 2.5f, 1); Box("border", i - 1.5f, -2.5f, 1); Box("border", -2.5f, 1.5f - i, 1); Box("border", 2.5f, 1.5f - i, 1); }
			Boot.Add<tk2dSpriteAnimator>("slot_anim");
			Result("item_book");
			Boot.Add<PuzzleScribbleManager>("PuzzleScrabbleManager");
		});
		// The cells (4 y + x) to slide, one after another, into the free cell.
		foreach (var c in new[] { 8, 4, 0, 1, 5, 6, 7, 11 }) {
			// The puzzle must stay unsolved until all eight slides are made.
			Assert.False(Done("scrabble_puzzle"));
			// With integer division, x = c % 4 - 1.5 and y = 1.5 - c / 4. Cell 0 is the top-left
			// (-1.5, 1.5), cell 8 is (-1.5, -0.5) and cell 11 is (1.5, -0.5).
			Host.Click(new Vector3(c % 4 - 1.5f, 1.5f - c / 4, 1));
			Host.Step(0.5f);
		}
		Assert.True(Done("scrabble_puzzle"));
		Leaves("university_inside_main_hall", 6.5f);
		var node = Saved("universisty_inside_scrabble_puzzle");
		Assert.Equal("true", node.Attribute("solved").Value);
		// letter_9's saved curx of "1" shows current positions were written together with the
		// solved flag.
		Assert.Equal("1", node.Element("letter_9").Attribute("curx").Value);
	}

	[Fact]
	public void LetterTilesAreRestoredOnACommaDecimalSystem() {
		Save();
		// CommaDecimals returns the culture in force before. The finally block restores it even
		// when an assertion fails, so later tests keep their number format.
		var culture = CommaDecimals();
		try {
			Next("university_inside_main_hall");
			Enter("university_inside_scrabble_puzzle", () => {
				Box("tile0", 5, 5, 1, null, typeof(MoveTile)).tag = "tile";
				Boot.Add<tk2dSpriteAnimator>("slot_anim");
				Result("item_book");
				Boot.Add<PuzzleScribbleManager>("PuzzleScrabbleManager");
			});
			// With commas as the decimal separator, the single blank tile still ends in the
			// bottom-left cell.
			Assert.Equal(new Vector3(-1.5f, -1.5f, 1), GameObject.Find("tile0").transform.position);
		} finally { System.Globalization.CultureInfo.CurrentCulture = culture; }
	}

	// The reward shown and given by "activate result item".
	static void Result(string item) {
		// The holder, image and name are Sprites, and only the name also gets a text mesh.
		Boot.Add<ResultItem>("ResultItem").resultItemName = item;
		Sprite("result_item_holder"); Sprite("result_item");
		var name = Sprite("result_item_name"); name.AddComponent<tk2dTextMesh>();
	}

	[Fact]
	public void LetterTilesSkip() {
		Save();
		Next("university_inside_main_hall");
		Enter("university_inside_scrabble_puzzle", () => {
			Boot.Add<tk2dSpriteAnimator>("slot_anim");
			Result("item_book");
			Boot.Add<PuzzleScribbleManager>("PuzzleScrabbleManager");
		});
		Skip();
		Assert.True(Done("scrabble_puzzle"));
		Leaves("university_inside_main_hall", 6.5f);
	}

	// ---- J17 fridge arrow pads, panel zzone_fridge_puzzle
	[Fact]
	public void FridgeArrowPadsAllAtFaceZeroSolveTheirOwnNodeAndFacesAreRestoredAndSaved() {
		Save();
		var node = Node("zzone_fridge_puzzle");
		// arrow1 gets face 7, arrow5 face 6 and the seven others face 0.
		for (int i = 1; i <= 9; i++) node.Element("arrow" + i).Value = i == 1 ? "7" : i == 5 ? "6" : "0";
		Panel("zzone_fridge_puzzle", p => {
			Boot.Add<PuzzleArrowManager>("PuzzleArrowManager", p);
			// Pad i has column (i - 1) % 3 and row (i - 1) / 3, 0.3 apart in x and 0.2 in y, so
			// pad 5 is at local (-0.3, 0.5).
			for (int i = 1; i <= 9; i++) Box("puzzle_sprite_0" + i, -0.6f + 0.3f * ((i - 1) % 3), 0.3f + 0.2f * ((i - 1) / 3), 0, p, typeof(tk2dSprite), typeof(PuzzleArrowElementRotate));
		}, "drivein_airstream");
		var pad5 = GameObject.Find("puzzle_sprite_05");
		Assert.Equal(6, pad5.GetComponent<PuzzleArrowElementRotate>().arrow_face);
		// The sprite name ends with the face and then the pad number: face 6 on pad 5 gives _65,
		// and one click gives _75.
		Assert.Equal("drive_in_inside_fridge_puzzle_pad_65", pad5.GetComponent<tk2dSprite>().spriteName);
		Host.Click(pad5);
		Assert.Equal("drive_in_inside_fridge_puzzle_pad_75", pad5.GetComponent<tk2dSprite>().spriteName);
		Assert.False(Done("fridge_picture_puzzle"));
		// A second click takes pad 5 from 7 to 0, saved as "0" below. One click takes pad 1 from 7
		// to 0, and with every pad at 0 both actions are recorded.
		Host.Click(pad5);
		Host.Click(GameObject.Find("puzzle_sprite_01"));
		Assert.True(Done("fridge_picture_puzzle") && Done("puzzle_arrow"));
		Host.Step(1);
		Assert.Equal(Vector3.zero, GameObject.Find("zzone_fridge_puzzle").transform.localScale);
		node = Saved("zzone_fridge_puzzle");
		Assert.Equal("true", node.Attribute("solved").Value);
		Assert.Equal("0", node.Element("arrow5").Value);
		// Only this puzzle's own node is marked solved; zzone_frizider's node gets no solved
		// attribute.
		Assert.Null(Saved("zzone_frizider").Attribute("solved"));
	}

	// ---- J18 cables: each head dragged into its slot
	static readonly string[] Heads = { "cable1_head", "cable2_head", "cable3_head", "cable4_head", "cableB1_head", "cableB2_head", "cableB3_head", "cableB4_head" };
	/// <summary>
	/// Homes[i] is head i's start. The four plain heads have only an x and start at y -0.6; the B
	/// heads have both, so cableB4_head starts at (0.45, 0.7).
	/// </summary>
	static readonly float[][] Homes = { new[] { -1.1f }, new[] { -0.53f }, new[] { 0.05f }, new[] { 0.66f },
		new[] { 0.8f, 0.7f }, new[] { 0.8f, 0.4f }, new[] { 0.45f, 0.4f }, new[] { 0.45f, 0.7f } };
	void Cables() {
		Next("drivein_main");
		Enter("drivein_puzzle_cables", () => {
			var pm = Boot.Add<PuzzleCablesManager>("PuzzleManager");
			for (int i = 1; i <= 4; i++) {
				var lamp = Sprite("lamp" + i);
				var spark = Box("spark" + i, -1.5f + 0.3f * i, 0.5f, 0, null, typeof(PuzzleCablesSpark));
				var cap = Box("cap" + i, 0.2f + 0.3f * i, 0.85f, 0, null, typeof(PuzzleCablesSpark));
				// Sparks run along y 0.5 and caps along y 0.85. Both carry PuzzleCablesSpark, and
				// their colliders are triggers.
				spark.GetComponent<Collider>().isTrigger = cap.GetComponent<Collider>().isTrigger = true;
				// Fields lamp1 to lamp4, spark1 to spark4 and cap1 to cap4 are set by reflection;
				// GetField returns null for a name with no public field, and SetValue on null then
				// throws.
				typeof(PuzzleCablesManager).GetField("lamp" + i).SetValue(pm, lamp);
				typeof(PuzzleCablesManager).GetField("spark" + i).SetValue(pm, spark);
				typeof(PuzzleCablesManager).GetField("cap" + i).SetValue(pm, cap);
			}
			// Each head gets a kinematic Rigidbody.
			for (int i = 0; i < 8; i++) Box(Heads[i], Homes[i][0], i < 4 ? -0.6f : Homes[i][1], 0, null, typeof(PuzzleCablesDrag), typeof(Rigidbody)).GetComponent<Rigidbody>().isKinematic = true;
		});
	}
	static void Drag(string head, string slot) {
		Host.Press(GameObject.Find(head));
		// The pointer stays held for one step at the slot before release, and a second passes
		// before the next drag.
		Host.MoveTo(GameObject.Find(slot).transform.position);
		Host.Step();
		Host.Release();
		Host.Step(1);
	}

	[Fact]
	public void CablesInTheirSlotsSolveTheBoardAndTheHeadsAreRestoredAndSaved() {
		Save();
		var node = Node("drivein_puzzle_cables");
		// cap1 to cap3 are preset to hold cableB1 to cableB3, so at load cableB3_head is already a
		// child of cap3.
		for (int i = 1; i <= 3; i++) node.Element("cap" + i).Value = "cableB" + i + "_head";
		Cables();
		Assert.Equal("cap3", GameObject.Find("cableB3_head").transform.parent.name);
		Drag("cable1_head", "spark2");
		// A plain head dropped on a spark is reparented to that spark.
		Assert.Equal("spark2", GameObject.Find("cable1_head").transform.parent.name);
		Drag("cableB4_head", "spark3");
		Assert.Null(GameObject.Find("cableB4_head").transform.parent);
		// A B head dropped on a spark is not kept: it has no parent and is back at its home x and
		// y with z 0.1.
		Assert.Equal(new Vector3(0.45f, 0.7f, 0.1f), GameObject.Find("cableB4_head").transform.position);
		Drag("cableB4_head", "cap4");
		Drag("cable1_head", "spark1"); Drag("cable2_head", "spark4"); Drag("cable3_head", "spark2");
		// cable1 moved from spark2 to spark1, and cable3 now fills spark2, as the saved spark2
		// value confirms. The fourth plain head is still missing, so the puzzle is unsolved.
		Assert.False(Done("cables_puzzle"));
		Drag("cable4_head", "spark3");
		Assert.True(Done("cables_puzzle"));
		Assert.Equal("Success message", GameObject.Find("comment_text").GetComponent<tk2dTextMesh>().text);
		Leaves("drivein_main", 1.5f);
		node = Saved("drivein_puzzle_cables");
		Assert.Equal("true", node.Attribute("solved").Value);
		Assert.Equal("cable3_head", node.Element("spark2").Value);
	}

	[Fact]
	public void CablesSkip() {
		Save();
		Cables();
		Skip();
		Assert.True(Done("cables_puzzle"));
		Leaves("drivein_main");
	}

	// ---- J19 cash register: 10, 7, 50, then the handle
	void Register() {
		// No Next is registered, so these tests check only state inside the register scene.
		Save("put_cashregister_button");
		Enter("gas_station_inside_cashregister", () => {
			Boot.Add<PuzzleCashregister>("PuzzleManager");
			var buttons = new[] { "hotspot_button_10", "button ten pressed", "hotspot_button_7", "button seven pressed", "hotspot_button_50", "button fifty pressed", "hotspot_handle", "check price" };
			for (int i = 0; i < 8; i += 2) {
				// i steps 0, 2, 4, 6, giving x -0.9, -0.1, 0.7 and 1.5; buttons[i + 1] is each
				// hotspot's message.
				var b = Box(buttons[i], -0.9f + 0.4f * i, 0.5f, 0, null, typeof(HotspotClick));
				b.GetComponent<HotspotClick>().actionMessage = buttons[i + 1];
				// Only the ten button and the handle start clickable.
				b.GetComponent<Collider>().enabled = i == 0 || i == 6;
			}
			foreach (var n in new[] { "sprite_number1", "sprite_number7", "sprite_number5", "sprite_cashbox_open" }) Boot.Add<Renderer>(n).enabled = false;
			Boot.Add<tk2dSpriteAnimator>("cashregister_handle");
			// zz_call starts with its collider off; solving turns it on.
			Box("zz_call", 0, -0.5f).GetComponent<Collider>().enabled = false;
		});
	}

	[Fact]
	public void CashRegisterTenSevenFiftyAndTheHandleOpenTheCashboxAndAnEarlyPullOnlyAnimates() {
		Register();
		Host.Click(GameObject.Find("hotspot_handle"));
		// An early pull plays the cashmashine_handle animation but records nothing.
		Assert.Equal("cashmashine_handle", GameObject.Find("cashregister_handle").GetComponent<tk2dSpriteAnimator>().playing);
		Assert.False(Done("cash_register_puzzle"));
		Host.Step(1.2f);
		// After 1.2 seconds, ten, seven, fifty and then the handle record the puzzle and both pump
		// actions, and show the open cashbox.
		foreach (var b in new[] { "hotspot_button_10", "hotspot_button_7", "hotspot_button_50", "hotspot_handle" }) Host.Click(GameObject.Find(b));
		Assert.True(Done("cash_register_puzzle") && Done("hotspot_pump_handle") && Done("hotspot_pump"));
		Assert.True(GameObject.Find("zz_call").GetComponent<Collider>().enabled);
		Assert.True(GameObject.Find("sprite_cashbox_open").GetComponent<Renderer>().enabled);
		Host.Step(1.2f);
		// 1.2 seconds after solving, the handle's collider is off.
		Assert.False(GameObject.Find("hotspot_handle").GetComponent<Collider>().enabled);
	}

	[Fact]
	public void CashRegisterSkips() {
		Register();
		Skip();
		Assert.True(Done("cash_register_puzzle"));
	}

	// ---- J20 chess piece, panel zzone_table
	[Fact]
	public void ChessPieceOnA4SolvesTheTableAndOnAXFlashesRed() {
		Save("lens_picked");
		Panel("zzone_table", p => {
			Box("piece", -0.5f, 0.5f, 0, p, typeof(PuzzleChessDrag));
			foreach (var h in new[] { "hotspot_A0", "hotspot_A4", "hotspot_AX" })
				Box(h, h == "hotspot_A0" ? -0.5f : h == "hotspot_A4" ? 0.5f : 0, 0.5f, 0.2f, p).GetComponent<Collider>().center = new Vector3(0, 0, 0.3f);
			foreach (var r in new[] { "a4", "question_red", "question_yellow" }) Boot.Add<Renderer>(r, p).enabled = r == "question_yellow";
		}, "university_inside_library");
		var piece = GameObject.Find("piece");
		// The drop point is the hotspot's position moved 0.5 toward negative z.
		Host.Press(piece); Host.MoveTo(GameObject.Find("hotspot_AX").transform.position - new Vector3(0, 0, 0.5f)); Host.Release();
		Assert.Equal("hotspot_AX", piece.transform.parent.name);
		// A drop on AX keeps the piece there but shows the red question mark and solves nothing.
		Assert.True(GameObject.Find("question_red").GetComponent<Renderer>().enabled);
		Assert.False(Done("chess_puzzle_solved"));
		Host.Step(1);
		Host.Press(piece); Host.MoveTo(GameObject.Find("hotspot_A4").transform.position - new Vector3(0, 0, 0.5f)); Host.Release();
		Assert.Equal("hotspot_A4", piece.transform.parent.name);
		Assert.True(GameObject.Find("a4").GetComponent<Renderer>().enabled);
		// A4 shows the a4 renderer and records both actions; the panel shrinks to zero scale
		// within three seconds.
		Assert.True(Done("chess_puzzle_solved") && Done("library_desk_done"));
		Host.Step(3);
		Assert.Equal(Vector3.zero, GameObject.Find("zzone_table").transform.localScale);
	}

	// ---- J21 dean's door: digits 6-2-8, then symbols 6-2-7 and the knob
	[Fact]
	public void DeansDoorDigitsThenSymbolsAndTheKnobOpenItWithValuesRestoredAndSaved() {
		Save("put_doffice_part1", "put_doffice_part2", "put_doffice_part3");
		// Presets symbol1 to 5 before loading, which the manager's symbol01 reflects.
		Node("university_inside_deans_office_door_puzzle").Element("symbol1").Value = "5";
		PuzzleDeansDoorManager door = null;
		Next("university_inside_left_wing");
		Enter("university_inside_deans_office_door_puzzle", () => {
			door = Boot.Add<PuzzleDeansDoorManager>("PuzzleManager");
			door.pointer01 = Boot.Make("pointer01"); door.pointer02 = Boot.Make("pointer02"); door.pointer03 = Boot.Make("pointer03");
			door.number01Label = Boot.Add<tk2dTextMesh>("number01").gameObject;
			door.number02Label = Boot.Add<tk2dTextMesh>("number02").gameObject;
			door.number03Label = Boot.Add<tk2dTextMesh>("number03").gameObject;
			Boot.Make("puzzle_blocker"); Sprite("door_knob").AddComponent<BoxCollider>().gameObject.AddComponent<HotspotClick>().resultMethod = "OnKnobPull"; Sprite("door_knob_down");
		});
		// The blocker starts at y 0.444.
		Assert.Equal(0.444f, GameObject.Find("puzzle_blocker").transform.position.y, 3);
		Assert.Equal(5, door.symbol01);
		for (int i = 0; i < 6; i++) door.Pointer1up();
		for (int i = 0; i < 2; i++) door.Pointer2up();
		// Six steps up, two up and two down give digits 6, 2 and 8, saved as doffice1 to doffice3.
		for (int i = 0; i < 2; i++) door.Pointer3down();
		Assert.Equal("8", door.number03Label.GetComponent<tk2dTextMesh>().text);
		// Right digits raise the blocker to 0.684 at once and to 0.82 after 4.5 seconds.
		Assert.Equal(0.684f, GameObject.Find("puzzle_blocker").transform.position.y, 3);
		Host.Step(4.5f);
		Assert.Equal(0.82f, GameObject.Find("puzzle_blocker").transform.position.y, 3);
		var knob = GameObject.Find("door_knob");
		Host.Click(knob);
		Host.Step(1.5f);
		Assert.False(Done("deans_puzzle"));
		// A pull with only the digits right records nothing, and the in-memory node still has no
		// solved attribute.
		Assert.Null(Node("university_inside_deans_office_door_puzzle").Attribute("solved"));
		// One press from the restored 5 gives symbol 6. Two presses on symbol2 and seven on
		// symbol3 give the saved 2 and 7.
		door.Symbol1press();
		for (int i = 0; i < 2; i++) door.Symbol2press();
		for (int i = 0; i < 7; i++) door.Symbol3press();
		Host.Click(knob);
		Assert.True(Done("deans_puzzle"));
		Assert.Equal("Success message", GameObject.Find("comment_text").GetComponent<tk2dTextMesh>().text);
		Leaves("university_inside_left_wing", 2.5f);
		var node = Saved("university_inside_deans_office_door_puzzle");
		Assert.Equal("true", node.Attribute("solved").Value);
		// Concatenates the three digits and then the three symbols in order.
		Assert.Equal("628627", string.Concat(new[] { "doffice1", "doffice2", "doffice3", "symbol1", "symbol2", "symbol3" }.Select(e => node.Element(e).Value)));
	}

	[Fact]
	public void DeansDoorSkips() {
		Save("put_doffice_part1", "put_doffice_part2", "put_doffice_part3");
		Next("university_inside_left_wing");
		Enter("university_inside_deans_office_door_puzzle", () => {
			// The skip variant builds only the labels and the blocker, with no pointers, knob or
			// preset symbol.
			var door = Boot.Add<PuzzleDeansDoorManager>("PuzzleManager");
			door.number01Label = Boot.Add<tk2dTextMesh>("number01").gameObject;
			door.number02Label = Boot.Add<tk2dTextMesh>("number02").gameObject;
			door.number03Label = Boot.Add<tk2dTextMesh>("number03").gameObject;
			Boot.Make("puzzle_blocker");
		});
		Skip();
		Assert.True(Done("deans_puzzle"));
		Leaves("university_inside_left_wing", 2.5f);
	}

	// ---- J22 dean's safe: left to 16, right to 34, left to 65
	[Fact]
	public void DeansSafeDialOpensTheSafeAndAFirstTurnTheWrongWayOnlyTurnsIt() {
		Save();
		PuzzleDeansSafeKnob safe = null;
		Enter("university_inside_deans_office", () => {
			safe = Boot.Add<PuzzleDeansSafeKnob>("PuzzleDeansSafeKnob");
			// waveSafe starts at 1.
			safe.knob = Boot.Make("knob"); safe.waveSafe = 1;
			Box("knob_safe").tag = "hintableobject"; Box("handle", 0.5f, 0.5f); Box("chair", 1, 0.5f);
			Box("knob_left", -0.5f, 0.5f, 0, null, typeof(HotspotClick)).GetComponent<HotspotClick>().actionMessage = "knob left";
			Box("knob_right", 0.5f, 0.7f, 0, null, typeof(HotspotClick)).GetComponent<HotspotClick>().actionMessage = "knob right";
		});
		var left = GameObject.Find("knob_left"); var right = GameObject.Find("knob_right");
		Host.Click(right);
		// A first turn to the right leaves waveSafe at 1.
		Assert.Equal(1, safe.waveSafe);
		// 36 left clicks, one right and 30 left clicks are 67 clicks with the safe still shut; the
		// 68th, another left click, opens it.
		foreach (var c in new string('L', 36) + "R" + new string('L', 30)) Host.Click(c == 'L' ? left : right);
		Assert.False(Done("safe_opened"));
		Host.Click(left);
		Assert.True(Done("safe_opened") && Done("hotspot_safe"));
		Assert.Equal("hintableobject", GameObject.Find("handle").tag);
		// Opening makes handle hintable and clears knob_safe's tag.
		Assert.Equal("Untagged", GameObject.Find("knob_safe").tag);
	}

	// ---- J23 fish pairs
	void Fish() {
		Save("activate_fish_puzzle");
		Next("swamp_cabin_inside");
		Enter("swamp_cabin_fish_puzzle", () => {
			Boot.Add<PuzzleFishManager>("PuzzleManager");
			for (int i = 1; i <= 11; i++) {
				// Part i is at x -1.5 + 0.3 i, at y 0.5 when i is even and 0.8 when odd, named
				// with a two-digit number.
				var part = Box("fish_part" + i.ToString("00"), -1.5f + 0.3f * i, i % 2 == 0 ? 0.5f : 0.8f, 0, null, typeof(PuzzleFishPart));
				part.GetComponent<PuzzleFishPart>().smer = 1;
				part.AddComponent<Renderer>(); part.AddComponent<tk2dSprite>(); part.AddComponent<SpriteMan>();
			}
			for (int i = 1; i <= 5; i++) { Sprite("ring0" + i + "a"); Sprite("ring0" + i + "b"); }
			var blocker = Box("fish_blocker", 0, 0.65f, -1);
			// The blocker, at z -1, spans 4 by 0.6 around y 0.65, covering every part, and starts
			// disabled.
			blocker.GetComponent<Collider>().size = new Vector3(4, 0.6f, 0.1f);
			blocker.GetComponent<Collider>().enabled = false;
			Boot.Add<Animation>("slider");
			Result("item_laser_ring");
		});
	}

	[Fact]
	public void FishPairsSolveThePuzzleAndAWrongPairTurnsBack() {
		Fish();
		Host.Click(GameObject.Find("fish_part01")); Host.Click(GameObject.Find("fish_part02"));
		Assert.True(GameObject.Find("fish_blocker").GetComponent<Collider>().enabled);
		Host.Step(4.5f);
		// A wrong pair, 01 and 02, enables the blocker; 4.5 seconds later part 02 is turned back
		// to z 0 and the blocker is off.
		Assert.Equal(0, GameObject.Find("fish_part02").transform.eulerAngles.z, 1);
		Assert.False(GameObject.Find("fish_blocker").GetComponent<Collider>().enabled);
		// Clicked two at a time: 01-03, 02-09, 04-06, 05-07, 08-11. Whenever a click leaves the
		// blocker on, 2.5 seconds pass before the next click.
		foreach (var pair in new[] { "01", "03", "02", "09", "04", "06", "05", "07", "08", "11" }) {
			Host.Click(GameObject.Find("fish_part" + pair));
			if (GameObject.Find("fish_blocker").GetComponent<Collider>().enabled) Host.Step(2.5f);
		}
		Assert.True(Done("solve_fish_puzzle"));
		// Part 10 belongs to no pair and still exists after solving.
		Assert.NotNull(GameObject.Find("fish_part10"));
		Leaves("swamp_cabin_inside", 8.5f);
		Assert.True(Available("item", "item_laser_ring"));
	}

	[Fact]
	public void FishPairsSkip() {
		Fish();
		Skip();
		Assert.True(Done("solve_fish_puzzle"));
		Leaves("swamp_cabin_inside", 8.5f);
	}

	// ---- J24/J25 fridge digits and pins, in the fridge's zoom panel
	PuzzleFridgeManager Fridge(params string[] actions) {
		Save(actions);
		Panel("zzone_fridge", p => {
			for (int i = 1; i <= 8; i++) {
				// number01 to number08 sit at x -0.5 to 0.9 and y 0.8, with hidden renderers.
				var n = Box("number0" + i, -0.7f + 0.2f * i, 0.8f, 0, p, typeof(tk2dTextMesh), typeof(Renderer), typeof(PuzzleFridgeNumbers));
				n.GetComponent<Renderer>().enabled = false;
			}
			Boot.Add<Animation>("door", p);
			// plocica01 to plocica03 sit at x -0.5 and y 0.35, 0.5 and 0.65, each with a matching
			// cylinder.
			for (int i = 1; i <= 3; i++) { Box("plocica0" + i, -0.5f, 0.2f + 0.15f * i, 0, p, typeof(PuzzleLockPin)); Boot.Make("cylinder0" + i, p); }
			Sprite("button", p).AddComponent<PuzzlePinLockButton>().gameObject.AddComponent<BoxCollider>().size = new Vector3(0.1f, 0.1f, 0.1f);
			GameObject.Find("button").transform.localPosition = new Vector3(1, 0.5f, 0);
			// Only fridge_door_close and lock start shown.
			foreach (var r in new[] { "button_press", "fridge_door_close", "fridge_door_open", "lock", "unlock" }) Boot.Add<Renderer>(r, p).enabled = r == "fridge_door_close" || r == "lock";
			Boot.Add<PuzzleFridgeManager>("PuzzleFridgeManager", p);
		}, "hatch_control_room");
		return GameObject.Find("PuzzleFridgeManager").GetComponent<PuzzleFridgeManager>();
	}

	[Fact]
	public void FridgeDigits12875549OpenTheLock() {
		Fridge("activate_uv_lamps");
		// With activate_uv_lamps recorded, number06 is visible after loading.
		Assert.True(GameObject.Find("number06").GetComponent<Renderer>().enabled);
		var code = "12875549";
		// code[i] - '0' turns each digit into a click count: one click on number01, two on
		// number02, eight on number03, up to nine on number08. That is 41 clicks, and the action
		// must not be recorded before the last.
		for (int i = 0; i < 8; i++) for (int k = 0; k < code[i] - '0'; k++) {
			Assert.False(Done("fridge_lock_numbers"));
			Host.Click(GameObject.Find("number0" + (i + 1)));
		}
		Assert.Equal("9", GameObject.Find("number08").GetComponent<tk2dTextMesh>().text);
		Assert.True(Done("fridge_lock_numbers"));
		Assert.True(Available("item", "item_chloroform"));
		Host.Step(1.2f);
		// 1.2 seconds later the door animation is playing.
		Assert.Equal("hatch_fridge_lock_door", GameObject.Find("door").GetComponent<Animation>().playing);
	}

	[Fact]
	public void FridgePinsTwoOneZeroOpenTheFridgeOnceTheLampsAreOnAndWrongPinsReset() {
		Fridge("activate_uv_lamps");
		Host.Click(GameObject.Find("button"));
		Host.Step(2.5f);
		Assert.False(Done("open_fridge"));
		Assert.False(GameObject.Find("button_press").GetComponent<Renderer>().enabled);
		// A press before the pins are set does nothing: no action, button_press stays hidden and
		// cylinder01 stays at y 0.15.
		Assert.Equal(0.15f, GameObject.Find("cylinder01").transform.position.y, 3);
		// Pin 1 twice, then pins 2 and 3 once each, 0.6 seconds apart, leave plocica01 at x 0.46.
		foreach (var n in new[] { 1, 1, 2, 3 }) { Host.Click(GameObject.Find("plocica0" + n)); Host.Step(0.6f); }
		Assert.Equal(0.46f, GameObject.Find("plocica01").transform.position.x, 3);
		Host.Click(GameObject.Find("button"));
		Host.Step(1.2f);
		Assert.True(Done("open_fridge"));
		Assert.True(GameObject.Find("fridge_door_open").GetComponent<Renderer>().enabled);
		Host.Step(2);
		Assert.Equal(Vector3.zero, GameObject.Find("zzone_fridge").transform.localScale);
	}

	[Fact]
	public void FridgePinsDoNothingWithoutTheLamps() {
		var fridge = Fridge();
		// The same pin clicks, without waits, and no uv lamp action recorded.
		foreach (var n in new[] { 1, 1, 2, 3 }) Host.Click(GameObject.Find("plocica0" + n));
		Host.Click(GameObject.Find("button"));
		Host.Step(2.5f);
		Assert.False(Done("open_fridge"));
		Assert.False(GameObject.Find("button_press").GetComponent<Renderer>().enabled);
	}

	// ---- J26 gesture: one stroke through dots 0-1-2-4-6-7-8 (a Z on a 3x3 grid)
	static void Stroke(params int[] dots) {
		Host.Press(GameObject.Find("dot" + dots[0]));
		// The pointer stays held while it passes through each later dot's position.
		foreach (var d in dots.Skip(1)) Host.MoveTo(GameObject.Find("dot" + d).transform.position);
		Host.Release();
	}

	[Fact]
	public void GestureZStrokeOpensTheUniversityDoorAndAnotherStrokeResets() {
		Save("chapter3_started");
		Panel("zzone_gesture", p => {
			var gm = Boot.Add<PuzzleGestureManager>("GestureManager", p);
			// Seven entries match the seven dots of the solving stroke.
			gm.gestureDotsIndex = new int[7];
			Boot.Add<TrailRenderer>("trail", p);
			// The background collider, 1.5 by 1 at z 0.5, lies behind the dots.
			Box("zz_background", 0, 0.5f, 0.5f, p).GetComponent<Collider>().size = new Vector3(1.5f, 1, 0.1f);
			// Dot i has column i % 3 and row i / 3, at x -0.4 + 0.4 column and y 0.8 - 0.3 row, so
			// dot 4 is the centre (0, 0.5).
			for (int i = 0; i < 9; i++) Box("dot" + i, -0.4f + 0.4f * (i % 3), 0.8f - 0.3f * (i / 3), 0, p, typeof(tk2dSprite), typeof(PuzzleGestureDotTest)).GetComponent<PuzzleGestureDotTest>().dotId = i;
			Boot.Add<Renderer>("button_enter_press", p).enabled = false;
			Box("circle_screen1", 1.5f, 0.8f).tag = "hintableobject";
			Box("hotspot_touch_letter", 5, 5);
			Sprite("open_door");
		}, "university_main");
		Stroke(0, 1, 2, 5, 8);
		Assert.False(Done("solve_gesture"));
		// A wrong stroke along the top and down the right side leaves dot5 at alpha 120/255.
		Assert.Equal(120 / 255f, GameObject.Find("dot5").GetComponent<tk2dSprite>().color.a, 3);
		Stroke(0, 1, 2, 4, 6, 7, 8);
		Assert.True(Done("solve_gesture"));
		Assert.True(GameObject.Find("button_enter_press").GetComponent<Renderer>().enabled);
		Assert.Equal("Untagged", GameObject.Find("circle_screen1").tag);
		// Solving also finishes objective 10.
		Assert.True(TAMCXML.GetObjectiveFinish(10));
		Host.Step(3);
		Assert.Equal(Vector3.zero, GameObject.Find("zzone_gesture").transform.localScale);
	}

	// ---- J28 hatch valves: from the scramble 4,3,1,2, valves 1, 2, 3, 4, 4, 4
	void Hatch() {
		Save("activate_hatch_door_puzzle");
		Next("hatch_main");
		Enter("hatch_door_puzzle", () => {
			Boot.Add<PuzzleHatchDoorManager>("PuzzleManager");
			// Valve i sits at x -0.9 + 0.4 i, from -0.5 to 0.7.
			for (int i = 1; i <= 4; i++) { Box("valve_small_0" + i, -0.9f + 0.4f * i, 0.5f, 0, null, typeof(PuzzleHatchValve)); Boot.Make("clipper_0" + i); }
			Boot.Make("valve_big");
		});
	}

	[Fact]
	public void HatchValvesFromTheScrambleOpenTheDoor() {
		Hatch();
		var hatch = GameObject.Find("PuzzleManager").GetComponent<PuzzleHatchDoorManager>();
		// The four values start as 4, 3, 1, 2.
		Assert.Equal("4312", "" + hatch.stormGlass1 + hatch.stormGlass2 + hatch.stormGlass3 + hatch.stormGlass4);
		foreach (var v in new[] { 1, 2, 3, 4, 4 }) Host.Click(GameObject.Find("valve_small_0" + v));
		// Five clicks leave the door shut; a sixth, on valve 4, opens it.
		Assert.False(Done("solve_hatch_door_puzzle"));
		Host.Click(GameObject.Find("valve_small_04"));
		Assert.True(Done("solve_hatch_door_puzzle"));
		Assert.Equal("Success message", GameObject.Find("comment_text").GetComponent<tk2dTextMesh>().text);
		Leaves("hatch_main", 1.5f);
	}

	[Fact]
	public void HatchValvesSkip() {
		Hatch();
		Skip();
		Assert.True(Done("solve_hatch_door_puzzle"));
		Leaves("hatch_main", 1.5f);
	}

	// ---- J29 hotplate: skillet, smola, ash, paper, scoop
	[Fact]
	public void HotplateSkilletSmolaAshPaperScoopGiveTheResult() {
		Save();
		var hud = TAMCXML.SaveGameXML().Root.Element("hud");
		var items = new[] { "item_iron_skilet", "item_smola", "item_cup_with_ashes", "item_cup_with_paper", "item_scoop" };
		// HUD slots pos1 to pos5 hold the five items in order.
		for (int i = 0; i < 5; i++) hud.Element("pos" + (i + 1)).Value = items[i];
		Next("gas_station_inside");
		Enter("gas_station_inside_hotplate_puzzle", () => {
			Boot.Add<PuzzleHotplate>("PuzzleManager");
			foreach (var s in new[] { "sprite_iron_skilet", "sprite_smola", "sprite_ashes", "sprite_paper", "scoop" }) Sprite(s).GetComponent<Renderer>().enabled = false;
			Boot.Add<Animation>("mixing_scoop");
			var uses = new[] { "put_iron_skillet", "OnPutIronSkillet", "put_smola", "OnPutSmola", "put_ash", "OnPutAsh", "put_paper", "OnPutPaper", "use_scoop", "OnUseScoop" };
			for (int i = 0; i < 10; i += 2) {
				// Hotspots sit at x -0.6, -0.3, 0, 0.3 and 0.6, and each takes its myAction and
				// resultAction from consecutive entries.
				var h = Box("hotspot_" + uses[i], -0.6f + 0.15f * i, 0.6f, 0, null, typeof(Renderer), typeof(Hotspot)).GetComponent<Hotspot>();
				h.myAction = uses[i]; h.resultAction = uses[i + 1];
			}
			Result("item_glass_bowl");
		});
		Use("item_iron_skilet", "hotspot_put_iron_skillet");
		// The skillet makes put_smola available.
		Assert.True(Available("action", "put_smola"));
		Use("item_smola", "hotspot_put_smola");
		Assert.True(Done("put_smola"));
		Use("item_cup_with_ashes", "hotspot_put_ash");
		Use("item_cup_with_paper", "hotspot_put_paper");
		// Ash and paper make use_scoop available.
		Assert.True(Available("action", "use_scoop"));
		Use("item_scoop", "hotspot_use_scoop");
		Assert.Equal("mixing_scoop", GameObject.Find("mixing_scoop").GetComponent<Animation>().playing);
		Host.Step(3);
		Assert.True(Available("item", "item_glass_bowl"));
		Leaves("gas_station_inside", 3.5f);
	}

	// ---- J30 jukebox: records placed and the coin dropped in, songs 1..5, play
	void Jukebox(params string[] actions) {
		Save(actions);
		// The coin goes into HUD slot 1 before the scene loads.
		TAMCXML.SaveGameXML().Root.Element("hud").Element("pos1").Value = "item_coin";
		Next("houses_basement");
		Enter("houses_basement_jukebox_puzzle", () => {
			Boot.Add<PuzzleJukeboxManager>("PuzzleManager");
			foreach (var b in new[] { "song_button1", "song_button2", "song_button3", "song_button4", "song_button5", "song_button6", "song_button_play", "song_button_stop" })
				Box(b, b.Length == 12 ? -1.55f + 0.3f * (b[11] - '0') : b.EndsWith("play") ? 0.6f : 0.9f, b.Length == 12 ? 0.5f : 0.8f, 0, null, typeof(Renderer), typeof(PuzzleJukeboxButton)).GetComponent<Renderer>().enabled = false;
			for (int i = 1; i <= 8; i++) Boot.Add<Renderer>("song_names" + i).enabled = false;
			// The blocker, 3.4 by 0.7 at z -1, lies in front of all the buttons.
			Box("button_blocker", 0, 0.6f, -1).GetComponent<Collider>().size = new Vector3(3.4f, 0.7f, 0.1f);
			Sprite("door_open"); Sprite("door_close"); Sprite("song_numbers12345");
			var coin = Box("hotspot_item_coin", 0, -0.5f, 0, null, typeof(Renderer), typeof(Hotspot)).GetComponent<Hotspot>();
			coin.myAction = "insert_jukebox_coin"; coin.resultAction = "OnInsertJukeboxCoin";
			Boot.Add<tk2dSpriteAnimator>("coin_jukebox").gameObject.AddComponent<Renderer>().enabled = false;
		});
	}
	static void Songs(params string[] buttons) { foreach (var b in buttons) Host.Click(GameObject.Find("song_button" + b)); }

	[Fact]
	public void JukeboxSongsOneToFiveThenPlayLeavesAndAnotherOrderFails() {
		Jukebox("put_record_1", "put_record_2", "put_record_3");
		Assert.Equal(0.6f, GameObject.Find("button_blocker").transform.position.y, 3);
		Use("item_coin", "hotspot_item_coin");
		Assert.True(Done("insert_jukebox_coin"));
		// The coin moves the blocker from y 0.6 down to -0.7, off the buttons.
		Assert.Equal(-0.7f, GameObject.Find("button_blocker").transform.position.y, 3);
		Songs("2", "1", "3", "4", "5", "_play");
		// The wrong order 2, 1, 3, 4, 5 plus play leaves song_names2 hidden.
		Assert.False(GameObject.Find("song_names2").GetComponent<Renderer>().enabled);
		Host.Step(1.5f);
		Songs("1", "2", "3", "4", "5");
		Assert.Equal(new Vector3(0, 0, -0.1f), GameObject.Find("song_names3").transform.localPosition);
		Songs("_play");
		Host.Step(1.2f);
		Assert.True(Done("jukebox_puzzle"));
		// Success changes level without a Leaves wait.
		Assert.Equal("houses_basement", Application.loadedLevelName);
	}

	[Fact]
	public void JukeboxSkips() {
		// The skip test records insert_jukebox_coin up front instead of using the coin.
		Jukebox("put_record_1", "put_record_2", "put_record_3", "insert_jukebox_coin");
		Skip();
		Assert.True(Done("jukebox_puzzle"));
		Leaves("houses_basement", 1.5f);
	}

	// ---- J31 radio knob, panel zzone_radio: clicks until 27165
	[Fact]
	public void RadioKnobAt27165FindsTheFrequencyAndNeedsTheNotepad() {
		Save();
		Panel("zzone_radio", p => {
			var knob = Box("radio_knob", 0, 0.5f, 0, p, typeof(PuzzleKnob)).GetComponent<PuzzleKnob>();
			// The display starts at 27365.
			knob.lcd = Boot.Add<tk2dTextMesh>("lcd", p); knob.freq = 27365;
			Boot.Make("microphone");
		}, "drivein_airstream");
		var lcd = GameObject.Find("lcd").GetComponent<tk2dTextMesh>();
		Host.Click(GameObject.Find("radio_knob"));
		Assert.Equal("27365", lcd.text);
		// Before notepad_reveal and computer_fix_puzzle are recorded, a click leaves 27365 and
		// shows the "Radio knob" comment.
		Assert.Equal("Radio knob", GameObject.Find("comment_text").GetComponent<tk2dTextMesh>().text);
		TAMCXML.SetAction("notepad_reveal");
		TAMCXML.SetAction("computer_fix_puzzle");
		// Thirteen clicks then take it from 27365 to 27165.
		for (int i = 0; i < 13; i++) Host.Click(GameObject.Find("radio_knob"));
		Assert.Equal("27165", lcd.text);
		Assert.True(Done("frequency_find"));
		// Finding the frequency disables the knob, makes the microphone hintable, and closes the
		// panel within three seconds.
		Assert.False(GameObject.Find("radio_knob").GetComponent<Collider>().enabled);
		Assert.Equal("hintableobject", GameObject.Find("microphone").tag);
		Host.Step(3);
		Assert.Equal(Vector3.zero, GameObject.Find("zzone_radio").transform.localScale);
	}
}
