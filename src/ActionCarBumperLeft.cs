/*
 * Sets the left flag once a collider enters; nothing here clears it.
 */
using UnityEngine;


public class ActionCarBumperLeft : MonoBehaviour {
	public bool leftBumperHit;

	// Use this for initialization
	void Start () {
		leftBumperHit = false;
	}
	
	void OnTriggerEnter(Collider other){
		leftBumperHit = true;
	}

}
