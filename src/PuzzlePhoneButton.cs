/*
 * Sends this button's number to PuzzlePhone when pressed, and tweens a value on press and release
 * that ChangeAlpha writes into the sprite colour.
 */
using UnityEngine;

public class PuzzlePhoneButton: MonoBehaviour {
	public string number;
	
	void OnMouseDown(){
		Messenger<string>.Broadcast("set number", number);
		iTween.ValueTo(gameObject, iTween.Hash("from", 0,"to", 1,"time", 0.01f, "easetype", iTween.EaseType.easeInOutCirc, "onupdate", "ChangeAlpha"));
	}

	void OnMouseUp(){
		iTween.ValueTo(gameObject, iTween.Hash("from", 1,"to", 0,"time", 0.01f, "easetype", iTween.EaseType.easeInOutCirc, "onupdate", "ChangeAlpha"));
	}

	void ChangeAlpha(int value){
		gameObject.GetComponent<tk2dBaseSprite>().color = new Color(255,255,255,value);
	}
}
