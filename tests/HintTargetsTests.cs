using System;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using Xunit;

// Issue 6, job 1: the hint targets of the current scene after items and hotspots (a puzzle, an HO zone,
// an SHO zone, a silhouette zone) and the cooldown by difficulty.
public class HintTargetsTests : GameTest {
	static XElement Save { get { return TAMCXML.SaveGameXML().Root; } }
	static XElement Action(string name) { return Save.Element("actions").Elements().Single(e => e.Element("name").Value == name); }
	static GameObject Find(string name) { return GameObject.Find(name); }

	// A new profile's save, loaded and prepared, then the level built as the scene holds it.
	void Play(string level, Action build, Action prepare = null) {
		NewProfile();
		TAMCXML.SaveGameXML();
		if (prepare != null) prepare();
		Enter(level, build);
	}

	// A zone trigger of the scene: a tagged collider.
	static GameObject Zone(string name, float x, float y, string tag) {
		var g = Boot.Make(name);
		g.tag = tag;
		g.transform.position = new Vector3(x, y, 0);
		g.AddComponent<BoxCollider>().size = new Vector3(0.2f, 0.2f, 0.1f);
		return g;
	}

	static Vector3 Marked() { return Find("hint_circle_hotspot(Clone)").transform.position; }

	[Fact]
	public void AtDifficulty1AHintMarksThePuzzleOfThisSceneAndRechargesOver90Seconds() {
		Play("gas_station_inside_cashregister", () => {
			Boot.Make("zzone_cashbox").transform.position = new Vector3(3, 0, 0);
			var call = Zone("zz_call", 0.2f, -0.3f, "zzone").AddComponent<ZZoneCall>();
			call.zzoneName = "zzone_cashbox";
			call.myAction = "cash_register_puzzle";
		}, () => {
			Find("MMenuManager").GetComponent<MMenuManager>().OnDifficultyChange(1);
			Action("cash_register_puzzle").Element("available").Value = "true";
		});
		var hint = Find("hint_button");
		Host.Click(hint);
		Assert.Equal(new Vector3(0.2f, -0.3f, 0), Marked());
		Assert.NotNull(Find("BatPath(Clone)"));
		Host.Step(50);
		Assert.False(hint.GetComponent<Collider>().enabled);
		Assert.Equal(-0.79f - 40 * 0.35f / 90, Find("hint_clip_charge").transform.position.y, 2);
		Host.Step(41);
		Assert.True(hint.GetComponent<Collider>().enabled);
		Assert.Equal(-0.79f, Find("hint_clip_charge").transform.position.y, 2);
	}

	[Fact]
	public void AHintMarksTheHoZoneThenTheShoZoneThenTheSilhouetteZoneOfThisScene() {
		Play("drivein_main", () => {
			Zone("hozone_trashcan", -0.6f, 0.2f, "hozone").AddComponent<HOCall>().hoZoneName = "drivein_trashcan_ho";
			Zone("exit_drivein_woods", 0.8f, 0.5f, "znavigate").AddComponent<ZoneNavigate>().zoneName = "drivein_woods";
		}, () => Action("intro_swamp_seen").Element("available").Value = "true");
		var hint = Find("hint_button");
		// The boat's route is shown and pressed through; once the boat is done, it holds back no HO hint.
		Host.Click(hint);
		Assert.Equal(new[] { "drivein_woods" }, HintManager.hintPath);
		Host.Click(hint);
		Assert.Empty(HintManager.hintPath);
		Action("intro_swamp_seen").Element("unlocked").Value = "true";
		Host.Click(hint);
		Assert.Equal(new Vector3(-0.6f, 0.2f, 0), Marked());

		foreach (var ho in Save.Element("ho_scenes").Elements()) ho.SetAttributeValue("solved", "true");
		Action("drivein_airstream_boxes_sho").Element("available").Value = "true";
		Action("silhouette_box1").Element("available").Value = "true";
		Host.Step(46);
		Enter("drivein_airstream", () => {
			Zone("shozone_boxes", 0.5f, 0.1f, "shozone").AddComponent<ZoneNavigate>().zoneName = "drivein_airstream_boxes_sho";
			Zone("silzone_box1", -0.3f, -0.4f, "silzone").AddComponent<SilzoneHotspot>().siluetToCall = "silhouette_box1";
		});
		Host.Click(Find("hint_button"));
		Assert.Equal(new Vector3(0.5f, 0.1f, 0), Marked());

		Action("drivein_airstream_boxes_sho").Element("unlocked").Value = "true";
		Messenger.Broadcast("destroy hint anim");
		Host.Step(46);
		Host.Click(Find("hint_button"));
		Assert.Equal(new Vector3(-0.3f, -0.4f, 0), Marked());
		Assert.Equal("silzone", Find("silzone_box1").tag);
		Assert.Empty(HintManager.hintPath);
	}
}
