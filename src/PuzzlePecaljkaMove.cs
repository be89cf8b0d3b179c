/*
 * On a left click, plays the move sound and broadcasts this object's name so PuzzlePecaljkaRotate
 * can turn the rod.
 */
using UnityEngine;

public class PuzzlePecaljkaMove: MonoBehaviour {
	
	void OnMouseDown(){
		if(Input.GetMouseButtonDown( 0 )){
			Messenger.Broadcast("pecaljka move sfx");
			Messenger<string>.Broadcast("pecaljka move press", gameObject.name); //move left or move right call rotate
		}
	}

}
