/*
 * Clicking a gate key reports its object name to the scene's gate_puzzlemanager, which judges the
 * press, and then plays a short press animation.
 */
using UnityEngine;
using System.Collections;

public class GatePuzzleKey : MonoBehaviour {
	
	void OnMouseDown () {
		
		// TELL THE MANAGER WHICH KEY YOU PRESSED
		GameObject.Find("gate_puzzlemanager").GetComponent<GatePuzzleManager>().AddKeyChain(gameObject.name); 
	
		// GATE KEY PRESS ANIM
		StartCoroutine(PressGateKey());
	}

	IEnumerator PressGateKey() {
		
		Messenger.Broadcast("default sfx");
		
		// CLICK COLLIDER OFF
		transform.transform.GetComponent<Collider>().enabled = false;
		
		// PRESS
		transform.position = new Vector3 (transform.position.x - 0.01f, transform.position.y, transform.position.z);
		
		// The collider stays off while the key is nudged 0.01 along x and back, so a second click
		// cannot land mid-press.
		yield return new WaitForSeconds(0.3f);
		
		// RELEASE
		transform.position = new Vector3 (transform.position.x + 0.01f, transform.position.y, transform.position.z);
		
		// CLICK COLLIDER ON
		transform.transform.GetComponent<Collider>().enabled = true;
		
	}
}
