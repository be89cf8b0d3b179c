/*
 * Runs the main menu: Start reads the stored preferences through TAMCXML (profile slots, volumes,
 * fullscreen, cursor) into the UI widgets, and the button handlers write changes back to the same
 * store. Up to four profile names live in the keys Player1Name to Player4Name, where an empty
 * string marks a free slot. PlayerName holds the active profile, whose save file in the edition
 * folder is named after it. Adding, selecting and deleting profiles keep those keys, the
 * PlayerNSelectText labels and the slot buttons in step. Resuming reads the save's location and
 * difficulty, then either fades out and loads that scene or asks for a difficulty first.
 */
using System;
using System.Collections;
using System.Linq;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml.Linq;
using UnityEngine;
using UnityEngine.UI;

public class MMenuManager : MonoBehaviour
{
	public string filepath;
	public string playerName;
	public string tmpPosition;
	private Color playerButtonColor = new Color(1.0f, 1.0f, 0.1f);
	public InputField playerNameInputText;
	public Text playerNameText;
	public GameObject optionsDialog;
	public GameObject playerEnterDialog;
	public GameObject playerDifficultyDialog;
	public GameObject playerChangeDialog;
	public GameObject addPlayerButton;
	public GameObject player1Button;
	public GameObject player2Button;
	public GameObject player3Button;
	public GameObject player4Button;
	public GameObject playerExitDialog;
	public GameObject playerOverwriteDialog;
	public GameObject playerDeleteDialog;
	public GameObject playerHelpDialog;
	public GameObject playerHelpDialogMobile;
	public GameObject extrasButton;
	public GameObject noSoundDialog;
	public GameObject resetProgressDialog;
	public GameObject unlockButton;
	/// <summary>
	/// When true, OnPlayerEnterOK takes over the slot whose name matches the typed name instead of
	/// showing the overwrite dialog; it is reset to false after every accepted entry.
	/// </summary>
	public bool overwrite = false;
	private string filenameSource;
	private string filenameDest;
	/// <summary>
	/// True while the change-player dialog is open, so OnPlayerEnterOK knows to refresh that
	/// dialog's slot buttons.
	/// </summary>
	public bool isChangeDialogActive = false;
	public bool isAddPlayerDialogActive = false;
	public Slider musicVolumeSlider;
	public Slider sfxVolumeSlider;
	public float musicVolume;
	public Toggle toogleFullscreen;
	public Toggle toogleCursor;
	public GameObject customCursorText;
	public GameObject fullScreenText;
	public bool isUserAuthenticated = false;
	private int tempWidth;
	private int tempHeight;

	/// <summary>
	/// Windows audio call that returns the number of wave output devices; Start treats zero as
	/// having no sound hardware.
	/// </summary>
	[DllImport("winmm.dll", SetLastError = true)]
	static extern uint waveOutGetNumDevs();

	/// <summary>
	/// Only switches buttons on, for slots with a non-empty name, and copies each name to its
	/// label; callers that empty a slot must hide its button themselves, as OnDeletePlayerOK does.
	/// </summary>
	void RefreshEditDialog()
	{
		if (TAMCXML.GetPrefs("Player1Name") != "") {
			player1Button.SetActive(true);
			GameObject.Find("Player1SelectText").GetComponent<Text>().text = TAMCXML.GetPrefs("Player1Name");
		}
		if (TAMCXML.GetPrefs("Player2Name") != "") {
			player2Button.SetActive(true);
			GameObject.Find("Player2SelectText").GetComponent<Text>().text = TAMCXML.GetPrefs("Player2Name");
		}
		if (TAMCXML.GetPrefs("Player3Name") != "") {
			player3Button.SetActive(true);
			GameObject.Find("Player3SelectText").GetComponent<Text>().text = TAMCXML.GetPrefs("Player3Name");
		}
		if (TAMCXML.GetPrefs("Player4Name") != "") {
			player4Button.SetActive(true);
			GameObject.Find("Player4SelectText").GetComponent<Text>().text = TAMCXML.GetPrefs("Player4Name");
		}

	}

