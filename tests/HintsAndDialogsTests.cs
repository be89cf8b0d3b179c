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
	static GameObject Sprite(string name, float x, float y, GameObject parent = null, string tag = "Untagged") {
		var g = Boot.Make(name, parent);
		g.tag = tag;
		g.transform.position = new Vector3(x, y, 0);
		g.AddComponent<BoxCollider>().size = new Vector3(0.2f, 0.2f, 0.1f);
		g.AddComponent<Renderer>();
		g.AddComponent<tk2dSprite>();
		g.AddComponent<SpriteMan>();
		return g;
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
}
