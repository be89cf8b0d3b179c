/*
 * On click, broadcasts HotspotAudio on "HotspotSFX" and the optional message, then enables the
 * renderers of objEnable and disables the renderers and colliders of objDisable. Null array
 * entries are skipped, and the colliders of enabled objects are left unchanged.
 */
using UnityEngine;

public class HotspotClickEnable : MonoBehaviour {
	public GameObject[] objEnable;
	public GameObject[] objDisable;
	public string HotspotAudio;
	public string message;
	
	void OnMouseDown(){
		//SEND HS SOUND MESSAGE
		Messenger<string>.Broadcast("HotspotSFX", HotspotAudio);
		
		//SEND CHECK EXISTANCE MESSAGE
		if(message != ""){
			Messenger.Broadcast(message);
		}
		
		foreach(GameObject myObj in objEnable){
			if(myObj != null && myObj.GetComponent<Renderer>() != null && myObj.gameObject != null){
				myObj.GetComponent<Renderer>().enabled = true;
			}
		}
		
		foreach(GameObject myObj in objDisable){
			if(myObj == null){
				continue;
			}
			
			if(myObj.GetComponent<Renderer>() != null && myObj.gameObject != null){
				myObj.GetComponent<Renderer>().enabled = false;
			}
			
			if(myObj.GetComponent<Collider>() != null){
				myObj.GetComponent<Collider>().enabled = false;
			}
		}
	}
}
