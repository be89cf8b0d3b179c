/*
 * Clickable story hotspot gated by actions in TAMCXML. It shows and becomes clickable once
 * prevAction is recorded, or when prevAction is empty, and it hides once myAction is recorded. It
 * checks again on every "action changed" broadcast. When myAction is recorded, OnDoAction disables
 * the menu button, asks its zoom zone to close and runs resultAction through the ActionManager's
 * Actions component.
 */
using UnityEngine;
using System.Collections;

public class Hotspot : MonoBehaviour {
	public string myAction;
	private bool activate;
	public string resultAction;
	public string prevAction;
	public string HotspotOnZoomZone="";
	
	void OnEnable(){
		Messenger<string>.AddListener("action changed", CheckExistance);
	}
	
	void OnDisable(){
		Messenger<string>.RemoveListener("action changed", CheckExistance);
	}
	
	void OnDrawGizmos(){
		Gizmos.color = new Color(1.0f, 0.0f, 0.0f, 0.5f);
		Gizmos.DrawCube(transform.position,  gameObject.GetComponent<Collider>().bounds.size );
	}
	
	void Start(){
		CheckExistance(prevAction);
		HotspotOnZoomZone = "";
		if(gameObject.gameObject.transform.parent){
			// A hotspot whose myAction is still pending inside a parent named zzone_ remembers
			// that zone, so CloseZoomZone can broadcast "zzone check finished" for it.
			if((!TAMCXML.CheckAction(myAction))&&((gameObject.gameObject.transform.parent).name.StartsWith("zzone_"))){
				HotspotOnZoomZone = (gameObject.gameObject.transform.parent).name;
			};
		};
	}
	
	public void OnDoAction(){
		activate = TAMCXML.CheckAction(myAction);
		if(activate){
			Messenger.Broadcast("disable menu button");
			StartCoroutine(CloseZoomZone());
			GameObject.Find("ActionManager").GetComponent<Actions>().OnDoResultAction(resultAction);
			Messenger.Broadcast("destroy hint anim");
		}
	}
	
	IEnumerator CloseZoomZone() {
		if(HotspotOnZoomZone!=""){
			Messenger<string>.Broadcast("zzone check finished", HotspotOnZoomZone);
		}
		yield return new WaitForSeconds(2f);
	}		
		
	void CheckExistance(string callerAction){
		activate = TAMCXML.CheckAction(prevAction);
		// When prevAction is not recorded, nothing is changed and the hotspot keeps its current
		// collider and renderer state.
		if(activate || prevAction == ""){
			if (myAction == ""){
				gameObject.transform.GetComponent<Collider>().enabled = true;
				gameObject.GetComponent<Renderer>().enabled = true;
			}
			// This test decides the final state even when myAction is empty, enabling or disabling
			// the collider and renderer together.
			if(!TAMCXML.CheckAction(myAction)){
				gameObject.transform.GetComponent<Collider>().enabled = true;
				gameObject.GetComponent<Renderer>().enabled = true;
			}else{
				gameObject.transform.GetComponent<Collider>().enabled = false;
				gameObject.GetComponent<Renderer>().enabled = false;
			}
			
		}else{
			return;
		}
	}
}
