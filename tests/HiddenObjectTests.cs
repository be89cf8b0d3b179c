/*
 * Drives hidden-object and silhouette scenes on the engine host. Each test makes a profile with
 * Profile, edits the loaded save XML, then calls Enter with a static builder (TrashcanHO,
 * Airstream or Boxes) that puts the scene's objects together from Box, Sprite and Result.
 * Host.Click and Host.Step move input and simulated seconds forward. Assertions read back the save
 * XML through HoScene and Done, the live scene objects and the loaded level name. Save edits made
 * before Enter are in place when the scene starts, while edits made after it reach only the clicks
 * that follow them.
 */
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using Xunit;

// Hidden-object scenes, silhouettes and silhouette scenes, each scene built as it holds its objects.
public class HiddenObjectTests : GameTest {
	/// <summary>
	/// Makes a named object at (x, y, z) with a square box collider of side size and depth 0.1, so
	/// it has something a click at its position can land on. z defaults to 0 and size to 0.2.
	/// </summary>
	static GameObject Box(string name, float x, float y, float z = 0, float size = 0.2f) {
		var g = Boot.Make(name);
		g.transform.position = new Vector3(x, y, z);
		g.AddComponent<BoxCollider>().size = new Vector3(size, size, 0.1f);
		return g;
	}

	/// <summary>
	/// Makes a tk2d sprite whose sprite name equals the object name, with its renderer switched off
	/// at the start and a SpriteMan added. parent, when given, is passed on to Boot.Make.
	/// </summary>
	static GameObject Sprite(string name, GameObject parent = null) {
		var g = Boot.Make(name, parent);
		g.AddComponent<Renderer>().enabled = false;
		g.AddComponent<tk2dSprite>().spriteName = name;
		g.AddComponent<SpriteMan>();
		return g;
	}

	// The reward holder a scene shows when it is solved.
	static void Result(string item) {
		// resultItemName names the item that the tests later expect to be available in the save
		// once the scene is solved, for example item_bottle in the trashcan scene.
		var result = Boot.Add<ResultItem>("result_item_manager");
		result.resultItemName = item;
		Sprite("result_item_holder", result.gameObject);
		Sprite("result_item", result.gameObject);
		// The caption gets its own renderer, text mesh and SpriteMan but no tk2dSprite, unlike the
		// two sprites above it.
		var name = Boot.Make("result_item_name", result.gameObject);
		name.AddComponent<Renderer>();
		name.AddComponent<tk2dTextMesh>();
		name.AddComponent<SpriteMan>();
	}

	// A new profile with its save loaded, as a game going on holds it.
	void Profile() {
		NewProfile();
		// The returned document is dropped. The call is made only so that the new profile's save
		// is in place before Enter.
		TAMCXML.SaveGameXML();
	}

	/// <summary>
	/// Returns the ho_scene element whose name attribute equals level. Single throws on none or
	/// several, which fails the test. Tests set the solved and found attributes here to steer the
	/// game and read them back to check it.
	/// </summary>
	static XElement HoScene(string level) {
		return TAMCXML.SaveGameXML().Descendants("ho_scene").Single(h => h.Attribute("name").Value == level);
	}

	// The trashcan search scene: its manager, a background, three listed objects and the reward.
	static void TrashcanHO() {
		Boot.Add<HOManager>("HOManager");
		// The background collider is 2 by 2 around the origin at depth 1, so it spans x and y from
		// -1 to 1 and takes in every item position below.
		Box("ho_background", 0, 0, 1, 2).AddComponent<HOClickBG>();
		for (int i = 1; i <= 3; i++) {
			var item = Sprite("hidden_object_" + i);
			item.tag = "hoitem";
			// For i = 1, 2 and 3 this gives x = -0.6, 0 and 0.6, all at y 0.5, so the 0.2-wide
			// item colliders never overlap.
			item.transform.position = new Vector3(-1.2f + 0.6f * i, 0.5f, 0);
			item.AddComponent<BoxCollider>().size = new Vector3(0.2f, 0.2f, 0.1f);
			// hoName equals the object name, which the save holds as a child element of the
			// ho_scene: hidden_object_1, hidden_object_2 and hidden_object_3.
			item.AddComponent<ItemHO>().hoName = item.name;
		}
		Result("item_bottle");
	}

