/*
 * Checks where the hint button sends the player across scenes. Each test edits a new profile's
 * save XML and enters a scene with a single navigation exit. It then presses hint_button and reads
 * HintManager.hintPath and the path_nav arrow the press places at that exit.
 */
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using Xunit;

// Issue 3: an inventory item's available pair action names the scene of its hotspot, so a hint
// pressed elsewhere in the area walks the map tree there.
public class HintRouteTests : GameTest {
	[Fact]
	public void AHintForAHeldItemRoutesToItsPairActionsScene() {
		NewProfile();
		var save = TAMCXML.SaveGameXML().Root;
		// The wrench in the HUD's first slot and fasten_propeller made available give the hint a
		// held item with a pending pair action.
		save.Element("hud").Element("pos1").Value = "item_wrench";
		var action = save.Element("actions").Elements().Single(e => e.Element("name").Value == "fasten_propeller");
		action.Element("available").Value = "true";
		Enter("drivein_phonebooth", () => {
			var exit = Boot.Make("exit_drivein_main");
			exit.tag = "znavigate";
			exit.transform.position = new Vector3(0.8f, 0.5f, 0);
			exit.AddComponent<BoxCollider>().size = new Vector3(0.2f, 0.2f, 0.1f);
			var zone = exit.AddComponent<ZoneNavigate>();
			zone.zoneName = "drivein_main";
			zone.hintNavigateChoice = ZoneNavigate.HintNavigate.SE;
		});
		Host.Click(GameObject.Find("hint_button"));
		// The press fills the action's scene element with drivein_woods. The route goes through
		// drivein_main, the exit's zone, and the SE arrow sits at the exit's x of 0.8, to two
		// decimals.
		Assert.Equal("drivein_woods", action.Element("scene").Value);
		Assert.Equal(new[] { "drivein_main", "drivein_woods" }, HintManager.hintPath);
		Assert.Equal(0.8f, GameObject.Find("path_nav_SE").transform.position.x, 2);
	}

	[Fact]
	public void WhileTheLaunchPuzzleRunsEachHintPressPlansTheBunkerRouteFromHereAgain() {
		NewProfile();
		var save = TAMCXML.SaveGameXML().Root;
		// launch_puzzle_started unlocked and the three houses scenes opened on the map set up the
		// launch puzzle state for the route.
		save.Element("actions").Elements().Single(e => e.Element("name").Value == "launch_puzzle_started").Element("unlocked").Value = "true";
		foreach (var level in new[] { "houses_main", "houses_bunker_entrance", "houses_bunker_inside" })
			save.Element("map").Descendants(level).Single().SetAttributeValue("access", "true");
		Enter("houses_gate", () => {
			var exit = Boot.Make("exit_houses_main");
			exit.tag = "znavigate";
			exit.AddComponent<BoxCollider>();
			exit.AddComponent<ZoneNavigate>().zoneName = "houses_main";
		});
		// After the second press the path holds just the two bunker scenes, and a north arrow is
		// placed.
		Host.Click(GameObject.Find("hint_button"));
		Host.Click(GameObject.Find("hint_button"));
		Assert.Equal(new[] { "houses_bunker_entrance", "houses_bunker_inside" }, HintManager.hintPath);
		Assert.NotNull(GameObject.Find("path_nav_N"));
	}
}
