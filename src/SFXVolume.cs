/*
 * Applies the saved sound-effect volume to this object's AudioSource at start, but only if the
 * object has one.
 */
using UnityEngine;

public class SFXVolume : MonoBehaviour {

	// Use this for initialization
	void Start () {
	    if (gameObject.GetComponent<AudioSource>() != null)
		{
			gameObject.GetComponent<AudioSource>().volume = float.Parse(TAMCXML.GetPrefs("GameSFXVolume"));
		}
	}
}
