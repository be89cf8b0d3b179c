using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using Xunit;

// Puzzles, part 2 (from the end of the list): each test loads a save where its puzzle is reachable,
// builds the puzzle's objects as its scene holds them and plays it through the stand-in.
public class PuzzleTests2b : GameTest {
	static GameObject Box(string name, float x, float y, GameObject parent = null, float size = 0.2f) {
		var g = Boot.Make(name, parent);
		g.transform.localPosition = new Vector3(x, y, 0);
		g.AddComponent<BoxCollider>().size = new Vector3(size, size, 0.1f);
		g.AddComponent<Renderer>();
		return g;
	}
	void Profile(params string[] actions) {
		NewProfile();
		TAMCXML.SaveGameXML();
		foreach (var a in actions) TAMCXML.SetAction(a);
	}
	static bool Done(string action) { return TAMCXML.CheckAction(action); }
	// What a hotspot does once its item is used on it.
	static void Result(string action) { GameObject.Find("ActionManager").GetComponent<Actions>().OnDoResultAction(action); Host.Step(); }
	// The HUD's skip button calls this once charged.
	static void Skip() { Messenger.Broadcast("check skip"); }
	static string Comment() {
		var box = GameObject.Find("comment_message_box/comment_text");
		return box ? box.GetComponent<tk2dTextMesh>().text : null;
	}
	// The level a puzzle returns to (with the objects its loading looks up), reached after the given time.
	static void Left(string level, float seconds, params string[] objects) {
		Host.Scenes[level] = () => {
			Boot.MainCamera();
			Boot.Add<SceneManager>("SceneManager").gameObject.AddComponent<CommentManager>();
			foreach (var o in objects) Boot.Make(o);
		};
		Host.Step(seconds);
		Assert.Equal(level, Application.loadedLevelName);
	}

	// ---- the globe
	[Fact]
	public void GlobeSolvesWhenTheLensHasFoundEveryListedCity() {
		Profile();
		GameObject lens = null;
		Enter("university_inside_deans_office_globe_puzzle", () => {
			var m = Boot.Add<PuzzleGlobeManager>("PuzzleManager");
			m.cities = new[] { "London", "Cairo" };
			for (int i = 0; i < 2; i++) {
				var city = Box("city_" + m.cities[i], i - 0.5f, 0.5f, null, 0.1f);
				city.GetComponent<Collider>().isTrigger = true;
				city.AddComponent<PuzzleGlobeCity>().cityName = m.cities[i];
			}
			lens = Box("globe_lowpoly_lens", 0, -0.5f, null, 0.1f);
			lens.GetComponent<Collider>().enabled = lens.GetComponent<Renderer>().enabled = false;
		});
		Result("OnPutLens");
		Assert.True(lens.GetComponent<Collider>().enabled);
		foreach (var x in new[] { -0.5f, 0, -0.5f }) { lens.transform.position = new Vector3(x, 0.5f, 0); Host.Step(); }
		Assert.False(Done("globe_puzzle_solved"));
		lens.transform.position = new Vector3(0.5f, 0.5f, 0);
		Host.Step();
		Assert.True(Done("globe_puzzle_solved"));
		Assert.Equal("Success message", Comment());
		Left("university_inside_deans_office", 1.5f, "chair");
	}

	[Fact]
	public void GlobeSkipSolvesIt() {
		Profile();
		Enter("university_inside_deans_office_globe_puzzle", () => {
			Boot.Add<PuzzleGlobeManager>("PuzzleManager").cities = new[] { "London" };
			Box("globe_lowpoly_lens", 0, -0.5f);
		});
		Result("OnPutLens");
		Skip();
		Assert.True(Done("globe_puzzle_solved"));
		Left("university_inside_deans_office", 1.5f, "chair");
	}

	// ---- the go board
	[Fact]
	public void GoBoardSkipsOnlyOnceBothButtonSetsArePlaced() {
		Profile();
		Enter("swamp_go_puzzle", () => Boot.Add<PuzzleGoManager>("PuzzleManager"));
		TAMCXML.SetAction("set_white_buttons");
		Result("OnSetWhiteButtons");
		Skip();
		Host.Step(1.5f);
		Assert.False(Done("go_puzzle_solved"));
		TAMCXML.SetAction("set_black_buttons");
		Result("OnSetBlackButtons");
		Skip();
		Assert.True(Done("go_puzzle_solved"));
		Left("swamp_cabin_inside", 1.5f);
	}
}
