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

	// ---- the arcade bird game in hatch_arcade_puzzle
	// The game's world: the bird flaps along +x and the project's gravity pulls it back along -x; totems
	// come along -x, each a score gate with a killer part that bobs across the bird's line.
	GameObject Arcade(float kreatorX) {
		GameObject parrot = null;
		Physics.gravity = new Vector3(-3, 0, 0);
		Random.InitState(3);
		Enter("hatch_arcade_puzzle", () => {
			var pm = Boot.Add<PuzzleArcadeManager>("PuzzleManager");
			pm.joystickNeutral = Boot.Add<Renderer>("joystick_neutral").gameObject;
			pm.joystickMoved = Boot.Add<Renderer>("joystick_moved").gameObject;
			pm.joystickMoved.GetComponent<Renderer>().enabled = false;
			var assets = Boot.Make("assets", null, false);
			var totem = Box("totem_stone", 0, 0, assets, 0.05f);
			totem.GetComponent<BoxCollider>().size = new Vector3(0.05f, 0.3f, 0.1f);
			totem.AddComponent<TotemManager>().hitRandomTime = 0.5f;
			var killer = Box("totem_down", 0, -0.6f, totem, 0.05f);
			var bob = killer.AddComponent<TotemBehaviour>();
			bob.tweenObject = killer; bob.isDown = true;
			foreach (var c in new[] { totem, killer }) c.GetComponent<Collider>().isTrigger = true;
			var gm = Boot.Add<FFGameManager>("FFGameManager");
			gm.tutorialDialog = Boot.Add<Renderer>("tutorial_dialog").gameObject;
			Boot.Add<tk2dTextMesh>("pointsText");
			var dialog = Boot.Add<FFDialogManager>("ffl_dialog");
			dialog.transform.position = new Vector3(3, 0, 0);
			dialog.scoreText = Boot.Add<tk2dTextMesh>("score_text", dialog.gameObject).gameObject;
			dialog.trophy = Boot.Add<tk2dSprite>("trophy", dialog.gameObject);
			dialog.trophy.gameObject.AddComponent<Renderer>().enabled = false;
			dialog.trophyParticle = Boot.Add<ParticleSystem>("trophy_particle", dialog.gameObject);
			Boot.Add<FFDialogManagerPause>("gui_pause").transform.position = new Vector3(3, 0, 0);
			var kreator = Boot.Add<Kreator>("kreator");
			kreator.transform.position = new Vector3(kreatorX, 0, 0);
			kreator.totems = new[] { totem };
			parrot = Box("parrot", -0.58f, 0, null, 0.05f);
			parrot.AddComponent<Rigidbody>();
			var bird = parrot.AddComponent<BirdManager>();
			bird.parrot = parrot; bird.speed = 0.5f; bird.featherDie = Boot.Make("feather_die", assets);
			Box("arcade_screen", 0, 0, null, 3).transform.position = new Vector3(0, 0, 5);
		});
		return parrot;
	}
	// Plays for the given time: a click whenever the bird falls below the height keeps it flying there.
	static void Fly(GameObject parrot, float seconds, float height = -0.58f) {
		for (float end = Time.time + seconds; Time.time < end; ) {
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
		Assert.False(GameObject.Find("tutorial_dialog").GetComponent<Renderer>().enabled);
		Assert.True(GameObject.Find("joystick_moved").GetComponent<Renderer>().enabled);
		Assert.True(parrot.GetComponent<Rigidbody>().velocity.x > before + 0.5f);
		while (!Done("solve_arcade_puzzle") && Time.time < 80) Fly(parrot, 1f / 30);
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
		Assert.InRange(points, 1, 9);
		Host.Step(1.1f);
		var dialog = GameObject.Find("ffl_dialog");
		Assert.Equal(Vector3.zero, dialog.transform.position);
		Assert.Equal(points.ToString(), GameObject.Find("score_text").GetComponent<tk2dTextMesh>().text);
		Assert.False(GameObject.Find("trophy").GetComponent<Renderer>().enabled);
		// The dialog's replay button.
		Messenger.Broadcast("hide ffl dialog");
		Host.Step(1.2f);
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
			var start = new Vector3(-21.58f, 5.48f, -11.37f);
			System.Func<string, Vector3, Vector3, GameObject> part = (name, at, size) => {
				var g = Boot.Make(name);
				g.transform.position = start + at;
				g.AddComponent<BoxCollider>().size = size;
				return g;
			};
			var point = new Vector3(0.4f, 0.4f, 0.4f);
			part("nav_point_1", new Vector3(0, 0, 2), point);
			for (int i = 2; i <= 9; i++) part("nav_point_" + i, new Vector3(1 + 0.5f * i, 0, 2), point);
			part("nav_point_exit", new Vector3(5.6f, 0, 2), point);
			part("space_wall", new Vector3(0, 0, 3.4f), new Vector3(3, 2, 0.2f)).tag = "spaceobstacle";
			Boot.Add<ParticleSystem>("rocket_explosion_particle");
			Boot.Add<Renderer>("space_instruction");
			Boot.Add<tk2dTextMesh>("count_down_numbers").gameObject.AddComponent<Renderer>();
			Box("space_screen", 0, 0, null, 3).transform.position = new Vector3(0, 0, 5);
			var r = part("rocket", Vector3.zero, new Vector3(0.2f, 0.2f, 0.2f));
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
		Assert.Equal("1", GameObject.Find("count_down_numbers").GetComponent<tk2dTextMesh>().text);
		// Left at full speed, it cannot turn at nav point 1 and meets the wall.
		while (explosion.transform.position == Vector3.zero && Time.time < 20) Host.Step();
		Assert.InRange(explosion.transform.position.z, -11.37f + 3.2f, -11.37f + 3.6f);
		Assert.Equal(new Vector3(-21.58f, 5.48f, -11.37f), rocket.transform.position);
		Assert.Equal(1, rocket.nav);
		Assert.True(GameObject.Find("nav_point_1").GetComponent<Collider>().enabled);
		// Held through the flight, the mouse keeps it slow enough to turn.
		Host.Press(GameObject.Find("space_screen"));
		while (!Done("solve_space_puzzle") && Time.time < 60) Host.Step();
		Host.Release();
		Assert.Equal(10, rocket.nav);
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
		g.GetComponent<Renderer>().enabled = g.GetComponent<Collider>().enabled = shown;
		if (!name.EndsWith("_b")) g.AddComponent<PuzzleWineBottle>();
		return g;
	}

	[Fact]
	public void WineRackBottlesFourFiveSixOpenThePassageAndABottlePressedTwiceUndoesItself() {
		Profile();
		GameObject caller = null;
		PuzzleWineManager rack = null;
		Enter("mansion_cellar_main", () => {
			Camera.main.gameObject.AddComponent<CameraZoom>();
			caller = Box("wine_rack", -1, 0.5f);
			var call = caller.AddComponent<ZZoneCall>();
			call.zzoneName = "zzone_wines"; call.dontCheck = true;
			Boot.Add<tk2dSpriteAnimator>("gabriella_large_talk");
			var panel = Boot.Make("zzone_wines");
			panel.transform.position = new Vector3(0, 3, 0);
			panel.AddComponent<ZZoneShow>();
			rack = Boot.Add<PuzzleWineManager>("PuzzleWineManager");
			for (int n = 1; n <= 9; n++) {
				float x = -0.4f + 0.4f * ((n - 1) % 3), y = 0.4f - 0.4f * ((n - 1) / 3);
				bool lit = n != 4 && n != 6 && n != 5;
				Bottle("wine_bottle" + n + "_a", x, y, panel, lit);
				Bottle("wine_bottle" + n + "_b", x, y, panel, false);
				Bottle("wine_bottle" + n + "_c", x, y, panel, n == 4 || n == 6);
			}
			var fifth = GameObject.Find("wine_bottle5_a");
			fifth.AddComponent<tk2dSprite>(); fifth.AddComponent<SpriteMan>();
			Boot.Add<tk2dSpriteAnimator>("secret_door_anim").gameObject.AddComponent<Renderer>().enabled = false;
		});
		Host.Click(caller);
		Host.Step(1);
		// The fifth bottle put in place, as using it on the rack does.
		Result("OnPutWineBottle");
		Assert.True(GameObject.Find("wine_bottle5_a").GetComponent<Renderer>().enabled);
		System.Action<string> press = name => { Host.Click(GameObject.Find(name)); Host.Step(0.2f); };
		press("wine_bottle1_a");
		Assert.Equal("0 0 2 2 2 0 2 2 2", string.Join(" ", rack.wineState.Skip(1)));
		press("wine_bottle1_c");
		Assert.Equal("2 2 2 0 2 0 2 2 2", string.Join(" ", rack.wineState.Skip(1)));
		press("wine_bottle4_c");
		press("wine_bottle5_c");
		Assert.False(Done("solve_wine_puzzle"));
		press("wine_bottle6_a");
		Assert.True(Done("solve_wine_puzzle"));
		Assert.True(TAMCXML.SaveGameXML().Descendants("action").Single(a => a.Element("name").Value == "activate_passage").Element("available").Value == "true");
		Assert.True(GameObject.Find("secret_door_anim").GetComponent<Renderer>().enabled);
		Assert.True(GameObject.Find("secret_door_anim").GetComponent<tk2dSpriteAnimator>().playing == "mansion_secret_door");
		Host.Step(1);
		Assert.Equal(0, GameObject.Find("zzone_wines").transform.localScale.x, 3);
	}
}
