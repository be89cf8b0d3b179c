// The start: does the Unity player's part for this game and no more (Unity is not here). It sets
// the data folders, builds the objects of the first scene and of the main menu as those scenes
// hold them, and the program steps frames and prints the log. Tests boot through the same code.
using System;
using System.IO;
using NorsatroIAP;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

public static class Boot {
	public const string FirstLevel = "norsatro_splash";

	public static void Setup(string persistentDataPath) {
		var root = AppContext.BaseDirectory;
		while (!Directory.Exists(Path.Combine(root, "Assets", "StreamingAssets"))) root = Path.GetDirectoryName(root);
		Application.dataRoot = root;
		Application.persistentDataPath = persistentDataPath;
		Directory.CreateDirectory(persistentDataPath);
		// The project's gravity, as the player loads it: the arcade bird flaps along +x and falls along -x.
		Physics.gravity = new Vector3(-3, 0, 0);
		// Here these methods build the scenes, while the Unity player loads them from the
		// project's scene files.
		Host.Scenes[FirstLevel] = FirstScene;
		Host.Scenes["main_menu"] = MainMenu;
	}

	public static GameObject Make(string name, GameObject parent = null, bool active = true) {
		var g = new GameObject(name);
		if (parent != null) g.transform.SetParent(parent.transform, false);
		if (!active) g.SetActive(false);
		return g;
	}

	public static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component {
		return Make(name, parent, active).AddComponent<T>();
	}

	public static Camera MainCamera() {
		var cam = Add<Camera>("Main Camera");
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 0, -10);
		cam.orthographicSize = 1;
		cam.cullingMask = ~(1 << 8);
		return cam;
	}

	// The logo splash, with the managers that live through every scene.
	static void FirstScene() {
		MainCamera();
		var splash = Add<SplashManager>("SplashManager");
		var video = Add<VideoPlayer>("splash_video");
		splash.splashVideoPlayer = video.gameObject.AddComponent<SplashVideoPlayer>();
		splash.splashVideoPlayer.splashVideo = video;
		splash.otherSplash = Add<SpriteRenderer>("other_splash").gameObject;
		splash.sceneToLoad = "main_menu";
		Add<CustomPointer>("CustomPointer").gameObject.AddComponent<ManagersLive>();
		Add<GameManager>("GameManager");
		Add<InventoryManager>("InventoryManager");
		Add<HintManager>("HintManager");
		Add<Actions>("ActionManager");
		Add<FENBENEXUniIO>("FENBENEXUniIO");
		UnityEngine.Object.Instantiate(Resources.Load("Audio")).name = "Audio";
		var trial = Add<TrialIAP>("TrialIAP");
		trial.gameObject.AddComponent<Purchaser>();
		trial.NagScreen = Make("NagScreen", trial.gameObject, false);
		trial.allowedTime = 3600;
	}

	static void MainMenu() {
		MainCamera();
		var menu = Add<MMenuManager>("MMenuManager");
		var canvas = Make("Canvas");
		Func<string, GameObject> dialog = name => Make(name, canvas, false);
		menu.optionsDialog = dialog("OptionsDialog");
		menu.playerEnterDialog = dialog("PlayerEnterDialog");
		menu.playerDifficultyDialog = dialog("PlayerDifficultyDialog");
		menu.playerChangeDialog = dialog("PlayerChangeDialog");
		menu.playerExitDialog = dialog("PlayerExitDialog");
		menu.playerOverwriteDialog = dialog("PlayerOverwriteDialog");
		menu.playerDeleteDialog = dialog("PlayerDeleteDialog");
		menu.playerHelpDialog = dialog("PlayerHelpDialog");
		menu.playerHelpDialogMobile = dialog("PlayerHelpDialogMobile");
		menu.noSoundDialog = dialog("NoSoundDialog");
		menu.resetProgressDialog = dialog("ResetProgressDialog");
		menu.playerNameInputText = Add<InputField>("PlayerNameInput", menu.playerEnterDialog);
		menu.playerNameText = Add<Text>("PlayerNameText", canvas);
		menu.addPlayerButton = Add<Button>("AddPlayerButton", menu.playerChangeDialog).gameObject;
		var players = new GameObject[4];
		for (int i = 0; i < 4; i++) {
			players[i] = Add<Button>("Player" + (i + 1) + "Button", menu.playerChangeDialog, false).gameObject;
			Add<Text>("Player" + (i + 1) + "SelectText", players[i]).gameObject.AddComponent<Button>();
		}
		menu.player1Button = players[0];
		menu.player2Button = players[1];
		menu.player3Button = players[2];
		menu.player4Button = players[3];
		menu.extrasButton = Add<Button>("ExtrasButton", canvas, false).gameObject;
		menu.unlockButton = Add<Button>("UnlockButton", canvas).gameObject;
		Add<Button>("ExitButton", canvas);
		Add<Text>("EditionText", canvas).gameObject.AddComponent<GetEditionAndVersion>();
		menu.musicVolumeSlider = Add<Slider>("MusicVolumeSlider", menu.optionsDialog);
		menu.musicVolumeSlider.onValueChanged.AddListener(v => menu.ChangeVolume());
		menu.sfxVolumeSlider = Add<Slider>("SFXVolumeSlider", menu.optionsDialog);
		menu.sfxVolumeSlider.onValueChanged.AddListener(v => menu.ChangeSFXVolume());
		menu.toogleFullscreen = Add<Toggle>("FullscreenToggle", menu.optionsDialog);
		menu.toogleFullscreen.onValueChanged.AddListener(on => menu.OnCheckFullscreen());
		menu.toogleCursor = Add<Toggle>("CursorToggle", menu.optionsDialog);
		menu.toogleCursor.onValueChanged.AddListener(on => menu.OnCustomCursor());
		menu.fullScreenText = Add<Text>("FullscreenText", menu.optionsDialog).gameObject;
		menu.customCursorText = Add<Text>("CustomCursorText", menu.optionsDialog).gameObject;
	}
}
