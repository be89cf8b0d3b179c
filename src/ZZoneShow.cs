/*
 * Opens and closes close-up panels with iTween and closes a panel by itself once its content is
 * done. On "zzone show" the named panel grows out of the calling hotspot to the centre of the
 * screen; on "zzone close" it shrinks back to that hotspot and then jumps to the position it had
 * at Awake. "zzone check finished" runs the same child scan as ZZoneCall plus extra actions for
 * some panels, and a finished panel closes after a delay.
 */
using UnityEngine;
using System.Collections;

public class ZZoneShow : MonoBehaviour {

	Vector3 startPos;
	GameObject zzonePanel;
	GameObject zzoneBack;
	GameObject zzoneCaller;

	public bool isZZoneVisible;
	
	/// <summary>
	/// isZZoneVisible follows whether a camera renders the panel; becoming visible also rechecks
	/// the tutorial while "showtutorial" holds.
	/// </summary>
	void OnBecameVisible () {
		isZZoneVisible = true;
		if (TAMCXML.CheckAction ("showtutorial")) {
			GameObject.Find ("TutorialManager").GetComponent<TutorialManager> ().CheckTutorial ();
		}

	}

	void OnBecameInvisible () {
		isZZoneVisible = false;
		
	}
	
	void Awake(){

		zzoneBack = GameObject.Find ("zzone_back");

		// Resting position that MoveOffScreen restores after each close.
		startPos = gameObject.transform.position;

	}

	void OnEnable () {
		Messenger<string, GameObject>.AddListener ("zzone show", OnZZoneShow);
		Messenger.AddListener ("zzone close", OnZZoneClose);

		Messenger<string>.AddListener("zzone check finished", CheckZoomZoneFinished);
	}
	
	void OnDisable () {
		Messenger<string, GameObject>.RemoveListener ("zzone show", OnZZoneShow);
		Messenger.RemoveListener ("zzone close", OnZZoneClose);

		Messenger<string>.RemoveListener("zzone check finished", CheckZoomZoneFinished);
	}

	void CheckZoomZoneFinished(string zzoneName){
		// Every panel receives the broadcast, but only the one whose object name matches runs the
		// scan. Besides the child scan, the panels named below also need their listed actions:
		// zzone_table, for example, needs both "chess_puzzle_solved" and "lens_picked".
		if (zzoneName == gameObject.name) {
			bool all = true;
			foreach (Transform child in gameObject.transform) {
				if (child.tag.ToString () == "Item") {
					all = false;
				}
				if (child.tag.ToString () == "popcorn") {
					all = false;
				}

				if (child.tag.ToString () == "Hotspot") {
					if (child.GetComponent<Hotspot>() != null) {
						if (TAMCXML.CheckAction (child.GetComponent<Hotspot>().myAction) == false || child.GetComponent<Hotspot>().myAction == "") {
							all = false;
						}
					}
				}
			}

			if (zzoneName == "zzone_notes") {
				if (TAMCXML.CheckAction ("notepad_write") == false) {
					all = false;
				}
			}
			if (zzoneName == "zzone_radio") {
				if (TAMCXML.CheckAction ("frequency_find") == false) {
					all = false;
				}
			}
			if (zzoneName == "zzone_mic") {
				if (TAMCXML.CheckAction ("discover_university") == false) {
					all = false;
				}
			}
			if (zzoneName == "zzone_frizider") {
				if (TAMCXML.CheckAction ("puzzle_magnets") == false) {
					all = false;
				}
			}

			//IGNITION LOCK is never done, so this zoom never closes by itself
			if (zzoneName == "zzone_ignition_lock") {
				all = false;
			}

			if (zzoneName == "zzone_table") {
				if (TAMCXML.CheckAction ("chess_puzzle_solved") == false || TAMCXML.CheckAction("lens_picked") == false) {
					all = false;
				}
			}
			if (zzoneName == "zzone_floor_number") {
				if (TAMCXML.CheckAction ("touch_floor_number") == false) {
					all = false;
				}
			}
			if (zzoneName == "zzone_small_table") {
				if (TAMCXML.CheckAction ("pick_invisible_ink_hint") == false) {
					all = false;
				}
			}
			if (zzoneName == "zzone_gate_lock") {
				if (TAMCXML.CheckAction ("open_gate") == false || TAMCXML.CheckAction("lens_picked") == false) {
					all = false;
				}
			}
			if (zzoneName == "zzone_gabtied") {
				if (TAMCXML.CheckAction ("ticket_written") == false) {
					all = false;
				}
			}
			if (zzoneName == "zzone_wine_table") {
				if (TAMCXML.CheckAction ("pick_wine_hint") == false) {
					all = false;
				}
			}
			if (zzoneName == "zzone_wines") {
				if (TAMCXML.CheckAction ("solve_wine_puzzle") == false) {
					all = false;
				}
			}
			if (zzoneName == "zzone_fridge") {
				if (TAMCXML.CheckAction ("pick_bomb_hint") == false) {
					all = false;
				}
			}
			if (zzoneName == "zzone_big_button") {
				if (TAMCXML.CheckAction ("video_wornoff_defeated_seen") == false) {
					all = false;
				}
			}
			if (zzoneName == "zzone_fridge_puzzle") {
				if (TAMCXML.CheckAction ("fridge_picture_puzzle") == false) {
					all = false;
				}
			}

			if (all == true) {
				StartCoroutine(LateClose());
			}
		}
	}

