/*
 * Removes the HUD in the credits scene. Awake, Start and each level load start a coroutine that
 * waits 0.05 seconds and broadcasts remove hud if HUD_root exists. BackToMain stops the music,
 * destroys the HUD and loads the main menu.
 */
using UnityEngine;
using System.Collections;

public class CreditsManager : MonoBehaviour {
	void Start() {
		StartCoroutine(CreditsRemoveHud());
	}

	void Awake () {
		StartCoroutine(CreditsRemoveHud());
	}

	void Update () {

		Input.GetMouseButtonUp (0);
	}

	void OnLevelWasLoaded () {
		StartCoroutine(CreditsRemoveHud());
	}
	
	public void BackToMain() {
		GameObject.Find ("Music").GetComponent<AudioSource>().Stop();
		if (GameObject.Find ("HUD_root") != null) {
			Destroy(GameObject.Find("HUD_root"));
		}
		Application.LoadLevel("main_menu");
	}

	IEnumerator CreditsRemoveHud (){
		
		yield return new WaitForSeconds(0.05f); // short delay

		if (GameObject.Find ("HUD_root") != null) {
			Messenger.Broadcast("remove hud");
		}

	}
	
}
