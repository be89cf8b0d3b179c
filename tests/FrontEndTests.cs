/*
 * Drives the main menu and the in-game menu through their handler methods, then checks the results
 * in player prefs, in save files on disk and in scene objects. Each test boots through GameTest
 * helpers such as BootToMainMenu, NewProfile and Restart, advances simulated time with Host.Step,
 * and asserts on state. The helpers here register level builders before a load is triggered, edit
 * the active save both in memory and on disk, and enter a level with that save loaded. Profiles
 * occupy numbered prefs slots, and each has an XML save file named after it, copied from the
 * streaming-assets template.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;

// The front end: profiles, options, new game, continue, reset, save and quit, pause, trial and
// purchase, help/exit/no-sound dialogs, the edition text and the error box, driven through the
// menus' handlers.
public class FrontEndTests : GameTest {
	/// <summary>
	/// Looked up on every access rather than cached, because a level load such as the return to
	/// main_menu replaces the scene's objects.
	/// </summary>
	MMenuManager Menu { get { return GameObject.Find("MMenuManager").GetComponent<MMenuManager>(); } }
	/// <summary>
	/// Read fresh on each use. Tests compare whole save files with it to prove a save was copied or
	/// reset exactly.
	/// </summary>
	static string Template { get { return File.ReadAllText(Application.streamingAssetsPath + "/savegame.xml"); } }
	/// <summary>
	/// The slot is 1-based, matching the Player1Name, Player2Name and Player3Name prefs keys.
	/// </summary>
	static string Label(int slot) { return GameObject.Find("Player" + slot + "SelectText").GetComponent<Text>().text; }
	static string Prefs(string key) { return TAMCXML.GetPrefs(key); }
	/// <summary>
	/// The Edition prefix and the name are joined with no separator, so Save("anna") is Edition +
	/// "anna.xml".
	/// </summary>
	string Save(string name) { return Edition + name + ".xml"; }

	// Name entry as its dialog does it: open, type, OK.
	void AddProfile(string name) {
		Menu.OnPlayerEnter();
		Menu.playerNameInputText.text = name;
		Menu.OnPlayerEnterOK();
		// One step lets anything the OK handler defers to the next frame run before the caller
		// asserts.
		Host.Step();
	}

	// Changes the active profile's save, in memory and in its file.
	static void EditSave(Action<XElement> edit) {
		// Editing the document TAMCXML already holds makes the change visible to game code at
		// once. Writing it to TAMCXML.filepath makes a later reload from disk see it too.
		var doc = TAMCXML.SaveGameXML();
		edit(doc.Root);
		FENBENEXUniIO.WSAXMLSave(doc, TAMCXML.filepath);
	}
	static void SetAction(XElement save, string name, bool on) {
		// Single throws unless exactly one action has that name, so a misspelled name fails the
		// test instead of editing nothing.
		save.Element("actions").Elements("action").Single(a => a.Element("name").Value == name).Element("unlocked").Value = on ? "true" : "false";
	}

	// Enters a level with the active profile's save loaded, as the menu's LoadSavedGame leaves it.
	void Play(string level, Action build = null) {
		// Loads the active profile's save first, which Enter alone does not do.
		TAMCXML.SaveGameXML();
		Enter(level, build);
	}

	// A gameplay level the next LoadLevel builds: what every such scene holds plus the test's objects.
	static void Scene(string level, Action build = null) {
		// Stores a builder instead of building now. It runs when the level loads, so it must be
		// registered before the load is triggered.
		Host.Scenes[level] = () => {
			Boot.MainCamera();
			Boot.Add<SceneManager>("SceneManager").gameObject.AddComponent<CommentManager>();
			if (build != null) build();
		};
	}

	[Fact]
	public void CreatingAProfileFillsTheFirstFreeSlotWithACopyOfTheTemplateAndATakenNameIsReplacedAfterAsking() {
		// An empty name must keep the entry dialog open and set no active profile.
		BootToMainMenu();
		Menu.playerNameInputText.text = "";
		Menu.OnPlayerEnterOK();
		Assert.True(Menu.playerEnterDialog.activeSelf);
		Assert.Equal("", Prefs("PlayerName"));

		AddProfile("anna");
		Assert.Equal("anna", Prefs("PlayerName"));
		Assert.Equal("anna", Prefs("Player1Name"));
		// A new profile's save is the template text unchanged.
		Assert.Equal(Template, File.ReadAllText(Save("anna")));
		Assert.False(Menu.playerEnterDialog.activeSelf);

		// Further profiles are added from the change dialog. Bob takes slot 2, and slot 3's button
		// stays hidden while that slot is empty.
		Menu.OnChangePlayerChangeDialogShow();
		AddProfile("bob");
		Assert.Equal("bob", Prefs("Player2Name"));
		Assert.Equal(new[] { "anna", "bob" }, new[] { Label(1), Label(2) });
		Assert.True(Menu.player2Button.activeSelf);
		Assert.False(Menu.player3Button.activeSelf);

		// Difficulty 2 marks the existing file, so the test can tell whether it was replaced
		// before or after the overwrite is confirmed.
		File.WriteAllText(Save("anna"), Template.Replace("<difficulty>0</difficulty>", "<difficulty>2</difficulty>"));
		AddProfile("anna");
		Assert.True(Menu.playerOverwriteDialog.activeSelf);
		Assert.Contains("<difficulty>2</difficulty>", File.ReadAllText(Save("anna")));
		Menu.OnOverwritePlayerOK();
		Host.Step();
		Assert.False(Menu.playerOverwriteDialog.activeSelf);
		Assert.False(Menu.playerEnterDialog.activeSelf);
		Assert.Equal(Template, File.ReadAllText(Save("anna")));
		// The overwrite reuses anna's slot 1, adds no third slot, and makes anna the active
		// profile.
		Assert.Equal(new[] { "anna", "bob", "anna" }, new[] { Prefs("Player1Name"), Prefs("Player2Name"), Prefs("PlayerName") });
	}

	[Fact]
	public void SelectingAProfileMakesItActiveAndLoadsItsSave() {
		NewProfile("anna");
		// Difficulty 2 on disk shows that selecting the profile reloads its file rather than
		// keeping the template in memory.
		File.WriteAllText(Save("anna"), Template.Replace("<difficulty>0</difficulty>", "<difficulty>2</difficulty>"));
		Menu.OnChangePlayerChangeDialogShow();
		AddProfile("bob");
		// The profile added last becomes the active one.
		Assert.Equal("bob", Prefs("PlayerName"));

		Menu.OnPlayer1Clicked();
		Host.Step();
		Assert.Equal("anna", Prefs("PlayerName"));
		Assert.Equal("anna", Menu.playerNameText.text);
		Assert.Equal(Save("anna"), TAMCXML.filepath);
		Assert.Equal("2", TAMCXML.saveGame.Root.Element("difficulty").Value);
		Assert.True(GameObject.Find("Player1SelectText").GetComponent<Button>().selected);
	}

	[Fact]
	public void DeletingAProfileRemovesItsSaveAndMovesTheLaterNamesUpEvenRightAfterLaunch() {
		NewProfile("anna");
		Menu.OnChangePlayerChangeDialogShow();
		AddProfile("bob");
		AddProfile("carl");
		// Clicking slot 2 chooses bob as the profile to delete.
		Menu.OnPlayer2Clicked();
		Menu.OnDeletePlayerCall();
		Assert.True(Menu.playerDeleteDialog.activeSelf);
		Menu.OnDeletePlayerOK();
		Host.Step();
		Assert.False(File.Exists(Save("bob")));
		// Carl moves up from slot 3 to slot 2, slot 3 empties, and slot 1's anna is active
		// afterwards.
		Assert.Equal(new[] { "anna", "carl", "" }, new[] { Prefs("Player1Name"), Prefs("Player2Name"), Prefs("Player3Name") });
		Assert.Equal(new[] { "anna", "carl" }, new[] { Label(1), Label(2) });
		Assert.False(Menu.player3Button.activeSelf);
		Assert.Equal("anna", Prefs("PlayerName"));

		// A later launch: no save has been loaded before the delete.
		Restart();
		BootToMainMenu();
		// No save is loaded at this point, and no slot has been clicked. The delete therefore has
		// to work from the prefs alone, and it removes the active profile, anna.
		Assert.Null(TAMCXML.filepath);
		Menu.OnChangePlayerChangeDialogShow();
		Menu.OnDeletePlayerCall();
		Menu.OnDeletePlayerOK();
		Host.Step();
		Assert.False(File.Exists(Save("anna")));
		// Carl moves into slot 1 and becomes active, and slot 2 empties.
		Assert.Equal(new[] { "carl", "", "carl" }, new[] { Prefs("Player1Name"), Prefs("Player2Name"), Prefs("PlayerName") });
		Assert.False(Menu.player2Button.activeSelf);

		// The last profile goes: name entry opens.
		Menu.OnDeletePlayerCall();
		Menu.OnDeletePlayerOK();
		Host.Step();
		Assert.False(File.Exists(Save("carl")));
		Assert.Equal("", Prefs("PlayerName"));
		Assert.Equal("", Prefs("Player1Name"));
		Assert.False(Menu.player1Button.activeSelf);
		Assert.True(Menu.playerEnterDialog.activeSelf);
		// With no profiles left, the entry dialog reopens with a default name already filled in.
		Assert.Equal("player1", Menu.playerNameInputText.text);
	}

	[Fact]
	public void OptionsSetTheVolumesTheScreenModeAndTheCursorInTheMenuAndInGame() {
		NewProfile();
		Func<string, float> volume = name => GameObject.Find("Audio/" + name).GetComponent<AudioSource>().volume;
		Menu.musicVolumeSlider.value = 0.5f;
		Menu.sfxVolumeSlider.value = 0.25f;
		// Volumes are stored in prefs as strings. The ambient source follows the SFX slider, so
		// both are 0.25 here.
		Assert.Equal(new[] { "0.5", "0.25" }, new[] { Prefs("GameMusicVolume"), Prefs("GameSFXVolume") });
		Assert.Equal(new[] { 0.5f, 0.25f, 0.25f }, new[] { volume("Music"), volume("SFX"), volume("Ambient") });
		Menu.toogleFullscreen.isOn = false;
		Assert.Equal("0", Prefs("FullscreenOn"));
		// Windowed mode gives 1280x720 and fullscreen gives 1920x1080, as the next asserts show.
		Assert.Equal(new object[] { 1280, 720, false }, new object[] { Screen.width, Screen.height, Screen.fullScreen });
		Menu.toogleFullscreen.isOn = true;
		Assert.Equal("1", Prefs("FullscreenOn"));
		Assert.Equal(new object[] { 1920, 1080, true }, new object[] { Screen.width, Screen.height, Screen.fullScreen });
		Menu.toogleCursor.isOn = false;
		// The cursor pref is stored as "true" or "false", while the fullscreen pref uses "1" or
		// "0".
		Assert.Equal("false", Prefs("CustomCursor"));
		Assert.False(CustomPointer.customCursorOn);

		Play("drivein_woods");
		Host.Click(GameObject.Find("menu_button"));
		// The in-game menu opens showing the values set earlier in the main menu.
		var options = HUDManager.current.menuDialog.GetComponentInChildren<InGameMenuManager>();
		Assert.Equal(0.5f, options.musicVolumeSlider.value);
		Assert.True(options.toogleFullscreen.isOn);
		Assert.False(options.toogleCursor.isOn);
		options.musicVolumeSlider.value = 0.75f;
		options.sfxVolumeSlider.value = 0.1f;
		// Changes in the in-game sliders act on the same audio sources and prefs as the main
		// menu's sliders.
		Assert.Equal(new[] { 0.75f, 0.1f, 0.1f }, new[] { volume("Music"), volume("SFX"), volume("Ambient") });
		Assert.Equal("0.1", Prefs("GameSFXVolume"));
		options.toogleFullscreen.isOn = false;
		Assert.Equal("0", Prefs("FullscreenOn"));
		Assert.False(Screen.fullScreen);
		options.toogleFullscreen.isOn = true;
		Assert.True(Screen.fullScreen);
		options.toogleCursor.isOn = true;
		Assert.Equal("true", Prefs("CustomCursor"));
		Assert.True(CustomPointer.customCursorOn);
		Host.Click(GameObject.Find("resume_button"));
		// After resume, 1.5 seconds is enough for both the dialog and its back zone to be removed.
		Host.Step(1.5f);
		Assert.Null(GameObject.Find("menu_dialog"));
		Assert.Null(GameObject.Find("zzone_back_menu"));
	}

	[Fact]
	public void AnAnimatedCursorOfSixteenFramesRunsAWholeSecondWithoutAnError() {
		BootToMainMenu();
		Assert.True(CustomPointer.customCursorOn);
		// Sixteen blank textures replace the zoom frames. No assert follows: the test passes when
		// a full second of frames runs through them without failing.
		GameObject.Find("CustomPointer").GetComponent<CustomPointer>().cursorZoomTexture = Enumerable.Range(0, 16).Select(i => new Texture2D()).ToArray();
		Messenger.Broadcast("cursor zoom");
		Host.Step(1);
	}

	[Fact]
	public void ANewGameAsksForTheDifficultyPlaysTheIntroAndStartsTheFirstChapterAtTheDriveIn() {
		NewProfile();
		Host.Scenes["video_intro"] = () => {
			Boot.MainCamera();
			// The intro scene holds only a cutscene that names drivein_main as the next level.
			Cutscene().sceneToLoad = "drivein_main";
		};
		Scene("drivein_main", () => {
			Boot.Add<BoxCollider>("tutorial_blocker").enabled = false;
			// Fourteen tutorial prefabs, loaded by index 0 to 13 from Resources/Tutorials.
			Boot.Add<TutorialManager>("TutorialManager").tutorials = Enumerable.Range(0, 14).Select(i => Resources.Load("Tutorials/tutorial" + i) as GameObject).ToArray();
			var glow = Boot.Add<Renderer>("tablet_glow");
			glow.enabled = false;
			glow.gameObject.AddComponent<BoxCollider>().enabled = false;
			glow.gameObject.AddComponent<AudioSource>();
			Boot.Add<BoxCollider>("DialogManager");
			Boot.Add<BoxCollider>("exit_woods").gameObject.AddComponent<ZoneNavigate>().zoneName = "drivein_woods";
		});
		// A fresh profile still has firsttime set, so continuing asks for a difficulty first.
		Menu.LoadSavedGame();
		Assert.True(Menu.playerDifficultyDialog.activeSelf);
		Menu.OnDifficultyChange(2);
		// Each change writes the save file at once, and the Difficulty pref follows the last
		// choice.
		Assert.Contains("<difficulty>2</difficulty>", File.ReadAllText(Save("tester")));
		Menu.OnDifficultyChange(0);
		Assert.Equal("0", Prefs("Difficulty"));
		Menu.OnDifficultyChangeOk();
		Host.Step();
		Assert.Equal("video_intro", Application.loadedLevelName);

		// After three seconds of intro, drivein_main has loaded.
		Host.Step(3);
		Assert.Equal("drivein_main", Application.loadedLevelName);
		Assert.True(GameObject.Find("tutorial_blocker").GetComponent<Collider>().enabled);
		// Starting the first chapter clears both the firsttime action and the flag.
		Assert.False(TAMCXML.CheckAction("firsttime"));
		Assert.False(GameManager.firstTimePlay);
		Host.Step(3);
		Assert.NotNull(GameObject.Find("drivein_chapter_name"));
		// The chapter name is up 3 seconds after the load, and the tutorial offer appears 4.5
		// seconds after that, together with the glow, objective 1 and an active menu button.
		Host.Step(4.5f);
		Assert.True(HUDManager.current.tutorialDialog.activeSelf);
		Assert.True(GameObject.Find("tablet_glow").GetComponent<Renderer>().enabled);
		Assert.True(TAMCXML.GetObjectiveStart(1));
		Assert.True(HUDManager.current.menuButton.GetComponent<Collider>().enabled);
		// Accepting the offer records showtutorial, hides the offer and lifts the blocker, and a
		// tutorial object appears within 0.7 seconds.
		Host.Click(GameObject.Find("tutorial_yes"));
		Assert.True(TAMCXML.CheckAction("showtutorial"));
		Assert.False(HUDManager.current.tutorialDialog.activeSelf);
		Assert.False(GameObject.Find("tutorial_blocker").GetComponent<Collider>().enabled);
		Host.Step(0.7f);
		Assert.NotNull(GameObject.Find("tutorial"));
	}

	[Fact]
	public void ContinuingFadesOutAndLoadsTheSavedPlaceWithTheSavedInventory() {
		NewProfile();
		// Clearing firsttime makes LoadSavedGame continue instead of asking for a difficulty.
		// Position chooses the level, and pos1 fills HUD slot 1.
		EditSave(save => {
			SetAction(save, "firsttime", false);
			save.Element("location").Element("position").Value = "drivein_woods";
			save.Element("hud").Element("pos1").Value = "item_shank";
		});
		Scene("drivein_woods");
		Menu.LoadSavedGame();
		Host.Step();
		Assert.NotNull(GameObject.Find("fade_out_black"));
		Assert.False(Menu.playerDifficultyDialog.activeSelf);
		// The fade runs, then the saved level loads within 3.5 seconds.
		Host.Step(3.5f);
		Assert.Equal("drivein_woods", Application.loadedLevelName);
		// The item shows up both as the first child of slot 1's object and in InventoryManager's
		// slotContent at index 1.
		var slot = GameObject.FindGameObjectsWithTag("Slot").Single(s => s.GetComponent<Slot>().slotNumber == 1);
		Assert.Equal("item_shank", slot.transform.GetChild(0).name);
		Assert.Equal("item_shank", InventoryManager.current.slotContent[1]);
	}

	[Fact]
	public void AFinishedGameIsResetToTheTemplateAndStartsAgain() {
		NewProfile();
		// Once the ending has been seen, continuing offers a reset instead of the difficulty
		// choice.
		EditSave(save => SetAction(save, "video_ce_ending_seen", true));
		Menu.LoadSavedGame();
		Assert.True(Menu.resetProgressDialog.activeSelf);
		Assert.False(Menu.playerDifficultyDialog.activeSelf);
		Menu.OnResetProgress();
		// The reset rewrites the file as the template and then moves on to the difficulty choice.
		Assert.Equal(Template, File.ReadAllText(Save("tester")));
		Assert.False(Menu.resetProgressDialog.activeSelf);
		Assert.True(Menu.playerDifficultyDialog.activeSelf);
	}

	[Fact]
	public void TheGameSavesInPlaceAndOnTheWayBackToTheMenuAndShowsThePauseScreenWhileUnfocused() {
		NewProfile();
		Play("drivein_woods");
		InventoryManager.current.AddItem("item_shank", 1);
		// The "save game" message writes the current HUD items and level to disk straight away.
		Messenger.Broadcast("save game");
		var file = XDocument.Load(Save("tester")).Root;
		Assert.Equal("item_shank", file.Element("hud").Element("pos1").Value);
		Assert.Equal("drivein_woods", file.Element("location").Element("position").Value);

		// Losing focus shows the pause screen and turns off the custom cursor, and regaining focus
		// undoes both.
		Host.Focus(false);
		Host.Step();
		Assert.NotNull(GameObject.Find("pause_screen"));
		Assert.False(CustomPointer.customCursorOn);
		Host.Focus(true);
		Host.Step();
		Assert.Null(GameObject.Find("pause_screen"));
		Assert.True(CustomPointer.customCursorOn);

		// This is set only in memory, so it survives only if the return to the menu saves it.
		TAMCXML.SetAction("tutorial1");
		Host.Click(GameObject.Find("menu_button"));
		Host.Click(GameObject.Find("main_menu_button"));
		Host.Step(1);
		Assert.Equal("main_menu", Application.loadedLevelName);
		Assert.Null(GameObject.Find("HUD_root"));
		// InitXML rereads the save, so these checks see what was written during the return.
		TAMCXML.InitXML();
		Assert.True(TAMCXML.CheckAction("tutorial1"));
		Assert.Equal("drivein_woods", TAMCXML.saveGame.Root.Element("location").Element("position").Value);
	}

	[Fact]
	public void QuittingIsCancelledToSaveAndIsRefusedWhileAnArcIsOnScreen() {
		NewProfile();
		GameObject arc = null;
		// While an object tagged "arc" is in the level, quitting is refused.
		Play("drivein_woods", () => arc = new GameObject("arc") { tag = "arc" });
		InventoryManager.current.AddItem("item_shank", 1);
		// The first quit request is cancelled, and the save is written in that same frame.
		Application.Quit();
		Host.Step();
		Assert.False(Host.HasQuit);
		Assert.Equal("item_shank", XDocument.Load(Save("tester")).Root.Element("hud").Element("pos1").Value);
		Host.Step(3);
		Assert.False(Host.HasQuit);
		// The counter goes on rising while the arc stays, and after three seconds there is still
		// no quit.
		Assert.True(GameManager.current.quitCounter >= 3);

		UnityEngine.Object.Destroy(arc);
		// Once the arc is gone, the quit goes ahead within 2.5 seconds and stores the trial
		// countdown in the "timeout" pref.
		Host.Step(2.5f);
		Assert.True(Host.HasQuit);
		Assert.Equal(TrialIAP.current.countdownTimer, PlayerPrefs.GetInt("timeout"));
	}

	[Fact]
	public void TheTrialNagsPastItsTimeKeepsCountingOnTheNextLaunchAndOnlyAPurchaseUnlocks() {
		BootToMainMenu();
		var trial = TrialIAP.current;
		// Allows two seconds beyond the current count, so the nag must not show at 1.5 seconds but
		// must show by 3.5.
		trial.allowedTime = trial.countdownTimer + 2;
		Host.Step(1.5f);
		Assert.False(trial.NagScreen.activeSelf);
		Host.Step(2);
		Assert.True(trial.NagScreen.activeSelf);
		// The stored timeout is allowedTime + 1, the count reached when the nag appeared.
		int count = trial.allowedTime + 1;
		Assert.Equal(count, PlayerPrefs.GetInt("timeout"));
		// Neither purchase, nor either restore, unlocks the game: the nag stays up, the "Game
		// Unlocked" key is never written and the unlock button stays hidden.
		trial.OnPurchase();
		trial.OnRestorePurchase();
		Menu.OnRestorePurchase();
		Host.Step();
		Assert.True(trial.NagScreen.activeSelf);
		Assert.False(PlayerPrefs.HasKey("Game Unlocked"));
		Assert.False(Menu.unlockButton.activeSelf);
		var target = Boot.Make("restore_button", null, false);
		Host.Build(() => Boot.Add<CheckUIElement>("check").gameObjectToCheck = target);
		Assert.False(target.activeSelf);

		Restart();
		// The next launch resumes from the stored count and keeps adding one per second, from
		// count to count + 2 over two seconds.
		Host.Open(Boot.FirstLevel);
		Assert.Equal(count, TrialIAP.current.countdownTimer);
		Host.Step(2);
		Assert.Equal(count + 2, TrialIAP.current.countdownTimer);

		// The store's answer on a successful purchase, which the billing stand-in never gives.
		TrialIAP.current.OnUnlockGame();
		// Unlocking stores 1 and hides the nag. The next launch then starts the countdown at 0 and
		// shows no nag.
		Assert.Equal(1, PlayerPrefs.GetInt("Game Unlocked"));
		Assert.False(TrialIAP.current.NagScreen.activeSelf);
		Restart();
		BootToMainMenu();
		Assert.Equal(0, TrialIAP.current.countdownTimer);
		Assert.False(TrialIAP.current.NagScreen.activeSelf);
	}

	[Fact]
	public void HelpExitAndNoSoundDialogsAndTheEditionText() {
		NewProfile();
		// Counts the ALSA playback device files under /dev/snd. The no-sound dialog must show
		// exactly when there are none.
		int devices = Directory.Exists("/dev/snd") ? Directory.GetFiles("/dev/snd", "pcmC*p").Length : 0;
		Assert.Equal(devices == 0, Menu.noSoundDialog.activeSelf);
		Menu.OnNoSoundHide();
		// Once the dialog is hidden, reloading the main menu does not show it again.
		Application.LoadLevel("main_menu");
		Host.Step(1);
		Assert.False(Menu.noSoundDialog.activeSelf);
		Assert.Equal("Steam Edition", GameObject.Find("EditionText").GetComponent<Text>().text);

		Menu.OnHelpDialogShow();
		Assert.True(Menu.playerHelpDialog.activeSelf);
		// Only the desktop help dialog opens, not the mobile one.
		Assert.False(Menu.playerHelpDialogMobile.activeSelf);
		Menu.OnHelpDialogHide();
		Assert.False(Menu.playerHelpDialog.activeSelf);

		Menu.OnExitGame();
		Assert.True(Menu.playerExitDialog.activeSelf);
		Menu.OnPlayerExitCancel();
		Assert.False(Menu.playerExitDialog.activeSelf);
		Menu.OnExitGame();
		// Confirming exit quits after a delay: not on the next frame, but within 1.5 seconds.
		Menu.OnPlayerExitOK();
		Host.Step();
		Assert.False(Host.HasQuit);
		Host.Step(1.5f);
		Assert.True(Host.HasQuit);
	}

	[Fact]
	public void TheErrorBoxKeepsTheErrorTextAndItsTrace() {
		BootToMainMenu();
		var box = Boot.Add<ExceptionManager>("ExceptionManager");
		Host.Step();
		// The box keeps the logged message as output and a stack that includes this test method.
		// The deliberate error is then cleared from Host.Errors.
		Debug.LogError("no such save");
		Host.Errors.Clear();
		Assert.Equal("no such save", box.output);
		Assert.Contains(nameof(TheErrorBoxKeepsTheErrorTextAndItsTrace), box.stack);
	}
}
