/*
 * Sends its own name in a "number click" message when clicked, which tells PuzzleFridgeManager
 * which digit to advance.
 */
using UnityEngine;

public class PuzzleFridgeNumbers : MonoBehaviour {

	void OnMouseDown () {		
		Messenger<string>.Broadcast ("number click", gameObject.name);
	}
} // END class PuzzleFridgeNumbers