	void Start ()
	{
		// The no-sound dialog appears once per run, because OnNoSoundHide sets the static
		// GameManager.noSoundShown flag that later menu loads check. winmm exists on Windows only.
		if((Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor) && waveOutGetNumDevs() <= 0 && !GameManager.noSoundShown)
		{
			OnNoSoundShow();
		}
		
		if(TAMCXML.gameEdition == "Collectors Edition") {
			extrasButton.SetActive(true);
		}

		if (Application.isMobilePlatform)
		{
			GameObject.Find("ExitButton").SetActive(false);
		}

		// The typed name later becomes part of the save file path (name plus ".xml"), so only
		// letters and digits are accepted.
		playerNameInputText.characterValidation = InputField.CharacterValidation.Alphanumeric;

		if(!Directory.Exists(TAMCXML.GetEditionPath()))
		{
			Directory.CreateDirectory(TAMCXML.GetEditionPath());
		}

		if (TAMCXML.HasKey ("PlayerName")) {
			playerName = TAMCXML.GetPrefs("PlayerName");
		}

		// Seeding missing slot keys with "" lets every later comparison with "" treat a slot that
		// was never set as free.
		if (!TAMCXML.HasKey ("Player1Name")) {
			TAMCXML.SetPrefs("Player1Name", "");		
		}
		if (!TAMCXML.HasKey ("Player2Name")) {
			TAMCXML.SetPrefs("Player2Name", "");		
		}
		if (!TAMCXML.HasKey ("Player3Name")) {
			TAMCXML.SetPrefs("Player3Name", "");		
		}
		if (!TAMCXML.HasKey ("Player4Name")) {
			TAMCXML.SetPrefs("Player4Name", "");		
		}

		// Only the main_menu scene forces the name-entry dialog when there is no active profile.
		if(Application.loadedLevelName == "main_menu") {
			if(TAMCXML.GetPrefs("PlayerName") == "") {
				OnPlayerEnter();
			}
		}

		if(!Directory.Exists(TAMCXML.GetEditionPath())) {
			Directory.CreateDirectory(TAMCXML.GetEditionPath());
		}

		// Volumes default to 1 on first run; otherwise the text written by ChangeVolume and
		// ChangeSFXVolume is parsed back into the sliders.
		if (!TAMCXML.HasKey ("GameMusicVolume")) {
			musicVolumeSlider.value = 1f;
		} else {
			musicVolumeSlider.value = float.Parse (TAMCXML.GetPrefs ("GameMusicVolume"));	
		}
		if (!TAMCXML.HasKey ("GameSFXVolume")) {
			sfxVolumeSlider.value = 1;

		} else {
			sfxVolumeSlider.value = float.Parse (TAMCXML.GetPrefs ("GameSFXVolume"));
		}

		// Only the exact value "1" means fullscreen; any other value, including a missing key,
		// applies the windowed resolution.
		if (TAMCXML.GetPrefs ("FullscreenOn") == "1") {
			toogleFullscreen.isOn = true;
		} else {
			ConfigManager.SetResolutionWindow();
			toogleFullscreen.isOn = false;
		}

		// The cursor preference is written back even after reading it, so a missing or unexpected
		// value becomes "false".
		if(TAMCXML.GetPrefs("CustomCursor") == "true" ) {
			toogleCursor.isOn = true;
			TAMCXML.SetPrefs("CustomCursor", "true");
			CustomPointer.customCursorOn = true;
		} else {
			toogleCursor.isOn = false;
			TAMCXML.SetPrefs("CustomCursor", "false");
			CustomPointer.customCursorOn = false;
		}
	}

	/// <summary>
	/// Runs after every scene load through OnLevelWasLoaded; the unlock flag comes from Unity
	/// PlayerPrefs, not from the TAMCXML store.
	/// </summary>
	public void UnlockButtonHandler()
	{
		unlockButton.SetActive(false);

		if(unlockButton.activeSelf)
		{
			if (!PlayerPrefs.HasKey ("Game Unlocked"))
				unlockButton.SetActive (true);
			else {
				if (PlayerPrefs.GetInt ("Game Unlocked") == 1)
					unlockButton.SetActive (false);
			}
		} 
	}

