/*
 * Toggles the dialog_help object between full size and zero scale with a 0.3 second iTween each
 * time ShowHelp runs.
 */
using UnityEngine;

public class HelpManager : MonoBehaviour {
	
	public bool appear;
	public GameObject helpDialog;
	
	void Start () {
	
		// Starting true makes the first call open the dialog.
		appear = true;
		helpDialog = GameObject.Find ("dialog_help");
	}	
	
	void ShowHelp() {
		
		if (appear) {
			
			iTween.ScaleTo(helpDialog, iTween.Hash("name", "povecavanje_helpa", "x", 1, "y", 1, "z", 1, "time", 0.3f, "easeType", iTween.EaseType.easeInOutSine));
		}
		
		if (!appear) {
			
			iTween.ScaleTo(helpDialog, iTween.Hash("name", "smanjivanje_helpa", "x", 0, "y", 0, "z", 0, "time", 0.3f, "easeType", iTween.EaseType.easeInOutSine));
		}
		
		appear = !appear;
	}
}
