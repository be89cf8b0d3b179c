/*
 * Main-menu actions: turns sound on at start, loads the level scene to play and opens the store
 * page for rating.
 */
using UnityEngine;

public class FFMMenuManager : MonoBehaviour {

	void Start (){
		TAMCXML.SetPrefs ("SoundOn", "1");
		CheckInternetConnection ();
    } // start method end

	void PlayGame(){
		Application.LoadLevel ("level");
	}

	void OnRateGame (){
		Application.OpenURL ("market://details?id=com.norsatro.flapforlife");
	}

	void OnLevelWasLoaded(int level){
	}

	void CheckInternetConnection(){
	}
}