	/// <summary>
	/// With an active profile it reads that profile's save. A save whose ending has been seen goes
	/// to the reset dialog. Otherwise it prepares the flags and resumes, either at the saved
	/// location or through the difficulty dialog. With no active profile it opens name entry
	/// instead.
	/// </summary>
	public void LoadSavedGame ()
	{
		if (TAMCXML.GetPrefs ("PlayerName").Length > 0) {
			XDocument result = TAMCXML.SaveGameXML ();
			// Takes the first location/position value as the scene to resume; FirstOrDefault gives
			// null when the save has no location element.
			string resultLocation = (from x in result.Descendants ("location")
			                        select x.Element ("position").Value
			                       ).FirstOrDefault ();

			// A finished save is not resumed; OnResetProgress replaces it and calls back into this
			// method with the fresh copy.
			if (TAMCXML.CheckAction ("video_ce_ending_seen")) {
				Debug.Log ("resetujem progres");
				OnShowResetProgressDialog ();
			} else {
				// Sets tutorial1 for saves where chapter1 has started without it, so the two flags
				// agree before the game resumes.
				if (TAMCXML.CheckAction ("chapter1_started") && !TAMCXML.CheckAction ("tutorial1")) {
					TAMCXML.SetAction ("tutorial1");
				}

				// firstTimePlay mirrors the save's firsttime flag and decides below between the
				// difficulty dialog and a direct resume.
				if(TAMCXML.CheckAction("firsttime"))
					GameManager.firstTimePlay = true;

				if(!TAMCXML.CheckAction("firsttime"))
					GameManager.firstTimePlay = false;
				GameObject.Find ("InventoryManager").GetComponent<InventoryManager> ().ClearInventory ();
				TAMCXML.InitXML ();

				// Difficulty is read from the document fetched before InitXML. The difficulty
				// element must exist and hold an integer, or this line throws and the resume stops
				// there.
				GameManager.playerDifficulty = Convert.ToInt16(result.Root.Element("difficulty").Value);

				// Listeners of this message pick up the new GameManager.playerDifficulty value.
				Messenger.Broadcast("changed difficulty");

				if (!GameManager.firstTimePlay) {
					// The fade object is placed at z -5, and LoadSaveGame waits three seconds
					// while it plays before switching scenes.
					GameObject fadeOut = Instantiate (Resources.Load ("GUI/fade_out_black"), new Vector3(0f,0f,-5f), Quaternion.identity) as GameObject;
					fadeOut.name = "fade_out_black";
					fadeOut.GetComponent<CrossFade>().FadeOut();
					StartCoroutine(LoadSaveGame(resultLocation));
				}

				// A first play shows the difficulty dialog; OnDifficultyChangeOk then loads the
				// intro video scene rather than the saved location.
				if (GameManager.firstTimePlay)
					OnDifficultyDialogShow ();	
			}
			

		} else {
			OnPlayerEnter();
		}
	}

	/// <summary>
	/// As a coroutine it stops if this component's object is destroyed within the three seconds,
	/// and then the scene is never loaded.
	/// </summary>
	private IEnumerator LoadSaveGame(string resultLocation) {
		yield return new WaitForSeconds(3);
		Application.LoadLevel (resultLocation);
	}

	public void OnShowResetProgressDialog() {
		resetProgressDialog.SetActive(true);
	}

	public void OnResetProgress () {
		// The cached save document is cleared before the file under it is deleted and replaced by
		// a copy of the template savegame.xml.
		TAMCXML.saveGame = null;

		if (File.Exists (TAMCXML.GetEditionPath() + playerName + ".xml")) {
			File.Delete (TAMCXML.GetEditionPath() + playerName + ".xml");
		} 

		FENBENEXUniIO.FENBENEXCopy("savegame.xml", playerName + ".xml");
		
		resetProgressDialog.SetActive(false);
		LoadSavedGame ();
	}

	public void OnHideResetProgressDialog() {
		resetProgressDialog.SetActive(false);
	}

	/// <summary>
	/// The toggle is written to the preference first, then the mode is applied from the stored
	/// value, so the screen mode and the toggle always end up matching what was saved.
	/// </summary>
	public void OnCheckFullscreen() {

		if (toogleFullscreen.isOn) {
			TAMCXML.SetPrefs("FullscreenOn", "1");
		}

		if (!toogleFullscreen.isOn) {
			TAMCXML.SetPrefs("FullscreenOn", "0");
		}

		if (TAMCXML.GetPrefs("FullscreenOn") == "1") {
			ConfigManager.SetResolutionFullscreen();
			toogleFullscreen.isOn = true;
		}
		else {
			ConfigManager.SetResolutionWindow();
			toogleFullscreen.isOn = false;
		}
	}

