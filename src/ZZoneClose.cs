/*
 * Close button of a panel: a click broadcasts "zzone close" and rechecks the tutorial while
 * "showtutorial" holds.
 */
using UnityEngine;

public class ZZoneClose : MonoBehaviour {
	
	void OnMouseDown(){
		Messenger.Broadcast("zzone close");
		if (TAMCXML.CheckAction ("showtutorial")) {
			GameObject.Find("TutorialManager").GetComponent<TutorialManager>().CheckTutorial();
		}
	}
}
