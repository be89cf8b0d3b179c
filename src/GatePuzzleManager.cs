/*
 * Checks gate key presses against a fixed order and, once all three are right, records the gate as
 * open and makes clues available. Each GatePuzzleKey calls AddKeyChain with its name, and keyChain
 * counts correct presses and indexes keyPair.
 */
using UnityEngine;

public class GatePuzzleManager : MonoBehaviour {
	
	public int keyChain;
	
	public bool keySolve1;
	public bool keySolve2;
	public bool keySolve3;
	
	public string[] keyPair;
	
	void Start() {
		
		keyChain = 0;
		
		// Index 0 is never compared because keyChain is raised before the lookup; the order that
		// solves the puzzle is gate_key_3, gate_key_1, gate_key_2.
		keyPair = new string [4]{"x", "gate_key_3", "gate_key_1", "gate_key_2"}; 
	}
	
	public void AddKeyChain(string key) {
		
		// Capping at 3 keeps the index inside keyPair's four slots.
		if (keyChain < 3) {
		
		keyChain++;
			
		}
		
		
		// CHECK EACH PRESS UNTIL IT IS SOLVED or RESET
		if (keyPair[keyChain] != key) {
			
			// A wrong key clears all progress. For example, gate_key_3 then gate_key_2 gives
			// keyChain 2, and keyPair[2] is gate_key_1, so the count returns to 0.
			ResetPuzzle();
		}
		else {
			
			if (keyChain == 1) {
				
				keySolve1 = true;
				
				GameObject.Find(key).GetComponent<Collider>().enabled = false;
			}
			
			if (keyChain == 2) {
				
				keySolve2 = true;
				
				GameObject.Find(key).GetComponent<Collider>().enabled = false;
			}
			
			if (keyChain == 3) {
				
				keySolve3 = true;
				
				GameObject.Find(key).GetComponent<Collider>().enabled = false;
			}
		}
		
		// CHECK FOR PUZZLE SOLVE AFTER 3 KEYpRESSES
		if (keySolve1 && keySolve2 && keySolve3) {
			
			OnPuzzleSolvedCheck ();
		}
		else {
			
			Messenger.Broadcast("default sfx");
		}
	}
	
	public void OnPuzzleSolvedCheck () {
		
		// OPEN GATE
		TAMCXML.SetAction("open_gate");


		// check if player is in possesion of evidence used in this puzzle		
		// IF HE HAS , MAKE IT VISIBLE TO HIM ON EXIT OF THE ROOM / SCENE
		if (TAMCXML.CheckAction("tv_puzzle")) {
			
			TAMCXML.SetItemAvailable("item_shoe");					// CLUE
		}
		
		TAMCXML.SetItemAvailable("item_control_box_key_3");		// CLUE
		
		Messenger.Broadcast("open gate sfx");
		
		Messenger.Broadcast("zzone close");
	}
	
	void ResetPuzzle () {
		
		keySolve1 = false;
		keySolve2 = false;
		keySolve3 = false;
		
		GameObject.Find("gate_key_1").GetComponent<Collider>().enabled = true;
		GameObject.Find("gate_key_2").GetComponent<Collider>().enabled = true;
		GameObject.Find("gate_key_3").GetComponent<Collider>().enabled = true;
		
		keyChain = 0;
	}
}