	/// <summary>
	/// Texts of the objects tagged holabel, in the order FindGameObjectsWithTag returns them. The
	/// collection test compares this order with Object 1, 2, 3.
	/// </summary>
	static string[] Labels() {
		return GameObject.FindGameObjectsWithTag("holabel").Select(l => l.GetComponent<tk2dTextMesh>().text).ToArray();
	}

	[Fact]
	public void AHoCallOpensItsSceneUnlessSolvedOrBlocked() {
		Profile();
		Enter("drivein_main", () => {
			var call = Box("hozone_trashcan", 0, 0.5f);
			call.tag = "hozone";
			call.AddComponent<HOCall>().hoZoneName = "drivein_trashcan_ho";
		});
		var hotspot = GameObject.Find("hozone_trashcan");
		// With the scene marked solved, this first click is expected to leave the level as it is.
		// The level check after the later 1.5 s step covers this click too.
		HoScene("drivein_trashcan_ho").SetAttributeValue("solved", "true");
		Host.Click(hotspot);
		// With an object tagged arc in the scene, the call for the now unsolved scene must not
		// load it either.
		var arc = Boot.Make("arc_item");
		arc.tag = "arc";
		HoScene("drivein_trashcan_ho").SetAttributeValue("solved", "false");
		Host.Click(hotspot);
		Host.Step(1.5f);
		Assert.Equal("drivein_main", Application.loadedLevelName);
		// Unity's Object.Destroy takes effect at the end of the frame, so one Step runs before the
		// click that needs the arc gone.
		Object.Destroy(arc);
		Host.Step();
		Host.Click(hotspot);
		// The call first shows fade_out_black, and the level changes only after the 1.1 s step.
		Assert.NotNull(GameObject.Find("fade_out_black"));
		Host.Step(1.1f);
		Assert.Equal("drivein_trashcan_ho", Application.loadedLevelName);
	}

	[Fact]
	public void PlayingAHoSceneCollectsTheListedObjectsAndReturnsToItsScene() {
		Profile();
		// hidden_object_1 is found before entry, so the scene starts without that object while its
		// label still lists Object 1 and a ho_stroke clone is present.
		HoScene("drivein_trashcan_ho").Element("hidden_object_1").SetAttributeValue("found", "true");
		Enter("drivein_trashcan_ho", TrashcanHO);
		Assert.Equal(new[] { "Object 1", "Object 2", "Object 3" }, Labels());
		Assert.Null(GameObject.Find("hidden_object_1"));
		Assert.NotNull(GameObject.Find("ho_stroke(Clone)"));
		Messenger.Broadcast("hud up pop"); // a second one in this visit, as an item pickup sends
		Host.Click(GameObject.Find("hidden_object_2"));
		// A found object switches its sprite to its name plus _full and spawns
		// found_ho_item_particle.
		Assert.Equal("hidden_object_2_full", GameObject.Find("hidden_object_2").GetComponent<tk2dSprite>().spriteName);
		Assert.NotNull(GameObject.Find("found_ho_item_particle"));
		Host.Step(1.2f);
		Host.Click(GameObject.Find("hidden_object_3"));
		// Finding the last listed object marks the scene solved at once. Every child element then
		// reads found, including hidden_object_1 set from the save.
		Assert.Equal("true", HoScene("drivein_trashcan_ho").Attribute("solved").Value);
		Assert.All(HoScene("drivein_trashcan_ho").Elements(), e => Assert.Equal("true", e.Attribute("found").Value));
		Assert.Null(GameObject.Find("HOHUDInventory"));
		// The reward is available in the save by 3 s after the last find, and drivein_main is
		// loaded again by 6.5 s (3 + 3.5).
		Host.Step(3);
		Assert.Equal("true", TAMCXML.SaveGameXML().Descendants("item").Single(i => i.Element("name").Value == "item_bottle").Element("available").Value);
		Host.Step(3.5f);
		Assert.Equal("drivein_main", Application.loadedLevelName);
	}

