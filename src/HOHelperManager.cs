/*
 * Toggles a trashcan lid. Clicking trashcan_cap plays the open animation and passes clicks to
 * open_collider, and clicking open_collider plays the close animation and passes them back, each
 * with its sound message.
 */
using UnityEngine;

public class HOHelperManager : MonoBehaviour {
	void OnMouseDown(){
		if(gameObject.name == "trashcan_cap"){
			GameObject.Find("trashcan_cap").GetComponent<tk2dSpriteAnimator>().Play("trashcan_cap_open");
			gameObject.GetComponent<Collider>().enabled = false;
			GameObject.Find("open_collider").GetComponent<Collider>().enabled = true;
			Messenger.Broadcast("trashcan open sfx");
		}
		
		if(gameObject.name == "open_collider"){
			GameObject.Find("trashcan_cap").GetComponent<tk2dSpriteAnimator>().Play("trashcan_cap_close");
			gameObject.GetComponent<Collider>().enabled = false;
			GameObject.Find("trashcan_cap").GetComponent<Collider>().enabled = true;
			Messenger.Broadcast("trashcan close sfx");
		}
	}
}
