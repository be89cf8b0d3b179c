/*
 * Picks a background clip for each loaded scene and keeps the AudioSource volume in step with the
 * stored "GameMusicVolume" preference. On every scene load a coroutine waits 0.1 s, matches the
 * scene name against name rules and swaps the clip only when it differs, so one area's theme
 * carries on across its scenes. Volume arrives through two Messenger events: one rereads the
 * stored preference, the other applies a float directly.
 */
using UnityEngine;
using System.Collections;

// ------------------------------------------------------------------------------------
public class GameMusicPlay : MonoBehaviour {
	
	public AudioClip mainMenu;			// theme music for main menu
	public AudioClip themeOne;			// drive-in
	public AudioClip themeTwo;			// gas station
	public AudioClip themeThree;		// univerity
	public AudioClip themeFour;			// house
	public AudioClip themeFive;			// swamp
	public AudioClip themeSix;			// hatch
	public AudioClip themeChip;			// arcade puzzle
	public AudioClip themeCredits;		// credits / extras
	public AudioClip themeActionScene;	// actionscene
	
	// ---------------------------------------------------------------------------
	void OnEnable () {
		
		// The handler rereads the saved preference, so the preference must be written before this
		// event is broadcast.
		Messenger.AddListener ("update set music volume", OnMusicVolumeUpdate);
		Messenger<float>.AddListener("set music volume", OnSetMusicVolumeUpdate);
	}
		
	// ---------------------------------------------------------------------------
	void OnDisable() {
		
		Messenger.RemoveListener ("update set music volume", OnMusicVolumeUpdate);
		Messenger<float>.RemoveListener("set music volume", OnSetMusicVolumeUpdate);
	}
		
	// ---------------------------------------------------------------------------
	void Start() {
		
		// check if music volume is laoded from xml
		if (!TAMCXML.HasKey("GameMusicVolume")) {
			
			// Seeds full volume as the string "1.00" so the parse below has a value on a first
			// run.
			TAMCXML.SetPrefs("GameMusicVolume", "1.00");
		}
		
		// APPLY MUSIC VOLUME
		GetComponent<AudioSource>().volume = float.Parse(TAMCXML.GetPrefs("GameMusicVolume"));
	}
		
	// ---------------------------------------------------------------------------
	void OnMusicVolumeUpdate() {
		
		GetComponent<AudioSource>().volume = float.Parse(TAMCXML.GetPrefs("GameMusicVolume"));
	}
		
	// ---------------------------------------------------------------------------
	void OnSetMusicVolumeUpdate(float musicVolume) {
		
		// Applies the value without writing it to the preference, so a later OnMusicVolumeUpdate
		// or TurnUpMusic broadcast can replace it.
		GetComponent<AudioSource>().volume = musicVolume;
	}
	
	// ---------------------------------------------------------------------------
	void OnLevelWasLoaded () {
		
		
		// PLAY MUSIC DEPENDING OF SCENE
		StartCoroutine(StartPlayingMusic());
	}
	