	[Fact]
	public void ClickingTheBackgroundTooFastBlocksTheObjectsForTwoSeconds() {
		Profile();
		Enter("drivein_trashcan_ho", TrashcanHO);
		while (Time.time % 1 < 0.55f) Host.Step();
		var background = GameObject.Find("ho_background");
		// Five background clicks with no Step between them count as too fast: a ho_warning object
		// and a tile-tagged object appear.
		for (int i = 0; i < 5; i++) Host.Click(background);
		Assert.NotNull(GameObject.Find("ho_warning"));
		Assert.NotNull(GameObject.FindGameObjectWithTag("tile"));
		// While blocked, a click on a listed object leaves its found attribute false.
		Host.Click(GameObject.Find("hidden_object_2"));
		Assert.Equal("false", HoScene("drivein_trashcan_ho").Element("hidden_object_2").Attribute("found").Value);
		// After 2 s the warning and the tile are gone, and the same click records the find.
		Host.Step(2);
		Assert.Null(GameObject.Find("ho_warning"));
		Assert.Null(GameObject.FindGameObjectWithTag("tile"));
		Host.Click(GameObject.Find("hidden_object_2"));
		Assert.Equal("true", HoScene("drivein_trashcan_ho").Element("hidden_object_2").Attribute("found").Value);
	}

	[Fact]
	public void TheTrashcanLidOpensAndCloses() {
		Profile();
		Enter("drivein_trashcan_ho", () => {
			// The cap gets its collider from Box, plus HOHelperManager and an animator.
			// open_collider starts with its collider off.
			Box("trashcan_cap", 0.5f, 0.3f).AddComponent<HOHelperManager>().gameObject.AddComponent<tk2dSpriteAnimator>();
			var open = Box("open_collider", 0.5f, 0.6f);
			open.AddComponent<HOHelperManager>();
			open.GetComponent<Collider>().enabled = false;
		});
		var cap = GameObject.Find("trashcan_cap");
		var open = GameObject.Find("open_collider");
		// Clicking the cap plays trashcan_cap_open and turns the cap's collider off. Clicking
		// open_collider then plays the close clip, turns the cap's collider back on and turns its
		// own off.
		Host.Click(cap);
		Assert.Equal("trashcan_cap_open", cap.GetComponent<tk2dSpriteAnimator>().playing);
		Assert.False(cap.GetComponent<Collider>().enabled);
		Host.Click(open);
		Assert.Equal("trashcan_cap_close", cap.GetComponent<tk2dSpriteAnimator>().playing);
		Assert.True(cap.GetComponent<Collider>().enabled);
		Assert.False(open.GetComponent<Collider>().enabled);
	}

	// A scene with a silhouette zone for the pike, its marker and the ladder it reveals.
	static void Airstream() {
		Boot.Add<SilhouetteManager>("SilhouetteManager");
		Boot.Add<TutorialManager>("TutorialManager");
		// With the zone's silAction already recorded in the save, the tests expect this marker to
		// be active once the scene has been entered.
		var marker = Boot.Add<tk2dSpriteAnimator>("silzone_marker", null, false).gameObject;
		var zone = Box("silzone_pike", -1.2f, -0.3f);
		zone.GetComponent<Collider>().enabled = false;
		var hotspot = zone.AddComponent<SilzoneHotspot>();
		hotspot.silzoneMarker = marker;
		// siluetToCall is both the silhouette that opens and the action the ladder's showAction
		// waits on, so solving it shows the ladder.
		hotspot.siluetToCall = "silhouette_pike";
		hotspot.silAction = "drivein_airstream_boxes_sho";
		var ladder = Boot.Add<ShowHideObject>("airstream_ladder");
		ladder.showAction = "silhouette_pike";
		ladder.gameObject.AddComponent<Renderer>();
	}

	/// <summary>
	/// True when TAMCXML reports the action recorded. Used for solved silhouettes, the box scene's
	/// action and seen tutorials.
	/// </summary>
	static bool Done(string action) { return TAMCXML.CheckAction(action); }

