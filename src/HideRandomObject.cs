/*
 * Shows or hides this object once a named game action has been recorded, at Start and again
 * whenever an "action changed" broadcast names that action. actionToHide picks the direction, and
 * timeToShowHide delays the recheck so an animation can play first. Listeners are added in
 * OnEnable and removed in OnDisable.
 */
using UnityEngine;
using System.Collections;

public class HideRandomObject : MonoBehaviour {
	
	public string dependencyAction;
	public bool actionToHide;
	public float timeToShowHide;
	
	
	// ---------------------------------------------------------------------------
	void Start () {
		
		// CHECK FOR COMPONENTS
		HideObject();
	}
	
	// ---------------------------------------------------------------------------
	void OnEnable() {
		
		Messenger<string>.AddListener("action changed", OnShowHide);
	}
	
	// ---------------------------------------------------------------------------
	void OnDisable() {
		
		Messenger<string>.RemoveListener("action changed", OnShowHide);
		
	}
	
	
	// ---------------------------------------------------------------------------
	void HideObject () {
		
		// CHECK DEPENDENCIES
		if (TAMCXML.CheckAction(dependencyAction)) {
			
			// This is reached only when dependencyAction is recorded; otherwise nothing changes
			// and the object keeps the state it was placed in. Each part is toggled only when
			// present, so objects without a renderer, sound or collider still work.
			if (actionToHide) {
			
			// HIDE OBJECT
			if (gameObject.GetComponent<Renderer>() != null)
				GetComponent<Renderer>().enabled = false;
			
			if (gameObject.GetComponent<SFXObject>() != null)
				gameObject.GetComponent<SFXObject>().enabled = false;

			if (gameObject.GetComponent<AudioSource>() != null)
				gameObject.GetComponent<AudioSource>().enabled = false;
			
			// Either collider type is detected, but the toggle goes through the first Collider
			// found on the object.
			if (gameObject.GetComponent<BoxCollider>() != null)
				gameObject.GetComponent<Collider>().enabled = false;
			
			if (gameObject.GetComponent<MeshCollider>() != null)
				gameObject.GetComponent<Collider>().enabled = false;
			
			}
			else {	
				
				// SHOW OBJECT	
				if (gameObject.GetComponent<Renderer>() != null)
					GetComponent<Renderer>().enabled = true;
				
				if (gameObject.GetComponent<SFXObject>() != null)
					gameObject.GetComponent<SFXObject>().enabled = true;
				
				if (gameObject.GetComponent<AudioSource>() != null)
					gameObject.GetComponent<AudioSource>().enabled = true;
			
				if (gameObject.GetComponent<BoxCollider>() != null)
					gameObject.GetComponent<Collider>().enabled = true;
				
				if (gameObject.GetComponent<MeshCollider>() != null)
					gameObject.GetComponent<Collider>().enabled = true;
			
			}
		}
	}
	 
	// ---------------------------------------------------------------------------
	void OnShowHide(string callerAction) {		
		
		// CHECK IF THIS OBJECT CALLED ACTION
		if (dependencyAction == callerAction) {
			
			// Other objects' actions are ignored, and a matching one is rechecked after the delay
			// rather than at once.
			StartCoroutine(WaitShowHide());
		}
		
	}
	
	// WAIT TO SHOW OBJECT TO PLAY ANIM
	IEnumerator WaitShowHide() {
		
		yield return new WaitForSeconds(timeToShowHide);
		
		HideObject();	
	}
}
