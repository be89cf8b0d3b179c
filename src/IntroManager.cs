/*
 * Loads the drivein_main scene when SkipIntro is called.
 */
using UnityEngine;

public class IntroManager : MonoBehaviour {
	
	void SkipIntro() {
		Application.LoadLevel("drivein_main");
	}
}
