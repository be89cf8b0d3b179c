/*
 * Clicking broadcasts the sound message, then the action message, and skips either one when it is
 * empty.
 */
using UnityEngine;

public class HotspotClick : MonoBehaviour {
	public string sfxAudio;
	public string actionMessage;
	
	void OnMouseDown(){
		//SEND HS SOUND MESSAGE
		if(sfxAudio != ""){
			Messenger.Broadcast(sfxAudio);
		}
		//SEND ACTION CONTOLLER HS MESSAGE
		if(actionMessage != ""){
			Messenger.Broadcast(actionMessage);
		}
	}
}
