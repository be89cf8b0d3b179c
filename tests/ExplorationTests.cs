/*
 * Drives the game's exploration scenes end to end. Each test starts a profile, seeds the save
 * through TAMCXML and enters a scene with Enter, whose optional callback adds the scene's own
 * objects. It then clicks, drops and steps time through Host and checks scene objects,
 * InventoryManager and the save. The helpers at the bottom build those objects: Sprite gives a
 * renderer and tk2dSprite, Box adds a position and collider, and Hotspot and WorldItem build on
 * them. The save is read two ways: the live document from TAMCXML.SaveGameXML, which Hud and Ho
 * edit in place, and Saved, which reloads the written file.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using Xunit;

public class ExplorationTests : GameTest {
	[Fact]
	public void EnteringASceneBuildsTheHudWithTheSavedInventoryAndSavesThePosition() {
		// The HUD slot is seeded before Enter so that the bar built for the scene reads item_shank
		// from pos1.
		NewProfile();
		TAMCXML.SaveGameXML().Root.Element("hud").Element("pos1").Value = "item_shank";
		Enter("drivein_woods");
		Assert.Equal("drivein_woods", TAMCXML.SaveGameXML().Root.Element("location").Element("position").Value);
		// Single fails unless exactly one Slot-tagged object has slot number 1. The item then
		// appears as that slot's first child, named after the item.
		var slot = GameObject.FindGameObjectsWithTag("Slot").Single(s => s.GetComponent<Slot>().slotNumber == 1);
		Assert.Equal("item_shank", slot.transform.GetChild(0).name);
		Assert.Equal("item_shank", InventoryManager.current.slotContent[1]);
		Assert.True(TAMCXML.GetObjectiveStart(31));
	}

	[Fact]
	public void EnteringAChapterSceneRecountsAchievementsTurnsOffSolvedZonesAndShowsTheChapterTitle() {
		Profile();
		// Seeds the save before entering: three puzzle actions, the trashcan HO scene marked
		// solved and use_winding_key. Achievement 1 is asserted afterwards.
		foreach (var puzzle in new[] { "computer_fix_puzzle", "cables_puzzle", "phonebooth_puzzle" }) TAMCXML.SetAction(puzzle);
		Ho("drivein_trashcan_ho").SetAttributeValue("solved", "true");
		TAMCXML.SetAction("use_winding_key");
		GameObject solved = null, open = null;
		Enter("university_main", () => {
			Box("hotspot_touch_letter", 0, 0.8f);
			Box("circle_screen1", 0.5f, 0.8f);
			// There are two HO zones linked by HOCall to HO scenes. One points at the scene marked
			// solved above, and its collider must end disabled. The other points at an unsolved
			// scene, and its collider must stay enabled.
			solved = Box("hozone_trashcan", -1, 0, 1, "hozone");
			solved.AddComponent<HOCall>().hoZoneName = "drivein_trashcan_ho";
			open = Box("hozone_sink", 1, 0, 1, "hozone");
			open.AddComponent<HOCall>().hoZoneName = "houses_kitchen_sink_ho";
		});
		Assert.True(TAMCXML.CheckAchievement("1"));
		Assert.False(solved.GetComponent<Collider>().enabled);
		Assert.True(open.GetComponent<Collider>().enabled);
		Assert.True(TAMCXML.CheckAction("chapter3_started"));
		Assert.Equal("hintableobject", GameObject.Find("circle_screen1").tag);
		Assert.NotNull(GameObject.Find("fade_in_black"));
		// The menu button is locked while the chapter title plays. It is unlocked after
		// Host.Step(6), once university_chapter_name exists.
		Assert.False(GameObject.Find("menu_button").GetComponent<Collider>().enabled);
		Host.Step(6);
		Assert.NotNull(GameObject.Find("university_chapter_name"));
		Assert.True(GameObject.Find("menu_button").GetComponent<Collider>().enabled);
		// Reading the file shows that chapter3_started was written to disk, not only set in the
		// live document.
		Assert.Equal("true", Action(Saved(), "chapter3_started").Element("unlocked").Value);
	}

	[Fact]
	public void ClickingAWorldItemFliesItIntoTheLowestFreeSlotAndSavesTheInventory() {
		Profile();
		// Slot 1 is taken, so the bottle must land in slot 2, the lowest free one.
		Hud(1, "item_shank");
		GameObject bottle = null;
		Enter("drivein_woods", () => {
			bottle = WorldItem("item_bottle", 0.5f, 0.5f);
			bottle.GetComponent<Item>().itemActionName = "bottle_picked";
		});
		Host.Click(bottle);
		// An object tagged arc exists while the item flies. It is gone after Host.Step(2), by
		// which time the bottle is parented to slot 2.
		Assert.NotNull(GameObject.FindWithTag("arc"));
		Host.Step(2);
		Assert.Null(GameObject.FindWithTag("arc"));
		Assert.Equal(SlotOf(2).transform, bottle.transform.parent);
		Assert.Equal(Item.State.Inventory, bottle.GetComponent<Item>().itemState);
		Assert.Equal("item_bottle", InventoryManager.current.slotContent[2]);
		var saved = Saved();
		Assert.Equal("item_bottle", saved.Root.Element("hud").Element("pos2").Value);
		// The itemActionName set in the callback is the action the pickup must record as unlocked
		// in the written save.
		Assert.Equal("true", Action(saved, "bottle_picked").Element("unlocked").Value);
	}

	[Fact]
	public void WithTheInventoryFullAClickedItemGetsNoSlot() {
		Profile();
		// Takes twenty item names from the save other than item_bottle. Filling pos1 to pos20 with
		// them leaves no free slot, and the bottle cannot already be listed.
		var names = TAMCXML.SaveGameXML().Root.Element("items").Elements("item").Select(i => i.Element("name").Value).Where(n => n != "item_bottle").Take(20).ToArray();
		for (int i = 0; i < 20; i++) Hud(i + 1, names[i]);
		GameObject bottle = null;
		Enter("drivein_woods", () => bottle = WorldItem("item_bottle", 0.5f, 0.5f));
		Host.Click(bottle);
		Host.Step(2);
		Assert.DoesNotContain("item_bottle", InventoryManager.current.slotContent);
		Assert.Equal(Item.State.World, bottle.GetComponent<Item>().itemState);
		// Casting to Vector2 drops z, so only the x and y the item was placed at are compared.
		Assert.Equal(new Vector2(0.5f, 0.5f), (Vector2)bottle.transform.position);
		Assert.Null(GameObject.FindWithTag("arc"));
		// Each of pos1 to pos20 in the written file must still hold the name it was seeded with,
		// in the same order.
		Assert.Equal(names, Enumerable.Range(1, 20).Select(n => Saved().Root.Element("hud").Element("pos" + n).Value));
	}

	[Fact]
	public void DroppingAnInventoryItemOnItsHotspotUsesItAndRunsTheHotspotsStoryHandler() {
		Profile();
		Hud(1, "item_car_keys");
		GameObject hotspot = null;
		Enter("drivein_woods", () => {
			hotspot = Hotspot("hotspot_item_car_keys", "use_item_car_keys", "OnCarUnlock");
			// The test later checks that car_unlock_anim plays carkeys and that door_car_open is
			// shown, so both are built here beside the hotspot.
			Sprite("car_unlock_anim").AddComponent<tk2dSpriteAnimator>();
			Sprite("door_car_open");
		});
		var keys = SlotOf(1).transform.GetChild(0).gameObject;
		Drop(keys, hotspot);
		Assert.True(TAMCXML.CheckAction("use_item_car_keys"));
		// Right after the drop, the menu button and the hotspot's collider are off. After
		// Host.Step(4) the menu button is back on.
		Assert.False(GameObject.Find("menu_button").GetComponent<Collider>().enabled);
		Assert.False(hotspot.GetComponent<Collider>().enabled);
		Host.Step(4);
		// Compared with == so that the Object overload applies: a destroyed item equals null even
		// though the reference remains.
		Assert.True(keys == null);
		Assert.True(GameObject.Find("door_car_open").GetComponent<Renderer>().enabled);
		Assert.Equal("carkeys", GameObject.Find("car_unlock_anim").GetComponent<tk2dSpriteAnimator>().playing);
		// Slot 1 now holds a different item object, item_car_keys_ignition, which the written save
		// also lists in pos1.
		Assert.Equal("item_car_keys_ignition", SlotOf(1).transform.GetChild(0).name);
		Assert.True(GameObject.Find("menu_button").GetComponent<Collider>().enabled);
		var saved = Saved();
		Assert.Equal("true", ItemIn(saved, "item_car_keys").Element("used").Value);
		Assert.Equal("item_car_keys_ignition", saved.Root.Element("hud").Element("pos1").Value);
	}

	[Fact]
	public void AnItemDroppedOnAnotherHotspotGoesBackToTheBarWithTheNotWorkingComment() {
		Profile();
		Hud(1, "item_car_keys");
		Hud(2, "item_bottle");
		GameObject hotspot = null;
		// The only hotspot expects put_bottle, so dropping the keys on it is a wrong use.
		Enter("drivein_woods", () => hotspot = Hotspot("hotspot_put_bottle", "put_bottle", "OnBottlePut"));
		var keys = SlotOf(1).transform.GetChild(0).gameObject;
		Drop(keys, hotspot);
		Assert.Equal("Not working", GameObject.Find("comment_message_box/comment_text").GetComponent<tk2dTextMesh>().text);
		// The bar reorders after the failed drop: the bottle moves to slot 1 and the keys come
		// back in slot 2, as slotContent entries 1 and 2 show.
		Assert.Equal(SlotOf(2).transform, keys.transform.parent);
		Assert.Equal(new[] { "item_bottle", "item_car_keys" }, InventoryManager.current.slotContent.Skip(1).Take(2));
		Assert.False(TAMCXML.CheckAction("put_bottle"));
		Assert.True(hotspot.GetComponent<Collider>().enabled);
		Host.Step(2);
		// The written save is read only after Host.Step(2), and by then pos2 must hold
		// item_car_keys.
		Assert.Equal("item_car_keys", Saved().Root.Element("hud").Element("pos2").Value);
	}

	[Fact]
	public void StoryActionsRunByHotspotNameByMessageAndByDirectCall() {
		Profile();
		// These actions and the registered cables puzzle scene are set up before entering, so the
		// handlers below start from them. The registration lets OnCablesFixed load
		// drivein_puzzle_cables at the end.
		TAMCXML.SetAction("put_cashregister_button");
		TAMCXML.SetAction("silhouette_hatchet");
		TAMCXML.SetAction("tractor_pushed");
		Register("drivein_puzzle_cables");
		Enter("drivein_woods", () => {
			// by Hotspot.resultAction, void handlers: recorded chain, sprites, tablet log, skip offer
			Sprite("hotspot_bottle_full").AddComponent<BoxCollider>().enabled = false;
			Box("hotspot_tank_open", -1.4f, 0.8f);
			Sprite("sprite_marionetta").AddComponent<tk2dSpriteAnimator>();
			Sprite("sprite_button_10").AddComponent<BoxCollider>().enabled = false;
			Sprite("hotspot_handle").AddComponent<BoxCollider>().enabled = false;
			// by message: a comment
			Box("chocolate", 1.2f, 0.8f).AddComponent<HotspotClick>().actionMessage = "peel chocolate";
			// by a direct call from the silhouette scene
			Box("siluet_detector", 1.4f, 0.4f);
			Sprite("obj");
			Sprite("hatchet");
			Boot.Make("hatchet_anim").AddComponent<Animation>();
			Boot.Make("wood_chop_particle").AddComponent<ParticleSystem>();
			Box("hotspot_rallanex40", -1.4f, 0.4f);
			// a coroutine handler: map, objectives and menu unlock
			Sprite("sprite_tirefix_down").AddComponent<SpriteMan>();
			Sprite("lug_wrench_anim").AddComponent<tk2dSpriteAnimator>();
			Sprite("dizalica");
		});
		var actions = Actions.current;
		// Three handlers run by name through Actions.OnDoResultAction, and their effects are
		// asserted together one Host.Step() later.
		foreach (var handler in new[] { "OnBottlePut", "OnWindingKey", "OnCashregisterButton" }) actions.OnDoResultAction(handler);
		Host.Step();
		Assert.True(GameObject.Find("hotspot_bottle_full").GetComponent<Collider>().enabled);
		Assert.False(GameObject.Find("hotspot_tank_open").GetComponent<Collider>().enabled);
		Assert.Equal("true", Action(TAMCXML.SaveGameXML(), "cut_bottle").Element("available").Value);
		Assert.Equal("marioneta_anim", GameObject.Find("sprite_marionetta").GetComponent<tk2dSpriteAnimator>().playing);
		Assert.True(GameObject.Find("tablet").GetComponent<TabletManager>().CheckTabletLog(9));
		Assert.True(GameObject.Find("skip_button").activeSelf);
		Assert.True(GameObject.Find("sprite_button_10").GetComponent<Collider>().enabled);
		Host.Click(GameObject.Find("chocolate"));
		Assert.True(TAMCXML.CheckAction("peel_chocolate"));
		Assert.Equal("Chocolate", GameObject.Find("comment_message_box/comment_text").GetComponent<tk2dTextMesh>().text);
		// The broadcast carries silhouette_hatchet, which was set as done above. Afterwards
		// hatchet shows, hotspot_rallanex40 is gone and item_rallanex40 is available.
		Messenger<string>.Broadcast("siluet solved", "silhouette_hatchet");
		Assert.True(GameObject.Find("hatchet").GetComponent<Renderer>().enabled);
		Assert.Null(GameObject.Find("hotspot_rallanex40"));
		Assert.Equal("true", ItemIn(TAMCXML.SaveGameXML(), "item_rallanex40").Element("available").Value);
		// The menu button is disabled first, so the final enabled check proves that OnCarLugWrench
		// turned it back on.
		Messenger.Broadcast("disable menu button");
		actions.OnDoResultAction("OnCarLugWrench");
		Host.Step(7.5f);
		Assert.Equal("unlocked", TAMCXML.GetLocationState("university_main"));
		Assert.True(TAMCXML.GetObjectiveStart(10) && TAMCXML.GetObjectiveFinish(7));
		// The last argument is a precision: y is compared with 0 at 3 decimal places.
		Assert.Equal(0f, GameObject.Find("Map").transform.position.y, 3);
		Assert.True(GameObject.Find("menu_button").GetComponent<Collider>().enabled);
		// a hand-off to a puzzle scene
		actions.OnDoResultAction("OnCablesFixed");
		Host.Step(1.2f);
		Assert.Equal("drivein_puzzle_cables", Application.loadedLevelName);
		Assert.Equal("true", Action(TAMCXML.SaveGameXML(), "cables_puzzle").Element("available").Value);
	}

	[Fact]
	public void TheHudBarTakesItsLayoutFromTheLevelNameScrollsAndLocksTheMenu() {
		Profile();
		// Fills pos1 to pos12 with the first twelve item names listed in the save.
		for (int i = 0; i < 12; i++) Hud(i + 1, TAMCXML.SaveGameXML().Root.Element("items").Elements("item").ElementAt(i).Element("name").Value);
		// The bar depends on the level entered. drivein_trashcan_ho gives HOHUDInventory and HO
		// mode. gas_station_shed_sho gives SHOHUDInventory without hud_move_right. drivein_woods
		// gives HUDInventory.
		Enter("drivein_trashcan_ho");
		Assert.True(GameObject.Find("HOHUDInventory") != null && GameObject.Find("HUDInventory") == null && HUDManager.isHoMode);
		Enter("gas_station_shed_sho");
		Assert.True(GameObject.Find("SHOHUDInventory") != null && GameObject.Find("HUDInventory") == null && GameObject.Find("hud_move_right") == null);
		Enter("drivein_woods");
		Assert.True(GameObject.Find("HUDInventory") != null && GameObject.Find("HOHUDInventory") == null && !HUDManager.isHoMode);
		var panel = GameObject.Find("inventory").transform;
		Host.Click(GameObject.Find("hud_move_right"));
		Host.Step(1);
		// One click right moves the inventory panel to x -0.2, and one click left brings it back
		// to 0.
		Assert.Equal(-0.2f, panel.position.x, 3);
		Host.Click(GameObject.Find("hud_move_left"));
		Host.Step(1);
		Assert.Equal(0f, panel.position.x, 3);
		Host.Click(GameObject.Find("menu_button"));
		Assert.True(GameObject.Find("menu_dialog") != null && GameObject.Find("zzone_back_menu") != null);
		Host.Click(GameObject.Find("resume_button"));
		Host.Step(1.5f);
		Assert.True(GameObject.Find("menu_dialog") == null && GameObject.Find("zzone_back_menu") == null);
		// The two broadcasts must switch the menu and map button colliders off together and on
		// together.
		Messenger.Broadcast("disable menu button");
		Assert.False(GameObject.Find("menu_button").GetComponent<Collider>().enabled || GameObject.Find("map_button").GetComponent<Collider>().enabled);
		Messenger.Broadcast("enable menu button");
		Assert.True(GameObject.Find("menu_button").GetComponent<Collider>().enabled && GameObject.Find("map_button").GetComponent<Collider>().enabled);
	}

	[Fact]
	public void StoryHotspotsSendTheirMessagesAndMoveSwitchAndShowSceneObjects() {
		Profile();
		// soil01 to soil03 are marked moved beforehand; only soil04 is moved by a click below.
		TAMCXML.SetAction("soil01_moved");
		TAMCXML.SetAction("soil02_moved");
		TAMCXML.SetAction("soil03_moved");
		Enter("drivein_woods", () => {
			var chair = Box("chair", -1.2f, 0.5f);
			chair.AddComponent<SpriteMan>();
			// The chair sends "chair move" on click. The test expects that to record chair_moved
			// and turn off the chair's collider.
			chair.AddComponent<HotspotClick>().actionMessage = "chair move";
			Sprite("chair_moved").AddComponent<SpriteMan>();
			var door = Box("drawer", -0.6f, 0.5f).AddComponent<HotspotClickEnable>();
			door.HotspotAudio = "drawer";
			door.objEnable = new[] { Sprite("drawer_open") };
			door.objDisable = new[] { door.gameObject };
			// After the click and Host.Step(1), soil04 must sit at local x 0.3 and soil04_moved
			// must be set.
			var soil = Box("soil04", 0, 0.5f).AddComponent<ItemClickMove>();
			soil.posX = 0.3f;
			soil.actionNameParameter = "soil04_moved";
			soil.resultActionName = "soil 4 moved";
			Boot.Add<FlowerPotManager>("flower_pot");
			// The office part starts with its collider off and is expected to be on once
			// soil04_moved is set.
			WorldItem("item_d_office_part_1", 1.2f, 0.5f).GetComponent<Collider>().enabled = false;
			Sprite("paper_note").AddComponent<ShowHideObject>().showAction = "soil04_moved";
			// soil_sparkle gets a ParticleSystem, a Renderer and an HOSparkle that hides on
			// soil04_moved. Both its renderer and its playing state are checked afterwards.
			Boot.Add<ParticleSystem>("soil_sparkle").gameObject.AddComponent<Renderer>().gameObject.AddComponent<HOSparkle>().hideAction = "soil04_moved";
			var hidden = Sprite("pot_dirt").AddComponent<HideRandomObject>();
			hidden.dependencyAction = "soil04_moved";
			hidden.actionToHide = true;
			// timeToShowHide is 1, which is why pot_dirt is checked only after a further
			// Host.Step(1).
			hidden.timeToShowHide = 1;
		});
		// Before any click, the note is waiting for soil04_moved and the sparkle still shows.
		Assert.False(GameObject.Find("paper_note").GetComponent<Renderer>().enabled);
		Assert.True(GameObject.Find("soil_sparkle").GetComponent<Renderer>().enabled);
		Host.Click(GameObject.Find("chair"));
		Assert.True(TAMCXML.CheckAction("chair_moved"));
		Assert.False(GameObject.Find("chair").GetComponent<Collider>().enabled);
		Host.Click(GameObject.Find("drawer"));
		Assert.True(GameObject.Find("drawer_open").GetComponent<Renderer>().enabled);
		Assert.False(GameObject.Find("drawer").GetComponent<Collider>().enabled);
		Host.Click(GameObject.Find("soil04"));
		Host.Step(1);
		Assert.Equal(0.3f, GameObject.Find("soil04").transform.localPosition.x, 3);
		Assert.True(TAMCXML.CheckAction("soil04_moved"));
		Assert.True(GameObject.Find("item_d_office_part_1").GetComponent<Collider>().enabled);
		Assert.True(GameObject.Find("paper_note").GetComponent<Renderer>().enabled);
		Assert.False(GameObject.Find("soil_sparkle").GetComponent<Renderer>().enabled || GameObject.Find("soil_sparkle").GetComponent<ParticleSystem>().isPlaying);
		Host.Step(1);
		Assert.False(GameObject.Find("pot_dirt").GetComponent<Renderer>().enabled);
	}

	[Fact]
	public void SceneDevicesRecordTheirStepAndSwitchTheirSprites() {
		Profile();
		// Seven story actions are marked done first. elevator_started is the one the lift-button
		// comment below relies on.
		foreach (var done in new[] { "silhouette_punchcard", "assemble_bomb", "activate_passage", "set_chloroform_ventilator", "send_gab_message", "solve_mindhunting_machine_puzzle", "elevator_started" })
			TAMCXML.SetAction(done);
		// Both video scenes are registered so the rc handle and the big button can load them
		// later.
		Register("video_lift_explosion");
		Register("video_wornoff_defeated");
		Enter("drivein_woods", () => {
			Box("hotspot_stairs_switch", -1, 0.5f).AddComponent<StairsButtonSwitch>();
			Box("button_fixed", -1.4f, 0.8f);
			Sprite("button_press").GetComponent<Renderer>().enabled = false;
			foreach (var name in new[] { "beam_left_final", "beam_right_final", "number_1287", "number_5549" }) Sprite(name).AddComponent<SpriteMan>();
			Box("number06", 0, 0.5f).AddComponent<VentButtonPress>().digit = 6;
			Sprite("number06_press");
			Sprite("mansion_gravy_monitor_fall").AddComponent<tk2dSpriteAnimator>();
			Box("rc_handle", 1, 0.5f).AddComponent<RCSwitch>();
			GameObject.Find("rc_handle").AddComponent<SpriteMan>();
			Sprite("handle_moved").AddComponent<SpriteMan>();
			// log_note is tied to tablet log 23, the entry the stairs switch records. It shows on
			// the first entry and is hidden on the second.
			Box("log_note", 1.4f, -0.5f).AddComponent<HideLogObject>().itemTabletID = 23;
			Box("lift_button", -0.4f, -0.5f).AddComponent<HotspotClick>().actionMessage = "ride elevator";
		});
		Assert.True(GameObject.Find("log_note").GetComponent<Renderer>().enabled);
		// After the ride, the lift button only comments and leaves the menu usable.
		Host.Click(GameObject.Find("lift_button"));
		Assert.Equal("Elevator", GameObject.Find("comment_message_box/comment_text").GetComponent<tk2dTextMesh>().text);
		Assert.True(GameObject.Find("menu_button").GetComponent<Collider>().enabled);
		Host.Click(GameObject.Find("hotspot_stairs_switch"));
		Assert.True(TAMCXML.CheckAction("activate_uv_lamps"));
		Assert.True(GameObject.Find("tablet").GetComponent<TabletManager>().CheckTabletLog(23));
		Assert.True(GameObject.Find("button_press").GetComponent<Renderer>().enabled);
		Assert.False(GameObject.Find("button_fixed").GetComponent<Collider>().enabled);
		// number06 carries digit 6. Its click must record activate_ventilator, finish objective 28
		// and play gravy_fall on the monitor.
		Host.Click(GameObject.Find("number06"));
		Assert.True(TAMCXML.CheckAction("activate_ventilator"));
		Assert.True(TAMCXML.GetObjectiveFinish(28));
		Assert.Equal("gravy_fall", GameObject.Find("mansion_gravy_monitor_fall").GetComponent<tk2dSpriteAnimator>().playing);
		Host.Click(GameObject.Find("rc_handle"));
		Assert.True(TAMCXML.CheckAction("activate_potassium_bomb"));
		// The rc handle must lose its tag once used.
		Assert.Equal("Untagged", GameObject.Find("rc_handle").tag);
		Host.Step(1.5f);
		Assert.Equal("video_lift_explosion", Application.loadedLevelName);
		// Re-entering rebuilds the scene. Log 23, recorded by the stairs switch above, now hides
		// the note.
		Enter("drivein_woods", () => {
			Box("log_note", 1.4f, -0.5f).AddComponent<HideLogObject>().itemTabletID = 23;
			Box("big_button", 0, 0.5f).AddComponent<SpriteMan>().gameObject.AddComponent<BigButtonPress>();
			Sprite("big_button_press").AddComponent<SpriteMan>();
		});
		Assert.False(GameObject.Find("log_note").GetComponent<Renderer>().enabled);
		Host.Click(GameObject.Find("big_button"));
		// The pressed sprite and the comment are checked after Host.Step(0.5f), and the video
		// scene only after a further Host.Step(3).
		Host.Step(0.5f);
		Assert.True(GameObject.Find("big_button_press").GetComponent<Renderer>().enabled);
		Assert.Equal("Here we go", GameObject.Find("comment_message_box/comment_text").GetComponent<tk2dTextMesh>().text);
		Assert.Equal("unlocked", TAMCXML.GetLocationState("mansion_cellar_main"));
		Host.Step(3);
		Assert.Equal("video_wornoff_defeated", Application.loadedLevelName);
	}

	[Fact]
	public void AnIdleSceneAnimationPlaysOnceAfterEachDelay() {
		Profile();
		Enter("drivein_woods", () => {
			var anim = Sprite("idle_anim");
			anim.GetComponent<Renderer>().enabled = false;
			anim.AddComponent<tk2dSpriteAnimator>();
			var manager = anim.AddComponent<AnimationManager>();
			// Setting both min and max to 10 fixes the delay, so the animation is due exactly at
			// Host.Step(10).
			manager.randomMin = manager.randomMax = 10;
			manager.animationName = "idle";
		});
		var shown = GameObject.Find("idle_anim").GetComponent<Renderer>();
		Assert.False(shown.enabled);
		Host.Step(10);
		Assert.True(shown.enabled);
		Assert.Equal("idle", GameObject.Find("idle_anim").GetComponent<tk2dSpriteAnimator>().playing);
		// The renderer is hidden by hand. Five more steps fall short of the next 10-step delay, so
		// it must stay hidden.
		shown.enabled = false;
		Host.Step(5);
		Assert.False(shown.enabled);
	}

	[Fact]
	public void ACloseUpZoneOpensOnItsTriggerClosesByItsButtonAndClosesItselfWhenDone() {
		Profile();
		GameObject trigger = null, panel = null;
		Enter("drivein_woods", () => {
			Camera.main.gameObject.AddComponent<CameraZoom>();
			trigger = Box("small_table", 1, 0.5f, 1, "zzone");
			var call = trigger.AddComponent<ZZoneCall>();
			call.zzoneName = "zzone_small_table";
			// The call's myAction matches the hint's. The test expects the zone to close itself
			// once that action is recorded.
			call.myAction = "pick_invisible_ink_hint";
			panel = Sprite("zzone_small_table");
			// (0, 5, 0) is the panel's rest position, where it must return after closing. Opening
			// brings it to (0, 0, -2).
			panel.transform.position = new Vector3(0, 5, 0);
			panel.AddComponent<ZZoneShow>();
			Box("zz_close", 0.8f, 0.6f, 0).AddComponent<ZZoneClose>();
			// SetParent with false keeps the close button's local offset (0.8, 0.6, 0), so the
			// button travels with the panel.
			GameObject.Find("zz_close").transform.SetParent(panel.transform, false);
			var hint = Box("invisible_ink_hint", 0, 0, 0, "Hotspot");
			hint.AddComponent<Hotspot>().myAction = "pick_invisible_ink_hint";
			hint.AddComponent<HotspotClick>().actionMessage = "pick invisible ink hint";
			hint.transform.SetParent(panel.transform, false);
			// A second closed panel at (0, -5, 0) checks that closing one zone leaves other
			// ZZoneShow objects where they were.
			Sprite("zzone_drawer").transform.position = new Vector3(0, -5, 0);
			GameObject.Find("zzone_drawer").AddComponent<ZZoneShow>();
		});
		Host.Click(trigger);
		Host.Step(1);
		Assert.Equal(new Vector3(0, 0, -2), panel.transform.position);
		Assert.NotNull(GameObject.Find("zzone_back"));
		Host.Click(GameObject.Find("zz_close"));
		Host.Step(1.5f);
		Assert.Equal(new Vector3(0, 5, 0), panel.transform.position);
		Assert.Equal(new Vector3(0, -5, 0), GameObject.Find("zzone_drawer").transform.position);
		Assert.Null(GameObject.Find("zzone_back"));
		// The second opening is closed by the hint's action instead of zz_close. After
		// Host.Step(3.5f) the panel is back at rest and the trigger's collider is off.
		Host.Click(trigger);
		Host.Step(1);
		Host.Click(GameObject.Find("invisible_ink_hint"));
		Assert.True(TAMCXML.CheckAction("pick_invisible_ink_hint"));
		Host.Step(3.5f);
		Assert.Equal(new Vector3(0, 5, 0), panel.transform.position);
		Assert.False(trigger.GetComponent<Collider>().enabled);
	}

	[Fact]
	public void AnExitSavesFadesAndLoadsItsSceneASecondLater() {
		Profile();
		Register("drivein_phonebooth");
		Register("drivein_airstream");
		Register("video_zoey");
		GameObject exit = null;
		Enter("drivein_woods", () => {
			exit = Box("zone_back", 1.4f, 0, 1, "znavigate");
			exit.AddComponent<ZoneNavigate>().zoneName = "drivein_phonebooth";
		});
		// bottle_picked is set after entering, so finding it unlocked in the written file proves
		// the exit saved before leaving.
		TAMCXML.SetAction("bottle_picked");
		// Press and Release are split so the hover state, glow and tooltip, can be checked before
		// the release starts the exit.
		Host.Press(exit);
		Assert.NotNull(GameObject.Find("sprite_back_glow"));
		Assert.Equal("Drivein phonebooth", GameObject.Find("tooltip_text").GetComponent<tk2dTextMesh>().text);
		Host.Release();
		Assert.NotNull(GameObject.Find("game_blocker"));
		Assert.NotNull(GameObject.Find("fade_out_black"));
		Assert.Equal("true", Action(Saved(), "bottle_picked").Element("unlocked").Value);
		Host.Step(1.2f);
		Assert.Equal("drivein_phonebooth", Application.loadedLevelName);
		Enter("drivein_woods", () => {
			// SwitchLocations also updates the map state: drivein_main becomes current after the
			// switch to drivein_airstream.
			var back = Box("zone_back", -1.4f, 0, 1, "znavigate").AddComponent<SwitchLocations>();
			back.prevLocation = "drivein_main";
			back.locationName = "drivein_main";
			back.sceneName = "drivein_airstream";
			Box("video_call", 1.4f, 0).AddComponent<VideoCall>().videoScene = "video_zoey";
		});
		Host.Click(GameObject.Find("zone_back"));
		Host.Step(1.2f);
		Assert.Equal("drivein_airstream", Application.loadedLevelName);
		Assert.Equal("current", TAMCXML.GetLocationState("drivein_main"));
		Enter("drivein_woods", () => Box("video_call", 1.4f, 0).AddComponent<VideoCall>().videoScene = "video_zoey");
		// A video call loads its scene at once, with no Host.Step in between.
		Host.Click(GameObject.Find("video_call"));
		Assert.Equal("video_zoey", Application.loadedLevelName);
	}

	[Fact]
	public void ClicksOnItemsExitsAndVideoCallsAreRefusedWhileAnArcOrCantgoObjectExists() {
		Profile();
		Enter("drivein_woods", () => {
			WorldItem("item_bottle", -1, 0.5f);
			Box("zone_phonebooth", 1.4f, 0, 1, "znavigate").AddComponent<ZoneNavigate>().zoneName = "drivein_phonebooth";
			Box("video_call", 0, 0.5f).AddComponent<VideoCall>().videoScene = "video_zoey";
			// While an object tagged arc exists, the three clicks below must have no effect.
			Boot.Make("Arc Parent item_shank").tag = "arc";
		});
		Host.Click(GameObject.Find("item_bottle"));
		Host.Click(GameObject.Find("zone_phonebooth"));
		Host.Click(GameObject.Find("video_call"));
		Host.Step(1.5f);
		Assert.Equal("drivein_woods", Application.loadedLevelName);
		Assert.Null(GameObject.Find("game_blocker"));
		Assert.DoesNotContain("item_bottle", InventoryManager.current.slotContent);
		Assert.True(GameObject.Find("video_call").GetComponent<Collider>().enabled);
		// Retagged cantgo, the same object must still block the exit.
		GameObject.Find("Arc Parent item_shank").tag = "cantgo";
		Host.Click(GameObject.Find("zone_phonebooth"));
		Host.Step(1.5f);
		Assert.Equal("drivein_woods", Application.loadedLevelName);
	}

	[Fact]
	public void TheSmolaClickHotspotPicksItUpAndRecordsGetSmolaThatTheTractorNeeds() {
		Profile();
		// resultMethod OnGetSmola is the only setup, and the empty bar must put item_smola in slot
		// 1.
		Enter("gas_station_bridge", () => Box("hotspot_smola", 0.5f, 0.5f, 0).AddComponent<HotspotClick>().resultMethod = "OnGetSmola");
		Host.Click(GameObject.Find("hotspot_smola"));
		Host.Step(2);
		Assert.Equal("item_smola", InventoryManager.current.slotContent[1]);
		Assert.True(TAMCXML.CheckAction("get_smola"));
	}

	[Fact]
	public void TheMapOpensAndTravelsToAnUnlockedLocationOnly() {
		Profile();
		// pathway_main is unlocked and university_main is locked, so the pathway is the travel
		// target expected to work.
		TAMCXML.SaveLocationState("pathway_main", "unlocked");
		TAMCXML.SaveLocationState("university_main", "locked");
		Register("pathway_main");
		Enter("drivein_woods");
		var map = GameObject.Find("Map");
		// The lock sprite shows for the locked university, and the pathway cloud object is
		// inactive.
		Assert.True(GameObject.Find("lock_university").GetComponent<Renderer>().enabled);
		Assert.False(map.GetComponent<MapManager>().cloudPathWay.activeSelf);
		Host.Click(GameObject.Find("map_button"));
		Host.Step(1);
		// The map slides to y 0 when open and back to y -3 after map_close.
		Assert.Equal(0f, map.transform.position.y, 3);
		Assert.NotNull(GameObject.Find("zzone_back_map"));
		// Neither the locked university nor the swamp takes the player anywhere.
		Host.Click(GameObject.Find("teleport_university"));
		Host.Click(GameObject.Find("teleport_swamp"));
		Host.Step(1.5f);
		Assert.Equal("drivein_woods", Application.loadedLevelName);
		Assert.Equal("locked", TAMCXML.GetLocationState("university_main"));
		Host.Click(GameObject.Find("map_close"));
		Host.Step(1.5f);
		Assert.Equal(-3f, map.transform.position.y, 3);
		Assert.Null(GameObject.Find("zzone_back_map"));
		Host.Click(GameObject.Find("map_button"));
		Host.Step(1);
		Host.Click(GameObject.Find("teleport_pathway"));
		Host.Step(1.5f);
		Assert.Equal("pathway_main", Application.loadedLevelName);
		// Travelling marks the old location unlocked and the new one current, and moves the pin
		// onto the chosen teleport.
		Assert.Equal("unlocked", TAMCXML.GetLocationState("drivein_main"));
		Assert.Equal("current", TAMCXML.GetLocationState("pathway_main"));
		Assert.Equal(GameObject.Find("teleport_pathway").transform.position, GameObject.Find("pin").transform.position);
		TAMCXML.SaveLocationState("houses_main", "unlocked");
		// After houses_main is unlocked in the save, the broadcast refreshes the map. Travel there
		// lands on video_houses_intro, which is registered for this.
		Messenger<string>.Broadcast("update xml states", "houses_main");
		Register("video_houses_intro");
		Host.Click(GameObject.Find("map_button"));
		Host.Step(1);
		Host.Click(GameObject.Find("teleport_houses"));
		Host.Step(1.5f);
		Assert.Equal("video_houses_intro", Application.loadedLevelName);
		Assert.Equal("unlocked", TAMCXML.GetLocationState("pathway_main"));
		Assert.Equal("current", TAMCXML.GetLocationState("houses_main"));
	}

	[Fact]
	public void UnlockingAndDiscoveringLocationsUpdateTheSaveAndTheMap() {
		Profile();
		TAMCXML.SaveLocationState("university_main", "locked");
		// With video_wailand_seen and chapter3_started set, entering university_main below is
		// expected to unlock houses_main and clear its map cloud.
		TAMCXML.SetAction("video_wailand_seen");
		TAMCXML.SetAction("chapter3_started");
		Enter("drivein_woods");
		// The broadcast changes the saved state at once, but the lock sprite is hidden only after
		// Host.Step(1.2f).
		Messenger<string>.Broadcast("unlock location", "university_main");
		Assert.Equal("unlocked", TAMCXML.GetLocationState("university_main"));
		Host.Step(1.2f);
		Assert.False(GameObject.Find("lock_university").GetComponent<Renderer>().enabled);
		Enter("university_main", () => Box("hotspot_touch_letter", 0, 0.8f));
		Host.Step(4);
		Assert.Equal("unlocked", TAMCXML.GetLocationState("houses_main"));
		Assert.Equal("black_clouds_clear", GameObject.Find("Map").GetComponent<MapManager>().cloudHouses.GetComponent<Animation>().playing);
		Assert.False(GameObject.Find("Map").GetComponent<MapManager>().cloudHouses.activeSelf);
	}

	void Profile() {
		NewProfile();
		TAMCXML.SaveGameXML();
	}

	// A level that the test loads later by the game's own means, holding what every scene holds.
	static void Register(string level) {
		Host.Scenes[level] = () => {
			Boot.MainCamera();
			Boot.Add<SceneManager>("SceneManager").gameObject.AddComponent<CommentManager>();
		};
	}

	/// <summary>
	/// Loads the file from disk on every call, so it shows what the game has written rather than
	/// the live document.
	/// </summary>
	static XDocument Saved() { return XDocument.Load(TAMCXML.filepath); }
	/// <summary>
	/// Edits the live save document in place, so a scene entered afterwards reads the new pos
	/// value.
	/// </summary>
	static void Hud(int n, string item) { TAMCXML.SaveGameXML().Root.Element("hud").Element("pos" + n).Value = item; }
	/// <summary>
	/// Single throws if the name is missing or listed twice, which fails the calling test.
	/// </summary>
	static XElement Ho(string name) { return TAMCXML.SaveGameXML().Descendants("ho_scene").Single(h => h.Attribute("name").Value == name); }
	static XElement Action(XDocument d, string name) { return d.Descendants("action").Single(a => a.Element("name").Value == name); }
	static XElement ItemIn(XDocument d, string name) { return d.Descendants("item").Single(a => a.Element("name").Value == name); }
	static GameObject SlotOf(int n) { return GameObject.FindGameObjectsWithTag("Slot").Single(s => s.GetComponent<Slot>().slotNumber == n); }

	// A scene object with a collider, at z 1 behind the HUD unless told otherwise.
	static GameObject Box(string name, float x, float y, float z = 1, string tag = null) {
		var g = Sprite(name);
		g.transform.position = new Vector3(x, y, z);
		g.AddComponent<BoxCollider>().size = new Vector3(0.3f, 0.3f, 0.1f);
		if (tag != null) g.tag = tag;
		return g;
	}

	static GameObject Sprite(string name) {
		var g = Boot.Make(name);
		g.AddComponent<Renderer>();
		g.AddComponent<tk2dSprite>();
		return g;
	}

	static GameObject WorldItem(string name, float x, float y) {
		// Clones the item prefab from Resources/Items and renames it to the bare item name.
		// GameObject.Find and the slotContent checks look the item up by that name.
		var g = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Items/" + name));
		g.name = name;
		g.transform.position = new Vector3(x, y, 1);
		return g;
	}

	static GameObject Hotspot(string name, string action, string result) {
		var g = Box(name, 0, 0.6f, 1, "Hotspot");
		var h = g.AddComponent<Hotspot>();
		h.myAction = action;
		h.resultAction = result;
		return g;
	}

	// Lifts an item out of its slot, carries it over the target and drops it there.
	static void Drop(GameObject item, GameObject target) {
		Host.Click(item);
		Host.MoveTo(target.transform.position);
		Host.Click(item);
	}
}
