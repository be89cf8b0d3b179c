using System;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using Xunit;

// Issue 6: hints and skip, footsteps, comments and tooltips, dialogs, objectives, tablet logs,
// tutorials, popcorn and result items, each in a scene built as it holds them.
public class HintsAndDialogsTests : GameTest {
	static XElement Save { get { return TAMCXML.SaveGameXML().Root; } }
	static XElement Entry(string list, string name) { return Save.Element(list).Elements().Single(e => e.Element("name").Value == name); }
	static XElement Log(int id) { return Save.Element("tabletlogs").Elements().Single(e => e.Element("id").Value == id + ""); }
	// A profile's save, prepared as the story left it, and the level built as the scene holds it.
	void Play(string level, Action build = null, Action<XElement> prepare = null) {
		NewProfile();
		var save = Save;
		if (prepare != null) prepare(save);
		Enter(level, build);
	}
	static GameObject Find(string name) { return GameObject.Find(name); }
	static int Count(string name) { return UnityEngine.Object.FindObjectsOfType(typeof(GameObject)).Count(g => g.name == name); }

	// A clickable sprite of the scene: collider, renderer, tk2d sprite and its fader.
	static GameObject Sprite(string name, float x, float y, GameObject parent = null, string tag = "Untagged", bool collider = true) {
		var g = Boot.Make(name, parent);
		g.tag = tag;
		g.transform.position = new Vector3(x, y, 0);
		if (collider) g.AddComponent<BoxCollider>().size = new Vector3(0.2f, 0.2f, 0.1f);
		g.AddComponent<Renderer>();
		g.AddComponent<tk2dSprite>();
		g.AddComponent<SpriteMan>();
		return g;
	}

	static void Record(XElement save, params string[] actions) {
		foreach (var a in actions) save.Element("actions").Elements().Single(e => e.Element("name").Value == a).Element("unlocked").Value = "true";
	}
	static bool Recorded(string action) { return TAMCXML.CheckAction(action); }

	// The scene's tutorial manager, holding the tutorial prefabs by id as its inspector does.
	static TutorialManager Tutorials() {
		var manager = Boot.Add<TutorialManager>("TutorialManager");
		manager.tutorials = Enumerable.Range(0, 14).Select(i => Resources.Load("Tutorials/tutorial" + i) as GameObject).ToArray();
		return manager;
	}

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
		comments.DisplayComment("chocolate", 1);
		Host.Step();
		Assert.Equal(1, Count("comment_message_box"));
		Assert.Equal("Car broke", text.text);
		Host.Step(3.4f);
		Assert.Null(Find("comment_message_box"));
		Assert.False(comments.isCommentShowed);
		comments.DisplayComment("no_such_key", 1);
		Assert.Equal("no_comment_found", Find("comment_text").GetComponent<tk2dTextMesh>().text);
	}

	[Fact]
	public void OneTooltipShowsBesideTheHoveredExitSizedToItsText() {
		Play("drivein_woods", () => {
			Exit("drivein_main", 1, ZoneNavigate.HintNavigate.E);
			Exit("drivein_woods_tent", -1, ZoneNavigate.HintNavigate.W);
		});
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

		Messenger<string, int>.Broadcast("objective", "objectives_dialog_solved", 5);
		Host.Step(0.3f);
		Assert.True(TAMCXML.GetObjectiveFinish(5));
		Assert.Equal("Objective 5", Find("objectives_dialog_solved_text").GetComponent<tk2dTextMesh>().text);
		Assert.Equal("Objective 7", Find("objective1_text").GetComponent<tk2dTextMesh>().text);
		Assert.False(Find("objective7").GetComponent<Renderer>().enabled);
		Assert.False(Find("objective7_bullet").GetComponent<Renderer>().enabled);
		Host.Click(Find("objective_call"));
		Assert.Equal("Objective 5", Find("objectives_dialog_solved_text").GetComponent<tk2dTextMesh>().text);
		Assert.False(TAMCXML.GetObjectiveStart(5) && !TAMCXML.GetObjectiveFinish(5));
	}

	[Fact]
	public void PickingUpALogUnlocksAndShowsItAndTheTabletPagesByUnlockOrder() {
		Play("drivein_woods", () => {
			Tutorials();
			Sprite("log_pickup", 0, 0).AddComponent<tk2DTweenAlpha>().gameObject.AddComponent<ItemTablet>().itemTabletID = 3;
			Sprite("held_log_pickup", 0.5f, 0).AddComponent<tk2DTweenAlpha>().gameObject.AddComponent<ItemTablet>().itemTabletID = 7;
			Sprite("log_hidden_object", -0.5f, 0).AddComponent<HideLogObject>().itemTabletID = 7;
		}, save => {
			Record(save, "tutorial1", "tutorial2");
			Log(3).Element("collection").Value = "TabletLog5";
			Log(7).Element("logged").Value = "true";
			Log(7).Element("order").Value = "1";
			save.Element("currenttabletlog").Value = save.Element("currenttabletcount").Value = "1";
			save.Element("currenttabletlogid").Value = "7";
		});
		foreach (var held in new[] { "held_log_pickup", "log_hidden_object" }) {
			Assert.False(Find(held).GetComponent<Renderer>().enabled);
			Assert.False(Find(held).GetComponent<Collider>().enabled);
		}
		var tablet = Find("tablet").GetComponent<TabletManager>();
		Assert.Equal("Log 7", tablet.tempLogText.GetComponent<tk2dTextMesh>().text);
		Host.Click(Find("log_pickup"));
		Assert.Equal("true", Log(3).Element("logged").Value);
		Assert.Equal("2", Log(3).Element("order").Value);
		Assert.Equal("3", Save.Element("currenttabletlogid").Value);
		var page = tablet.tempLog.GetComponent<tk2dBaseSprite>();
		Assert.Equal("TabletLog5", page.Collection.name);
		Assert.Equal("log3", page.spriteName);
		Assert.Equal("Log 3", tablet.tempLogText.GetComponent<tk2dTextMesh>().text);
		Assert.True(tablet.tabletDisplayGlow.activeSelf);
		Host.Step(1.2f);
		Assert.False(tablet.tabletDisplayGlow.activeSelf);
		Assert.Null(Find("log_pickup"));

		Messenger.Broadcast("tablet button backward");
		Assert.Equal("Log 7", tablet.tempLogText.GetComponent<tk2dTextMesh>().text);
		Assert.Equal("TabletLog1", page.Collection.name);
		Messenger.Broadcast("tablet button forward");
		Assert.Equal("Log 3", tablet.tempLogText.GetComponent<tk2dTextMesh>().text);
		tablet.SendMessage("DisplayTabCrew");
		Assert.Equal(0.05f, Find("crew").transform.localPosition.z);
		Assert.Equal(0.5f, Find("log").transform.localPosition.z);
		Assert.Equal("2", Save.Element("currenttablettab").Value);
		Messenger.Broadcast("tablet button backward");
		Assert.Equal("Log 3", tablet.tempLogText.GetComponent<tk2dTextMesh>().text);

		Host.Click(Find("tablet_button"));
		Host.Step(0.6f);
		Assert.Equal(0, tablet.transform.position.y);
		Assert.NotNull(Find("zzone_back_tablet"));
		Messenger.Broadcast("hide tablet");
		Host.Step(1.1f);
		Assert.Equal(-3, tablet.transform.position.y);
		Assert.Null(Find("zzone_back_tablet"));
		Assert.True(TAMCXML.GetObjectiveFinish(1));
	}
}
