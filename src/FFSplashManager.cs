/*
 * Loads the main menu scene whenever MMenuLoad is called.
 */
using UnityEngine;

public class FFSplashManager : MonoBehaviour {

	void MMenuLoad (){
		Application.LoadLevel ("mainmenu");
	} // method end
}
