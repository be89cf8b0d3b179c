/*
 * Keeps one manager object alive across scene loads and destroys any later duplicate.
 */
using UnityEngine;
using System.Collections.Generic; // for working with lists

public class ManagersLive : MonoBehaviour {
	
	public static ManagersLive current;
	
	void Awake () {
		if(current != null && current != this) {
			Destroy(this.gameObject);
			return;
		}
		DontDestroyOnLoad(this.gameObject);
		current = this;
	}
}
