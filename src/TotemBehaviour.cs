/*
 * Makes part of a totem bob up and down forever, timed by the parent TotemManager's hitRandomTime.
 */
using UnityEngine;

public class TotemBehaviour : MonoBehaviour {

	public GameObject tweenObject;

	public bool isDown;
	public bool isUp;

	public float hitTime;

	// Use this for initialization
	void Start () {
		// If both flags are set, both tweens start on tweenObject.
		if (isDown) {
			TotemDown ();
		}

		if (isUp) {
			TotemUp ();
		}
	}
	
	void OnEnable (){
		Messenger.AddListener ("hitspeed totem", OnChangeSpeed);
	}
	
	void OnDisable (){
		Messenger.RemoveListener ("hitspeed totem", OnChangeSpeed);
	}

	void OnChangeSpeed (){
	}

	void TotemDown(){
		hitTime = gameObject.transform.parent.GetComponent<TotemManager>().hitRandomTime;
		// Ping-pong moves tweenObject 0.65 up on y and back, each leg taking hitTime seconds, so
		// 0.5 gives a one-second cycle.
		iTween.MoveAdd (tweenObject, iTween.Hash (
			"amount", new Vector3 (0f, 0.65f, 0f),
			"time", hitTime,
			"looptype", iTween.LoopType.pingPong,
			"easetype", iTween.EaseType.easeInCubic
		)); // MoveAdd tween end
	}

	void TotemUp(){
		hitTime = gameObject.transform.parent.GetComponent<TotemManager>().hitRandomTime;
		iTween.MoveAdd (tweenObject, iTween.Hash (
			"amount", new Vector3 (0f, -0.65f, 0f),
			"time", hitTime,
			"looptype", iTween.LoopType.pingPong,
			"easetype", iTween.EaseType.easeInCubic
		)); // MoveAdd tween end
	}
}
