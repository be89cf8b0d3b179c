/*
 * Drives the player's bird: a tap or mouse click flaps it unless it is in the Hit state, and
 * touching a named obstacle collider kills it. Death hides the bird, spawns a feather effect and
 * broadcasts the messages that bring up the score dialog. The dialog side later calls
 * OnResetParrot, which is the only shown way to put the bird back into play.
 */
using UnityEngine;

public class BirdManager : MonoBehaviour {

	public GameObject parrot;
	public float speed;

	public GameObject featherDie;

	/// <summary>
	/// Hit blocks flapping until OnResetParrot or FlapBack sets the state back to Idle.
	/// </summary>
	public ParrotState state;
	public enum ParrotState{
		Flapping,
		Hit,
		Idle
	}
	
	void OnEnable (){
		IT_Gesture.onTouchDownE += OnTouchDown;
	}

	void OnDisable (){
		IT_Gesture.onTouchDownE -= OnTouchDown;
	}

	// Update is called once per frame
	void Update () {

		// Keeps x within -1.2 to 1.2 every frame, so a position of 1.5 is pulled back to 1.2.
		transform.position = new Vector3(Mathf.Clamp(transform.position.x, -1.2f, 1.2f), transform.position.y, transform.position.z);

		if (Input.GetMouseButtonDown(0)){
			Messenger.Broadcast ("hide tutorial");
            if (state != ParrotState.Hit)
            {
                Flap();
            }
		}

	}

	void OnTriggerEnter (Collider collider){
		// Only these exact collider names kill the bird, and any other trigger is ignored.
		if (collider.name == "totem_down" || collider.name == "totem2_collider1" || 
            collider.name == "totem2_collider2" || collider.name == "totem2_collider3" ||
            collider.name == "totem2_collider4" || collider.name == "stone_collider1" ||
            collider.name == "stone_collider2" || collider.name == "stone_collider3" ||
            collider.name == "stone_collider4" || collider.name == "arrow") {
			BirdDie ();
		}
	}

	void Flap (){
		// VelocityChange adds speed straight to the x velocity and ignores mass.
		GetComponent<Rigidbody> ().AddForce (new Vector3 (speed, 0, 0), ForceMode.VelocityChange);
		state = ParrotState.Flapping;
		Messenger.Broadcast ("parrot flap");
		Messenger.Broadcast ("move joystick");
	}

	void BirdDie (){

		Instantiate (featherDie, new Vector3 (transform.position.x, transform.position.y, transform.position.z), Quaternion.identity);
		Messenger.Broadcast ("parrot hit");
		state = ParrotState.Hit;
		gameObject.GetComponent<Renderer> ().enabled = false;
		// With the collider off, no further triggers reach the bird, so one crash runs this method
		// once.
		gameObject.GetComponent<Collider> ().enabled = false;
		Messenger.Broadcast ("show ffl dialog");

	}

	void FlapBack (){
		state = ParrotState.Idle;
		if (state == ParrotState.Idle) {
			GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
			// iTween speed is in units per second, so this 0.2 step takes 0.4 seconds.
			iTween.MoveBy (parrot, iTween.Hash (
				"amount", new Vector3 (-0.2f, 0, 0),
				"speed", 0.5f,
				"easetype", iTween.EaseType.linear
			)); //moveby parrot
		} // if statement end
	} // flapback method end

	void OnTouchDown (Touch touch){
		Messenger.Broadcast("hide tutorial");
		// A tap also reported as a mouse click has already flapped, or will, in Update.
		if (state != ParrotState.Hit && !Input.GetMouseButtonDown(0)){
			Flap ();
		}
	}

	public void OnResetParrot(){
		gameObject.GetComponent<Renderer>().enabled = true;
		gameObject.GetComponent<Collider>().enabled = true;
		gameObject.transform.position = new Vector3(-0.58f, 0f, 0f);
		state = ParrotState.Idle;
	}

}
