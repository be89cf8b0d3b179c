/*
 * Clicking broadcasts the sound message, then the action message, then "hotspot click" with
 * resultMethod, the name of the Actions handler to start, and skips each one when it is empty.
 */
using UnityEngine;

public class HotspotClick : MonoBehaviour {
	public string sfxAudio;
	public string actionMessage;
	public string resultMethod;
	
	void OnMouseDown(){
		//SEND HS SOUND MESSAGE
		if(sfxAudio != ""){
			Messenger.Broadcast(sfxAudio);
		}
		//SEND ACTION CONTOLLER HS MESSAGE
		if(actionMessage != ""){
			Messenger.Broadcast(actionMessage);
		}
		//SEND ACTIONS HANDLER NAME
		if(resultMethod != ""){
			Messenger<string>.Broadcast("hotspot click", resultMethod);
		}
	}
}
