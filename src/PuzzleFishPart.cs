/*
 * Makes each fish piece clickable. A click turns the piece and claims the first free slot in
 * PuzzleFishManager's shared rotor1/rotor2, and the second distinct piece triggers the pair check.
 * After a mismatch, the pieces held in the slots turn back to zero and release their slots, and
 * every piece schedules fish_blocker's collider to be switched off.
 */
using UnityEngine;
using System.Collections;

public class PuzzleFishPart : MonoBehaviour {
	
	#region Variables
		// PUBLIC VARS
			public int smer;
	#endregion
	
	#region Messenger method
	
		/// <summary>
		/// Raises the enable event.
		/// </summary>
		void OnEnable () {
			Messenger.AddListener("after fish part check", AfterFishPartCheck);
		}
	
		/// <summary>
		/// Raises the disable event.
		/// </summary>
		void OnDisable () {
			Messenger.RemoveListener("after fish part check", AfterFishPartCheck);
		}
	
	#endregion
	
	/// <summary>
	/// Raises the mouse down event.
	/// </summary>
	void OnMouseDown () {
		// Turns the piece to an absolute z of 75 times smer over one second; for example, smer -1
		// gives -75 degrees.
		iTween.RotateTo(
			this.gameObject, 
			iTween.Hash(
				"rotation", new Vector3(0, 0, (75*this.smer)), 
				"time", 1,
				"easetype", iTween.EaseType.easeInOutQuad
				)
			);
		
		Messenger.Broadcast("fridge magnet rotate sfx");
		
		
		// Once both slots are filled, further clicks still rotate the piece and play the sound but
		// are not recorded.
		if(PuzzleFishManager.rotor1 == null ) {
			
			PuzzleFishManager.rotor1 = this.gameObject;
			
		} else if (PuzzleFishManager.rotor2 == null && PuzzleFishManager.rotor1 != gameObject){
			
			PuzzleFishManager.rotor2 = this.gameObject;
			
			Messenger.Broadcast("check fish pair");
			
		}
		
	}
	
	void AfterFishPartCheck () {
		Messenger.Broadcast("fridge magnet rotate sfx");
		// Every piece hears this broadcast and plays the sound; matching is by object name, so
		// only the pieces in the slots turn back.
		if(PuzzleFishManager.rotor1 != null && this.gameObject.name == PuzzleFishManager.rotor1.name) {
			
			iTween.RotateTo(
				this.gameObject, 
				iTween.Hash(
					"rotation", new Vector3(0, 0, 0), 
					"time", 1,
					"easetype", iTween.EaseType.easeInOutQuad
					)
				);
			
			PuzzleFishManager.rotor1 = null;			
			
			
		} else if ( PuzzleFishManager.rotor2 != null && this.gameObject.name == PuzzleFishManager.rotor2.name) {

			iTween.RotateTo(
				this.gameObject, 
				iTween.Hash(
					"rotation", new Vector3(0, 0, 0), 
					"time", 1,
					"easetype", iTween.EaseType.easeInOutQuad
					)
				);

			PuzzleFishManager.rotor2 = null;
		}	
		
		// Started by every listening piece; the 1.2 second delay outlasts the one-second turn-back
		// tween.
		StartCoroutine(RemoveBlocker());
	
	}
	
	IEnumerator RemoveBlocker() {
		yield return new WaitForSeconds(1.2f);
		
		GameObject.Find("fish_blocker").GetComponent<Collider>().enabled = false;
	}

} // END class PuzzleFishPart
