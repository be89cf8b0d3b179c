/*
 * Moves a scene object once, on click, to a fixed local position, then records actionNameParameter
 * and broadcasts resultActionName if it is set. If the action is already recorded at Start, the
 * object is placed there at once with its collider off, so the move persists.
 */
using UnityEngine;

public class ItemClickMove : MonoBehaviour {

	public float posX;
	public float posY;
    public float posZ;
	public string actionNameParameter;
	public string resultActionName;
	// Use this for initialization
	void Start () {
		if(TAMCXML.CheckAction(actionNameParameter)) {
			gameObject.GetComponent<Collider>().enabled=false;
			transform.localPosition=new Vector3(posX,posY,posZ);
		}
	}

	void OnMouseDown () {
		gameObject.GetComponent<Collider>().enabled=false;
		iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(posX,posY,posZ), "time", 0.5f, "islocal", true, "oncomplete", "CallMessage"));
		//ovde smo hteli da posaljemo da zapamti akciju na osnovu messagea iz heirarchy
	}

	void CallMessage() {
			TAMCXML.SetAction(actionNameParameter);
			if(resultActionName!="") {
				Messenger.Broadcast(resultActionName);
			}
	}
}
