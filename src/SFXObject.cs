/*
 * Plays the assigned clip once, or looping when isLoop is set, at the saved sound-effect volume as
 * soon as the object starts.
 */
using UnityEngine;

public class SFXObject : MonoBehaviour {

	public AudioClip objectFX;
	public bool isLoop;
	
	// Use this for initialization
	void Start () {
		GetComponent<AudioSource>().volume = float.Parse(TAMCXML.GetPrefs("GameSFXVolume"));
		PlaySFX();
	}
	
	void PlaySFX() {
		if (isLoop) {
			GetComponent<AudioSource>().loop = true;
		}
		GetComponent<AudioSource>().clip = objectFX;
		GetComponent<AudioSource>().Play();
	}
	
}
