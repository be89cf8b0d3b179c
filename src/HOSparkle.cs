/*
 * Shows or hides this object according to two recorded story actions, checked through
 * TAMCXML.CheckAction. Start evaluates them once, and each "action changed" broadcast that names
 * showAction or hideAction evaluates them again. Showing and hiding toggle whichever renderer,
 * SFXObject, audio source and collider are present, and start or stop a particle system only on
 * KID difficulty.
 */
using UnityEngine;

public class HOSparkle : MonoBehaviour {
	
	public string showAction;
	public string hideAction;
	/// <summary>
	/// These hold the last CheckAction results; ShowHide reads both again before it decides.
	/// </summary>
	public bool sAction;
	public bool hAction;
	
	void OnEnable(){
		Messenger<string>.AddListener("action changed", OnShowHide);
	}
	
	void OnDisable(){
		Messenger<string>.RemoveListener("action changed", OnShowHide);
	}
	
	void Start(){
		sAction = TAMCXML.CheckAction(showAction);
		hAction = TAMCXML.CheckAction(hideAction);
		OnShowHide("");
	}
	
	public void OnShowHide(string actionName){
		// An empty name always forces a new evaluation; Start uses it to set the initial state.
		if(actionName == ""){ 
			ShowHide();
			return;
		}
		
		if(actionName == showAction || actionName == hideAction){
			ShowHide();
		}
	}
	
	void ShowHide(){
		sAction = TAMCXML.CheckAction(showAction);
		hAction = TAMCXML.CheckAction(hideAction);
		// When both actions are set, hideAction wins once it is recorded: show recorded and hide
		// not recorded means shown, both recorded means hidden, and neither recorded means hidden.
		if(showAction != "" && hideAction != ""){
			if(hAction){
				HideStuff();
			}else if(sAction){
				ShowStuff();
			}else{
				HideStuff();
			}
		}
		// With only hideAction set, the object is visible until that action is recorded.
		if(showAction == "" && hideAction != ""){
			if(hAction){
				HideStuff();
			}else{
				ShowStuff();
			}
		}
		
		// With only showAction set, the object stays hidden until that action is recorded. With
		// neither set, no branch runs and the object is left as it is.
		if(showAction != "" && hideAction == ""){
			if(sAction){
				ShowStuff();
			}else{
				HideStuff();
			}
		}
	}
	
	void ShowStuff(){		
		if(gameObject.GetComponent<Renderer>() != null){
			GetComponent<Renderer>().enabled = true;
		}
		
		if(gameObject.GetComponent<SFXObject>() != null){
			gameObject.GetComponent<SFXObject>().enabled = true;
		}
		
		if(gameObject.GetComponent<AudioSource>() != null){
			gameObject.GetComponent<AudioSource>().enabled = true;
		}
		
		// The collider is only toggled when it is a BoxCollider or a MeshCollider; other collider
		// types are left untouched.
		if(gameObject.GetComponent<BoxCollider>() != null){
			gameObject.GetComponent<Collider>().enabled = true;
		}
		
		if(gameObject.GetComponent<MeshCollider>() != null){
			gameObject.GetComponent<Collider>().enabled = true;
		}
		
		if(gameObject.GetComponent<ParticleSystem>() != null && GameManager.playerDifficulty == (int)GameManager.difficulty.KID){
			gameObject.GetComponent<ParticleSystem>().Play();
		}
	}
	
	void HideStuff(){
		if(gameObject.GetComponent<Renderer>() != null){
			GetComponent<Renderer>().enabled = false;
		}
		
		if(gameObject.GetComponent<SFXObject>() != null){
			gameObject.GetComponent<SFXObject>().enabled = false;
		}		
		
		if(gameObject.GetComponent<AudioSource>() != null){
			gameObject.GetComponent<AudioSource>().enabled = false;
		}
		
		if(gameObject.GetComponent<BoxCollider>() != null){
			gameObject.GetComponent<Collider>().enabled = false;
		}
		
		if(gameObject.GetComponent<MeshCollider>() != null){
			gameObject.GetComponent<Collider>().enabled = false;
		}
		
		if(gameObject.GetComponent<ParticleSystem>() != null && GameManager.playerDifficulty == (int)GameManager.difficulty.KID){
			gameObject.GetComponent<ParticleSystem>().Stop();
		}
	}
}