	[Fact]
	public void ASilhouetteZoneOpensItsSilhouetteAndTurningItToItsPoseSolvesIt() {
		Profile();
		// The zone's silAction is recorded before entry so the zone responds to the click.
		TAMCXML.SetAction("drivein_airstream_boxes_sho");
		Enter("drivein_airstream", Airstream);
		var zone = GameObject.Find("silzone_pike");
		Assert.True(GameObject.Find("silzone_marker").activeSelf);
		Host.Click(zone);
		Assert.NotNull(GameObject.Find("silhouette_pike"));
		// A y_plus turn undone by a y_minus turn leaves the silhouette unsolved. One x_minus turn
		// then reaches the pose this silhouette solves at.
		Host.Click(GameObject.Find("rotate_silhouette_y_plus"));
		Host.Step(1);
		Host.Click(GameObject.Find("rotate_silhouette_y_minus"));
		Host.Step(1);
		Assert.False(Done("silhouette_pike"));
		Host.Click(GameObject.Find("rotate_silhouette_x_minus"));
		Host.Step(1);
		Assert.True(Done("silhouette_pike"));
		// Solving turns the zone's collider off, shows the ladder and removes the silhouette
		// within 3 s.
		Assert.False(zone.GetComponent<Collider>().enabled);
		Assert.True(GameObject.Find("airstream_ladder").GetComponent<Renderer>().enabled);
		Host.Step(3);
		Assert.Null(GameObject.Find("silhouette_pike"));
	}

	[Fact]
	public void ASilhouetteClosedUnsolvedReopensItsZoneAndTheSkipSolvesIt() {
		Profile();
		TAMCXML.SetAction("drivein_airstream_boxes_sho");
		Enter("drivein_airstream", Airstream);
		var zone = GameObject.Find("silzone_pike");
		Host.Click(zone);
		// Closing without solving removes the silhouette within 1.5 s and turns the zone's
		// collider back on, so the zone can be clicked again.
		Host.Click(GameObject.Find("close_silhouette"));
		Host.Step(1.5f);
		Assert.Null(GameObject.Find("silhouette_pike"));
		Assert.True(zone.GetComponent<Collider>().enabled);
		Assert.False(Done("silhouette_pike"));
		Host.Click(zone);
		var skip = GameObject.Find("skip_button_silhouettes");
		// A skip click right after opening leaves the skip button in place.
		Host.Click(skip);
		Assert.NotNull(GameObject.Find("skip_button_silhouettes"));
		// Seven turns with under ten seconds of the countdown left offer the skip dialog.
		Host.Step(11);
		for (int i = 0; i < 7; i++) { Host.Click(GameObject.Find("rotate_silhouette_y_plus")); Host.Step(1); }
		Assert.True(HUDManager.current.siluetSkipDialog.activeSelf);
		// Three seconds later the skip button takes clicks. Confirming with siluet_skip_yes closes
		// the dialog, removes the button and records the silhouette solved.
		Host.Step(3);
		Assert.True(skip.GetComponent<Collider>().enabled);
		Host.Click(GameObject.Find("siluet_skip_yes"));
		Host.Step(1);
		Assert.False(HUDManager.current.siluetSkipDialog.activeSelf);
		Assert.Null(GameObject.Find("skip_button_silhouettes"));
		Assert.True(Done("silhouette_pike"));
	}

