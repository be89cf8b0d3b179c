/*
 * Records the dots touched in a stroke and checks them against the pattern 0, 1, 2, 4, 6, 7, 8.
 * OnTouchDot appends up to seven ids from "dot touched", ignoring a repeat of the last id.
 * CheckGesture runs on release: it either records solve_gesture and unlocks
 * university_inside_main_hall, or clears the record and resets the dot colours. Update makes the
 * trail follow the pointer while the gesture zone is open.
 */
using UnityEngine;

public class PuzzleGestureManager : MonoBehaviour {
	
	private Rect rect;
	private Vector3 screenPoint;
	public TrailRenderer line;
	public Transform[] gesturePoints;
	/// <summary>
	/// Needs at least seven entries; entries never filled stay 0.
	/// </summary>
	public int[] gestureDotsIndex;
	public int gestureCounter;

	private RaycastHit hit;
	void OnEnable () {
		Messenger<int>.AddListener("dot touched", OnTouchDot);
		Messenger.AddListener ("zzone close", OnZZoneClose);					
	}
	
	void OnDisable() {
		Messenger<int>.RemoveListener("dot touched", OnTouchDot);
		Messenger.RemoveListener ("zzone close", OnZZoneClose);
	}
	
	
	void Start () {
		line = GameObject.Find("trail").GetComponent<TrailRenderer>();		
				
		// Only z is used later: it is the manager's depth from the camera, so the trail is placed
		// at that depth under the pointer.
		screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
		
		gestureCounter = 0;
	}
	
	

	void OnZZoneClose () {
		
		if(GameObject.Find("trail") != null)
			GameObject.Find("trail").GetComponent<TrailRenderer>().enabled = false;
	}
	
	
	// Update is called once per frame
	void Update () {			
		
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
				
		// The trail follows the pointer only while zzone_gesture sits at (0, 0, -2), the ray hits
		// zz_background, and the trail is still enabled; solving or "zzone close" disables it and
		// ends the following.
		if ((GameObject.Find("zzone_gesture").transform.position == new Vector3(0,0,-2))
			&& Physics.Raycast(ray,out hit, 1000)
			&& hit.transform.name == "zz_background"
			&& (GameObject.Find("trail") != null && GameObject.Find("trail").GetComponent<TrailRenderer>().enabled)
			) {				
			GameObject.Find("trail").GetComponent<Renderer>().enabled = true;
			
			line.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
			
		}
		
	}
	
	
	void OnTouchDot (int dotID) {
		
		// Once seven ids are recorded, further touches are ignored.
		if(gestureCounter<7) { // indexi od 0-6
			

			//if we are at the first point
			if(gestureCounter==0) {
				gestureDotsIndex[gestureCounter] = dotID;
				gestureCounter++;

			}
			
			//if we are already at second or more point
			if(gestureCounter>=1 && (gestureDotsIndex[gestureCounter-1] != dotID) )
			{

				// Reached only when the id differs from the last stored one. At count 0, the first
				// branch has just stored the id, so here it is compared with itself and skipped.
				// For example, touching 0, 1, 0 records three ids, while 0, 0, 1 records two.
				gestureDotsIndex[gestureCounter] = dotID;
				gestureCounter++;

			}			
						
		}
		
	}
	
	
	public void CheckGesture () {
				
			if(
			   gestureDotsIndex[0] == 0 && 
			   gestureDotsIndex[1] == 1 && 
			   gestureDotsIndex[2] == 2 && 
			   gestureDotsIndex[3] == 4 && 
			   gestureDotsIndex[4] == 6 && 
			   gestureDotsIndex[5] == 7 && 
			   gestureDotsIndex[6] == 8			   
			   ) {
			   
			   	if(GameObject.Find("trail") != null)
					GameObject.Find("trail").GetComponent<TrailRenderer>().enabled = false;
		
				GameObject.Find("button_enter_press").GetComponent<Renderer>().enabled = true;
				
				Messenger.Broadcast("gesture solved");

				TAMCXML.SetAction("solve_gesture");	
				GameObject.Find("circle_screen1").tag = "Untagged";
				TAMCXML.SetSceneAvailable("university_inside_main_hall");
				
				return;
			}
		
			
			// Any mismatch clears all seven entries and the counter, so the next stroke starts
			// fresh.
			gestureCounter = 0;

			for(int i=0; i<=6; i++)
			{
				
				gestureDotsIndex[i] = 0;

			}
			
			Messenger.Broadcast("reset gesture color");
		
	}

	
}
