/*
 * Turns the object named pecaljka by 4.5 degrees around world z on each press, choosing left or
 * right by the button name PuzzlePecaljkaMove broadcasts.
 */
using UnityEngine;

public class PuzzlePecaljkaRotate: MonoBehaviour {
	private Vector3 rotationL = new Vector3 (0, 0, 4.5f);
	private Vector3 rotationR = new Vector3 (0, 0, -4.5f);

	void OnEnable(){
		Messenger<string>.AddListener("pecaljka move press",PecaljkaMovePress);
	}

	void OnDisable(){
		Messenger<string>.RemoveListener("pecaljka move press",PecaljkaMovePress);
	}

	void PecaljkaMovePress(string buttonName){
		GameObject pecaljka = GameObject.Find("pecaljka");
		if(buttonName == "pecaljka_move_left"){
			// rotation.z is the quaternion component, the sine of half the angle, so 0.5 stops
			// left turns near 60 degrees and -0.35 stops right turns near -41 degrees.
			if(pecaljka.transform.rotation.z < 0.5f){
				iTween.RotateAdd(pecaljka, iTween.Hash("amount", rotationL, "time", 0.1f, "space", "world", "oncomplete", "TweenDone", "easetype", iTween.EaseType.easeOutQuart));
			}
		} else if(buttonName == "pecaljka_move_right"){
			if(pecaljka.transform.rotation.z > -0.35f){
				iTween.RotateAdd(pecaljka, iTween.Hash("amount", rotationR, "time", 0.1f, "space", "world", "oncomplete", "TweenDone", "easetype", iTween.EaseType.easeOutQuart));
			}
		}
	}

}
