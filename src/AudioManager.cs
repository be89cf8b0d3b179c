/*
 * Keeps one AudioManager alive across scene loads; any later copy destroys its own GameObject and
 * stops.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {

	public static AudioManager current;

	void Awake() {
	
		//do this so that the AudioManager gameObject persists between scenes
		if (current != null && current != this) {
			Destroy (gameObject);
			return;
		}
			
		DontDestroyOnLoad (gameObject);
		current = this;
		   
	}
	
}
