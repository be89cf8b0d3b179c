/*
 * Shows and enables this object and the dialog blocker's collider only after dialog01_seen and
 * before firsttime or tutorial1; a click broadcasts the pickup message.
 */
using UnityEngine;

public class TabletPickup : MonoBehaviour {

		void Start() 
		{
				if(!TAMCXML.CheckAction("firsttime") && !TAMCXML.CheckAction("tutorial1") && TAMCXML.CheckAction("dialog01_seen")) {
						GetComponent<Renderer>().enabled = true;
						GetComponent<Collider>().enabled = true;
						GameObject.Find("dialog_blocker").GetComponent<Collider>().enabled = true;
				}
		}

		void OnMouseDown()
		{
				Messenger.Broadcast("tutorial pickup tablet");
		}
}
