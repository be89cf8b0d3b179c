/*
 * Moves a totem left at 0.5 units per second and awards one point when the parrot passes through
 * its trigger. The totem is destroyed past x = -3.5 or on 'destroy totem'.
 */
using UnityEngine;

public class TotemManager : MonoBehaviour {

	public float hitRandomTime;

	void OnEnable (){
		Messenger.AddListener ("destroy totem", OnDestroyTotem);
	}

	
	void OnDisable (){
		Messenger.RemoveListener ("destroy totem", OnDestroyTotem);
	}

	void Start () {
		if (gameObject.name == "totem(Clone)") {
			// Only spawned copies of a prefab named totem get a random time between 0.3 and 0.7,
			// and others keep the inspector value.
			hitRandomTime = Random.Range (0.3f, 0.7f);
		}
	}

	void Update () {
		transform.Translate (new Vector3 (-0.5f, 0, 0) * Time.deltaTime);

		if (transform.position.x < -3.5f) {
			Destroy (gameObject);
		}
	}

	void OnTriggerEnter (Collider collider){
		if (collider.name == "parrot") {
			Messenger.Broadcast ("add point");
			Messenger.Broadcast ("points up");
			// Turning the trigger off keeps one totem from scoring twice.
			gameObject.GetComponent<Collider> ().enabled = false;
		}
	}

	void OnDestroyTotem (){
		Destroy (gameObject);
	}

}