	IEnumerator LateClose(){
		// The zz_close button is disabled first so the player cannot close the panel during the
		// wait; zzone_gramophone waits three seconds instead of two.
		foreach (Transform child in this.gameObject.transform) {
			if (child.name == "zz_close") {
				child.GetComponent<Collider>().enabled = false;
			}
		}

		yield return new WaitForSeconds (2);
		if (gameObject.name == "zzone_gramophone") {
			yield return new WaitForSeconds(1);
		}
		OnZZoneClose ();
	}
	
	void OnZZoneShow(string zoneName, GameObject zonePos){
		if (zoneName != gameObject.name) {
			return;
		}
	
		OnZZoneBackShow ();

		GameObject.Find("HintManager").GetComponent<HintManager>().DestroyHintAnim();

		Messenger.Broadcast ("zoom in");

		// The panel is found by the broadcast name, not by this object, and the caller is kept in
		// zzoneCaller for the close. It starts at scale zero at the caller's x and y with z -3, then
		// moves to (0, 0, -2) and scales to one over 0.5 seconds, so it appears to grow out of the
		// hotspot.
		zzonePanel = GameObject.Find (zoneName);
		zzoneCaller = zonePos;
		zzonePanel.transform.localScale = new Vector3 (0, 0, 0);
		zzonePanel.transform.position = new Vector3 (zonePos.transform.position.x, zonePos.transform.position.y, -3); 
		
		iTween.MoveTo (zzonePanel, iTween.Hash("position", new Vector3 (0, 0, -2), "time", 0.5f, "easetype", iTween.EaseType.easeInQuad));
		iTween.ScaleTo (zzonePanel, iTween.Hash("scale", new Vector3 (1.0f, 1.0f, 1.0f), "time", 0.5f, "easetype", iTween.EaseType.easeInCubic));

	}

	void OnZZoneBackShow(){

		if (GameObject.Find ("zzone_back") == null) {
			GameObject zback = Instantiate (Resources.Load ("zzone_back") as GameObject);
			zback.gameObject.name = "zzone_back";
		}
	}

	void OnZZoneClose(){
		if (zzoneCaller == null) {
			return;
		}

		// Clearing the flag lets the hotspot rescan the panel on its next hover, so a panel
		// emptied while open disables its caller.
		zzoneCaller.GetComponent<ZZoneCall> ().isCheckedThisZone = false; 

		if (GameObject.Find ("zzone_back") != null) {
			GameObject.Find ("zzone_back").GetComponent<ZZoneBack>().OnZZoneBackHide();
		}
		Messenger.Broadcast ("zoom out");
				
		iTween.ScaleTo (zzonePanel, iTween.Hash("scale", new Vector3 (0f, 0f, 0f), "time", 0.5f, "easetype", iTween.EaseType.easeInCubic));
		
		// The shrink and the move both take 0.5 seconds; when the move ends, iTween calls
		// MoveOffScreen on this object, which puts the zero-sized panel back at its Awake
		// position.
		iTween.MoveTo (zzonePanel, iTween.Hash("position", zzoneCaller.transform.position, "time", 0.5f, "easetype", iTween.EaseType.easeInCubic, "oncomplete", "MoveOffScreen", "oncompletetarget", gameObject));

	}

	void MoveOffScreen(){
		zzonePanel.transform.position = startPos;
	}
}
