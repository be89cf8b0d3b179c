/*
 * Backdrop behind an open close-up panel: it turns on its renderer and collider and tweens in at
 * Start and on "zzone back show", and tweens out on hide before destroying itself.
 */
using UnityEngine;

public class ZZoneBack : MonoBehaviour {
	
	void OnEnable () {
		Messenger.AddListener ("zzone back show", OnZZoneBackShow);
		Messenger.AddListener ("zzone back hide", OnZZoneBackHide);
	}
	
	void OnDisable () {
		Messenger.RemoveListener ("zzone back show", OnZZoneBackShow);
		Messenger.RemoveListener ("zzone back hide", OnZZoneBackHide);
	}
	
	// Use this for initialization
	void Start () {

		gameObject.GetComponent<Renderer>().enabled = true;
		gameObject.GetComponent<Collider>().enabled = true;

		GetComponent<SpriteMan> ().ShowTween (0.0f, 0.8f);
	}
	
	public void OnZZoneBackShow () {


		gameObject.GetComponent<Renderer>().enabled = true;
		gameObject.GetComponent<Collider>().enabled = true;

		GetComponent<SpriteMan> ().ShowTween (0.0f, 0.8f);
	}

	public void OnZZoneBackHide(){
		GetComponent<SpriteMan> ().HideTween (0.8f, 0.0f);
		// Destroyed one second after the tween starts; ZZoneShow makes a new one when a panel next
		// opens.
		Destroy (gameObject,1);
	}
}
