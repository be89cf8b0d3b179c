/*
 * Exercises the game's music, ambient and effect sounds, cut-scenes, captions, cheat input, camera
 * framing, credits and extras screens through the test host. Each fact opens a profile with Play,
 * builds the scene's objects in a Host.Scenes builder or an Enter setup, advances simulated time
 * with Host.Step, and then asserts on clips, volumes, loaded level names, save actions and UI
 * state. Audio sources are looked up under the "Audio" object. LoadVideo sets the static player
 * field, and the cut-scene fact reads it after the call.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;

public class SoundAndVideoTests : GameTest {
	/// <summary>
	/// Finds the AudioSource on a named child of "Audio", so Audio("Music") looks up "Audio/Music".
	/// </summary>
	static AudioSource Audio(string child) { return GameObject.Find("Audio/" + child).GetComponent<AudioSource>(); }
	/// <summary>
	/// Gives null when no clip is assigned, so asserts can compare clip names without dereferencing
	/// a missing clip.
	/// </summary>
	static string Clip(AudioSource source) { return source.clip == null ? null : source.clip.name; }
	// A new profile whose save is open, as the menu's play leaves it.
	void Play() { NewProfile(); TAMCXML.SaveGameXML(); }

	// A cut-scene as its scene holds it: the player with its sound, collider and quad, the subtitle mesh and the skip controls.
	static RALLANEXVideoPlayer player;
	/// <summary>
	/// Registers a builder for the cut-scene level, loads that level and steps the host twice
	/// before returning, so callers assert on the scene after it has run.
	/// </summary>
	static void LoadVideo(string level, string action, string next) {
		Host.Scenes[level] = () => {
			Boot.MainCamera();
			player = Cutscene();
			player.videoAction = action;
			player.sceneToLoad = next;
			Boot.Add<tk2dTextMesh>("Subtitle").gameObject.AddComponent<SubtitlePlayer>();
			// The skip collider and both skip renderers start disabled, which lets the skip fact
			// measure when the cut-scene turns them on.
			Boot.Add<BoxCollider>("SkipVideoButton").enabled = false;
			Boot.Add<Renderer>("SkipButtonGraphic").enabled = false;
			Boot.Add<Renderer>("SkipButtonText").enabled = false;
		};
		Application.LoadLevel(level);
		Host.Step();
		Host.Step();
	}

	[Fact]
	public void MusicPlaysEachAreasThemeRestartingOnlyOnAChangeAndFollowsTheVolume() {
		Play();
		var music = Audio("Music");
		Assert.Equal("mainMenu", Clip(music));
		Assert.True(music.isPlaying);
		Enter("drivein_woods");
		Assert.Equal("themeOne", Clip(music));
		Assert.True(music.isPlaying);
		// The source is stopped by hand and then the player enters another scene with the same
		// theme; isPlaying staying false shows the music was not restarted.
		music.Stop();
		Enter("drivein_airstream");
		Assert.False(music.isPlaying);
		// This puzzle room also maps to themeOne, so the clip is unchanged.
		Enter("university_inside_university_arts_room_puzzle");
		Assert.Equal("themeOne", Clip(music));

		// The saved preference is 0.5 and the broadcast makes the music re-read it. The float
		// message then sets 0.2 directly without touching the preference, so entering a scene with
		// a new theme goes back to the saved 0.5.
		TAMCXML.SetPrefs("GameMusicVolume", "0.5");
		Messenger.Broadcast("update set music volume");
		Assert.Equal(0.5f, music.volume);
		Messenger<float>.Broadcast("set music volume", 0.2f);
		Assert.Equal(0.2f, music.volume);
		Enter("gas_station_shed");
		Assert.Equal("themeTwo", Clip(music));
		Assert.True(music.isPlaying);
		Assert.Equal(0.5f, music.volume);
		Enter("pathway_main");
		Assert.Equal("themeFour", Clip(music));
		// After 0.2 seconds of the cut-scene, the music volume has dropped to 0.
		LoadVideo("video_houses_intro", "", "houses_main");
		Host.Step(0.2f);
		Assert.Equal(0f, music.volume);
	}

	[Fact]
	public void AmbientSoundFollowsTheSceneTableSilentInMenusAndVideos() {
		Play();
		var ambient = Audio("Ambient");
		// In the menu the ambient source holds the silence clip and is not playing.
		Assert.Equal("ambientSilence", Clip(ambient));
		Assert.False(ambient.isPlaying);
		// The preference is set before entering the scene, so the ambient source starts at the
		// effects volume of 0.5.
		TAMCXML.SetPrefs("GameSFXVolume", "0.5");
		Enter("drivein_carinside");
		Assert.Equal("ambientDrivein", Clip(ambient));
		Assert.True(ambient.isPlaying);
		Assert.Equal(0.5f, ambient.volume);
		// As with the music, entering a scene that uses the same ambient clip does not restart a
		// stopped source.
		ambient.Stop();
		Enter("drivein_puzzle_cables");
		Assert.False(ambient.isPlaying);
		// The mindhunting puzzle shares the drive-in ambience in the scene table.
		Enter("mansion_mindhunting_puzzle");
		Assert.Equal("ambientDrivein", Clip(ambient));
		Enter("gas_station_inside");
		Assert.Equal("ambientGasStationInside", Clip(ambient));
		Assert.True(ambient.isPlaying);
		// The cut-scene switches the ambient source to the silence clip at volume 0.
		LoadVideo("video_release_zoey", "", "gas_station_inside");
		Assert.Equal("ambientSilence", Clip(ambient));
		Assert.Equal(0f, ambient.volume);
	}

	[Fact]
	public void SoundEffectsPlayTheirEventsClipsAndObjectsPlayAtTheEffectsVolume() {
		Play();
		TAMCXML.SetPrefs("GameSFXVolume", "0.5");
		// The broadcast makes the SFX source pick up the 0.5 effects preference, which the fact
		// checks before any sound plays.
		Messenger.Broadcast("update set sfx volume");
		DialogManager dialogs = null;
		Enter("drivein_woods", () => {
			dialogs = Boot.Add<DialogManager>("DialogManager");
			var loop = Boot.Add<AudioSource>("radio");
			var radio = loop.gameObject.AddComponent<SFXObject>();
			// The radio is given a looping clip through SFXObject, while the waterfall has only
			// SFXVolume. Both are expected at the effects volume.
			radio.objectFX = new AudioClip { name = "radioFX" };
			radio.isLoop = true;
			Boot.Add<AudioSource>("waterfall").gameObject.AddComponent<SFXVolume>();
			// The raven starts with its renderer hidden, and it is expected to show after 30
			// seconds of simulated time.
			var raven = Boot.Add<AudioSource>("raven");
			raven.clip = new AudioClip { name = "ravenFX" };
			raven.gameObject.AddComponent<Renderer>().enabled = false;
			raven.gameObject.AddComponent<tk2dSpriteAnimator>();
			raven.gameObject.AddComponent<Animation>();
			raven.gameObject.AddComponent<RavenManager>();
			var speaker = Boot.Add<AudioSource>("speaker");
			speaker.gameObject.AddComponent<ParticleSystem>();
			// The speaker's volumeOffset is taken off the effects volume, which is 0.5 - 0.2 =
			// 0.3.
			speaker.gameObject.AddComponent<SpeakerManager>().volumeOffset = 0.2f;
		});
		var sfx = Audio("SFX");
		Assert.Equal(0.5f, sfx.volume);
		Messenger.Broadcast("click sfx");
		// A click plays clickFX as a one-shot, which lastOneShot records.
		Assert.Equal("clickFX", sfx.lastOneShot.name);
		// The pause is set to 9 so the fact can show that speaking a dialog resets it to 0. The
		// dialog's clip is named from its id under "Dialogs/".
		dialogs.talkingPause = 9;
		Messenger<string>.Broadcast("speak dialog", "dialog3");
		Assert.Equal("Dialogs/dialog3", Clip(sfx));
		Assert.Equal(0f, dialogs.talkingPause);

		var radioSource = GameObject.Find("radio").GetComponent<AudioSource>();
		Assert.Equal("radioFX", Clip(radioSource));
		Assert.True(radioSource.isPlaying);
		Assert.Equal(0.5f, radioSource.volume);
		Assert.Equal(0.5f, GameObject.Find("waterfall").GetComponent<AudioSource>().volume);
		// This gives the raven and the speaker time to act. The speaker's one-shot then replaces
		// the click as lastOneShot.
		Host.Step(30);
		var ravenSource = GameObject.Find("raven").GetComponent<AudioSource>();
		Assert.True(GameObject.Find("raven").GetComponent<Renderer>().enabled);
		Assert.Equal(0.5f, ravenSource.volume);
		// The comparison uses three decimal places because 0.5f - 0.2f is not exact in floating
		// point.
		Assert.Equal(0.5f - 0.2f, GameObject.Find("speaker").GetComponent<AudioSource>().volume, 3);
		Assert.True(GameObject.Find("speaker").GetComponent<ParticleSystem>().isPlaying);
		Assert.Equal("speakerSoundFX", sfx.lastOneShot.name);
	}

	[Fact]
	public void ACutSceneRecordsItsActionMutesTheMusicShowsSubtitlesAndLeavesForItsNextScene() {
		Play();
		Enter("drivein_woods");
		// The action video_zoey_seen is recorded as soon as the cut-scene starts, and main_menu is
		// the scene it leaves for.
		LoadVideo("video_release_zoey", "video_zoey_seen", "main_menu");
		var url = player.GetComponent<VideoPlayer>().url;
		// The URL is the streaming assets path joined to the level name plus ".mp4", and the file
		// must exist there.
		Assert.Equal(Application.streamingAssetsPath + "/video_release_zoey.mp4", url);
		Assert.True(File.Exists(url));
		Assert.True(TAMCXML.CheckAction("video_zoey_seen"));
		Assert.Equal(0f, Audio("Music").volume);
		// While the cut-scene runs, the HUD manager is moved to y = -4.
		Assert.Equal(-4f, GameObject.Find("HUDManager").transform.position.y);
		var subtitle = GameObject.Find("Subtitle").GetComponent<tk2dTextMesh>();
		// At 1.4 seconds the subtitle shows its text and the fade-out object exists. Half a second
		// later the subtitle is cleared.
		Host.Step(1.4f);
		Assert.Equal("Video release zoey", subtitle.text);
		Assert.NotNull(GameObject.Find("fade_out_black"));
		Host.Step(0.5f);
		Assert.Equal("", subtitle.text);
		while (GameObject.Find("HUD_root") != null && Time.time < 30) Host.Step();
		Assert.Equal("video_release_zoey", Application.loadedLevelName);
		Host.Step(0.5f);
		Assert.Equal("main_menu", Application.loadedLevelName);
		Assert.Equal(1f, Audio("Music").volume);
	}

	[Fact]
	public void TheSkipControlsShowFiveSecondsIntoACutScene() {
		Play();
		Time.timeScale = 60; // two seconds a frame: the five seconds pass before the blank clip's end has run its fade
		LoadVideo("video_intro", "", "main_menu");
		var skip = GameObject.Find("SkipVideoButton").GetComponent<Collider>();
		float started = Time.time;
		while (!skip.enabled && Time.time < started + 10) Host.Step();
		// The collider turns on at five seconds, and the range up to 7 allows for one frame of
		// overshoot. The level is still video_intro, so the cut-scene has not been left early.
		Assert.InRange(Time.time - started, 5, 7);
		Assert.Equal("video_intro", Application.loadedLevelName);
		Assert.True(GameObject.Find("SkipButtonGraphic").GetComponent<Renderer>().enabled);
		Assert.True(GameObject.Find("SkipButtonText").GetComponent<Renderer>().enabled);
	}

	[Fact]
	public void CaptionsComeFromTheEditionsSheet() {
		Play();
		Enter("drivein_woods", () => {
			// The reference "play" resolves to "Play" for the UI Text and the tk2d mesh on the
			// same object.
			var caption = Boot.Add<UILocalization>("play_label");
			caption.localizationReference = "play";
			caption.gameObject.AddComponent<Text>();
			caption.gameObject.AddComponent<tk2dTextMesh>();
		});
		var label = GameObject.Find("play_label");
		Assert.Equal("Play", label.GetComponent<Text>().text);
		Assert.Equal("Play", label.GetComponent<tk2dTextMesh>().text);
	}

	[Fact]
	public void TypingACheatCodeSolvesThePuzzleThatListens() {
		Play();
		Enter("swamp_slingshot_puzzle", () => {
			Boot.Add<PuzzleSlingshotManager>("PuzzleSlingshotManager");
			Boot.Add<CheatCode>("CheatCode");
		});
		// Unmatched input records nothing, while typing "solve" and stepping once records the
		// slingshot puzzle as solved.
		Input.Type("xyz");
		Host.Step();
		Assert.False(TAMCXML.CheckAction("slingshot_puzzle_solved"));
		Input.Type("solve");
		Host.Step();
		Assert.True(TAMCXML.CheckAction("slingshot_puzzle_solved"));
	}

	[Fact]
	public void TheCameraKeepsSixteenByNineAndZoomsOnMessages() {
		Play();
		// The finally block restores 1920x1080 even when an assert fails, so later facts start at
		// 16:9.
		try {
			Screen.SetResolution(1024, 768, true);
			Camera narrow = null, wide = null;
			Enter("drivein_woods", () => {
				narrow = Boot.Add<Camera>("narrow");
				narrow.gameObject.AddComponent<CameraAspectRatio>();
				Boot.Add<CameraZoom>("CameraZoom");
			});
			// 1024x768 is 4:3, so a full-width 16:9 view is (4/3)/(16/9) = 0.75 high and is
			// centred at y = (1 - 0.75)/2 = 0.125.
			Assert.Equal(new Rect(0, 0.125f, 1, 0.75f), narrow.rect);
			Screen.SetResolution(2560, 1080, true);
			Enter("drivein_airstream", () => {
				wide = Boot.Add<Camera>("wide");
				wide.gameObject.AddComponent<CameraAspectRatio>();
				Boot.Add<CameraZoom>("CameraZoom");
			});
			// 2560x1080 has an aspect of about 2.37, so the view is 1.778/2.37 = 0.75 wide and is
			// centred at x = 0.125.
			Assert.Equal(0.75f, wide.rect.width, 3);
			Assert.Equal(0.125f, wide.rect.x, 3);
		}
		finally { Screen.SetResolution(1920, 1080, true); }
		// The zoom eases from size 1 to 0.9. One second in it is near the midpoint of 0.95, and
		// after 2.1 seconds it has settled. Zooming out takes the same time.
		Messenger.Broadcast("zoom in");
		Host.Step(1);
		Assert.InRange(Camera.main.orthographicSize, 0.94f, 0.96f);
		Host.Step(1.1f);
		Assert.Equal(0.9f, Camera.main.orthographicSize);
		Messenger.Broadcast("zoom out");
		Host.Step(2.1f);
		Assert.Equal(1f, Camera.main.orthographicSize);
	}

	[Fact]
	public void TheCreditsDropTheHudAndGoBackToTheMenuWithTheMusicStopped() {
		Play();
		Enter("drivein_woods");
		CreditsManager credits = null;
		// The credits scene is registered before loading. After one second the HUD is gone, the
		// credits theme is playing and the ambient sound has stopped.
		Host.Scenes["credits"] = () => { Boot.MainCamera(); credits = Boot.Add<CreditsManager>("CreditsManager"); };
		Application.LoadLevel("credits");
		Host.Step(1);
		Assert.Null(GameObject.Find("HUD_root"));
		Assert.Equal("themeCredits", Clip(Audio("Music")));
		Assert.False(Audio("Ambient").isPlaying);
		// BackToMain stops the music at once, and the menu level only appears after the next step.
		credits.BackToMain();
		Assert.False(Audio("Music").isPlaying);
		Host.Step();
		Assert.Equal("main_menu", Application.loadedLevelName);
	}

	[Fact]
	public void TheExtrasOpenOneScreenAtATimePageWithWrapAroundShowLockedExtrasAndZoomOneThumbnail() {
		Play();
		ExtrasManager extras = null;
		// Every extras screen starts inactive. The wallpaper and concept screens each get a
		// counter text, an image holder and a save button group, the concept screen also gets
		// paging buttons, and two thumbnails sit at (100, 50).
		Host.Scenes["extras"] = () => {
			Boot.MainCamera();
			extras = Boot.Add<ExtrasManager>("ExtrasManager");
			var canvas = Boot.Make("Canvas");
			extras.achievementPanel = Boot.Make("achievementPanel", canvas, false);
			extras.soundtrackScreen = Boot.Make("soundtrackScreen", canvas, false);
			extras.videoScreen = Boot.Make("videoScreen", canvas, false);
			extras.wallpapersScreen = Boot.Make("wallpapersScreen", canvas, false);
			extras.conceptScreen = Boot.Make("conceptScreen", canvas, false);
			extras.emptyScreen = new Sprite { name = "locked" };
			extras.wallpaperImages = Enumerable.Range(1, 3).Select(i => new Sprite { name = "wallpaper" + i }).ToArray();
			extras.conceptImages = Enumerable.Range(1, 6).Select(i => new Sprite { name = "concept" + i }).ToArray();
			foreach (var page in new[] { "wallp", "conc" }) {
				var screen = page == "wallp" ? extras.wallpapersScreen : extras.conceptScreen;
				Boot.Add<Text>(page + "Text", screen);
				Boot.Add<Image>(page == "wallp" ? "wallpaperHolder" : "conceptHolder", screen);
				Boot.Add<CanvasGroup>(page == "wallp" ? "saveWallpaperButton" : "saveConceptButton", screen);
			}
			Boot.Add<CanvasGroup>("forwardConcept", extras.conceptScreen);
			Boot.Add<CanvasGroup>("backwardConcept", extras.conceptScreen);
			extras.noWallpaperText = Boot.Make("noWallpaperText", extras.wallpapersScreen, false);
			extras.noConceptText = Boot.Make("noConceptText", extras.conceptScreen, false);
			foreach (var name in new[] { "shot1", "shot2" }) {
				var shot = Boot.Make(name, canvas);
				shot.AddComponent<RectTransform>().anchoredPosition = new Vector2(100, 50);
				shot.AddComponent<Button>();
				shot.AddComponent<ShotZoom>();
			}
		};
		Application.LoadLevel("extras");
		Host.Step(3.5f);
		Assert.Equal("themeCredits", Clip(Audio("Music")));
		var screens = new[] { extras.achievementPanel, extras.soundtrackScreen, extras.videoScreen, extras.wallpapersScreen, extras.conceptScreen };
		// Opening one screen after another leaves only the last one active.
		extras.OpenSoundtrack();
		extras.OpenWallpapers();
		Assert.Equal(new[] { "wallpapersScreen" }, screens.Where(s => s.activeSelf).Select(s => s.name));
		var holder = GameObject.Find("wallpaperHolder").GetComponent<Image>();
		// With no extras unlocked, the holder shows the locked sprite and saving is disabled.
		Assert.Equal("locked", holder.sprite.name);
		Assert.False(GameObject.Find("saveWallpaperButton").GetComponent<CanvasGroup>().interactable);
		// Paging back from the first of three wallpapers wraps to 3/3.
		extras.ChangeWallpaperImage(false);
		Assert.Equal("3/3", GameObject.Find("wallpText").GetComponent<Text>().text);
		Assert.Equal("locked", holder.sprite.name);
		Assert.True(extras.noWallpaperText.activeSelf);
		Assert.False(GameObject.Find("saveWallpaperButton").GetComponent<CanvasGroup>().interactable);
		// Unlocking extra id 1 in the open save and paging forward from 3 wraps to 1, which now
		// shows wallpaper1.
		TAMCXML.SaveGameXML().Descendants("extra").Single(e => (string)e.Attribute("id") == "1").Element("unlocked").Value = "true";
		extras.ChangeWallpaperImage(true);
		Assert.Equal("wallpaper1", holder.sprite.name);
		Assert.False(extras.noWallpaperText.activeSelf);
		// Reopened after paging away, the screen is back on wallpaper one.
		extras.ChangeWallpaperImage(true);
		extras.OpenWallpapers();
		Assert.Equal(new[] { "1/3", "wallpaper1" }, new[] { GameObject.Find("wallpText").GetComponent<Text>().text, holder.sprite.name });
		Assert.True(GameObject.Find("saveWallpaperButton").GetComponent<CanvasGroup>().interactable);
		// Paging forward from 1 gives 2/3.
		extras.ChangeWallpaperImage(true);
		Assert.Equal("2/3", GameObject.Find("wallpText").GetComponent<Text>().text);

		// With no concept extras unlocked, the no-concept text shows and forward paging is
		// disabled.
		extras.OpenConcept();
		Assert.Equal(new[] { "conceptScreen" }, screens.Where(s => s.activeSelf).Select(s => s.name));
		Assert.True(extras.noConceptText.activeSelf);
		Assert.False(GameObject.Find("forwardConcept").GetComponent<CanvasGroup>().interactable);
		// After unlocking extra id 8 and reopening, the first concept shows. Paging back from it
		// wraps to 6/6.
		TAMCXML.SaveGameXML().Descendants("extra").Single(e => (string)e.Attribute("id") == "8").Element("unlocked").Value = "true";
		extras.OpenConcept();
		Assert.Equal("concept1", GameObject.Find("conceptHolder").GetComponent<Image>().sprite.name);
		extras.ChangeConceptImage(false);
		Assert.Equal("concept6", GameObject.Find("conceptHolder").GetComponent<Image>().sprite.name);
		Assert.Equal("6/6", GameObject.Find("concText").GetComponent<Text>().text);

		ShotZoom one = GameObject.Find("shot1").GetComponent<ShotZoom>(), two = GameObject.Find("shot2").GetComponent<ShotZoom>();
		// While one thumbnail zooms, the other's button is disabled. After 1.1 seconds the zoomed
		// thumbnail is 900x600, and a second click returns it to (100, 50) and enables the other
		// button again.
		one.OnClick();
		Assert.False(two.GetComponent<Button>().interactable);
		Host.Step(1.1f);
		Assert.True(one.isZoomed);
		Assert.Equal(new Vector2(900, 600), one.GetComponent<RectTransform>().sizeDelta);
		one.OnClick();
		Host.Step(1.1f);
		Assert.False(one.isZoomed);
		Assert.Equal(new Vector2(100, 50), one.GetComponent<RectTransform>().anchoredPosition);
		Assert.True(two.GetComponent<Button>().interactable);
	}

	[Fact]
	public void AThumbnailZoomedInBeforeItsHomeIsReadStillGoesBackToItsSlot() {
		Play();
		ShotZoom shot = null;
		Host.Scenes["extras"] = () => {
			Boot.MainCamera();
			var go = Boot.Make("shot1", Boot.Make("Canvas"));
			go.AddComponent<RectTransform>().anchoredPosition = new Vector2(100, 50);
			go.AddComponent<Button>();
			shot = go.AddComponent<ShotZoom>();
		};
		Application.LoadLevel("extras");
		Host.Step(1);
		// The click comes one second after the load, and the thumbnail still returns to the (100,
		// 50) it was given.
		shot.OnClick();
		Host.Step(3);
		Assert.True(shot.isZoomed);
		shot.OnClick();
		Host.Step(1.1f);
		Assert.False(shot.isZoomed);
		Assert.Equal(new Vector2(100, 50), shot.GetComponent<RectTransform>().anchoredPosition);
	}
}
