/*
 * One dot of the gesture grid. Pressing a dot starts a stroke, entering other dots while held
 * reports them, and releasing checks the pattern.
 */
using UnityEngine;

public class PuzzleGestureDotTest : MonoBehaviour {

	public int dotId;
	/// <summary>
	/// Shared by all dots, so a press on any one dot lets the others report on mouse enter.
	/// </summary>
	public static bool fingerDown;
	
	void OnEnable () {
		
		Messenger.AddListener ("reset gesture color", ResetColor);
		
	}	
	
	void OnDisable() {
		Messenger.RemoveListener("reset gesture color", ResetColor);
	}
	
	
	void OnMouseEnter () {
		
		
		if( fingerDown ) {
			Messenger<int>.Broadcast("dot touched", dotId);			
			gameObject.GetComponent<tk2dBaseSprite>().color = new Color(0, 1, 1);
		}		
	}
	
	void OnMouseDown () {
		
		fingerDown = true;
		
		Messenger<int>.Broadcast("dot touched", dotId);
		gameObject.GetComponent<tk2dBaseSprite>().color = new Color(0, 1, 1);
		

		
	}
	
	
	/// <summary>
	/// Unity sends OnMouseUp to the dot that was pressed, which then asks PuzzleGestureManager to
	/// check the recorded dots.
	/// </summary>
	void OnMouseUp () {

		fingerDown = false;
		
		GameObject.Find("GestureManager").GetComponent<PuzzleGestureManager>().CheckGesture();

		
	}

	
	void ResetColor () {
		
		// Returns the dot to translucent white (alpha 120 of 255) after a failed check.
		gameObject.GetComponent<tk2dBaseSprite>().color = new Color32(255, 255, 255, 120);
		
	}
	
	
}
