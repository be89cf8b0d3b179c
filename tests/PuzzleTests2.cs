/*
 * Puzzle scenes are played end to end here. Each test starts a new profile, sets save actions or
 * HUD items, and enters a puzzle level whose builder creates the objects that level's components
 * expect. It then drives the puzzle with clicks, drags, hovers, broadcasts and timed steps through
 * Host. Results are checked against action and item flags in the save XML, component state, the
 * comment text and the level loaded afterwards. Profile must run before Act, Enter or any XML
 * edits, because it replaces the profile those edits go into.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using Xunit;

// Puzzles, part 2: each test loads a save where its puzzle is reachable, builds the puzzle's objects
// as its scene holds them and plays it through the stand-in.
public class PuzzleTests2 : GameTest {
	/// <summary>
	/// Messages caught by Hear, in arrival order. Tests compare it with an exact sequence. xUnit
	/// creates a fresh class instance for each test, so it starts empty every time.
	/// </summary>
	readonly List<string> heard = new List<string>();

	// Records what a puzzle tells a manager that its test scene leaves out (the tablet).
	void Hear(params string[] names) {
		foreach (var n in names) {
			// A name ending in " log" is registered with an int payload and recorded as name plus
			// value, e.g. "tablet set log" carrying 6 becomes "tablet set log 6". Any other name
			// is recorded bare.
			if (n.EndsWith(" log")) Messenger<int>.AddListener(n, i => heard.Add(n + " " + i));
			else Messenger.AddListener(n, () => heard.Add(n));
		}
	}

	/// <summary>
	/// The box collider is size by size with a fixed 0.1 depth, so Host clicks and moves can hit
	/// it. The Renderer lets tests hide or show it. Position is local, so with a parent it is
	/// relative to the panel.
	/// </summary>
	static GameObject Box(string name, float x, float y, GameObject parent = null, float size = 0.2f) {
		var g = Boot.Make(name, parent);
		g.transform.localPosition = new Vector3(x, y, 0);
		g.AddComponent<BoxCollider>().size = new Vector3(size, size, 0.1f);
		g.AddComponent<Renderer>();
		return g;
	}

	/// <summary>
	/// Every object made here has a Renderer, a tk2dSprite and a SpriteMan. The returned T is the
	/// existing component when T is one of those, and newly added otherwise. For example,
	/// BoxCollider and tk2dTextMesh are added.
	/// </summary>
	static T Sprite<T>(string name, GameObject parent = null) where T : Component {
		var g = Boot.Make(name, parent);
		g.AddComponent<Renderer>();
		g.AddComponent<tk2dSprite>();
		g.AddComponent<SpriteMan>();
		return g.GetComponent<T>() ?? g.AddComponent<T>();
	}

	/// <summary>
	/// Single throws unless exactly one &lt;puzzle&gt; carries this name. Without a document, the
	/// in-memory save is searched. Pass Saved() to check what was written to disk.
	/// </summary>
	static XElement Puzzle(string name, XDocument doc = null) {
		return (doc ?? TAMCXML.SaveGameXML()).Descendants("puzzle").Single(p => (string)p.Attribute("name") == name);
	}
	// A new profile whose save is loaded, as the game has it once a level was played.
	void Profile(params string[] actions) { NewProfile(); TAMCXML.SaveGameXML(); Act(actions); }
	/// <summary>
	/// Reads the save file afresh rather than the in-memory document. Asserts on it therefore prove
	/// a value was actually written.
	/// </summary>
	static XDocument Saved() { return XDocument.Load(TAMCXML.filepath); }
	static bool Done(string action) { return TAMCXML.CheckAction(action); }
	/// <summary>
	/// SaveGameXML is called before any action is set. With no actions, that call is all that
	/// happens.
	/// </summary>
	static void Act(params string[] actions) { TAMCXML.SaveGameXML(); foreach (var a in actions) TAMCXML.SetAction(a); }
	static void Until(System.Func<bool> done, float seconds = 10) {
		// done is checked before each step, so a condition that already holds costs no step. The
		// deadline is in game time (Time.time), not wall time. If it passes first, the assert
		// fails with "timed out".
		for (float end = Time.time + seconds; !done(); Host.Step()) Assert.True(Time.time < end, "timed out");
	}
	/// <summary>
	/// n of zero clicks nothing. The tangram loop relies on this for a piece needing no turn.
	/// </summary>
	static void Clicks(GameObject g, int n) { for (int i = 0; i < n; i++) Host.Click(g); }

	// The HUD's skip button calls this once charged.
	static void Skip() { Messenger.Broadcast("check skip"); }
	// A level a puzzle returns to: what every gameplay scene holds.
	static void Plain(params string[] levels) {
		foreach (var l in levels) Host.Scenes[l] = () => { Boot.MainCamera(); Boot.Add<SceneManager>("SceneManager").gameObject.AddComponent<CommentManager>(); };
	}
	static string Comment() {
		// Returns null when no comment box exists. Otherwise it returns the text the
		// CommentManager shows, e.g. "Success message" after a solve.
		var box = GameObject.Find("comment_message_box/comment_text");
		return box ? box.GetComponent<tk2dTextMesh>().text : null;
	}
	// The result item's presenter, as the puzzle scenes that give an item hold it.
	static void Result(string item) {
		// The item name set here is what Given later checks. Each of the three presenter objects
		// gets a Renderer, tk2dSprite and SpriteMan through Sprite.
		Boot.Add<ResultItem>("result_item_spot").resultItemName = item;
		Sprite<tk2dSprite>("result_item_holder"); Sprite<tk2dSprite>("result_item"); Sprite<tk2dTextMesh>("result_item_name");
	}
	static void Given(string item) {
		// An item counts as given only when both hold: its save entry says available "true", and
		// an object named after it exists in the scene.
		Assert.Equal("true", TAMCXML.SaveGameXML().Descendants("item").Single(i => i.Element("name").Value == item).Element("available").Value);
		Assert.NotNull(GameObject.Find(item));
	}
	// What a hotspot does once its item is used on it.
	static void Use(string action) { GameObject.Find("ActionManager").GetComponent<Actions>().OnDoResultAction(action); Host.Step(); }
	// The level a puzzle returns to (with the objects its loading looks up), reached after the given time.
	static void Left(string level, float seconds, params string[] objects) {
		// The builder is registered before stepping because the level loads during that step. Each
		// extra name, such as "chair", becomes an empty object. The assert confirms which level
		// was loaded once the time has run.
		Host.Scenes[level] = () => {
			Boot.MainCamera();
			Boot.Add<SceneManager>("SceneManager").gameObject.AddComponent<CommentManager>();
			foreach (var o in objects) Boot.Make(o);
		};
		Host.Step(seconds);
		Assert.Equal(level, Application.loadedLevelName);
	}

	[Fact]
	public void FridgeMagnetsTurnedToStepsFourTwoSixSolveAndSaveOnTheirPanel() {
		// Magnets 1 and 3 are already fitted. Magnet 1's saved value is set to "3", so the scene
		// restores it turned.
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
				// Every magnet starts hidden and unclickable. The fit hotspot shows one once its
				// action is set.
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
		// Magnet 1's restored value "3" gives a z angle of 225°, read as -135 after subtracting
		// 360.
		Assert.Equal(-135f, m.magnet1.transform.eulerAngles.z - 360, 2);
		Host.Click(caller);
		Host.Step(1);
		// The last magnet is fitted inside the open panel, as using its item on its place does.
		Act("magnet4_fit");
		// The action has to be set first; OnDoAction stands for using the item on its place.
		m.magnetPlaceE.GetComponent<Hotspot>().OnDoAction();
		Host.Step(1);
		Assert.True(m.magnet4.GetComponent<Renderer>().enabled);
		// Clicks make 4, 2 and 6: magnet 1 goes one step from its saved 3, magnet 3 takes two
		// clicks and magnet 4 six. The sixth is held back to show that five do not solve.
		Host.Click(m.magnet1);
		Clicks(m.magnet3, 2);
		Clicks(m.magnet4, 5);
		Assert.False(Done("puzzle_magnets"));
		Host.Click(m.magnet4);
		Assert.True(Done("puzzle_magnets"));
		var saved = Puzzle("zzone_frizider", Saved());
		Assert.Equal("true", (string)saved.Attribute("solved"));
		// The saved puzzle keeps one child per magnet in order, holding the final numbers.
		Assert.Equal("4 2 6", string.Join(" ", saved.Elements().Select(e => e.Value)));
		Assert.Equal(new[] { "tablet display glow", "tablet set log 6" }, heard);
		// A click after the solve leaves magnet 4 at 6, so the solved board ignores further turns.
		Host.Click(m.magnet4);
		Assert.Equal(6, m.magnet4.GetComponent<PuzzleMagnetRotate>().number_magnet_rotation);
		Host.Step(1);
		// A panel x scale of zero one second later shows it closed after the solve.
		Assert.Equal(0, GameObject.Find("zzone_frizider").transform.localScale.x, 3);
	}

	PuzzleMindhuntingMachineManager MindMachine() {
		PuzzleMindhuntingMachineManager m = null;
		Enter("mansion_mindhunting_puzzle", () => {
			m = Boot.Add<PuzzleMindhuntingMachineManager>("PuzzleManager");
			// Each piece has a lampType, a current slot (tempPosition) and a target slot
			// (finalPosition). A clicked pair of the same type swaps slots.
			System.Func<string, string, int, int, GameObject> piece = (name, type, at, final) => {
				var g = Box(name, 0, 0, null, 0.15f);
				var l = g.AddComponent<PuzzleMindhuntingLamp>();
				l.lampType = type; l.tempPosition = at; l.finalPosition = final;
				return g;
			};
			int[] swapped = { 2, 1, 3, 4, 5, 6 };
			// Fat 1 and 2 and size 1 and 2 sit in each other's slots; the other fat and size
			// pieces are already in place.
			m.lampFat1Pos = piece("valve_fat_01", "fat", 1, 2); m.lampFat2Pos = piece("valve_fat_02", "fat", 2, 1);
			m.lampFat3Pos = piece("valve_fat_03", "fat", 3, 3); m.lampFat4Pos = piece("valve_fat_04", "fat", 4, 4);
			m.lampScale1Pos = piece("valve_size_01", "size", 1, 2); m.lampScale2Pos = piece("valve_size_02", "size", 2, 1);
			m.lampScale3Pos = piece("valve_size_03", "size", 3, 3); m.lampScale4Pos = piece("valve_size_04", "size", 4, 4);
			m.lampScale5Pos = piece("valve_size_05", "size", 5, 5); m.lampScale6Pos = piece("valve_size_06", "size", 6, 6);
			// Tapes start at slot 0 and must end in slots 2 and 1. Their world positions are set
			// apart so each can be clicked on its own.
			m.tape1Pos = piece("tape_01", "tape", 0, 2); m.tape2Pos = piece("tape_02_part", "tape", 0, 1);
			m.tape1Pos.transform.position = new Vector3(-0.3f, 0.6f, 0); m.tape2Pos.transform.position = new Vector3(0.3f, 0.6f, 0);
			for (int i = 1; i <= 4; i++) {
				// Four aims, each with its aimID. Pointer and button objects matching each number
				// are made alongside.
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
		// Two pieces of different types are clicked. The assert below shows fat 1 keeps slot 1, so
		// no swap across types.
		Host.Click(m.lampFat1Pos);
		Host.Click(m.lampScale1Pos);
		Assert.Equal(1, m.lampFat1Pos.GetComponent<PuzzleMindhuntingLamp>().tempPosition);
		// Clicked two by two, each matched pair swaps into its target slot.
		foreach (var pair in new[] { m.lampFat1Pos, m.lampFat2Pos, m.lampScale1Pos, m.lampScale2Pos, m.tape1Pos, m.tape2Pos }) Host.Click(pair);
		Host.Step(1);
		// Fat 1 moves from slot 1's x of -0.3 to slot 2's x of -0.1, matching the start position
		// asserted in the comma test.
		Assert.Equal(new Vector3(-0.1f, 0.3f, 0), m.lampFat1Pos.transform.position);
		Assert.True(m.lampFat.GetComponent<Renderer>().enabled && m.lampSize.GetComponent<Renderer>().enabled && m.lampTape.GetComponent<Renderer>().enabled);
		for (int i = 1; i <= 4; i++) {
			Host.Click(GameObject.Find("aim" + i));
			Assert.Equal(i, m.selectedAim);
			// Each aim gets three right and three up moves in turn. Solving is checked only after
			// all four.
			for (int k = 0; k < 3; k++) { m.SendMessage("MoveSelectedAimRight"); m.SendMessage("MoveSelectedAimUp"); }
		}
		Assert.True(Done("solve_mindhunting_machine_puzzle"));
		Assert.Equal("Success message", Comment());
		Left("mansion_lab", 1.5f);
		var saved = Puzzle("mansion_mindhunting_puzzle", Saved());
		Assert.Equal("true", (string)saved.Attribute("solved"));
		// Positions are saved as three-decimal vector strings, e.g. "(-0.190, -0.390, 0.000)", and
		// tempPosition as a plain number.
		Assert.Equal("(-0.190, -0.390, 0.000)", (string)saved.Element("scp4").Attribute("vector3"));
		Assert.Equal("1", (string)saved.Element("tape2").Attribute("tempPosition"));
	}

	[Fact]
	public void MindhuntingMachineRestoresAndSavesItsPiecesOnACommaDecimalSystem() {
		Profile();
		// The previous culture is kept so the finally block can restore it. Later tests would
		// otherwise run with comma decimals.
		var culture = CommaDecimals();
		try {
			var m = MindMachine();
			// The restore yields slot 1's x of -0.3 even under comma decimals.
			Assert.Equal(new Vector3(-0.3f, 0.3f, 0), m.lampFat1Pos.transform.position);
			Host.Click(m.lampFat1Pos); Host.Click(m.lampFat2Pos);
			Host.Step(1);
			// The skip follows the one swap, so the saved fat 1 position is that swapped one.
			Skip();
			Left("mansion_lab", 1.5f);
			// The saved string keeps dots under the comma culture.
			Assert.Equal("(-0.100, 0.300, 0.000)", (string)Puzzle("mansion_mindhunting_puzzle", Saved()).Element("fat1").Attribute("vector3"));
		} finally { System.Globalization.CultureInfo.CurrentCulture = culture; }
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

	GameObject hook, branch, knife;
	void FishingRod() {
		Enter("gas_station_bridge_pecaljka_puzzle", () => {
			Boot.Add<PuzzlePecaljka>("PuzzleManager");
			var rod = Boot.Make("pecaljka");
			// The hook hangs 2.025 below a rod pivot at 1.888, so unrotated it sits at y -0.137.
			// That is where the branch path starts.
			rod.transform.position = new Vector3(0, 1.888f, 0);
			rod.AddComponent<PuzzlePecaljkaRotate>();
			hook = Box("hook", 0, -2.025f, rod, 0.1f);
			hook.GetComponent<Collider>().isTrigger = true;
			// A kinematic rigidbody on the trigger hook lets its trigger contacts fire while the
			// rod's rotation moves it.
			hook.AddComponent<Rigidbody>().isKinematic = true;
			hook.AddComponent<PuzzlePecaljkaUdica>();
			Box("pecaljka_move_left", -1.5f, 0.8f).AddComponent<PuzzlePecaljkaMove>();
			Box("pecaljka_move_right", 1.5f, 0.8f).AddComponent<PuzzlePecaljkaMove>();
			// Knife and pointer each get a small 0.1 box collider, which Sprite adds because
			// BoxCollider is not among its fixed components.
			foreach (var n in new[] { "sprite_utility_knife", "pointer" }) Sprite<BoxCollider>(n).size = new Vector3(0.1f, 0.1f, 0.1f);
			knife = GameObject.Find("sprite_utility_knife");
			knife.transform.position = new Vector3(-1.19f, 0.25f, 0);
			GameObject.Find("pointer").transform.position = new Vector3(0.626f, -0.038f, 0);
			branch = Box("branch1", 0, -0.9f, null, 0.1f);
			var g = branch.AddComponent<PuzzlePecaljkaGrana>();
			g.branchToMove = branch; g.pathToMove = "branch path";
			var path = Boot.Add<iTweenPath>("branch_path");
			// The branch moves between the hook's height at y -0.137 and y -0.9.
			path.pathName = "branch path"; path.nodes = new[] { new Vector3(0, -0.137f, 0), new Vector3(0, -0.9f, 0) };
			Result("item_utility_knife");
		});
	}
	static void Swing(string side, int n) {
		// Each swing is one click on that side's control plus 0.1 s, giving the rod time to move.
		for (int i = 0; i < n; i++) { Host.Click(GameObject.Find("pecaljka_move_" + side)); Host.Step(0.1f); }
	}

	[Fact]
	public void FishingRodTakesTheKnifeToThePointerWhileABranchKnocksItOff() {
		Profile();
		FishingRod();
		Swing("right", 8);
		// Eight swings right bring the hook to the knife, which is then parented to the hook.
		Assert.Equal(hook.transform, knife.transform.parent);
		Swing("left", 7);
		// Waits for the branch to rise to the hook's height, within 0.03. The next swing then
		// meets it.
		Until(() => Mathf.Abs(branch.transform.position.y + 0.137f) < 0.03f);
		Swing("left", 1);
		Assert.Null(knife.transform.parent);
		// Knocked off, the knife is unparented and back at its original spot.
		Assert.Equal(new Vector3(-1.19f, 0.25f, 0), knife.transform.position);
		// Once the branch is down again, the same swings carry the knife to the pointer, and this
		// time it stays.
		Until(() => branch.transform.position.y < -0.3f);
		Swing("right", 8);
		Swing("left", 12);
		Assert.True(Done("pecaljka_puzzle"));
		// The hook's collider is off after the solve, so it can no longer catch anything.
		Assert.False(hook.GetComponent<Collider>().enabled);
		Host.Step(4);
		Given("item_utility_knife");
		Left("gas_station_bridge", 2.5f);
	}

	[Fact]
	public void FishingRodSkip() {
		Profile();
		FishingRod();
		Skip();
		Assert.True(Done("pecaljka_puzzle"));
		// The skip waits 6.5 s before the bridge level, against 4 s plus 2.5 s after a played
		// solve.
		Left("gas_station_bridge", 6.5f);
	}

	[Fact]
	public void NotepadPenWritesTheFrequencyOnTheThirdHover() {
		Profile();
		Hear("tablet display glow", "tablet set log");
		GameObject caller = null, notepad = null, freq = null;
		Enter("drivein_carinside", () => {
			Camera.main.gameObject.AddComponent<CameraZoom>();
			caller = Box("notes", -1, 0.5f);
			caller.AddComponent<ZZoneCall>().zzoneName = "zzone_notes";
			var panel = Boot.Make("zzone_notes");
			panel.transform.position = new Vector3(0, 3, 0);
			panel.AddComponent<ZZoneShow>();
			freq = Box("hotspot_freq", 0.5f, -0.3f, panel);
			freq.tag = "Hotspot";
			var h = freq.AddComponent<Hotspot>();
			h.myAction = "notepad_reveal"; h.resultAction = "OnPenDraw";
			notepad = Box("notepad", 0, 0.2f, panel, 0.4f);
			notepad.AddComponent<PuzzlePen>().frequency = Boot.Add<tk2dSpriteAnimator>("frequency", panel);
		});
		Host.Click(caller);
		Host.Step(1);
		Act("notepad_reveal");
		// Using the item on the frequency spot turns its collider off, so it cannot be used twice.
		freq.GetComponent<Hotspot>().OnDoAction();
		Assert.False(freq.GetComponent<Collider>().enabled);
		for (int i = 1; i <= 3; i++) {
			Assert.False(Done("notepad_write"));
			// One hover is a move onto the notepad and back out. The check before each round shows
			// the first two do not write.
			Host.MoveTo(notepad.transform.position);
			Host.MoveTo(new Vector3(1.5f, 0.8f, 0));
		}
		Assert.True(Done("notepad_write"));
		Assert.Equal("true", TAMCXML.SaveGameXML().Descendants("action").Single(a => a.Element("name").Value == "frequency_find").Element("available").Value);
		// Frame 4 of the frequency animator is checked after the write, as is the frequency_find
		// action it makes available.
		Assert.Equal(4, notepad.GetComponent<PuzzlePen>().frequency.frame);
		Assert.Equal(new[] { "tablet display glow", "tablet set log 5" }, heard);
		Host.Step(3);
		// Three seconds later the panel's scale is zero.
		Assert.Equal(0, GameObject.Find("zzone_notes").transform.localScale.x, 3);
	}

	void Payphone() {
		Enter("drivein_phonebooth_puzzle", () => {
			var phone = Boot.Add<PuzzlePhone>("PuzzleManager");
			phone.phoneNumberLCD = Boot.Add<tk2dTextMesh>("lcd");
			phone.finalNumber = "461955";
			phone.magnetAnim = Boot.Make("magnet_anim", null, false);
			string keys = "123456789*0#";
			// Twelve keys in a 3-column grid: column i % 3, row i / 3. For example "*" (i = 9)
			// sits at x -0.2, y 0.
			for (int i = 0; i < 12; i++) {
				var key = Box("key" + keys[i], (i % 3) * 0.2f - 0.2f, 0.6f - (i / 3) * 0.2f, null, 0.15f);
				key.AddComponent<tk2dSprite>();
				// Appending "" turns the key's char into its string number.
				key.AddComponent<PuzzlePhoneButton>().number = keys[i] + "";
			}
			Result("item_magnet03");
		});
	}
	static void Dial(string keys) { foreach (var k in keys) Host.Click(GameObject.Find("key" + k)); }

	[Fact]
	public void PayphoneDialledWithTheNumberThenHashGivesTheMagnetAndAWrongOneShowsError() {
		Profile();
		Payphone();
		var lcd = GameObject.Find("lcd").GetComponent<tk2dTextMesh>();
		// A wrong number followed by "#" shows "ERROR".
		Dial("461#");
		Assert.Equal("ERROR", lcd.text);
		// "*" clears the display, the "ERROR" left from the last attempt included.
		Dial("46*");
		Assert.Equal("", lcd.text);
		// The extra 7 after the six digits does not reach the LCD. The "#" that follows is then
		// accepted.
		Dial("4619557#");
		Assert.Equal("461955", lcd.text);
		Assert.True(Done("phonebooth_puzzle"));
		Host.Step(4);
		Given("item_magnet03");
		// The booth interior is reached 4 s plus 3.5 s after the solve, matching the skip's 7.5 s
		// below.
		Left("drivein_phonebooth_inside", 3.5f);
	}

	[Fact]
	public void PayphoneSkip() {
		Profile();
		Payphone();
		Skip();
		Assert.True(Done("phonebooth_puzzle"));
		Left("drivein_phonebooth_inside", 7.5f);
	}

	PuzzleReadingRoomComputer Computer() {
		PuzzleReadingRoomComputer c = null;
		Enter("university_inside_reading_room_computer_puzzle", () => {
			c = Boot.Add<PuzzleReadingRoomComputer>("PuzzleManager");
			c.dialog01 = Boot.Make("dialog01");
			// dialog03 starts inactive. The assert after entry shows it turned on once insert_sn
			// and insert_id are set.
			c.dialog03 = Boot.Make("dialog03", null, false);
			for (int i = 1; i <= 3; i++) Boot.Add<tk2dTextMesh>("number0" + i);
			Sprite<tk2dSprite>("wailand_frame");
		});
		return c;
	}

	[Fact]
	public void LibraryComputerFindsArticleSevenTwoFourOnCheck() {
		Profile();
		Act("insert_sn", "insert_id");
		// The handkerchief is put in HUD slot 1, so its object exists on entry and can be marked
		// used by the solve.
		TAMCXML.SaveGameXML().Root.Element("hud").Element("pos1").Value = "item_handkerchief";
		var c = Computer();
		Assert.True(c.dialog03.activeSelf);
		Assert.NotNull(GameObject.Find("item_handkerchief"));
		// Three decreases, then two and three increases, give 7 2 3. CheckNumber on that must not
		// solve.
		foreach (var press in new[] { "DecreaseC", "DecreaseC", "DecreaseC", "IncreaseP", "IncreaseP", "IncreaseA", "IncreaseA", "IncreaseA", "CheckNumber" }) c.SendMessage(press);
		Assert.Equal("7 2 3", string.Join(" ", Enumerable.Range(1, 3).Select(i => GameObject.Find("number0" + i).GetComponent<tk2dTextMesh>().text)));
		Assert.False(Done("find_article_puzzle"));
		// One more increase gives 7 2 4, which CheckNumber accepts.
		c.SendMessage("IncreaseA");
		c.SendMessage("CheckNumber");
		Assert.True(Done("find_article_puzzle"));
		Assert.True(Done("use_handker"));
		// The used flag is read from the saved file, showing the solve persisted it.
		Assert.Equal("true", Saved().Descendants("item").Single(i => i.Element("name").Value == "item_handkerchief").Element("used").Value);
		Left("video_wailand", 2.5f);
		// After leaving, the handkerchief object is gone from the scene.
		Assert.Null(GameObject.Find("item_handkerchief"));
	}

	[Fact]
	public void LibraryComputerSkip() {
		Profile();
		Act("insert_sn", "insert_id");
		Computer();
		Skip();
		Assert.True(Done("find_article_puzzle"));
		Left("video_wailand", 2.5f);
	}

	PuzzleRepairTireMachine TireMachine() {
		// These four actions are set before entry so the machine starts with tire, air, glue and
		// patch in place.
		Act("put_tire_onrepair", "fill_air", "put_glue", "put_tire_patch");
		PuzzleRepairTireMachine m = null;
		Enter("gas_station_repair_machine_puzzle", () => {
			m = Boot.Add<PuzzleRepairTireMachine>("PuzzleManager");
			// The glue handler's resting spots. The test checks it by its local position.
			m.places = new[] { new Vector3(0, 0, 0), new Vector3(0.2f, 0, 0), new Vector3(0.4f, 0, 0) };
			Boot.Add<tk2dSpriteAnimator>("glue_handler");
			Boot.Make("mashine_nosac").transform.localPosition = new Vector3(0.5f, 0.5f, 0);
			foreach (var n in new[] { "sprite_handle_down", "sprite_button_down", "sprite_gauge_pointer" }) Boot.Add<Renderer>(n).enabled = false;
			Box("hotspot_get_repaired_tire", 0, 0.5f).GetComponent<Collider>().enabled = false;
			Boot.Add<tk2dSpriteAnimator>("tire_broken");
			Result("item_tire_fixed");
		});
		return m;
	}
	/// <summary>
	/// Each message is broadcast in order with no argument.
	/// </summary>
	static void Send(params string[] messages) { foreach (var m in messages) Messenger.Broadcast(m); }

	[Fact]
	public void TireMachineRepairsWithTheGlueHandlerMovedOnceAndTheCarrierDown() {
		Profile();
		var m = TireMachine();
		// With the handler moved only twice, pulling down and turning on does not solve. The
		// machine also stays up with the handle sprite hidden.
		Send("move glue handler", "move glue handler", "pull down machine", "turn on machine");
		Host.Step(1.2f);
		Assert.False(Done("tire_repair_puzzle"));
		Assert.False(m.isMachineDown);
		Assert.False(GameObject.Find("sprite_handle_down").GetComponent<Renderer>().enabled);
		Send("move glue handler", "move glue handler");
		Host.Step(2.2f);
		// After four moves in all, the handler rests on places[1].
		Assert.Equal(new Vector3(0.2f, 0, 0), GameObject.Find("glue_handler").transform.localPosition);
		// The same pull and turn-on now solve. They also enable the finished tire's hotspot and
		// play "tire_repair_fixed".
		Send("pull down machine", "turn on machine");
		Assert.True(Done("tire_repair_puzzle"));
		Assert.True(GameObject.Find("hotspot_get_repaired_tire").GetComponent<Collider>().enabled);
		Assert.Equal("tire_repair_fixed", GameObject.Find("tire_broken").GetComponent<tk2dSpriteAnimator>().playing);
		Host.Step(4.5f);
		Given("item_tire_fixed");
		// The shed comes 4.5 s plus 4 s after the solve, matching the skip's 8.5 s.
		Left("gas_station_shed", 4);
	}

	[Fact]
	public void TireMachineSkip() {
		Profile();
		TireMachine();
		Skip();
		Assert.True(Done("tire_repair_puzzle"));
		Left("gas_station_shed", 8.5f);
	}

	GameObject Slingshot() {
		GameObject sling = null;
		Enter("swamp_slingshot_puzzle", () => {
			Boot.Add<PuzzleSlingshotManager>("PuzzleManager");
			// The slingshot starts at x -1.2, and its one-node path leads toward x 1.2.
			sling = Box("slingshot", -1.2f, 0);
			sling.AddComponent<tk2dSpriteAnimator>();
			sling.AddComponent<PuzzleSlingshot>();
			var path = Boot.Add<iTweenPath>("path");
			path.pathName = "slingshot path"; path.nodes = new[] { new Vector3(1.2f, 0, 0) };
			Boot.Add<tk2dSpriteAnimator>("cabin_lock");
		});
		return sling;
	}

	[Fact]
	public void SlingshotFiredWhileOverTheLockOpensTheCabinAndAMissReloads() {
		Profile();
		var sling = Slingshot();
		// Builds a condition that holds while the slingshot's x lies strictly between lo and hi.
		System.Func<float, float, System.Func<bool>> at = (lo, hi) => () => sling.transform.position.x > lo && sling.transform.position.x < hi;
		// Fired in (-0.5, -0.4) it misses. 1.6 s later it is unsolved and its collider is back on,
		// ready to fire again.
		Until(at(-0.5f, -0.4f));
		Host.Click(sling);
		Host.Step(1.6f);
		Assert.False(Done("slingshot_puzzle_solved"));
		Assert.True(sling.GetComponent<Collider>().enabled);
		// Fired in (-1.15, -1.1) it hits the lock.
		Until(at(-1.15f, -1.1f));
		Host.Click(sling);
		Host.Step(1.3f);
		Assert.True(Done("slingshot_puzzle_solved"));
		// The solve grants access to the cabin interior in the save.
		Assert.Equal("true", (string)TAMCXML.SaveGameXML().Descendants("swamp_cabin_inside").First().Attribute("access"));
		Assert.Equal("Success message", Comment());
		Host.Step(0.3f);
		Assert.Equal("cabin_brava", GameObject.Find("cabin_lock").GetComponent<tk2dSpriteAnimator>().playing);
		Left("swamp_cabin", 2);
	}

	PuzzleTangramElement[] Tangram() {
		var pieces = new PuzzleTangramElement[7];
		Enter("houses_door_puzzle", () => {
			Boot.Add<PuzzleTangramManager>("PuzzleManager");
			// The number of turns each piece needs, in piece order. Piece 4 needs none.
			int[] turns = { 2, 1, 3, 0, 1, 2, 1 };
			for (int i = 0; i < 7; i++) {
				string name = "tangram_part" + (i + 1);
				var sil = Box("sil_" + name, i * 0.4f - 1.2f, -0.4f);
				// Silhouettes keep their x and y 0.5 further along z than the pieces, so a click
				// lands on the piece.
				sil.transform.position = new Vector3(sil.transform.position.x, -0.4f, 0.5f);
				var piece = Box(name, i * 0.4f - 1.2f, 0.6f, null, 0.15f);
				piece.AddComponent<tk2dSprite>();
				pieces[i] = piece.AddComponent<PuzzleTangramElement>();
				pieces[i].final_number_tangram = turns[i];
			}
			foreach (var n in new[] { "tangram_launch_key_light", "tangram_candle_glow", "wall_candlelight", "tangram_launch_key_dark" }) Sprite<tk2dSprite>(n);
			Result("item_launch_key");
		});
		return pieces;
	}
	static void Drag(GameObject g, Vector3 to) {
		Host.Press(g);
		// The 0.35 s hold before moving makes the press a drag rather than a click.
		Host.Step(0.35f);
		Host.MoveTo(to);
		Host.Release();
	}

	[Fact]
	public void TangramPiecesTurnedAndDroppedOnTheirSilhouettesOpenTheDoor() {
		Profile();
		var pieces = Tangram();
		var sils = pieces.Select(p => GameObject.Find("sil_" + p.name).transform.position).ToArray();
		// Dropped on its own silhouette but unturned, piece 1 stays movable.
		Drag(pieces[0].gameObject, sils[0]);
		Assert.True(pieces[0].GetComponent<Collider>().enabled);
		Clicks(pieces[1].gameObject, 1);
		// Piece 2, turned the once it needs, is dropped on piece 3's silhouette and also stays
		// movable.
		Drag(pieces[1].gameObject, sils[2]);
		Assert.True(pieces[1].GetComponent<Collider>().enabled);
		// Turning piece 1 on its silhouette to its two turns locks it. The collider goes off and
		// alpha drops to 0.8.
		Clicks(pieces[0].gameObject, 2);
		Assert.False(pieces[0].GetComponent<Collider>().enabled);
		Assert.Equal(0.8f, pieces[0].GetComponent<tk2dSprite>().color.a);
		for (int i = 1; i < 7; i++) {
			// Piece 2 is already turned. Piece 4's zero turns mean no click.
			if (i != 1) Clicks(pieces[i].gameObject, pieces[i].final_number_tangram);
			Drag(pieces[i].gameObject, sils[i]);
		}
		Assert.True(Done("solve_houses_door_puzzle"));
		// The item is checked 5.5 s after the solve, and the living room comes 4 s later, matching
		// the skip's 9.5 s.
		Host.Step(5.5f);
		Given("item_launch_key");
		Left("houses_living_room", 4);
	}

	[Fact]
	public void TangramSkip() {
		Profile();
		Tangram();
		Skip();
		Assert.True(Done("solve_houses_door_puzzle"));
		Left("houses_living_room", 9.5f);
	}

	PuzzleThereminManager Theremin() {
		PuzzleThereminManager m = null;
		Enter("university_inside_university_arts_room_puzzle", () => {
			// The manager's object also carries an AudioSource.
			m = Boot.Add<AudioSource>("PuzzleManager").gameObject.AddComponent<PuzzleThereminManager>();
			m.ledLamp = Boot.Add<tk2dSprite>("led").gameObject;
			m.leftHand = Boot.Make("left_hand"); m.rightHand = Boot.Make("right_hand");
			// All four hand arrows start with colliders off. The test shows the left hand's left
			// arrow enabled after six moves right.
			foreach (var n in new[] { "strelica_lefthand_left", "strelica_lefthand_right", "strelica_righthand_up", "strelica_righthand_down" }) Box(n, 0, 0).GetComponent<Collider>().enabled = false;
			var fork = Box("tuning_fork", 1, 0.5f);
			fork.AddComponent<AudioSource>();
			var f = fork.AddComponent<PuzzleThereminFork>();
			f.forkSound = new AudioClip();
			f.forkAnim = Boot.Make("tuning_fork_anim");
			f.forkAnim.AddComponent<Renderer>(); f.forkAnim.AddComponent<tk2dSpriteAnimator>();
		});
		return m;
	}
	/// <summary>
	/// Runs the step n times, allowing 0.6 s after each.
	/// </summary>
	static void Steps(System.Action step, int n) { for (int i = 0; i < n; i++) { step(); Host.Step(0.6f); } }

	[Fact]
	public void ThereminTunedToOneWhileTheForkSoundsGivesTheBook() {
		Profile();
		var m = Theremin();
		// Six moves right then a fork strike do not solve, since the right hand is still untuned.
		Steps(m.OnLeftHandRight, 6);
		Assert.True(GameObject.Find("strelica_lefthand_left").GetComponent<Collider>().enabled);
		Send("fork start");
		Assert.False(Done("theremin_solved_puzzle"));
		Steps(m.OnRightHandDown, 7);
		// Seven moves down leave the right hand at y -0.7.
		Assert.Equal(new Vector3(0, -0.7f, 0), m.rightHand.transform.position);
		Send("fork start");
		Assert.True(Done("theremin_solved_puzzle"));
		// The solve makes the book item available in the save.
		Assert.Equal("true", TAMCXML.SaveGameXML().Descendants("item").Single(i => i.Element("name").Value == "item_book").Element("available").Value);
		Assert.Equal("Success message", Comment());
		Left("university_inside_university_arts_room", 3.5f);
	}

	[Fact]
	public void ThereminSkip() {
		Profile();
		Theremin();
		Skip();
		Assert.True(Done("theremin_solved_puzzle"));
		Left("university_inside_university_arts_room", 3.5f);
	}

	static bool Available(string action) {
		// Single throws unless exactly one action has this name. The action counts as available
		// only when its flag reads "true".
		return TAMCXML.SaveGameXML().Descendants("action").Single(a => a.Element("name").Value == action).Element("available").Value == "true";
	}
	// A story hotspot that runs its handler once its item is used on it.
	static void Spot(string action, string handler, float x, float y, GameObject parent = null) {
		// The object is named "hotspot_" plus the action, which is the name tests pass to Use.
		var h = Box("hotspot_" + action, x, y, parent).AddComponent<Hotspot>();
		h.myAction = action; h.resultAction = handler;
	}

	[Fact]
	public void TruckWindowClosesAfterRoachesCardboardAndTapeAndReturnsToTheGate() {
		Profile();
		var hud = TAMCXML.SaveGameXML().Root.Element("hud");
		// Slot 1 holds the bug spray and slot 2 the tape, so both items can be used.
		hud.Element("pos1").Value = "item_bugspray"; hud.Element("pos2").Value = "item_packing_tape";
		GameObject cardboard = null;
		Enter("houses_gate_truck_puzzle", () => {
			Boot.Add<PuzzleTruckManager>("PuzzleManager");
			foreach (var n in new[] { "tapes", "window", "cardboard_anim", "bug_anim", "bug2_anim", "bug3_anim", "bugspray" }) Sprite<tk2dSprite>(n).GetComponent<Renderer>().enabled = false;
			Boot.Add<ParticleSystem>("spray");
			Result("item_propeller_part");
			Spot("remove_roaches", "OnRemoveRoaches", -0.5f, 0.5f);
			Spot("tape_window", "OnTapeWindow", 0.5f, 0.5f);
			cardboard = Box("cardboard", 0, 0.5f);
			cardboard.AddComponent<HotspotClick>().resultMethod = "OnRemoveCardboard";
		});
		// The tape on the roaches is refused with "Not working". The spray then clears them and
		// makes the cardboard removable.
		Use("item_packing_tape", "hotspot_remove_roaches");
		Assert.Equal("Not working", Comment());
		Use("item_bugspray", "hotspot_remove_roaches");
		Assert.True(Available("remove_cardboard"));
		Host.Step(3);
		// A click hotspot starts its handler through "hotspot click".
		Host.Click(cardboard);
		Assert.True(Available("tape_window"));
		Host.Step(2);
		// The tape is used only after tape_window becomes available from the cardboard click.
		Use("item_packing_tape", "hotspot_tape_window");
		Host.Step(1.6f);
		// The blank panel is checked 1.6 s after taping; the item 2.5 s later.
		Assert.NotNull(GameObject.Find("zzone_back_blank"));
		Host.Step(2.5f);
		Given("item_propeller_part");
		// Solving this puzzle leaves scrabble_puzzle unset.
		Assert.False(Done("scrabble_puzzle"));
		Left("houses_gate", 3.5f);
	}

	void Tv() {
		Hear("tablet set log");
		Enter("houses_living_room_tv_puzzle", () => {
			Boot.Add<AudioSource>("PuzzleManager").gameObject.AddComponent<PuzzleTvManager>();
			foreach (var n in new[] { "tv_noise2", "tv_glitch1", "tv_glitch2", "tv_glitch3" }) Boot.Add<tk2dSprite>(n);
			Boot.Make("switch"); Boot.Make("glitches");
			// The knob is 0.4 wide around x 0.5, so clicks at x 0.4 and 0.6 land on its left and
			// right halves.
			Box("tv_knob", 0.5f, 0.3f, null, 0.4f).AddComponent<TvKnob>();
			Box("switch_main1", -0.5f, 0.3f).AddComponent<TvSwitch>();
		});
	}

	[Fact]
	public void TvKnobBackToZeroWithTheSwitchOnTwoShowsTheHint() {
		Profile();
		Tv();
		Host.Click(GameObject.Find("switch_main1"));
		// The switch is clicked once first. Then 19 left-half clicks and one right-half click
		// leave rot at 20.
		for (int i = 0; i < 19; i++) Host.Click(new Vector3(0.4f, 0.3f, 0));
		Host.Click(new Vector3(0.6f, 0.3f, 0));
		Assert.Equal(20f, GameObject.Find("tv_knob").GetComponent<TvKnob>().rot);
		// The first of two more left clicks does not solve; the second does.
		Host.Click(new Vector3(0.4f, 0.3f, 0));
		Assert.False(Done("tv_puzzle"));
		Host.Click(new Vector3(0.4f, 0.3f, 0));
		Assert.True(Done("tv_puzzle"));
		Assert.Equal("true", TAMCXML.SaveGameXML().Descendants("item").Single(i => i.Element("name").Value == "item_kerchief").Element("available").Value);
		// The solve logs 18 to the tablet. That is the only message heard.
		Assert.Equal(new[] { "tablet set log 18" }, heard);
		Left("video_tv_hint", 1.5f);
	}

	[Fact]
	public void TvSkip() {
		Profile();
		Tv();
		Skip();
		Assert.True(Done("tv_puzzle"));
		Left("video_tv_hint", 1.5f);
	}

	// ---- the globe
	[Fact]
	public void GlobeSolvesWhenTheLensHasFoundEveryListedCity() {
		Profile();
		TAMCXML.SaveGameXML().Root.Element("hud").Element("pos1").Value = "item_lens";
		GameObject lens = null;
		Enter("university_inside_deans_office_globe_puzzle", () => {
			var m = Boot.Add<PuzzleGlobeManager>("PuzzleManager");
			m.cities = new[] { "London", "Cairo" };
			for (int i = 0; i < 2; i++) {
				var city = Box("city_" + m.cities[i], i - 0.5f, 0.5f, null, 0.1f);
				// Trigger colliders let the lens register a city by overlap rather than by click.
				city.GetComponent<Collider>().isTrigger = true;
				city.AddComponent<PuzzleGlobeCity>().cityName = m.cities[i];
			}
			lens = Box("globe_lowpoly_lens", 0, -0.5f, null, 0.1f);
			// The lens starts hidden and unclickable until put_lens places it.
			lens.GetComponent<Collider>().enabled = lens.GetComponent<Renderer>().enabled = false;
			Spot("put_lens", "OnPutLens", -0.8f, -0.5f);
		});
		Use("item_lens", "hotspot_put_lens");
		Assert.True(lens.GetComponent<Collider>().enabled);
		// The lens visits London, empty space and London again, one step each. The repeat does not
		// count as a new city.
		foreach (var x in new[] { -0.5f, 0, -0.5f }) { lens.transform.position = new Vector3(x, 0.5f, 0); Host.Step(); }
		Assert.False(Done("globe_puzzle_solved"));
		// Cairo is the last listed city not yet found, so the next step solves.
		lens.transform.position = new Vector3(0.5f, 0.5f, 0);
		Host.Step();
		Assert.True(Done("globe_puzzle_solved"));
		Assert.Equal("Success message", Comment());
		Left("university_inside_deans_office", 1.5f, "chair");
	}

	// A puzzle screen with its close control.
	void Closable(string level, System.Action build) {
		// The close control is added after the level's own objects. It is a click hotspot sending
		// "puzzle close".
		Enter(level, () => { build(); Box("close", 1.2f, 0.8f).AddComponent<HotspotClick>().actionMessage = "puzzle close"; });
	}
	void Globe() {
		Closable("university_inside_deans_office_globe_puzzle", () => {
			Boot.Add<PuzzleGlobeManager>("PuzzleManager").cities = new[] { "London" };
			// The lens box keeps its default collider and renderer here; only putting the lens and
			// re-entering matter.
			Box("globe_lowpoly_lens", 0, -0.5f);
			Spot("put_lens", "OnPutLens", -0.8f, -0.5f);
		});
	}

	[Fact]
	public void GlobeLeftByItsCloseAndEnteredAgainOnceTheLensIsInOffersTheSkipThatSolvesIt() {
		Profile();
		TAMCXML.SaveGameXML().Root.Element("hud").Element("pos1").Value = "item_lens";
		Globe();
		Use("item_lens", "hotspot_put_lens");
		Host.Click(GameObject.Find("close"));
		Left("university_inside_deans_office", 1.5f, "chair");
		Globe();
		// After the lens was put in and the puzzle left by its close, the second entry has a skip
		// button.
		Assert.NotNull(GameObject.Find("skip_button"));
		Skip();
		Assert.True(Done("globe_puzzle_solved"));
		Left("university_inside_deans_office", 1.5f, "chair");
	}

	// ---- the go board
	[Fact]
	public void GoBoardSkipsOnlyOnceBothButtonSetsArePlacedAndAgainWhenLeftByItsCloseAndEnteredLater() {
		Profile();
		var hud = TAMCXML.SaveGameXML().Root.Element("hud");
		hud.Element("pos1").Value = "item_go_white"; hud.Element("pos2").Value = "item_go_black";
		// The same builder serves both entries, so the two scenes match.
		System.Action board = () => {
			Boot.Add<PuzzleGoManager>("PuzzleManager");
			Spot("set_white_buttons", "OnSetWhiteButtons", -0.5f, -0.5f);
			Spot("set_black_buttons", "OnSetBlackButtons", 0.5f, -0.5f);
		};
		Closable("swamp_go_puzzle", board);
		Use("item_go_white", "hotspot_set_white_buttons");
		// Skipping with only the white set placed leaves the puzzle unsolved, even 1.5 s later.
		Skip();
		Host.Step(1.5f);
		Assert.False(Done("go_puzzle_solved"));
		Use("item_go_black", "hotspot_set_black_buttons");
		Host.Click(GameObject.Find("close"));
		Left("swamp_cabin_inside", 1.5f);
		// Re-entered after both sets were placed and the panel closed, the skip now solves.
		Closable("swamp_go_puzzle", board);
		Skip();
		Assert.True(Done("go_puzzle_solved"));
		Left("swamp_cabin_inside", 1.5f);
	}

	// ---- the arcade bird game in hatch_arcade_puzzle
	// The game's world: the bird flaps along +x and the project's gravity, as the start sets it, pulls it
	// back along -x; totems come along -x, each a score gate with a killer part that bobs across the bird's line.
	GameObject Arcade(float kreatorX) {
		GameObject parrot = null;
		// Seeding Random fixes every random value the game draws, so totem timing and the test's
		// course repeat from run to run.
		Random.InitState(3);
		Enter("hatch_arcade_puzzle", () => {
			var pm = Boot.Add<PuzzleArcadeManager>("PuzzleManager");
			pm.joystickNeutral = Boot.Add<Renderer>("joystick_neutral").gameObject;
			pm.joystickMoved = Boot.Add<Renderer>("joystick_moved").gameObject;
			pm.joystickMoved.GetComponent<Renderer>().enabled = false;
			// The assets object is made inactive, so the totem and feather under it act only as
			// templates.
			var assets = Boot.Make("assets", null, false);
			var totem = Box("totem_stone", 0, 0, assets, 0.05f);
			totem.GetComponent<BoxCollider>().size = new Vector3(0.05f, 0.3f, 0.1f);
			totem.AddComponent<TotemManager>().hitRandomTime = 0.5f;
			// The killer part sits 0.6 below its totem's score gate and is marked to start down.
			var killer = Box("totem_down", 0, -0.6f, totem, 0.05f);
			var bob = killer.AddComponent<TotemBehaviour>();
			bob.tweenObject = killer; bob.isDown = true;
			foreach (var c in new[] { totem, killer }) c.GetComponent<Collider>().isTrigger = true;
			var gm = Boot.Add<FFGameManager>("FFGameManager");
			gm.tutorialDialog = Boot.Add<Renderer>("tutorial_dialog").gameObject;
			Boot.Add<tk2dTextMesh>("pointsText");
			var dialog = Boot.Add<FFDialogManager>("ffl_dialog");
			// Both dialogs start at x 3, away from the screen. The score dialog is later found at
			// the origin once shown.
			dialog.transform.position = new Vector3(3, 0, 0);
			dialog.scoreText = Boot.Add<tk2dTextMesh>("score_text", dialog.gameObject).gameObject;
			dialog.trophy = Boot.Add<tk2dSprite>("trophy", dialog.gameObject);
			dialog.trophy.gameObject.AddComponent<Renderer>().enabled = false;
			dialog.trophyParticle = Boot.Add<ParticleSystem>("trophy_particle", dialog.gameObject);
			Boot.Add<FFDialogManagerPause>("gui_pause").transform.position = new Vector3(3, 0, 0);
			var kreator = Boot.Add<Kreator>("kreator");
			// The creator sits at x 1.45 and is given the one totem template.
			kreator.transform.position = new Vector3(kreatorX, 0, 0);
			kreator.totems = new[] { totem };
			// The bird starts at x -0.58, the default height Fly holds it at.
			parrot = Box("parrot", -0.58f, 0, null, 0.05f);
			parrot.AddComponent<Rigidbody>();
			var bird = parrot.AddComponent<BirdManager>();
			bird.parrot = parrot; bird.speed = 1f; bird.featherDie = Boot.Make("feather_die", assets);
			// A large box 5 units back catches screen clicks without covering the game's own
			// objects.
			Box("arcade_screen", 0, 0, null, 3).transform.position = new Vector3(0, 0, 5);
		});
		return parrot;
	}
	// Plays for the given time: a click whenever the bird falls below the height keeps it flying there.
	static void Fly(GameObject parrot, float seconds, float height = -0.58f) {
		for (float end = Time.time + seconds; Time.time < end; ) {
			// A click comes only while the bird is below the height and not moving up along x. One
			// flap per fall keeps it near that line.
			if (parrot.transform.position.x < height && parrot.GetComponent<Rigidbody>().velocity.x <= 0) Host.Click(GameObject.Find("arcade_screen"));
			else Host.Step();
		}
	}

	[Fact]
	public void ArcadeClicksFlapTheBirdThroughTenTotemsAndSolveIt() {
		Profile();
		var parrot = Arcade(1.45f);
		float before = parrot.GetComponent<Rigidbody>().velocity.x;
		Host.Click(GameObject.Find("arcade_screen"));
		// The first click hides the tutorial and shows the moved joystick.
		Assert.False(GameObject.Find("tutorial_dialog").GetComponent<Renderer>().enabled);
		Assert.True(GameObject.Find("joystick_moved").GetComponent<Renderer>().enabled);
		// One flap of the bird's speed, though the click is also a touch, less the two frames' gravity.
		Assert.Equal(before + 1f + 2 * Physics.gravity.x * Host.deltaTime, parrot.GetComponent<Rigidbody>().velocity.x, 4);
		while (!Done("solve_arcade_puzzle") && Time.time < 80) Fly(parrot, 1f / 30);
		// Ten totems passed give ten points, which solves.
		Assert.Equal("10", GameObject.Find("pointsText").GetComponent<tk2dTextMesh>().text);
		Assert.True(TAMCXML.SaveGameXML().Descendants("item").Single(e => e.Element("name").Value == "item_rc_toy").Element("available").Value == "true");
		Assert.Equal("Success message", Comment());
		Left("hatch_living_room", 1.5f);
	}

	[Fact]
	public void ArcadeBirdFlownHigherIsHitAndShowsItsScoreThenTheSkipSolves() {
		Profile();
		var parrot = Arcade(1.45f);
		var bird = parrot.GetComponent<BirdManager>();
		// Flown higher, the bird meets the totems as their killer parts rise across its line.
		while (bird.state != BirdManager.ParrotState.Hit && Time.time < 60) Fly(parrot, 1f / 30, -0.38f);
		Assert.False(parrot.GetComponent<Renderer>().enabled);
		int points = GameObject.Find("FFGameManager").GetComponent<FFGameManager>().points;
		// Hit before the tenth totem, so the score is between 1 and 9.
		Assert.InRange(points, 1, 9);
		Host.Step(1.1f);
		var dialog = GameObject.Find("ffl_dialog");
		// 1.1 s after the hit, the score dialog is at the origin showing those points. Its trophy
		// stays hidden.
		Assert.Equal(Vector3.zero, dialog.transform.position);
		Assert.Equal(points.ToString(), GameObject.Find("score_text").GetComponent<tk2dTextMesh>().text);
		Assert.False(GameObject.Find("trophy").GetComponent<Renderer>().enabled);
		// The dialog's replay button.
		Messenger.Broadcast("hide ffl dialog");
		Host.Step(1.2f);
		// The replay resets everything. The dialog returns to x 3, the bird to Idle, points to 0,
		// and no totem stays active.
		Assert.Equal(new Vector3(3, 0, 0), dialog.transform.position);
		Assert.Equal(BirdManager.ParrotState.Idle, bird.state);
		Assert.Equal(0, GameObject.Find("FFGameManager").GetComponent<FFGameManager>().points);
		Assert.DoesNotContain(Object.FindObjectsOfType(typeof(TotemManager)), t => ((TotemManager)t).gameObject.activeInHierarchy);
		Skip();
		Assert.True(Done("solve_arcade_puzzle"));
		Left("hatch_living_room", 1.5f);
	}

	// ---- rocket flight (drivein_space_puzzle)
	// The flight: nav point 1 straight ahead of the start, then a sharp right turn onto a row of nav
	// points 2..9 and the exit; a wall lies beyond nav point 1, where a rocket too fast to turn flies on.
	RocketMove Rocket() {
		RocketMove rocket = null;
		Enter("drivein_space_puzzle", () => {
			Boot.Add<SpacePuzzleManager>("PuzzleManager");
			// All parts are placed relative to the rocket's start, so their offsets read as flight
			// distances.
			var start = new Vector3(-21.58f, 5.48f, -11.37f);
			System.Func<string, Vector3, Vector3, GameObject> part = (name, at, size) => {
				var g = Boot.Make(name);
				g.transform.position = start + at;
				g.AddComponent<BoxCollider>().size = size;
				return g;
			};
			var point = new Vector3(0.4f, 0.4f, 0.4f);
			part("nav_point_1", new Vector3(0, 0, 2), point);
			// Nav points 2 to 9 lie on a row at x 1 + 0.5 i, e.g. 2 for i = 2 and 5.5 for i = 9.
			// The exit is just past, at 5.6.
			for (int i = 2; i <= 9; i++) part("nav_point_" + i, new Vector3(1 + 0.5f * i, 0, 2), point);
			part("nav_point_exit", new Vector3(5.6f, 0, 2), point);
			// The wall is 3.4 ahead along z, 0.2 thick, and tagged spaceobstacle.
			part("space_wall", new Vector3(0, 0, 3.4f), new Vector3(3, 2, 0.2f)).tag = "spaceobstacle";
			Boot.Add<ParticleSystem>("rocket_explosion_particle");
			Boot.Add<Renderer>("space_instruction");
			Boot.Add<tk2dTextMesh>("count_down_numbers").gameObject.AddComponent<Renderer>();
			Box("space_screen", 0, 0, null, 3).transform.position = new Vector3(0, 0, 5);
			var r = part("rocket", Vector3.zero, new Vector3(0.2f, 0.2f, 0.2f));
			// Like the hook, a kinematic trigger rigidbody lets the rocket's overlaps fire while
			// it is moved.
			r.GetComponent<Collider>().isTrigger = true;
			r.AddComponent<Rigidbody>().isKinematic = true;
			r.AddComponent<TrailRenderer>();
			rocket = r.AddComponent<RocketMove>();
		});
		return rocket;
	}

	[Fact]
	public void RocketFlownSlowThroughTheTurnPassesTheNavPointsAndEndsTheGameAnObstacleResetsIt() {
		Profile();
		var rocket = Rocket();
		var explosion = GameObject.Find("rocket_explosion_particle");
		Host.Step(5.5f);
		// After 5.5 s the countdown shows "1".
		Assert.Equal("1", GameObject.Find("count_down_numbers").GetComponent<tk2dTextMesh>().text);
		// Left at full speed, it cannot turn at nav point 1 and meets the wall.
		while (explosion.transform.position == Vector3.zero && Time.time < 20) Host.Step();
		// Steps until the explosion leaves the origin. Its z within 3.2 to 3.6 of the start
		// brackets the 0.2 thick wall at 3.4.
		Assert.InRange(explosion.transform.position.z, -11.37f + 3.2f, -11.37f + 3.6f);
		// The crash resets the rocket to its start and nav counter 1, with nav point 1's collider
		// enabled again.
		Assert.Equal(new Vector3(-21.58f, 5.48f, -11.37f), rocket.transform.position);
		Assert.Equal(1, rocket.nav);
		Assert.True(GameObject.Find("nav_point_1").GetComponent<Collider>().enabled);
		// Held through the flight, the mouse keeps it slow enough to turn.
		Host.Press(GameObject.Find("space_screen"));
		while (!Done("solve_space_puzzle") && Time.time < 60) Host.Step();
		Host.Release();
		Assert.Equal(10, rocket.nav);
		// The solve sets location states: houses_main current, swamp_main locked.
		Assert.Equal("current", TAMCXML.GetLocationState("houses_main"));
		Assert.Equal("locked", TAMCXML.GetLocationState("swamp_main"));
		Assert.Equal("Success message", Comment());
		Left("video_game_ending", 1.5f);
	}

	[Fact]
	public void RocketSkipEndsTheGameToo() {
		Profile();
		Rocket();
		Skip();
		Assert.True(Done("solve_space_puzzle"));
		Left("video_game_ending", 1.5f);
	}

	// ---- wine rack (mansion_cellar_main, panel zzone_wines)
	static GameObject Bottle(string name, float x, float y, GameObject panel, bool shown) {
		var g = Box(name, x, y, panel, 0.3f);
		// A hidden bottle is also unclickable, since collider and renderer share the flag.
		g.GetComponent<Renderer>().enabled = g.GetComponent<Collider>().enabled = shown;
		// Bottles whose names end in "_b" get no PuzzleWineBottle, so clicks on them do nothing.
		if (!name.EndsWith("_b")) g.AddComponent<PuzzleWineBottle>();
		return g;
	}

	[Fact]
	public void WineRackBottlesFourFiveSixOpenThePassageAndABottlePressedTwiceUndoesItself() {
		Profile();
		TAMCXML.SaveGameXML().Root.Element("hud").Element("pos1").Value = "item_wine_bottle";
		GameObject caller = null;
		PuzzleWineManager rack = null;
		Enter("mansion_cellar_main", () => {
			Camera.main.gameObject.AddComponent<CameraZoom>();
			caller = Box("wine_rack", -1, 0.5f);
			var call = caller.AddComponent<ZZoneCall>();
			// dontCheck is set on the rack's caller.
			call.zzoneName = "zzone_wines"; call.dontCheck = true;
			Boot.Add<tk2dSpriteAnimator>("gabriella_large_talk");
			var panel = Boot.Make("zzone_wines");
			panel.transform.position = new Vector3(0, 3, 0);
			panel.AddComponent<ZZoneShow>();
			rack = Boot.Add<PuzzleWineManager>("PuzzleWineManager");
			for (int n = 1; n <= 9; n++) {
				// Bottles fill a 3 by 3 grid, column (n - 1) % 3 and row (n - 1) / 3. For example,
				// bottle 5 sits at (0, 0).
				float x = -0.4f + 0.4f * ((n - 1) % 3), y = 0.4f - 0.4f * ((n - 1) / 3);
				// Bottles 4, 5 and 6 start with "_a" hidden. Bottles 4 and 6 show "_c" instead,
				// and bottle 5 shows nothing.
				bool lit = n != 4 && n != 6 && n != 5;
				Bottle("wine_bottle" + n + "_a", x, y, panel, lit);
				Bottle("wine_bottle" + n + "_b", x, y, panel, false);
				Bottle("wine_bottle" + n + "_c", x, y, panel, n == 4 || n == 6);
			}
			Spot("put_wine_bottle", "OnPutWineBottle", 0, 0, panel);
			var fifth = GameObject.Find("wine_bottle5_a");
			// Bottle 5's "_a" gets sprite components on top of Box's.
			fifth.AddComponent<tk2dSprite>(); fifth.AddComponent<SpriteMan>();
			Boot.Add<tk2dSpriteAnimator>("secret_door_anim").gameObject.AddComponent<Renderer>().enabled = false;
		});
		Host.Click(caller);
		Host.Step(1);
		// Putting the wine bottle shows bottle 5's "_a".
		Use("item_wine_bottle", "hotspot_put_wine_bottle");
		Assert.True(GameObject.Find("wine_bottle5_a").GetComponent<Renderer>().enabled);
		System.Action<string> press = name => { Host.Click(GameObject.Find(name)); Host.Step(0.2f); };
		press("wine_bottle1_a");
		// wineState is read from index 1 so the nine values line up with bottles 1 to 9. Pressing
		// bottle 1 changes slots 1, 2 and 4.
		Assert.Equal("0 0 2 2 2 0 2 2 2", string.Join(" ", rack.wineState.Skip(1)));
		press("wine_bottle1_c");
		// Pressing bottle 1 again, now on its "_c", changes the same three slots back. Each press
		// toggles.
		Assert.Equal("2 2 2 0 2 0 2 2 2", string.Join(" ", rack.wineState.Skip(1)));
		press("wine_bottle4_c");
		press("wine_bottle5_c");
		// Pressing bottles 4 and 5 is not enough; bottle 6 completes the solve.
		Assert.False(Done("solve_wine_puzzle"));
		press("wine_bottle6_a");
		Assert.True(Done("solve_wine_puzzle"));
		// The solve also makes activate_passage available.
		Assert.True(TAMCXML.SaveGameXML().Descendants("action").Single(a => a.Element("name").Value == "activate_passage").Element("available").Value == "true");
		Assert.True(GameObject.Find("secret_door_anim").GetComponent<Renderer>().enabled);
		// The solve shows the secret door and plays its "mansion_secret_door" animation.
		Assert.True(GameObject.Find("secret_door_anim").GetComponent<tk2dSpriteAnimator>().playing == "mansion_secret_door");
		Host.Step(1);
		// One second later the wine panel's scale is zero.
		Assert.Equal(0, GameObject.Find("zzone_wines").transform.localScale.x, 3);
	}
}
