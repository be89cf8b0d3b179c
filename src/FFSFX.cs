/*
 * Keeps one sound-effects player alive across scenes and ties its volume to the SoundOn
 * preference.
 */
using UnityEngine;

public class FFSFX : MonoBehaviour {

	public static FFSFX current;
	
	void Awake (){
		if(current != null && current != this){
			Destroy(gameObject);
			return;
		}
		
		DontDestroyOnLoad(gameObject);
		current = this;
	} // Awake method end

	void Start () {
		if (TAMCXML.GetPrefs ("SoundOn") == "0") {
			GetComponent <AudioSource>().volume = 0;
		} // if statement end
		
		if( TAMCXML.GetPrefs ("SoundOn") == "1"){
			GetComponent <AudioSource>().volume =1;
		} // if statement end
	} // Start method end

	void Update () {
		// This is polled every frame, so a change to SoundOn takes effect at once. Any value other
		// than "0" or "1" leaves the volume as it was.
		if (TAMCXML.GetPrefs ("SoundOn") == "0") {
			GetComponent <AudioSource>().volume = 0;
		} // if statement end

		if( TAMCXML.GetPrefs ("SoundOn") == "1"){
			GetComponent <AudioSource>().volume =1;
		} // if statement end
	} // Update method end
	
}
