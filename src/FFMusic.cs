/*
 * Keeps one music player alive across scene loads and destroys later copies. Its volume is full in
 * the main menu and half in the level scene, and other scenes keep the last volume.
 */
using UnityEngine;

public class FFMusic : MonoBehaviour {

	public static FFMusic current;
	
	void Awake (){
		if(current != null && current != this){
			Destroy(gameObject);
			return;
		}
		
		DontDestroyOnLoad(gameObject);
		current = this;
	} // Awake method end

	void OnLevelWasLoaded(){
		if(Application.loadedLevelName == "mainmenu"){
			GetComponent <AudioSource>().volume = 1f;
		}
		
		if(Application.loadedLevelName == "level"){
			GetComponent <AudioSource>().volume = 0.5f;

		}
	}
	
}
