/*
 * Turns the object named obj a quarter turn about one world axis when one of the rotate buttons is
 * clicked. The button's own name picks the axis and sign. Each accepted click increments the click
 * counter, disables every rotate button and the detector collider, then starts two iTween
 * animations: a press bounce on the button and the turn on the object. Their completion callbacks,
 * EnableMouse and TweenDone, switch the colliders back on and raise the shared isTweenDone flag.
 */
using UnityEngine;

public class RotateItem : MonoBehaviour {

	/// <summary>
	/// Quarter-turn amount for the current click, rebuilt on every press from the button name.
	/// </summary>
	private Vector3 rotation;

	/// <summary>
	/// Static, so one value is shared by every RotateItem. TweenDone sets it to true and OnMouseUp
	/// clears it.
	/// </summary>
	public static bool isTweenDone;

	private SilhouetteManager silhouetteManager;

	void OnMouseDown() {
		// The tutorial object in this scene is removed before the CheckAction test, so even a
		// click that is then rejected still removes it.
		if (Application.loadedLevelName == "drivein_airstream_boxes_sho" && GameObject.Find("tutorial")) {
			Destroy(GameObject.Find("tutorial"));
		}
		// The turn runs only when CheckAction on the parent's name returns false. Otherwise the
		// click does nothing and the counter stays the same.
		if (TAMCXML.CheckAction(transform.parent.name) == false) {

			silhouetteManager = GameObject.Find("SilhouetteManager").GetComponent<SilhouetteManager>();

			// Counts accepted clicks only, one per press, before any animation starts.
			silhouetteManager.clickCounter++;

			// Stays off during the turn and is switched back on in TweenDone.
			GameObject.Find("siluet_detector").GetComponent<BoxCollider>().enabled = false;

			GameObject item = GameObject.Find("obj");

			// Every button is disabled, including this one, so no second click can start an
			// overlapping turn. Each Find is checked first because a scene may hold only some of
			// the buttons.
			if (GameObject.Find("rotate_silhouette_y_plus")) {
				GameObject.Find("rotate_silhouette_y_plus").GetComponent<BoxCollider>().enabled = false;
			}
			if (GameObject.Find("rotate_silhouette_y_minus")) {
				GameObject.Find("rotate_silhouette_y_minus").GetComponent<BoxCollider>().enabled = false;
			}
			if (GameObject.Find("rotate_silhouette_x_plus")) {
				GameObject.Find("rotate_silhouette_x_plus").GetComponent<BoxCollider>().enabled = false;
			}
			if (GameObject.Find("rotate_silhouette_x_minus")) {
				GameObject.Find("rotate_silhouette_x_minus").GetComponent<BoxCollider>().enabled = false;
			}
			if (GameObject.Find("rotate_side_silhouette_z_plus")) {
				GameObject.Find("rotate_side_silhouette_z_plus").GetComponent<BoxCollider>().enabled = false;
			}
			if (GameObject.Find("rotate_side_silhouette_z_minus")) {
				GameObject.Find("rotate_side_silhouette_z_minus").GetComponent<BoxCollider>().enabled = false;
			}

			// For example, y_plus adds (0, 90, 0) in world space, so four presses bring the object
			// back to where it started.
			if (transform.name == "rotate_silhouette_y_plus") {
				rotation = new Vector3(0, 90f, 0);
				// ScaleFrom jumps to 0.8 on x and y and eases back over 0.8 s. That is 0.1 s
				// longer than the 0.7 s turn, so the buttons come back only after the turn has
				// ended.
				iTween.ScaleFrom(gameObject, iTween.Hash("scale", new Vector3(0.8f, 0.8f, 1f), "time", 0.8f, "easetype", iTween.EaseType.easeOutQuart, "oncomplete", "EnableMouse"));
				iTween.RotateAdd(item, iTween.Hash("amount", rotation, "time", 0.7f, "space", "world", "oncomplete", "TweenDone" , "oncompletetarget", gameObject, "easetype", iTween.EaseType.easeOutQuart));
				Messenger.Broadcast("siluet button sfx");
			}
			if (transform.name == "rotate_silhouette_y_minus") {
				rotation = new Vector3(0, -90f, 0);
				iTween.ScaleFrom(gameObject, iTween.Hash("scale", new Vector3(0.8f, 0.8f, 1f), "time", 0.8f, "easetype", iTween.EaseType.easeOutQuart, "oncomplete", "EnableMouse"));
				iTween.RotateAdd(item, iTween.Hash("amount", rotation, "time", 0.7f, "space", "world", "oncomplete", "TweenDone", "oncompletetarget", gameObject, "easetype", iTween.EaseType.easeOutQuart));
				Messenger.Broadcast("siluet button sfx");
			}
			if (transform.name == "rotate_silhouette_x_plus") {
				rotation = new Vector3(90f, 0, 0);
				iTween.ScaleFrom(gameObject, iTween.Hash("scale", new Vector3(0.8f, 0.8f, 1f), "time", 0.8f, "easetype", iTween.EaseType.easeOutQuart, "oncomplete", "EnableMouse"));
				iTween.RotateAdd(item, iTween.Hash("amount", rotation, "time", 0.7f, "space", "world", "oncomplete", "TweenDone", "oncompletetarget", gameObject, "easetype", iTween.EaseType.easeOutQuart));
				Messenger.Broadcast("siluet button sfx");
			}
			if (transform.name == "rotate_silhouette_x_minus") {
				rotation = new Vector3(-90f, 0, 0);
				iTween.ScaleFrom(gameObject, iTween.Hash("scale", new Vector3(0.8f, 0.8f, 1f), "time", 0.8f, "easetype", iTween.EaseType.easeOutQuart, "oncomplete", "EnableMouse"));
				iTween.RotateAdd(item, iTween.Hash("amount", rotation, "time", 0.7f, "space", "world", "oncomplete", "TweenDone", "oncompletetarget", gameObject, "easetype", iTween.EaseType.easeOutQuart));
				Messenger.Broadcast("siluet button sfx");
				// Only x_minus also broadcasts "destroy tutorial".
				Messenger.Broadcast("destroy tutorial");
			}
			if (transform.name == "rotate_side_silhouette_z_plus") {
				rotation = new Vector3(0, 0, 90f);
				iTween.ScaleFrom(gameObject, iTween.Hash("scale", new Vector3(0.8f, 0.8f, 1f), "time", 0.8f, "easetype", iTween.EaseType.easeOutQuart, "oncomplete", "EnableMouse"));
				iTween.RotateAdd(item, iTween.Hash("amount", rotation, "time", 0.7f, "space", "world", "oncomplete", "TweenDone" , "oncompletetarget", gameObject, "easetype", iTween.EaseType.easeOutQuart));
				Messenger.Broadcast("siluet button sfx");
			}
			if (transform.name == "rotate_side_silhouette_z_minus") {
				rotation = new Vector3(0, 0, -90f);
				iTween.ScaleFrom(gameObject, iTween.Hash("scale", new Vector3(0.8f, 0.8f, 1f), "time", 0.8f, "easetype", iTween.EaseType.easeOutQuart, "oncomplete", "EnableMouse"));
				iTween.RotateAdd(item, iTween.Hash("amount", rotation, "time", 0.7f, "space", "world", "oncomplete", "TweenDone" , "oncompletetarget", gameObject, "easetype", iTween.EaseType.easeOutQuart));
				Messenger.Broadcast("siluet button sfx");
			}
		}
	}
	/// <summary>
	/// Re-enables the colliders on every rotate button that still exists, which undoes the block
	/// set in OnMouseDown.
	/// </summary>
	void EnableMouse() {
		if (GameObject.Find("rotate_silhouette_y_plus")) {
			GameObject.Find("rotate_silhouette_y_plus").GetComponent<BoxCollider>().enabled = true;
		}
		if (GameObject.Find("rotate_silhouette_y_minus")) {
			GameObject.Find("rotate_silhouette_y_minus").GetComponent<BoxCollider>().enabled = true;
		}
		if (GameObject.Find("rotate_silhouette_x_plus")) {
			GameObject.Find("rotate_silhouette_x_plus").GetComponent<BoxCollider>().enabled = true;
		}
		if (GameObject.Find("rotate_silhouette_x_minus")) {
			GameObject.Find("rotate_silhouette_x_minus").GetComponent<BoxCollider>().enabled = true;
		}
		if (GameObject.Find("rotate_side_silhouette_z_plus")) {
			GameObject.Find("rotate_side_silhouette_z_plus").GetComponent<BoxCollider>().enabled = true;
		}
		if (GameObject.Find("rotate_side_silhouette_z_minus")) {
			GameObject.Find("rotate_side_silhouette_z_minus").GetComponent<BoxCollider>().enabled = true;
		}
	}

	/// <summary>
	/// Makes the detector clickable again and marks the turn as finished.
	/// </summary>
	void TweenDone() {
		GameObject.Find("siluet_detector").GetComponent<BoxCollider>().enabled = true;
		isTweenDone = true;
	}

	/// <summary>
	/// Releasing the mouse clears the shared flag, so it stays true only from the end of a turn
	/// until the next release.
	/// </summary>
	void OnMouseUp() {
		isTweenDone = false;
	}

}
