/*
 * Hides this object's renderer and collider when the tablet's TabletManager reports a log for
 * itemTabletID, and shows them otherwise, checking at Start and on every scene load.
 */
using UnityEngine;

public class HideLogObject : MonoBehaviour {
	
	public int itemTabletID;
	
	void Start () {
		
		CheckLogExistence();
	}
	
	void CheckLogExistence () {
		if (GameObject.Find("tablet").GetComponent<TabletManager>().CheckTabletLog(itemTabletID) == true) {
			
			// DISABLE OBJECT
			gameObject.GetComponent<Renderer>().enabled = false;
			gameObject.GetComponent<Collider>().enabled = false;
		}
		else {
			
			// ENABLE OBJECT
			gameObject.GetComponent<Renderer>().enabled = true;
			gameObject.GetComponent<Collider>().enabled = true;
		}
	}
	
	void OnLevelWasLoaded () {
		
		CheckLogExistence();
	}
}
