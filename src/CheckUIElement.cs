/*
 * On Android, iPhone and macOS player or editor, this activates the target object when PlayerPrefs
 * has no Game Unlocked key; it never deactivates it.
 */
using UnityEngine;

public class CheckUIElement : MonoBehaviour {
	
	public GameObject gameObjectToCheck;

	void OnEnable () {
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer 
		    || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.OSXEditor){
			if (!PlayerPrefs.HasKey ("Game Unlocked")) {
				gameObjectToCheck.SetActive(true);
			}
		}
	}

}
