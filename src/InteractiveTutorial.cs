/*
 * Answers the tutorial prompt: yes records showtutorial and starts the tutorial, no records
 * actions tutorial1 to tutorial13, and both hide the dialog and free the blocker.
 */
using UnityEngine;

public class InteractiveTutorial : MonoBehaviour {

	public void TutorialYes(){
		TAMCXML.SetAction("showtutorial");
		Messenger<int>.Broadcast("show tutorial", 1);
		GameObject.Find("HUD_root").GetComponentInChildren<HUDManager>().TutorialDialogHide();
		GameObject.Find("tutorial_blocker").GetComponent<Collider>().enabled = false;
	}

	public void TutorialNo(){
		for (int i = 1; i <= 13; i++)
		{
			TAMCXML.SetAction("tutorial" + i);
		}
		GameObject.Find("HUD_root").GetComponentInChildren<HUDManager>().TutorialDialogHide();
		GameObject.Find("tutorial_blocker").GetComponent<Collider>().enabled = false;
	}
}
