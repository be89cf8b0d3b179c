/*
 * Runs the fish-pairing puzzle. Each PuzzleFishPart click fills the shared rotor1 and rotor2
 * slots, and the second fill broadcasts "check fish pair". CheckFishPair then matches the two
 * names against five fixed pairs. A match starts a coroutine that fades and destroys two ring
 * pieces and both rotors, then WaitToCheck looks for any ring left. A miss waits two seconds and
 * broadcasts "after fish part check" so the parts turn back. When no ring is left, or a skip
 * message arrives, OnPuzzleSolved records progress, reveals the ring after two seconds, and after
 * seven seconds fades out and loads swamp_cabin_inside.
 */
using UnityEngine;
using System.Collections;

public class PuzzleFishManager : MonoBehaviour {

	#region Variables
		//PRUBLIC VARS
			public static GameObject rotor1;
			/// <summary>
			/// The second distinct part clicked; filling this slot is what triggers "check fish
			/// pair".
			/// </summary>
			public static GameObject rotor2;							
	#endregion
	
	#region Messanger method
		/// <summary>
		/// On Enable function.
		/// </summary>
		void OnEnable()
		{
			Messenger.AddListener("puzzle close", OnPuzzleClose);
			Messenger.AddListener("check fish pair", CheckFishPair);
			Messenger.AddListener("skip swamp_cabin_fish_puzzle", OnPuzzleSolved);
			Messenger.AddListener("skip puzzle", OnPuzzleSolved);
			
			
		}
		
		/// <summary>
		/// On Disable function.
		/// </summary>
		void OnDisable()
		{
			Messenger.RemoveListener("puzzle close", OnPuzzleClose);		
			Messenger.RemoveListener("check fish pair", CheckFishPair);
			Messenger.RemoveListener("skip swamp_cabin_fish_puzzle", OnPuzzleSolved);
			Messenger.RemoveListener("skip puzzle", OnPuzzleSolved);

	        // Every disable of this behaviour, including the one at scene unload, broadcasts "show
	        // hint".
	        Messenger.Broadcast("show hint");
		}
		
		
		/// <summary>
		/// Shows the skip button when the fish puzzle is active.
		/// </summary>
		void Start () {

			// The skip button only appears once activate_fish_puzzle has been recorded; both skip
			// messages lead to OnPuzzleSolved.
			if(TAMCXML.CheckAction("activate_fish_puzzle")){
	          Messenger.Broadcast("show skip");
	        }
		}
	
	#endregion
	
	#region Puzzle method
		/// <summary>
		/// Raises the puzzle solved event.
		/// </summary>
		void OnPuzzleSolved ()
		{
			GameObject.Find("slider").GetComponent<Animation>().Play();
			Messenger.Broadcast ("fridge lock sfx");
			// Closing is scheduled by name after 7 seconds, which leaves time for the slider
			// animation and for the ring reveal two seconds in.
			StartCoroutine(Pause(7.0f,"OnPuzzleClose"));
			
			Messenger.Broadcast("blank zone back");

			StartCoroutine(GetRing());
			
			// Progress is written at once, before any of the coroutine delays above run out.
			TAMCXML.SetItemAvailable("item_laser_ring");
			TAMCXML.SetAction("solve_fish_puzzle");
		}

		IEnumerator GetRing () {
			yield return new WaitForSeconds (2.0f);
			
			GameObject.Find("zzone_back_blank").GetComponent<SpriteMan>().ShowTween(0.0f, 0.5f);
			Messenger.Broadcast ("activate result item");						
		}
			
			
		/// <summary>
		/// Determines whether the puzzle is completed.
		/// </summary>
		void IsPuzzleCompleted () {
		
			// Scans every active GameObject. Any name containing ring0 (ring01a to ring05b) means
			// a pair is still unsolved, so the method returns without solving.
			foreach (GameObject o in FindObjectsOfType(typeof(GameObject)) as GameObject[]) {
				if(o.name.Contains("ring0")) return;
			}
			OnPuzzleSolved();
			return;		 
		}
			
		
		
