/*
 * Sets the right flag once a collider enters; nothing here clears it.
 */
using UnityEngine;


public class ActionCarBumperRight : MonoBehaviour {
	public bool rightBumperHit;
	
	// Use this for initialization
	void Start () {
		rightBumperHit = false;
	}
	
	void OnTriggerEnter(Collider other){
		rightBumperHit = true;
	}

}
