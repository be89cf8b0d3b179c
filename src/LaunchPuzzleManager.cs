/*
 * Tracks the rocket-launch sequence for the bunker scene through Messenger events. A check event,
 * and also Start, tests three saved actions; when all are done, it records that the puzzle
 * started, shows the skip option, plays the meter cue and zeroes orderNumber. A reset event plays
 * the failure sounds and zeroes orderNumber. The skip event goes straight to OnPuzzleSolved, which
 * records the finish and loads the ending video scene.
 */
using UnityEngine;
using System.Collections;

public class LaunchPuzzleManager : MonoBehaviour {
	
	public int orderNumber;
	
	void OnEnable() {
		Messenger.AddListener ("check rocket launch", OnCheckRocketLaunch);
		Messenger.AddListener ("reset launch sequence", OnResetLaunchSequence);
		Messenger.AddListener ("skip houses_bunker_inside", OnPuzzleSolved);
	}
	
	void OnDisable() {
		Messenger.RemoveListener ("check rocket launch", OnCheckRocketLaunch);
		Messenger.RemoveListener ("reset launch sequence", OnResetLaunchSequence);
		Messenger.RemoveListener ("skip houses_bunker_inside", OnPuzzleSolved);
		// This runs whenever the component is disabled, so a hint is requested on scene unload
		// too.
		Messenger.Broadcast ("show hint");
	}
	
	// Use this for initialization
	void Start () {
		// Running the check at Start starts the sequence at once when the three actions were saved
		// earlier.
		OnCheckRocketLaunch ();
	}
	
	void OnCheckRocketLaunch () {
		if (TAMCXML.CheckAction ("mount_decompression_hose") == true && TAMCXML.CheckAction ("insert_launch_key") == true && TAMCXML.CheckAction ("complete_space_suit") == true){
			TAMCXML.SetAction ("launch_puzzle_started");
			Messenger.Broadcast ("show skip");
			StartCoroutine (BeginLaunch ());
			orderNumber = 0;
		}
		// This is sent whether or not the sequence started, and no listener is required.
		Messenger.Broadcast ("check rocket commands", MessengerMode.DONT_REQUIRE_LISTENER);
	}
	
	public void OnPuzzleSolved () {
		TAMCXML.SetAction ("ce_finished");
		Application.LoadLevel ("video_ce_ending");
	}
	
	void OnResetLaunchSequence () {
		StartCoroutine (FailSounds ());
		orderNumber = 0;
	}
	
	IEnumerator FailSounds () {
		// The failure sounds begin one second after the reset.
		yield return new WaitForSeconds (1);
		Messenger.Broadcast ("bunker door sfx");
		Messenger.Broadcast ("default sfx");
		Messenger.Broadcast ("driving action wrong sfx");
	}
	
	IEnumerator BeginLaunch () {
		Messenger.Broadcast ("driving action correct sfx");
		
		// Objects named green_meter and red_meter must exist when this runs.
		GameObject.Find ("green_meter").GetComponent<tk2dSpriteAnimator>().Play("green_meter");
		GameObject.Find ("red_meter").GetComponent<tk2dSpriteAnimator>().Play("red_meter");
		// Each meter plays its back animation half a second later.
		yield return new WaitForSeconds (0.5f);
		GameObject.Find ("green_meter").GetComponent<tk2dSpriteAnimator>().Play("green_meter_back");
		GameObject.Find ("red_meter").GetComponent<tk2dSpriteAnimator>().Play("red_meter_back");
	}
}