		/// <summary>
		/// Raises the puzzle close event.
		/// </summary>
		void OnPuzzleClose ()
		{
			// Removes any leftover fade_black overlay so it does not sit over the new fade-out.
			if(GameObject.Find("fade_black")){				
				Destroy(GameObject.Find("fade_black"));
			}

			GameObject go;
			// A z of -5 places the fade in front of the puzzle; the instance is renamed to drop
			// Unity's "(Clone)" suffix.
			go = Instantiate(Resources.Load("GUI/fade_out_black"), new Vector3(0.0f, 0.0f, -5.0f), Quaternion.identity) as GameObject;
			go.name = "fade_out_black";				
					
			go.GetComponent<CrossFade>().FadeOut();
				
			// The one-second delay lets the fade-out run before swamp_cabin_inside loads.
			StartCoroutine(LoadScene("swamp_cabin_inside", 1.0f));
		}	
		
		
		IEnumerator LoadScene (string scnName, float scnTime) {
            yield return new WaitForSeconds(scnTime);
            Application.LoadLevel(scnName);
        }
		
		
		/// <summary>
		/// Pause the specified _timeInterval and afterPauseMethod.
		/// </summary>
		/// <param name='_timeInterval'>
		/// _time interval.
		/// </param>
		/// <param name='afterPauseMethod'>
		/// After pause method.
		/// </param>
		IEnumerator Pause (float _timeInterval, string afterPauseMethod) {
			yield return new WaitForSeconds(_timeInterval);
			// The method name is resolved at run time on this behaviour, so renaming the target
			// method breaks this call without a compile error.
			StartCoroutine(afterPauseMethod);
		}
	#endregion
	
	#region Check fish pair
		/// <summary>
		/// Compares the two clicked names against five unordered pairs. For example, fish_part08
		/// with fish_part11 in either order removes ring04a/ring04b through OnPairComplete4, while
		/// fish_part05 with fish_part07 goes to OnPairComplete5. fish_blocker's collider is
		/// switched on before every outcome and is only switched off when that outcome finishes.
		/// </summary>
		void CheckFishPair () {						
			
			// fish_part01
			if( (rotor1.name == "fish_part01" && rotor2.name == "fish_part03")
				||
				(rotor1.name == "fish_part03" && rotor2.name == "fish_part01")
				) {	
				GameObject.Find("fish_blocker").GetComponent<Collider>().enabled = true;
				StartCoroutine("OnPairComplete1");
			} 
			
			// fish_part02
			else if ( (rotor1.name == "fish_part02" && rotor2.name == "fish_part09") 
			 		  ||
					  (rotor1.name == "fish_part09" && rotor2.name == "fish_part02")	
					  ) {	
				GameObject.Find("fish_blocker").GetComponent<Collider>().enabled = true;								
				StartCoroutine("OnPairComplete2");
			}
			
			// fish_part04
			else if ( (rotor1.name == "fish_part04" && rotor2.name == "fish_part06") 
			 		  ||
					  (rotor1.name == "fish_part06" && rotor2.name == "fish_part04")	
					  ) {	
				GameObject.Find("fish_blocker").GetComponent<Collider>().enabled = true;								
				StartCoroutine("OnPairComplete3");
			}
			
			// fish_part05
			else if ( (rotor1.name == "fish_part05" && rotor2.name == "fish_part07") 
			 		  ||
					  (rotor1.name == "fish_part07" && rotor2.name == "fish_part05")	
					  ) {	
				GameObject.Find("fish_blocker").GetComponent<Collider>().enabled = true;								
				StartCoroutine("OnPairComplete5");
			}
			
			
			// fish_part08
			else if ( (rotor1.name == "fish_part08" && rotor2.name == "fish_part11") 
			 		  ||
					  (rotor1.name == "fish_part11" && rotor2.name == "fish_part08")	
					  ) {	
				GameObject.Find("fish_blocker").GetComponent<Collider>().enabled = true;								
				StartCoroutine("OnPairComplete4");
			}
			
			// not equal
			else {												
				GameObject.Find("fish_blocker").GetComponent<Collider>().enabled = true;								
				// No pair matched, so the parts are sent back through OnCheckPairComplete instead
				// of being removed.
				StartCoroutine("OnCheckPairComplete");
			}
		 
		}
		
		/// <summary>
		/// Raises the pair complete event.
		/// </summary>
		public IEnumerator OnPairComplete1 () {

			// Waits the one second the part's rotation tween takes, fades both rings and rotors
			// over another second, then destroys them.
			yield return new WaitForSeconds(1.0f);
			
			GameObject.Find("ring01a").GetComponent<SpriteMan>().HideTween(1.0f, 0);
			GameObject.Find("ring01b").GetComponent<SpriteMan>().HideTween(1.0f, 0);
			rotor1.GetComponent<SpriteMan>().HideTween(1.0f, 0);	
			rotor2.GetComponent<SpriteMan>().HideTween(1.0f, 0);
			
			yield return new WaitForSeconds(1.0f);
			
			Destroy(GameObject.Find("ring01a"));								
			Destroy(GameObject.Find("ring01b"));			
			// rotor1 and rotor2 are not reassigned here; once destroyed they compare equal to
			// null, which frees both slots for the next pair.
			Destroy(rotor1);
			Destroy(rotor2);
			
			GameObject.Find("fish_blocker").GetComponent<Collider>().enabled = false;	
			
			// The completion check runs through WaitToCheck so the destroyed rings are really gone
			// first.
			StartCoroutine("WaitToCheck");			
						
		}
		
		
		/// <summary>
		/// Raises the pair complete2 event.
		/// </summary>
		public IEnumerator OnPairComplete2 () {
			
			yield return new WaitForSeconds(1.0f);
			
			GameObject.Find("ring02a").GetComponent<SpriteMan>().HideTween(1.0f, 0);
			GameObject.Find("ring02b").GetComponent<SpriteMan>().HideTween(1.0f, 0);
			rotor1.GetComponent<SpriteMan>().HideTween(1.0f, 0);	
			rotor2.GetComponent<SpriteMan>().HideTween(1.0f, 0);
			
			yield return new WaitForSeconds(1.0f);
			
			Destroy(GameObject.Find("ring02a"));								
			Destroy(GameObject.Find("ring02b"));			
			Destroy(rotor1);
			Destroy(rotor2);
			
			GameObject.Find("fish_blocker").GetComponent<Collider>().enabled = false;	
			
			StartCoroutine("WaitToCheck");							
		}
						