	// The boxes silhouette scene: four boxes, each with its silhouette zone, the finished sprites and
	// the tutorials it shows.
	static void Boxes() {
		Boot.Add<SilhouetteManager>("SilhouetteManager");
		var tutorials = Boot.Add<TutorialManager>("TutorialManager");
		// Loads tutorial0 to tutorial13 from Resources, indexed by id. Resources.Load gives null
		// where no prefab exists, and that null stays in the array.
		tutorials.tutorials = Enumerable.Range(0, 14).Select(i => (GameObject)Resources.Load("Tutorials/tutorial" + i)).ToArray();
		var manager = Boot.Add<SHOManager>("SHOManager");
		// The four box silhouettes are the conditions. finalCondition and shoCondition share the
		// scene's own action name, which the airstream tests record to make their zone respond.
		manager.shoCondition1 = "silhouette_box1";
		manager.shoCondition2 = "silhouette_box2";
		manager.shoCondition3 = "silhouette_box3";
		manager.shoCondition4 = "silhouette_box4";
		manager.finalCondition = manager.shoCondition = "drivein_airstream_boxes_sho";
		manager.resultAction = "OnSolveBoxes";
		manager.sceneToLoad = "drivein_airstream";
		Sprite("box_final");
		Sprite("fuel_final");
		// boxes_closed hides once drivein_airstream_boxes_sho is recorded.
		Boot.Add<ShowHideObject>("boxes_closed").hideAction = "drivein_airstream_boxes_sho";
		Result("item_fuel_canister");
		for (int i = 1; i <= 4; i++) {
			// Boxes sit at x -1.25, -1, -0.75 and -0.5 on y -0.4. Their zones stack at x 1.5 on y
			// -0.15, 0.1, 0.35 and 0.6.
			var box = Box("kutija" + i, -1.5f + 0.25f * i, -0.4f, 0, 0.2f);
			box.AddComponent<Animation>();
			box.AddComponent<PuzzleBox>().siluetToCall = "silhouette_box" + i;
			var zone = Box("silzone_box" + i, 1.5f, -0.4f + 0.25f * i).AddComponent<SilzoneHotspot>();
			zone.GetComponent<Collider>().enabled = false;
			zone.isSHO = true;
			zone.silzoneMarker = Boot.Make("silzone_box" + i + "_marker");
			zone.siluetToCall = "silhouette_box" + i;
			// Every zone's silAction is tutorial8, the action the box test finds recorded after
			// the first box opens.
			zone.silAction = "tutorial8";
		}
	}

	[Fact]
	public void ABoxPlaysOpenAndShowsItsSilhouetteAndTheBoxTutorialOnce() {
		Profile();
		Enter("drivein_airstream_boxes_sho", Boxes);
		var box = GameObject.Find("kutija1");
		// The kutija_open clip starts at speed 0, and a click sets it to 1 so the box plays open.
		Assert.Equal(0, box.GetComponent<Animation>()["kutija_open"].speed);
		Host.Click(box);
		Assert.Equal(1, box.GetComponent<Animation>()["kutija_open"].speed);
		Assert.NotNull(GameObject.Find("silhouette_box1"));
		Host.Step(1);
		Assert.NotNull(GameObject.Find("tutorial"));
		Assert.True(Done("tutorial8"));
		Host.Click(GameObject.Find("close_silhouette"));
		Host.Step(1.5f);
		// The second box still opens its silhouette, but with tutorial8 already recorded no
		// tutorial object shows.
		Host.Click(GameObject.Find("kutija2"));
		Host.Step(1);
		Assert.NotNull(GameObject.Find("silhouette_box2"));
		Assert.Null(GameObject.Find("tutorial"));
	}

	[Fact]
	public void SolvingEveryBoxSilhouetteSolvesTheSilhouetteScene() {
		Profile();
		Enter("drivein_airstream_boxes_sho", Boxes);
		// The SHO inventory holds an entry named after the scene's action.
		Assert.NotNull(GameObject.Find("SHOInventory/drivein_airstream_boxes_sho"));
		for (int i = 1; i <= 4; i++) {
			Host.Click(GameObject.Find("kutija" + i));
			// One x_minus turn solves each box silhouette, as with the pike. The 4 s step lets it
			// close before the next box is clicked.
			Host.Click(GameObject.Find("rotate_silhouette_x_minus"));
			Host.Step(4);
			Assert.True(Done("silhouette_box" + i));
		}
		// With all four conditions recorded, the scene's action is recorded and box_final is
		// shown.
		Assert.True(Done("drivein_airstream_boxes_sho"));
		Assert.True(GameObject.Find("box_final").GetComponent<Renderer>().enabled);
		Host.Step(5);
		// Five seconds later the scene's ach_ element holds a value, the SHO inventory is gone and
		// the fuel canister is available. drivein_airstream loads one second after that.
		Assert.NotEqual("", TAMCXML.SaveGameXML().Descendants("ach_drivein_airstream_boxes_sho").Single().Value);
		Assert.Null(GameObject.Find("SHOHUDInventory"));
		Assert.Equal("true", TAMCXML.SaveGameXML().Descendants("item").Single(i => i.Element("name").Value == "item_fuel_canister").Element("available").Value);
		Host.Step(1);
		Assert.Equal("drivein_airstream", Application.loadedLevelName);
	}
}
