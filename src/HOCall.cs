/*
 * Clicking this collider opens a search scene unless an object tagged "arc" or "cantgo" exists or
 * TAMCXML.CheckHO is true for hoZoneName. It replaces any fade_black overlay with a fade_out_black
 * one and loads the scene named hoZoneName one second later.
 */
using UnityEngine;
using System.Collections;

public class HOCall : MonoBehaviour {
	
	public string hoZoneName;
	
	void OnMouseDown(){
		if(GameObject.FindGameObjectWithTag("arc") == null && GameObject.FindGameObjectWithTag("cantgo") == null && !TAMCXML.CheckHO(hoZoneName)){
			CallHOZone(hoZoneName);
		}
	}
	
	void OnMouseOver(){
		// The zoom cursor is only requested when playerDifficulty is below 2.
		if(GameManager.playerDifficulty < 2){
			Messenger.Broadcast("cursor zoom");
		}
	}
	
	void OnMouseExit(){
		Messenger.Broadcast("cursor default");
	}
	
	void CallHOZone(string hoZoneName){
		if(GameObject.Find("fade_black")){
			Destroy(GameObject.Find("fade_black"));
		}
		GameObject fadeOutBlack = Instantiate(Resources.Load("GUI/fade_out_black"), new Vector3(0, 0, -5), Quaternion.identity) as GameObject;
		fadeOutBlack.name = "fade_out_black";
		fadeOutBlack.GetComponent<CrossFade>().FadeOut();
		// The one-second wait lets the fade-out play before Application.LoadLevel replaces the
		// scene.
		StartCoroutine(LoadScene(hoZoneName, 1.0f));
	}
	
	IEnumerator LoadScene(string scnName, float scnTime){
		yield return new WaitForSeconds(scnTime);
		Application.LoadLevel(scnName);
	}
}