	// ---------------------------------------------------------------------------
	IEnumerator StartPlayingMusic() {
		
		
		// The checks below are separate ifs, not else-ifs: every matching rule runs, and a later
		// match replaces the clip set by an earlier one. A scene that matches no rule, such as a
		// "video_" scene, leaves the current clip playing.
		yield return new WaitForSeconds(0.1f);
		
		// HATCH ARCADE PUZZLE 
		if (Application.loadedLevelName == "hatch_arcade_puzzle") {	
			TurnUpMusic();
			// Comparing before assigning keeps a clip that is already playing from restarting at
			// its beginning when moving between scenes of the same area.
			if (GetComponent<AudioSource>().clip != themeChip) {
				GetComponent<AudioSource>().clip = themeChip;
				GetComponent<AudioSource>().Play();
			}
		}
		
		// MAIN MENU
		if (Application.loadedLevelName == "main_menu") {	
			
			TurnUpMusic();
			if (GetComponent<AudioSource>().clip != mainMenu) {
				GetComponent<AudioSource>().clip = mainMenu;
				GetComponent<AudioSource>().Play();
			}
		}
		
		// DRIVE-IN
		if (Application.loadedLevelName.Contains("drivein_") && !Application.loadedLevelName.Contains("video_")) {		
			
			TurnUpMusic();
			if (GetComponent<AudioSource>().clip != themeOne) {
				GetComponent<AudioSource>().clip = themeOne;
				GetComponent<AudioSource>().Play();
			}
		}
		
		// GAS STATION
		if (Application.loadedLevelName.Contains("gas_station_") && !Application.loadedLevelName.Contains("video_")) {		
			
			TurnUpMusic();
			if (GetComponent<AudioSource>().clip != themeTwo) {
				GetComponent<AudioSource>().clip = themeTwo;
				GetComponent<AudioSource>().Play();
			}
		}
		
		// UNIVERSITY
		if (Application.loadedLevelName.Contains("university_") && !Application.loadedLevelName.Contains("video_") && Application.loadedLevelName != "university_inside_university_arts_room_puzzle") {
			
			// The arts room puzzle scene is excluded by its full name, so it keeps whatever clip
			// was playing before it.
			TurnUpMusic();
			if (GetComponent<AudioSource>().clip != themeThree) {
				GetComponent<AudioSource>().clip = themeThree;
				GetComponent<AudioSource>().Play();
			}
		}
		
		// HOUSE DESERTED - PATHWAYS
		if ((Application.loadedLevelName.Contains("houses_") || Application.loadedLevelName.Contains("pathway_")) && !Application.loadedLevelName.Contains("video_")) {		
			
			TurnUpMusic();
			if (GetComponent<AudioSource>().clip != themeFour) {
				GetComponent<AudioSource>().clip = themeFour;
				GetComponent<AudioSource>().Play();
			}
		}
		
		// SWAMP
		if (Application.loadedLevelName.Contains("swamp_") && !Application.loadedLevelName.Contains("video_")) {		
			
			TurnUpMusic();
			if (GetComponent<AudioSource>().clip != themeFive) {
				GetComponent<AudioSource>().clip = themeFive;
				GetComponent<AudioSource>().Play();
			}
		}
		
		// HATCH
		if (Application.loadedLevelName.Contains("hatch_") || Application.loadedLevelName.Contains("mansion_")) {
			
			// Excludes "hatch_arcade_puzzle", which also holds "hatch_" and gets themeChip from
			// the first rule; without this it would be switched to themeSix afterwards.
			if (Application.loadedLevelName != "hatch_arcade_puzzle" && !Application.loadedLevelName.Contains("video_")) {
				
				TurnUpMusic();
				if (GetComponent<AudioSource>().clip != themeSix) {
					GetComponent<AudioSource>().clip = themeSix;
					GetComponent<AudioSource>().Play();
				}
			}
		}
		
		// CREDITS
		if (Application.loadedLevelName == "credits") {		
			
			TurnUpMusic();
			if (GetComponent<AudioSource>().clip != themeCredits) {
				GetComponent<AudioSource>().clip = themeCredits;
				GetComponent<AudioSource>().Play();
			}
		}
		
		// EXTRAS
		if (Application.loadedLevelName == "extras") {		
			
			TurnUpMusic();
			if (GetComponent<AudioSource>().clip != themeCredits) {
				GetComponent<AudioSource>().clip = themeCredits;
				GetComponent<AudioSource>().Play();
			}
		}
		
		// ACTIONSCENE
		if (Application.loadedLevelName == "actionscene_blow_tire_drive") {		
			
			TurnUpMusic();
			if (GetComponent<AudioSource>().clip != themeActionScene) {
				GetComponent<AudioSource>().clip = themeActionScene;
				GetComponent<AudioSource>().Play();
			}
		}
	}
		
	// ---------------------------------------------------------------------------
	void TurnUpMusic() {
		
		// TURN UP MUSIC VOLUME
		if (GameObject.Find("Audio")) {
			
			// Nothing is broadcast when no object named "Audio" exists. Otherwise the stored
			// volume is sent, or full volume 1 when none is stored, and it reaches
			// OnSetMusicVolumeUpdate through the broadcast rather than being set here.
			if (TAMCXML.HasKey("GameMusicVolume")) {
				
				Messenger<float>.Broadcast("set music volume", float.Parse(TAMCXML.GetPrefs("GameMusicVolume")));
			}
			else {
				
				Messenger<float>.Broadcast("set music volume", 1);
			}
		}
	}
}