		/// <summary>
		/// Same sequence as OnPairComplete1, reached from fish_part04 and fish_part06 and removing
		/// ring03a and ring03b.
		/// </summary>
		public IEnumerator OnPairComplete3 () {
						
			yield return new WaitForSeconds(1.0f);
			
			GameObject.Find("ring03a").GetComponent<SpriteMan>().HideTween(1.0f, 0);
			GameObject.Find("ring03b").GetComponent<SpriteMan>().HideTween(1.0f, 0);
			rotor1.GetComponent<SpriteMan>().HideTween(1.0f, 0);	
			rotor2.GetComponent<SpriteMan>().HideTween(1.0f, 0);
			
			yield return new WaitForSeconds(1.0f);
			
			Destroy(GameObject.Find("ring03a"));								
			Destroy(GameObject.Find("ring03b"));			
			Destroy(rotor1);
			Destroy(rotor2);
			
			GameObject.Find("fish_blocker").GetComponent<Collider>().enabled = false;	
			
			StartCoroutine("WaitToCheck");									
		}
		
		/// <summary>
		/// Reached from fish_part08 and fish_part11, and removes ring04a and ring04b.
		/// </summary>
		public IEnumerator OnPairComplete4 () {
						
			yield return new WaitForSeconds(1.0f);
			
			GameObject.Find("ring04a").GetComponent<SpriteMan>().HideTween(1.0f, 0);
			GameObject.Find("ring04b").GetComponent<SpriteMan>().HideTween(1.0f, 0);
			rotor1.GetComponent<SpriteMan>().HideTween(1.0f, 0);	
			rotor2.GetComponent<SpriteMan>().HideTween(1.0f, 0);
			
			yield return new WaitForSeconds(1.0f);
			
			Destroy(GameObject.Find("ring04a"));								
			Destroy(GameObject.Find("ring04b"));			
			Destroy(rotor1);
			Destroy(rotor2);
			
			GameObject.Find("fish_blocker").GetComponent<Collider>().enabled = false;	
			
			StartCoroutine("WaitToCheck");						
		}
		
		/// <summary>
		/// Reached from fish_part05 and fish_part07, and removes ring05a and ring05b.
		/// </summary>
		public IEnumerator OnPairComplete5 () {
						
			yield return new WaitForSeconds(1.0f);
			
			GameObject.Find("ring05a").GetComponent<SpriteMan>().HideTween(1.0f, 0);
			GameObject.Find("ring05b").GetComponent<SpriteMan>().HideTween(1.0f, 0);
			rotor1.GetComponent<SpriteMan>().HideTween(1.0f, 0);	
			rotor2.GetComponent<SpriteMan>().HideTween(1.0f, 0);
			
			yield return new WaitForSeconds(1.0f);
			
			Destroy(GameObject.Find("ring05a"));								
			Destroy(GameObject.Find("ring05b"));			
			Destroy(rotor1);
			Destroy(rotor2);
			
			GameObject.Find("fish_blocker").GetComponent<Collider>().enabled = false;	
			
			StartCoroutine("WaitToCheck");					
		}
		
		public IEnumerator WaitToCheck () {
			
			// Destroy takes effect after the current frame's update, so waiting for the end of the
			// frame keeps the removed rings out of IsPuzzleCompleted's scan.
			yield return new WaitForEndOfFrame();
			
			IsPuzzleCompleted();
		}


		/// <summary>
		/// Raises the pair complete event.
		/// </summary>
		public IEnumerator OnCheckPairComplete () {

			// Leaves the wrong pair showing for two seconds before the PuzzleFishPart instances
			// turn it back and clear the slots.
			yield return new WaitForSeconds(2.0f);
			
        	Messenger.Broadcast("after fish part check");    
		}
	#endregion
	
		
} // END class PuzzleFishManager
