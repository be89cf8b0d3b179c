/*
 * Reports its city once: the first trigger contact disables this collider and broadcasts "city
 * found" with cityName.
 */
using UnityEngine;

public class PuzzleGlobeCity : MonoBehaviour {

	public string cityName;
	
	void OnTriggerEnter ( Collider other ) {
		
		gameObject.GetComponent<Collider>().enabled = false;
		
		Messenger<string>.Broadcast("city found", cityName);
		
	}
	
} // END class PuzzleGlobeCity
