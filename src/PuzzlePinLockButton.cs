/*
 * On click, broadcasts pin lock check and does nothing else.
 */
using UnityEngine;

public class PuzzlePinLockButton: MonoBehaviour {
	void OnMouseDown(){
		Messenger.Broadcast("pin lock check");
	}
}