	void Update ()
	{
		// Re-read every frame so the header label follows any handler that changes PlayerName; any
		// value set on the playerName field alone lasts only until the next frame.
		playerName = TAMCXML.GetPrefs("PlayerName");
		playerNameText.text = playerName;
	}

	public void ChangeVolume() {

		// Stored as the slider value's text, which Start parses back with float.Parse on the next
		// menu load.
		TAMCXML.SetPrefs("GameMusicVolume", musicVolumeSlider.value.ToString());
		Messenger.Broadcast("update set music volume");
	}

	public void ChangeSFXVolume() {
		TAMCXML.SetPrefs("GameSFXVolume", sfxVolumeSlider.value.ToString());
		Messenger.Broadcast("update set sfx volume");
	}

	public void OnOptionsDialogShow() {
		optionsDialog.SetActive(true);

		// On these touch platforms the fullscreen and cursor toggles are made invisible with zero
		// alpha rather than deactivated, so they keep their place in the layout.
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.WSAPlayerARM)
		{
			customCursorText.SetActive(false);
			fullScreenText.SetActive(false);
			this.toogleFullscreen.GetComponent<CanvasGroup>().alpha = 0;
			this.toogleCursor.GetComponent<CanvasGroup>().alpha = 0;
		}
	}

	public void OnOptionsDialogHide() {
		optionsDialog.SetActive(false);
	}

	public void OnDifficultyDialogShow() {
		playerDifficultyDialog.SetActive(true);
	}

	public void OnDifficultyDialogHide() {
		playerDifficultyDialog.SetActive(false);
	}

	public void OnHelpDialogShow() {
		if (Application.isMobilePlatform) {		
			playerHelpDialogMobile.SetActive (true);
		} else
			playerHelpDialog.SetActive (true);
	}

	public void OnHelpDialogHide() {
		if (Application.isMobilePlatform) {			
			playerHelpDialogMobile.SetActive (false);
		} else
			playerHelpDialog.SetActive (false);
	}

	/// <summary>
	/// Writes the chosen index both into the save's difficulty element and into the Difficulty
	/// preference, then saves the document to TAMCXML.filepath. For example, index 2 is stored as
	/// "2", which LoadSavedGame later reads back with Convert.ToInt16.
	/// </summary>
	public void OnDifficultyChange(int _index) {
		XDocument result = TAMCXML.SaveGameXML ();

		result.Root.Element("difficulty").Value = _index.ToString();
		TAMCXML.SetPrefs ("Difficulty", _index.ToString());
		FENBENEXUniIO.WSAXMLSave(result, TAMCXML.filepath);
	}

	public void OnDifficultyChangeOk() {
		OnDifficultyDialogHide ();
		Application.LoadLevel ("video_intro");
	}


	public void OnChangePlayerChangeDialogShow() {
		playerChangeDialog.SetActive(true);
		isChangeDialogActive = true;


		RefreshEditDialog ();

		// Slots fill in order, so a taken slot 4 means all four are in use and adding is disabled.
		if (TAMCXML.GetPrefs ("Player4Name") != "")
			addPlayerButton.GetComponent<Button> ().interactable = false;
	}


	public void OnOverwritePlayerCancel() {
		overwrite = false;
		playerOverwriteDialog.SetActive(false);
	}

	/// <summary>
	/// Sets the flag and reruns OnPlayerEnterOK with the unchanged typed name, which this time
	/// takes over the matching slot.
	/// </summary>
	public void OnOverwritePlayerOK() {
		overwrite = true;
		playerOverwriteDialog.SetActive(false);
		OnPlayerEnterOK();
	}

	public void OnDeletePlayerCancel() {
		playerDeleteDialog.SetActive(false);
	}

	public void OnDeletePlayerCall() {
		playerDeleteDialog.SetActive(true);
	}

	/// <summary>
	/// Deletes the active profile's save file, then shifts later names up one slot so the filled
	/// slots stay contiguous from slot 1, and hides the buttons of slots left empty. For example,
	/// with A, B, C and B active, C moves to slot 2, slot 3 is cleared and its button hidden, and
	/// then A is selected.
	/// </summary>
	public void OnDeletePlayerOK() {
		string playerSaveFile;


		playerDeleteDialog.SetActive(false);

		

		if (playerName != "") {

			// delete selected player
			if (TAMCXML.GetPrefs ("Player1Name") == playerName) {
				// The active player's save file, named after playerName, is deleted after the
				// cached document is cleared.
				playerSaveFile = TAMCXML.GetEditionPath() + playerName + ".xml";

				// delete save file for Player1
				if (File.Exists (playerSaveFile)) {
					TAMCXML.saveGame = null; 
					File.Delete (playerSaveFile);
				} 

				// The shifts cascade: slot 2 moves to 1, then slot 3 to 2, then slot 4 to 3. Each
				// step tests the slot that follows the one just emptied.
				if (TAMCXML.GetPrefs ("Player2Name") != "") {  // 3 up
					TAMCXML.SetPrefs ("Player1Name", TAMCXML.GetPrefs ("Player2Name"));
					string tmpname = GameObject.Find ("Player2SelectText").GetComponent<Text> ().text;

					TAMCXML.SetPrefs ("Player2Name", "");
					GameObject.Find ("Player1SelectText").GetComponent<Text> ().text = tmpname;
					GameObject.Find ("Player2SelectText").GetComponent<Text> ().text = "";

					// set new Player name
					TAMCXML.SetPrefs ("Player1Name", tmpname);
					playerName = tmpname;

					// turn off buttons
					if (TAMCXML.GetPrefs ("Player4Name") == "" && TAMCXML.GetPrefs ("Player3Name") == "") {
						player2Button.SetActive (false);
					}
				} else {
					TAMCXML.SetPrefs ("Player1Name", "");
				}
				if (TAMCXML.GetPrefs ("Player3Name") != "") { // 4 up
					TAMCXML.SetPrefs ("Player2Name", TAMCXML.GetPrefs ("Player3Name"));
					string tmpname = GameObject.Find ("Player3SelectText").GetComponent<Text> ().text;
					TAMCXML.SetPrefs ("Player3Name", "");
					GameObject.Find ("Player2SelectText").GetComponent<Text> ().text = tmpname;
					GameObject.Find ("Player3SelectText").GetComponent<Text> ().text = "";
		
					TAMCXML.SetPrefs ("Player2Name", tmpname);

					if (TAMCXML.GetPrefs ("Player4Name") == "") {
						player3Button.SetActive (false);
					}
				} 
				if (TAMCXML.GetPrefs ("Player4Name") != "") {
					TAMCXML.SetPrefs ("Player3Name", TAMCXML.GetPrefs ("Player4Name"));
					TAMCXML.SetPrefs ("Player4Name", "");

					string tmpname = GameObject.Find ("Player4SelectText").GetComponent<Text> ().text;
					GameObject.Find ("Player3SelectText").GetComponent<Text> ().text = tmpname;
					GameObject.Find ("Player4SelectText").GetComponent<Text> ().text = "";

					TAMCXML.SetPrefs ("Player3Name", tmpname);
					player4Button.SetActive (false);

				} 

				if (TAMCXML.GetPrefs ("Player1Name") == "") {
					player1Button.SetActive (false);
				}

				// When slot 2 existed, playerName now holds the name that moved into slot 1, and
				// clicking slot 1 makes it active. Otherwise the active profile is cleared and the
				// input is filled with the default name.
				if (TAMCXML.GetPrefs ("Player1Name") == playerName) {
					OnPlayer1Clicked ();
				} else {
					playerName = "";
					TAMCXML.SetPrefs ("PlayerName", playerName);
					playerNameInputText.text = "player1";
				}

				// delete Player2

			} else if (TAMCXML.GetPrefs ("Player2Name") == playerName) {
				playerSaveFile = TAMCXML.GetEditionPath() + playerName + ".xml";

				// delete save file for Player2
				if (File.Exists (playerSaveFile)) {
					TAMCXML.saveGame = null; 
					File.Delete (playerSaveFile);
				} 

				if (TAMCXML.GetPrefs ("Player3Name") != "") { // 4 up
					
					TAMCXML.SetPrefs ("Player2Name", TAMCXML.GetPrefs ("Player3Name"));
					TAMCXML.SetPrefs ("Player3Name", "");
					string tmpname = GameObject.Find ("Player3SelectText").GetComponent<Text> ().text;
					GameObject.Find ("Player2SelectText").GetComponent<Text> ().text = tmpname;
					GameObject.Find ("Player3SelectText").GetComponent<Text> ().text = "";
					
					TAMCXML.SetPrefs ("Player2Name", tmpname);

					if (TAMCXML.GetPrefs ("Player4Name") == "") {
						player3Button.SetActive (false);
					}
				} else {
					TAMCXML.SetPrefs ("Player2Name", "");
				}
				if (TAMCXML.GetPrefs ("Player4Name") != "") {
					TAMCXML.SetPrefs ("Player3Name", TAMCXML.GetPrefs ("Player4Name"));
					
					string tmpname = GameObject.Find ("Player4SelectText").GetComponent<Text> ().text;
					TAMCXML.SetPrefs ("Player4Name", "");
					GameObject.Find ("Player3SelectText").GetComponent<Text> ().text = tmpname;
					GameObject.Find ("Player4SelectText").GetComponent<Text> ().text = "";
					
					TAMCXML.SetPrefs ("Player3Name", tmpname);
					player4Button.SetActive (false);
				} 

				if (TAMCXML.GetPrefs ("Player2Name") == "") {
					player2Button.SetActive (false);
				}

				OnPlayer1Clicked ();

			}else if (TAMCXML.GetPrefs ("Player3Name") == playerName) {
				playerSaveFile = TAMCXML.GetEditionPath() + playerName + ".xml";

				// delete save file for Player3
				if (File.Exists (playerSaveFile)) {
					TAMCXML.saveGame = null; 
					File.Delete (playerSaveFile);
				} 

				if (TAMCXML.GetPrefs ("Player4Name") != "") { // 4 up
					string tmpname = GameObject.Find ("Player4SelectText").GetComponent<Text> ().text;
					TAMCXML.SetPrefs ("Player4Name", "");
					GameObject.Find ("Player3SelectText").GetComponent<Text> ().text = tmpname;
					GameObject.Find ("Player4SelectText").GetComponent<Text> ().text = "";
					
					TAMCXML.SetPrefs ("Player3Name", tmpname);
					player4Button.SetActive (false);
				} else {
					TAMCXML.SetPrefs ("Player3Name", "");
				}

				if (TAMCXML.GetPrefs ("Player3Name") == "") {
					player3Button.SetActive (false);
				}

				OnPlayer1Clicked ();

			}else if (TAMCXML.GetPrefs ("Player4Name") == playerName) {
				playerSaveFile = TAMCXML.GetEditionPath() + playerName + ".xml";
				
				TAMCXML.SetPrefs ("Player4Name", "");

				// delete save file for Player4
				if (File.Exists (playerSaveFile)) {
					TAMCXML.saveGame = null; 
					File.Delete (playerSaveFile);
				} 

				GameObject.Find ("Player4SelectText").GetComponent<Text> ().text = "";
				player4Button.SetActive (false);
				
				OnPlayer1Clicked ();
			}

			// A delete always frees a slot, so adding a player is enabled again.
			addPlayerButton.GetComponent<Button> ().interactable = true;
			

			// Picks the first filled slot as playerName; with no profiles left, name entry opens.
			if (TAMCXML.GetPrefs ("Player1Name") != "") {
				playerName = TAMCXML.GetPrefs ("Player1Name");
			} else if (TAMCXML.GetPrefs ("Player2Name") != "") {
				playerName = TAMCXML.GetPrefs ("Player2Name");
			} else if (TAMCXML.GetPrefs ("Player3Name") != "") {
				playerName = TAMCXML.GetPrefs ("Player3Name");
			} else if (TAMCXML.GetPrefs ("Player4Name") != "") {
				playerName = TAMCXML.GetPrefs ("Player4Name");
			} else {
				playerEnterDialog.SetActive(true);
			}
		}
	}

	public void OnChangePlayerChangeDialogHide() {
		playerChangeDialog.SetActive(false);
		isChangeDialogActive = false;
	}

	/// <summary>
	/// Fills the input with a default name for the first free slot, and leaves the text unchanged
	/// when all four slots are taken.
	/// </summary>
	public void OnPlayerEnter() {
		isAddPlayerDialogActive = true;
		playerEnterDialog.SetActive (true);
		if (TAMCXML.GetPrefs ("Player1Name") == "") {
			playerNameInputText.text = "player1";
		}  else if (TAMCXML.GetPrefs ("Player2Name") == "") {
			playerNameInputText.text = "player2";
		}  else if (TAMCXML.GetPrefs ("Player3Name") == "") {
			playerNameInputText.text = "player3";
		} else if (TAMCXML.GetPrefs ("Player4Name") == "") {
			playerNameInputText.text = "player4";
		}
	}

	/// <summary>
	/// The dialog closes only when a PlayerName key exists, so a first launch cannot dismiss it
	/// without creating a profile.
	/// </summary>
	public void OnPlayerEnterCancel() {
		playerNameInputText.text = "";
		if(TAMCXML.HasKey("PlayerName")) {
			playerEnterDialog.SetActive(false);
			isAddPlayerDialogActive = false;
		}
	}

	/// <summary>
	/// Re-initializes TAMCXML for the newly active profile, then gives focus to the Button on the
	/// slot label whose text equals playerName.
	/// </summary>
	public void OnChangePlayer() {
		TAMCXML.InitXML ();
		for (int i = 1; i < 5; i++) {
			GameObject go = GameObject.Find("Player" + Convert.ToUInt16(i).ToString() + "SelectText");
			if(go != null)
			{
				if(go.GetComponent<Text>().text == playerName)
				{
					go.GetComponent<Button>().Select();
				}
			}
		}
	}

	public void OnPlayer1Clicked() {
		// Unlike the other slot handlers, slot 1 checks for an empty label; then it only fills the
		// default name and changes nothing else.
		if(GameObject.Find("Player1SelectText").GetComponent<Text>().text != "") {
			playerName = GameObject.Find ("Player1SelectText").GetComponent<Text> ().text;
			GameObject.Find ("PlayerNameText").GetComponent<Text> ().text = playerName;
			TAMCXML.SetPrefs ("PlayerName", playerName);
			playerNameInputText.text = "";
			OnChangePlayer ();
		} else {
			playerNameInputText.text = "player1";
		}
	}

	public void OnPlayer2Clicked() {
		playerName = GameObject.Find ("Player2SelectText").GetComponent<Text> ().text;
		GameObject.Find ("PlayerNameText").GetComponent<Text> ().text = playerName;
		TAMCXML.SetPrefs ("PlayerName", playerName);
		playerNameInputText.text = "";
		OnChangePlayer ();
	}

	public void OnPlayer3Clicked() {
		playerName = GameObject.Find ("Player3SelectText").GetComponent<Text> ().text;
		GameObject.Find ("PlayerNameText").GetComponent<Text> ().text = playerName;
		TAMCXML.SetPrefs ("PlayerName", playerName);
		playerNameInputText.text = "";
		OnChangePlayer ();
	}

	public void OnPlayer4Clicked() {
		playerName = GameObject.Find ("Player4SelectText").GetComponent<Text> ().text;
		GameObject.Find ("PlayerNameText").GetComponent<Text> ().text = playerName;
		TAMCXML.SetPrefs ("PlayerName", playerName);
		playerNameInputText.text = "";
		OnChangePlayer ();

	}

	/// <summary>
	/// An existing slot with the typed name stops here with the overwrite dialog, unless overwrite
	/// is set; in that case the slot is cleared and its index kept. The name then becomes active
	/// and goes into the first free slot. A copy of the template save is made for it, and the slot
	/// selection is redone.
	/// </summary>
	public void OnPlayerEnterOK() {
		int tmpIndex = 0;
		
		if(playerNameInputText.text.Length > 0) {
			// modify last player
			string lastPlayerName = TAMCXML.GetPrefs("PlayerName");
			for(int x=1; x<5; x++) {
				string playerKey = "Player"+Convert.ToUInt16(x).ToString()+"Name";
				if(TAMCXML.GetPrefs(playerKey) == playerNameInputText.text) {
					if(!overwrite) {
						playerOverwriteDialog.SetActive(true);
						return;
					} else {
						tmpIndex = x;

						// Clearing the matching slot lets the name fall into the first free slot
						// below. For example, with A and B filled and B overwritten, slot 2 is
						// cleared and B is placed in slot 2 again.
						TAMCXML.SetPrefs(playerKey, "");
					}
				}
			}


			TAMCXML.SetPrefs("PlayerName", playerNameInputText.text);
			playerName = TAMCXML.GetPrefs("PlayerName");



			if (TAMCXML.GetPrefs ("Player1Name") == "") {
				TAMCXML.SetPrefs ("Player1Name", playerName);
			} else if (TAMCXML.GetPrefs ("Player2Name") == "") {
				TAMCXML.SetPrefs ("Player2Name", playerName);
			} else if (TAMCXML.GetPrefs ("Player3Name") == "") {
				TAMCXML.SetPrefs ("Player3Name", playerName);
			} else {
				// With slots 1 to 3 filled, the new name goes into slot 4, replacing any name
				// already there.
				TAMCXML.SetPrefs ("Player4Name", playerName);
			}

			filenameSource = Application.streamingAssetsPath + "/savegame.xml";
			filenameDest = TAMCXML.GetEditionPath() + playerName + ".xml";

			// Every accepted name gets a copy of the template savegame.xml as its own name plus
			// ".xml".
			FENBENEXUniIO.FENBENEXCopy("savegame.xml", playerName + ".xml");


			if (isChangeDialogActive) {
				RefreshEditDialog ();
			}

			// tmpIndex is the slot where the typed name was found; its click handler makes that
			// slot the active profile.
			if (overwrite) {
				switch (tmpIndex) {
				
				case 1: 
					OnPlayer1Clicked ();
					break;
				case 2:
					OnPlayer2Clicked ();
					break;
				case 3:
					OnPlayer3Clicked ();
					break;
				case 4: 
					OnPlayer4Clicked ();
					break;
				}
			}

			overwrite = false;
			
			playerEnterDialog.SetActive(false);

			if (TAMCXML.GetPrefs ("Player4Name") != "")
				addPlayerButton.GetComponent<Button> ().interactable = false;


			// The slot whose label equals playerName is clicked, which makes that profile active
			// and selects its label, as OnChangePlayer does.
			for (int i = 1; i < 5; i++) {
				GameObject go = GameObject.Find("Player" + Convert.ToUInt16(i).ToString() + "SelectText");
				if(go != null)
				{
					if(go.GetComponent<Text>().text == playerName) {
						switch (i) {
							
							case 1: 
							OnPlayer1Clicked ();
							break;
							case 2:
							OnPlayer2Clicked ();
							break;
							case 3:
							OnPlayer3Clicked ();
							break;
							case 4: 
							OnPlayer4Clicked ();
							break;
						}
					}
				}
			}

		} else {
			// Confirming with an empty name closes the change-player dialog instead of adding a
			// profile.
			OnChangePlayerChangeDialogHide();
		}

	}

	public void OnExtrasShow() {
		Application.LoadLevel("extras");
	}

	public void OnNoSoundShow() {
		noSoundDialog.SetActive(true);
	}

	public void OnNoSoundHide() {
		noSoundDialog.SetActive(false);
		// The static flag outlives scene loads, so Start does not show the dialog again during
		// this run.
		GameManager.noSoundShown = true;
	}

	/// <summary>
	/// Both the preference and the static flag are set, so the choice applies at once and is
	/// restored by Start on the next menu load.
	/// </summary>
	public void OnCustomCursor() {
		if (toogleCursor.isOn) {
			TAMCXML.SetPrefs("CustomCursor", "true");
			CustomPointer.customCursorOn = true;	
		}
		if (!toogleCursor.isOn) {
			TAMCXML.SetPrefs ("CustomCursor", "false");
			CustomPointer.customCursorOn = false;
		}
	}

	public void PlayClickSound () {
		Messenger.Broadcast("click sfx");
	}

	public void OnCredits () {
		Application.LoadLevel("credits");
	}

	public void OnExitGame() {
		playerExitDialog.SetActive(true);
	}

	public void OnPlayerExitOK() {
		Application.Quit();
	}

	public void OnPlayerExitCancel() {
		playerExitDialog.SetActive(false);
	}

	public void OnShowACH() {
		// The achievements UI opens only for these edition strings; other editions do nothing
		// here.
		if (TAMCXML.gameEdition == "iOS Edition" || TAMCXML.gameEdition == "macOS Edition" || TAMCXML.gameEdition == "Android Edition")
			Social.ShowAchievementsUI();
		
	}
	public void OnShowMoreGames() {
		Application.OpenURL("https://store.example/us/developer/example-studio/id000000000");
	}

	public void OnLevelWasLoaded() {
		UnlockButtonHandler();
	}

	/// <summary>
	/// Forwards to the shared TrialIAP.current instance, which must exist by the time this button
	/// is pressed.
	/// </summary>
	public void OnRestorePurchase()
	{
			TrialIAP.current.OnRestorePurchase();
	}
}
