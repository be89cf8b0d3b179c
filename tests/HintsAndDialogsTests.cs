/*
 * Covers hints, skip, footsteps, comments, tooltips, dialogs, objectives, tablet logs, tutorials,
 * popcorn and result items. Play makes a profile and lets a prepare callback edit the live save
 * XML. Enter then builds the scene from a callback made of Sprite, Exit, Loose and Tutorials
 * calls. Record, Entry and Log find save elements by name or id, while Recorded and direct XML
 * reads check what the game wrote. Host.Click, Host.MoveTo and Host.Step drive input and simulated
 * seconds, so the step lengths set how far each timer has run when an assertion is made.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using Xunit;

// Issue 6: hints and skip, footsteps, comments and tooltips, dialogs, objectives, tablet logs,
// tutorials, popcorn and result items, each in a scene built as it holds them.
public class HintsAndDialogsTests : GameTest {
	/// <summary>
	/// Calls SaveGameXML on each use, so every edit and check goes to whatever document it returns
	/// at that moment.
	/// </summary>
	static XElement Save { get { return TAMCXML.SaveGameXML().Root; } }
	/// <summary>
	/// The child of list whose name element equals name. Single fails the test on none or
	/// duplicates.
	/// </summary>
	static XElement Entry(string list, string name) { return Save.Element(list).Elements().Single(e => e.Element("name").Value == name); }
	/// <summary>
	/// The tablet log whose id element holds the number as text, so Log(7) matches an id of 7.
	/// </summary>
	static XElement Log(int id) { return Save.Element("tabletlogs").Elements().Single(e => e.Element("id").Value == id + ""); }
	// A new profile's save, loaded and prepared as the story left it, then the level built as the scene holds it.
	void Play(string level, Action build = null, Action<XElement> prepare = null) {
		NewProfile();
		// prepare receives the root loaded after NewProfile and before Enter, so the scene starts
		// from the edited save.
		var save = Save;
		if (prepare != null) prepare(save);
		Enter(level, build);
	}

	static GameObject Find(string name) { return GameObject.Find(name); }
	/// <summary>
	/// Counts objects with exactly this name. The tests use it to show that a comment box, a
	/// tooltip or a tutorial exists only once.
	/// </summary>
	static int Count(string name) { return UnityEngine.Object.FindObjectsOfType(typeof(GameObject)).Count(g => g.name == name); }

	// A clickable sprite of the scene: collider, renderer, tk2d sprite and its fader.
	static GameObject Sprite(string name, float x, float y, GameObject parent = null, string tag = "Untagged", bool collider = true) {
		var g = Boot.Make(name, parent);
		g.tag = tag;
		g.transform.position = new Vector3(x, y, 0);
		// With collider false the object has nothing a click can land on, which fits parts the
		// test only looks at.
		if (collider) g.AddComponent<BoxCollider>().size = new Vector3(0.2f, 0.2f, 0.1f);
		g.AddComponent<Renderer>();
		g.AddComponent<tk2dSprite>();
		g.AddComponent<SpriteMan>();
		return g;
	}

	/// <summary>
	/// Sets unlocked to true on each named action. A name missing from the actions list makes
	/// Single throw.
	/// </summary>
	static void Record(XElement save, params string[] actions) {
		foreach (var a in actions) save.Element("actions").Elements().Single(e => e.Element("name").Value == a).Element("unlocked").Value = "true";
	}
	static bool Recorded(string action) { return TAMCXML.CheckAction(action); }

	// The scene's tutorial manager, holding the tutorial prefabs by id as its inspector does.
	static TutorialManager Tutorials() {
		var manager = Boot.Add<TutorialManager>("TutorialManager");
		// Tutorial prefabs tutorial0 to tutorial13 by id. The as cast leaves null where no prefab
		// loads.
		manager.tutorials = Enumerable.Range(0, 14).Select(i => Resources.Load("Tutorials/tutorial" + i) as GameObject).ToArray();
		return manager;
	}

	/// <summary>
	/// An exit sprite tagged znavigate at (x, 0.5) leading to zone. arrow picks the path_nav_
	/// marker the hint shows, so N gives path_nav_N.
	/// </summary>
	static ZoneNavigate Exit(string zone, float x, ZoneNavigate.HintNavigate arrow) {
		var exit = Sprite("exit_" + zone, x, 0.5f, null, "znavigate").AddComponent<ZoneNavigate>();
		exit.zoneName = zone;
		exit.hintNavigateChoice = arrow;
		return exit;
	}

	[Fact]
	public void ACommentShowsItsKeyInTheHudAndHidesWhileASecondIsIgnored() {
		Play("drivein_woods", () => Sprite("car_broke", 0, 0).AddComponent<CommentClick>());
		Host.Click(Find("car_broke"));
		var box = Find("comment_message_box");
		Assert.Equal("HUD_root", box.transform.parent.name);
		Assert.True(box.GetComponent<Renderer>().enabled);
		var text = Find("comment_message_box/comment_text").GetComponent<tk2dTextMesh>();
		Assert.Equal("Car broke", text.text);
		var comments = Find("SceneManager").GetComponent<CommentManager>();
		// A second comment while the first is showing is ignored: there is still one box, and it
		// keeps the first text.
		comments.DisplayComment("chocolate", 1);
		Host.Step();
		Assert.Equal(1, Count("comment_message_box"));
		Assert.Equal("Car broke", text.text);
		// By 3.4 s the box is gone and isCommentShowed is false. An unknown key then shows
		// no_comment_found.
		Host.Step(3.4f);
		Assert.Null(Find("comment_message_box"));
		Assert.False(comments.isCommentShowed);
		comments.DisplayComment("no_such_key", 1);
		Assert.Equal("no_comment_found", Find("comment_text").GetComponent<tk2dTextMesh>().text);
	}

	[Fact]
	public void ACopiedObjectWhoseNameIsNoKeyShowsNoCommentFoundAndItsBoxHides() {
		// The name car_broke (1) is looked up as it stands, finds no text and shows
		// no_comment_found.
		Play("drivein_woods", () => Sprite("car_broke (1)", 0, 0).AddComponent<CommentClick>());
		Host.Click(Find("car_broke (1)"));
		Assert.Equal("no_comment_found", Find("comment_message_box/comment_text").GetComponent<tk2dTextMesh>().text);
		Host.Step(3.4f);
		Assert.Null(Find("comment_message_box"));
		// Clicking again after the box has hidden shows exactly one new box.
		Host.Click(Find("car_broke (1)"));
		Assert.Equal(1, Count("comment_message_box"));
	}

	[Fact]
	public void OneTooltipShowsBesideTheHoveredExitOrInventoryItemSizedToItsText() {
		Play("drivein_woods", () => {
			Exit("drivein_main", 1, ZoneNavigate.HintNavigate.E);
			Exit("drivein_woods_tent", -1, ZoneNavigate.HintNavigate.W);
		}, save => save.Element("hud").Element("pos1").Value = "item_shank");
		// Hovering the exit at x 1 puts the tip at x 0.9, and the one at x -1 puts it at -0.9,
		// each 0.1 toward the centre. The backing tiled sprite is scaled to 2.25 by 0.43.
		Host.MoveTo(new Vector3(1, 0.5f, 0));
		var tip = Find("tooltip_text");
		Assert.Equal("Drivein main", tip.GetComponent<tk2dTextMesh>().text);
		Assert.Equal(new Vector3(0.9f, 0.5f, 0), tip.transform.position);
		Assert.Equal(new Vector3(15 * 0.15f, 0.43f, 1), tip.GetComponentInChildren<tk2dTiledSprite>().scale);
		Host.MoveTo(new Vector3(-1, 0.5f, 0));
		Assert.Equal(1, Count("tooltip_text"));
		tip = Find("tooltip_text");
		Assert.Equal("Drivein woods tent", tip.GetComponent<tk2dTextMesh>().text);
		Assert.Equal(new Vector3(-0.9f, 0.5f, 0), tip.transform.position);
		var item = Find("item_shank");
		// Inventory items are hovered through the GUI camera. Their tip keeps the item's x and z
		// at a fixed height of -0.65, and moving away from everything clears it.
		Host.MoveTo(item.transform.position, Find("GUICamera").GetComponent<Camera>());
		Assert.Equal(1, Count("tooltip_text"));
		Assert.Equal("Shank", Find("tooltip_text").GetComponent<tk2dTextMesh>().text);
		Assert.Equal(new Vector3(item.transform.position.x, -0.65f, item.transform.position.z), Find("tooltip_text").transform.position);
		Host.MoveTo(Vector3.zero);
		Assert.Null(Find("tooltip_text"));
	}

	[Fact]
	public void TalkingToTheGhostWalksTheDialogLinesAndHandsOutTheArchKey() {
		DialogManager dialog = null;
		Play("houses_main", () => {
			dialog = Sprite("DialogManager", 0, 0).AddComponent<DialogManager>();
			var family = Boot.Make("ghost_family");
			Sprite("family", 0.6f, 0, family);
			foreach (var part in new[] { "ghost_girl_head", "ghost_girl", "ghost_girl_eyes", "ghost_girl_eyebrows", "ghost_girl_right_arm_up", "ghost_girl_right_arm_down", "click_continue", "click_continue_text" })
				Sprite(part, -1.5f, 0.8f, family, "Untagged", false);
			Find("ghost_girl_head").AddComponent<tk2dSpriteAnimator>();
		}, save => Record(save, "put_doll_arm", "chapter4_started"));
		Assert.Equal(9, dialog.dialogCounter);
		Assert.Equal("ghost_girl_idle", Find("ghost_girl_head").GetComponent<tk2dSpriteAnimator>().playing);
		Assert.True(Find("click_continue").GetComponent<Renderer>().enabled);
		Assert.False(Find("map_button").GetComponent<Collider>().enabled);
		Host.Click(dialog.gameObject);
		Assert.Equal("Dialog line 9", Find("comment_text").GetComponent<tk2dTextMesh>().text);
		Assert.Equal("Dialogs/dialog9", Find("SFX").GetComponent<AudioSource>().clip.name);
		Assert.False(Find("click_continue").GetComponent<Renderer>().enabled);
		Host.Step(4);
		Assert.True(Recorded("dialog04_seen"));
		Assert.Equal("item_mansion_arch_key", InventoryManager.current.slotContent[1]);
		Assert.Equal("true", Entry("items", "item_mansion_arch_key").Element("available").Value);
		Assert.False(dialog.GetComponent<Collider>().enabled);
		Assert.False(Find("family").GetComponent<Collider>().enabled);
		Assert.True(Find("map_button").GetComponent<Collider>().enabled);
	}

	[Fact]
	public void AnObjectiveCallStartsItsObjectiveAndTheListShowsUpToSevenActive() {
		Play("drivein_woods", () => {
			var call = Sprite("objective_call", 0, 0).AddComponent<ObjectiveCall>();
			call.objectiveType = "objectives_dialog_add";
			call.objectiveID = 5;
		}, save => {
			// Objectives 7 to 11 are started beforehand so the list is full when the call adds
			// objective 5.
			foreach (var o in save.Element("objectives").Elements().Where(o => new[] { "7", "8", "9", "10", "11" }.Contains(o.Attribute("id").Value)))
				o.SetAttributeValue("started", "true");
		});
		Host.Click(Find("objective_call"));
		Assert.True(TAMCXML.GetObjectiveStart(5));
		Assert.Equal("Objective 5", Find("objectives_dialog_add_text").GetComponent<tk2dTextMesh>().text);
		Host.Step(0.6f);
		Assert.Equal(-1.5f, Find("objectives_dialog_add").transform.position.x);
		Assert.Equal("Objective 5", Find("objective1_text").GetComponent<tk2dTextMesh>().text);
		Assert.Equal("Objective 31", Find("objective7_text").GetComponent<tk2dTextMesh>().text);
		Assert.True(Find("objective7").GetComponent<Renderer>().enabled);
		Assert.Equal("", TAMCXML.MakeObjectivesList()[0]);
		Host.Step(3.5f);
		Assert.Equal(-2.2f, Find("objectives_dialog_add").transform.position.x);

		// Solving 5 through the objective message finishes it and moves Objective 7 to the top.
		// The seventh line and its bullet are hidden.
		Messenger<string, int>.Broadcast("objective", "objectives_dialog_solved", 5);
		Host.Step(0.3f);
		Assert.True(TAMCXML.GetObjectiveFinish(5));
		Assert.Equal("Objective 5", Find("objectives_dialog_solved_text").GetComponent<tk2dTextMesh>().text);
		Assert.Equal("Objective 7", Find("objective1_text").GetComponent<tk2dTextMesh>().text);
		Assert.False(Find("objective7").GetComponent<Renderer>().enabled);
		Assert.False(Find("objective7_bullet").GetComponent<Renderer>().enabled);
		// Clicking the call again leaves a finished objective finished rather than starting it
		// anew.
		Host.Click(Find("objective_call"));
		Assert.Equal("Objective 5", Find("objectives_dialog_solved_text").GetComponent<tk2dTextMesh>().text);
		Assert.False(TAMCXML.GetObjectiveStart(5) && !TAMCXML.GetObjectiveFinish(5));
		// With eight active, the first seven are listed.
		Messenger<string, int>.Broadcast("objective", "objectives_dialog_add", 12);
		Messenger<string, int>.Broadcast("objective", "objectives_dialog_add", 13);
		Host.Step(0.3f);
		Assert.Equal("Objective 13", Find("objective7_text").GetComponent<tk2dTextMesh>().text);
	}

	[Fact]
	public void PickingUpALogUnlocksAndShowsItAndTheTabletPagesByUnlockOrder() {
		Play("drivein_woods", () => {
			Tutorials();
			Sprite("log_pickup", 0, 0).AddComponent<tk2DTweenAlpha>().gameObject.AddComponent<ItemTablet>().itemTabletID = 39;
			Sprite("held_log_pickup", 0.5f, 0).AddComponent<tk2DTweenAlpha>().gameObject.AddComponent<ItemTablet>().itemTabletID = 7;
			Sprite("log_hidden_object", -0.5f, 0).AddComponent<HideLogObject>().itemTabletID = 7;
		}, save => {
			Record(save, "tutorial1", "tutorial2");
			Log(39).Element("collection").Value = "TabletLog5";
			Log(7).Element("logged").Value = "true";
			Log(7).Element("order").Value = "1";
			save.Element("currenttabletlog").Value = save.Element("currenttabletcount").Value = "1";
			save.Element("currenttabletlogid").Value = "7";
		});
		// Log 7 is already logged, so its pickup and its hidden object are expected hidden and
		// unclickable on entry.
		foreach (var held in new[] { "held_log_pickup", "log_hidden_object" }) {
			Assert.False(Find(held).GetComponent<Renderer>().enabled);
			Assert.False(Find(held).GetComponent<Collider>().enabled);
		}
		var tablet = Find("tablet").GetComponent<TabletManager>();
		Assert.Equal("Log 7", tablet.tempLogText.GetComponent<tk2dTextMesh>().text);
		// Picking up 39 logs it at the next order, 2, and makes it current. The page shows log39
		// from the TabletLog5 collection set before pickup, and the glow is gone within 1.2 s.
		Host.Click(Find("log_pickup"));
		Assert.Equal("true", Log(39).Element("logged").Value);
		Assert.Equal("2", Log(39).Element("order").Value);
		Assert.Equal("39", Save.Element("currenttabletlogid").Value);
		var page = tablet.tempLog.GetComponent<tk2dBaseSprite>();
		Assert.Equal("TabletLog5", page.Collection.name);
		Assert.Equal("log39", page.spriteName);
		Assert.Equal("Log 39", tablet.tempLogText.GetComponent<tk2dTextMesh>().text);
		Assert.True(tablet.tabletDisplayGlow.activeSelf);
		Host.Step(1.2f);
		Assert.False(tablet.tabletDisplayGlow.activeSelf);
		Assert.Null(Find("log_pickup"));

		// Opening the tablet moves it to y 0 within 0.6 s. Backward shows log 7 on TabletLog1, and
		// forward returns to 39.
		Host.Click(Find("tablet_button"));
		Host.Step(0.6f);
		Assert.Equal(0, tablet.transform.position.y);
		Assert.NotNull(Find("zzone_back_tablet"));
		Host.Click(Find("tablet_backward"));
		Assert.Equal("Log 7", tablet.tempLogText.GetComponent<tk2dTextMesh>().text);
		Assert.Equal("TabletLog1", page.Collection.name);
		Host.Click(Find("tablet_forward"));
		Assert.Equal("Log 39", tablet.tempLogText.GetComponent<tk2dTextMesh>().text);
		// The crew tab button sets crew to z 0.05 and log to z 0.5 and saves tab 2. In that tab,
		// backward leaves log 39 shown.
		Host.Click(Find("crew_button_back"));
		Assert.Equal(0.05f, Find("crew").transform.localPosition.z);
		Assert.Equal(0.5f, Find("log").transform.localPosition.z);
		Assert.Equal("2", Save.Element("currenttablettab").Value);
		Host.Click(Find("tablet_backward"));
		Assert.Equal("Log 39", tablet.tempLogText.GetComponent<tk2dTextMesh>().text);
		// Closing moves the tablet to y -3 by 1.1 s, removes its back zone and finishes objective
		// 1.
		Host.Click(Find("tablet_close"));
		Host.Step(1.1f);
		Assert.Equal(-3, tablet.transform.position.y);
		Assert.Null(Find("zzone_back_tablet"));
		Assert.True(TAMCXML.GetObjectiveFinish(1));
	}

	static GameObject Loose(string item, float x, float y) {
		// Instantiate names the copy with a (Clone) suffix. Renaming it back lets GameObject.Find
		// locate it by the item name.
		var g = UnityEngine.Object.Instantiate(Resources.Load("Items/" + item)) as GameObject;
		g.name = item;
		g.transform.position = new Vector3(x, y, 0);
		return g;
	}

	[Fact]
	public void AHintMarksALooseItemWithTheBatAndRechargesOverItsCooldown() {
		Play("drivein_woods", () => Loose("item_shank", 0.5f, 0.3f), save => Entry("items", "item_shank").Element("available").Value = "true");
		var hint = Find("hint_button");
		Host.Click(hint);
		// The item circle lands on the item's position, a bat path and a bat at z -3 appear, and
		// the hint button stops taking clicks.
		Assert.Equal(new Vector3(0.5f, 0.3f, 0), Find("hint_circle_item(Clone)").transform.position);
		Assert.NotNull(Find("BatPath(Clone)"));
		Assert.Equal(-3, Find("thebat_hint_anim(Clone)").transform.position.z);
		Assert.False(hint.GetComponent<Collider>().enabled);
		// After 9 s the charge bar is below its rest height of -0.79 and the bat is gone. The two
		// messages then clear the circle.
		Host.Step(9);
		Assert.True(Find("hint_clip_charge").transform.position.y < -0.79f);
		Assert.Null(Find("thebat_hint_anim(Clone)"));
		Messenger.Broadcast("destroy hint anim");
		Messenger.Broadcast("check hints");
		Host.Step();
		Assert.Null(Find("hint_circle_item(Clone)"));
		// At about 45 s in (9 + one frame + 36) the button is back on and the bar at rest, to one
		// decimal.
		Host.Step(36);
		Assert.True(hint.GetComponent<Collider>().enabled);
		Assert.Equal(-0.79f, Find("hint_clip_charge").transform.position.y, 1);

		// With every HO scene solved and the shank unavailable, the press shows Nothing to do and
		// the button stays on.
		foreach (var ho in Save.Element("ho_scenes").Elements()) ho.SetAttributeValue("solved", "true");
		Entry("items", "item_shank").Element("available").Value = "false";
		Host.Click(hint);
		Assert.Null(Find("hint_circle_item(Clone)"));
		Assert.Equal("Nothing to do", Find("comment_text").GetComponent<tk2dTextMesh>().text);
		Assert.True(hint.GetComponent<Collider>().enabled);
	}

	[Fact]
	public void AHintForAnInventoryItemRaisesTheHudThenCirclesTheItemAndItsHotspot() {
		Play("mansion_tower", () => Sprite("hotspot_untie_gab", -0.4f, 0.4f, null, "Hotspot").AddComponent<Hotspot>().myAction = "untie_gab", save => {
			save.Element("hud").Element("pos1").Value = "item_shank";
			Entry("actions", "untie_gab").Element("available").Value = "true";
		});
		// The first press only raises the HUD. By 0.2 s the circles sit on the shank in the HUD
		// and on the untie_gab hotspot, the bat shows and the cooldown is running.
		Host.Click(Find("hint_button"));
		Assert.Null(Find("hint_circle_item(Clone)"));
		Host.Step(0.2f);
		Assert.True(Find("HUD").GetComponent<HUD>().isHudUp);
		Assert.Equal(Find("item_shank").transform.position, Find("hint_circle_item(Clone)").transform.position);
		Assert.Equal(new Vector3(-0.4f, 0.4f, 0), Find("hint_circle_hotspot(Clone)").transform.position);
		Assert.NotNull(Find("thebat_hint_anim(Clone)"));
		Assert.True(HintManager.current.hintTimer > 0);
	}

	[Fact]
	public void AHintWithNothingHereShowsTheExitOnTheRouteOrTheMapAcrossAreas() {
		Play("drivein_woods", () => Exit("drivein_main", 0.8f, ZoneNavigate.HintNavigate.N));
		// With only a route to give, the press places the N arrow at the exit's x and leaves
		// hintTimer at 0.
		Host.Click(Find("hint_button"));
		Assert.Equal(new[] { "drivein_main" }, HintManager.hintPath);
		var arrow = Find("path_nav_N");
		Assert.Equal("path_nav", arrow.tag);
		Assert.Equal(0.8f, arrow.transform.position.x, 2);
		Assert.Equal(0, HintManager.current.hintTimer);

		// With gas_station_main opened and no exit in the scene, the first press empties the path.
		// The second lights the map particle at the drive-in teleport, opens the map by 0.6 s and
		// starts the cooldown.
		Save.Element("map").Element("gas_station_main").SetAttributeValue("access", "true");
		Enter("gas_station_pumps", () => Sprite("hotspot_pump_handle", -0.5f, 0.2f));
		Host.Click(Find("hint_button"));
		Assert.Empty(HintManager.hintPath);
		Host.Click(Find("hint_button"));
		var particle = Find("map_discover_particle");
		Assert.True(particle.GetComponent<ParticleSystem>().isPlaying);
		Assert.Equal(Find("teleport_drive_in").transform.position.x, particle.transform.position.x);
		Host.Step(0.6f);
		Assert.Equal(0, Find("Map").transform.position.y);
		Assert.NotNull(Find("zzone_back_map"));
		Assert.True(HintManager.current.hintTimer > 0);
	}

	[Fact]
	public void SkippingThePuzzleRecordsTheSkipAndSolvesIt() {
		Action build = () => Boot.Add<PuzzleSlingshotManager>("PuzzleSlingshotManager");
		Play("swamp_slingshot_puzzle", build, save => Record(save, "load_slingshot"));
		var skip = Find("skip_button");
		Assert.Null(Find("hint_button"));
		Assert.False(skip.GetComponent<Collider>().enabled);
		// The skip button starts off and takes clicks by 148 s. No hint button exists in this
		// puzzle scene.
		Host.Step(148);
		Assert.True(skip.GetComponent<Collider>().enabled);
		// Skipping writes skip 1 on the puzzle's timer, records the puzzle solved, opens
		// swamp_cabin_inside on the map and shows the success text.
		Host.Click(skip);
		Assert.Equal("1", Save.Element("puzzle_timers").Element("ach_swamp_slingshot_puzzle").Attribute("skip").Value);
		Assert.True(Recorded("slingshot_puzzle_solved"));
		Assert.Equal("true", Save.Element("map").Descendants("swamp_cabin_inside").Single().Attribute("access").Value);
		Assert.Equal("Success message", Find("comment_text").GetComponent<tk2dTextMesh>().text);
		// On re-entry the skip button is off again and skipTimer is running.
		Enter("swamp_slingshot_puzzle", build);
		Assert.False(Find("skip_button").GetComponent<Collider>().enabled);
		Assert.True(HintManager.current.skipTimer > 0);
	}

	[Fact]
	public void FootstepsMarkTheOpenExitsToAccessibleScenes() {
		Play("drivein_woods", () => {
			Exit("drivein_main", 0.8f, ZoneNavigate.HintNavigate.N);
			Exit("drivein_space_puzzle", -0.8f, ZoneNavigate.HintNavigate.W);
			// Of the three exits, only the one to drivein_main at x 0.8 is expected to get
			// footsteps. The tent exit is the one carrying a myAction.
			Exit("drivein_woods_tent", 0, ZoneNavigate.HintNavigate.S).myAction = "pathway_discovered";
		});
		Host.Click(Find("footstep_button"));
		var steps = UnityEngine.Object.FindObjectsOfType(typeof(GameObject)).Where(g => g.name == "footsteps").Cast<GameObject>().ToArray();
		Assert.Single(steps);
		Assert.Equal(0.8f, steps[0].transform.position.x, 2);
		Assert.False(Find("footstep_button").GetComponent<Collider>().enabled);
		// The footstep button is off while the steps show, and by 2.1 s it is back on and the
		// steps are gone.
		Host.Step(2.1f);
		Assert.True(Find("footstep_button").GetComponent<Collider>().enabled);
		Assert.Null(Find("footsteps"));
	}

	[Fact]
	public void TutorialsShowOnceAndTheTabletPickupAnimatesIntoTheHud() {
		Play("drivein_main", () => {
			Tutorials();
			Sprite("tutorial_blocker", 0, 0);
			Sprite("screen_blocker", 0, 0).GetComponent<Collider>().enabled = false;
			Sprite("tablet_fall", -1, 0.5f, null, "Untagged", false);
			var glow = Sprite("tablet_glow", -1, 0.5f);
			glow.AddComponent<AudioSource>().Play();
			glow.AddComponent<TabletPickup>();
			Sprite("dialog_blocker", 0, 0, null, "Untagged", false).AddComponent<BoxCollider>().enabled = false;
		}, save => { Record(save, "dialog01_seen"); Entry("actions", "firsttime").Element("unlocked").Value = "false"; });
		var dialog = HUDManager.current.tutorialDialog;
		HUDManager.current.TutorialDialogOpen();
		// Yes records showtutorial, closes the dialog and frees tutorial_blocker. tutorial1 then
		// shows once within 0.7 s and is recorded.
		Host.Click(Find("tutorial_yes"));
		Assert.True(Recorded("showtutorial"));
		Assert.False(dialog.activeSelf);
		Assert.False(Find("tutorial_blocker").GetComponent<Collider>().enabled);
		Host.Step(0.7f);
		Assert.Equal(1, Count("tutorial"));
		Assert.True(Recorded("tutorial1"));
		Host.Click(Find("tutorial"));
		Assert.Null(Find("tutorial"));
		// Asking for tutorial 1 again after it is recorded shows nothing.
		Messenger<int>.Broadcast("show tutorial", 1);
		Host.Step(0.7f);
		Assert.Null(Find("tutorial"));

		// Clicking the glow turns it off, stops its sound and enables the tablet button. By 2.5 s
		// the falling tablet is gone, the HUD tablet and its tutorial show, and the tablet is open
		// with one back zone.
		Host.Click(Find("tablet_glow"));
		Assert.False(Find("tablet_glow").GetComponent<Collider>().enabled);
		Assert.False(Find("tablet_glow").GetComponent<AudioSource>().isPlaying);
		Assert.True(Find("tablet_button").GetComponent<Collider>().enabled);
		Host.Step(2.5f);
		Assert.Null(Find("tablet_fall"));
		Assert.True(Find("tablet_sprite").GetComponent<Renderer>().enabled);
		Assert.NotNull(Find("tutorialTablet"));
		Assert.Equal(0, Find("tablet").transform.position.y);
		Assert.Equal(1, Count("zzone_back_tablet"));

		HUDManager.current.TutorialDialogOpen();
		// Answering no records every tutorial from 1 to 13.
		Host.Click(Find("tutorial_no"));
		Assert.True(Enumerable.Range(1, 13).All(i => Recorded("tutorial" + i)));
	}

	[Fact]
	public void APopcornIsRecordedAndCountedOnceInTheEditionsThatHaveIt() {
		Action build = () => {
			Sprite("popcorn3", 0, 0, null, "popcorn").AddComponent<Popcorn>();
			Sprite("popcorn7", 0.5f, 0, null, "popcorn").AddComponent<Popcorn>();
		};
		// popcorn7, already found in the save, is absent on entry. Clicking popcorn3 saves it as
		// found, drops its popcorn tag and removes it by 0.7 s.
		Play("drivein_woods", build, save => save.Element("popcorns").Element("popcorn7").Value = "true");
		Assert.Null(Find("popcorn7"));
		Host.Click(Find("popcorn3"));
		Assert.Equal("true", Save.Element("popcorns").Element("popcorn3").Value);
		Assert.Equal("Untagged", Find("popcorn3").tag);
		Host.Step(0.7f);
		Assert.Null(Find("popcorn3"));
		// The counter reads 2 of 50 after two finds. The box slides in to -1.5 and back to -2.2
		// after 3.5 s more.
		Assert.Equal("Popcorns found: 2/50", Find("popcorn_text").GetComponent<tk2dTextMesh>().text);
		Assert.Equal(-1.5f, Find("popcorn_box").transform.position.x);
		Host.Step(3.5f);
		Assert.Equal(-2.2f, Find("popcorn_box").transform.position.x);

		TAMCXML.gameEdition = "Standard Edition";
		Enter("drivein_woods", build);
		Assert.Null(Find("popcorn3"));
	}

	[Fact]
	public void AResultItemIsShownWithItsCaptionThenLandsInTheInventory() {
		Play("gas_station_inside_hotplate_puzzle", () => {
			var result = Boot.Add<ResultItem>("ResultItem");
			result.resultItemName = "item_tongs";
			result.transform.position = new Vector3(0.3f, 0.2f, 0);
			Sprite("result_item_holder", 0, 2, null, "Untagged", false);
			Sprite("result_item", 0, 2, null, "Untagged", false);
			Sprite("result_item_name", 0, 2, null, "Untagged", false).AddComponent<tk2dTextMesh>();
		});
		// The broadcast raises the holder to z -4.6 and captions the item Tongs. By 2.05 s the
		// item is on layer 8 at sorting order 1 and available. By 4.25 s it is in slot 1, the
		// result sprite has faded out and the item is back at order 0.
		Messenger.Broadcast("activate result item");
		Assert.Equal(new Vector3(0, 0, -4.6f), Find("result_item_holder").transform.position);
		Assert.Equal("Tongs", Find("result_item_name").GetComponent<tk2dTextMesh>().text);
		Assert.True(Find("result_item").GetComponent<Renderer>().enabled);
		Host.Step(2.05f);
		var item = Find("item_tongs");
		Assert.Equal(8, item.layer);
		Assert.Equal(1, item.GetComponent<tk2dBaseSprite>().SortingOrder);
		Assert.Equal("true", Entry("items", "item_tongs").Element("available").Value);
		Host.Step(2.2f);
		Assert.Equal("item_tongs", InventoryManager.current.slotContent[1]);
		Assert.Equal(0, Find("result_item").GetComponent<SpriteMan>().color.a);
		Assert.Equal(0, item.GetComponent<tk2dBaseSprite>().SortingOrder);
	}
}
