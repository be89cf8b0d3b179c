/*
 * Shows or hides this object's renderer, sound, colliders and particles according to two recorded
 * actions. It evaluates them once at start, then again whenever an action changed message names
 * showAction or hideAction.
 */
using UnityEngine;

public class ShowHideObject : MonoBehaviour {

	public string showAction;
	public string hideAction;
	
	public bool sAction;
	public bool hAction;
	
	void OnEnable () {
		Messenger<string>.AddListener("action changed", OnShowHide);
	}	
	void OnDisable () {
		Messenger<string>.RemoveListener("action changed", OnShowHide);
	}	
	
	void Start () 
	{
		sAction = TAMCXML.CheckAction(showAction);
		hAction = TAMCXML.CheckAction(hideAction);
		OnShowHide("");
	}
	
	public void OnShowHide (string actionName) 
	{
		// An empty name forces a re-evaluation, which is how Start applies the initial state.
		if (actionName == "") 		
		{
			ShowHide();
		}
		else
		{
			if ((actionName == showAction) || (actionName == hideAction))
				ShowHide(); 
		}
	}
	
	void ShowHide()
	{
		sAction = TAMCXML.CheckAction(showAction);
		hAction = TAMCXML.CheckAction(hideAction);
		
		// With both actions set, the hide action wins, then the show action, and otherwise the
		// object is hidden. With only hideAction set, the object is visible until that action is
		// recorded. With only showAction set, it is hidden until that action is recorded. With
		// neither set, no branch runs and nothing changes.
		if ((showAction!="")&&(hideAction!=""))
		{
			if (hAction)
			{
				HideStuff ();
			}
			else if (sAction)
			{
				ShowStuff();
			}
			else
			{
				HideStuff ();
			}
		}
		if ((showAction=="")&&(hideAction!=""))
		{
			if (hAction)
			{
				HideStuff ();
			}
			else
			{
				ShowStuff();
			}			
		}
		if ((showAction!="")&&(hideAction==""))
		{
			if (sAction)
			{
				ShowStuff();
			}
			else
			{
				HideStuff ();
			}				
		}
		
	}
	
	
	void ShowStuff () 
	{
		if (gameObject.GetComponent<Renderer>() != null)
		{
			GetComponent<Renderer>().enabled = true;
		}
		if (gameObject.GetComponent<SFXObject>() != null)
		{
			gameObject.GetComponent<SFXObject>().enabled = true;
		}
		if (gameObject.GetComponent<AudioSource>() != null)
		{
			gameObject.GetComponent<AudioSource>().enabled = true;
		}
		// Either collider type only gates the call; whichever Collider GetComponent returns first
		// is toggled.
		if (gameObject.GetComponent<BoxCollider>() != null)
		{
			gameObject.GetComponent<Collider>().enabled = true;
		}
		if (gameObject.GetComponent<MeshCollider>() != null)
		{
			gameObject.GetComponent<Collider>().enabled = true;
		}
		if (gameObject.GetComponent<ParticleSystem>() != null)
		{
			gameObject.GetComponent<ParticleSystem>().Play ();
		}
	}
	
	void HideStuff () 
	{
		if (gameObject.GetComponent<Renderer>() != null)
		{
			GetComponent<Renderer>().enabled = false;
		}
		if (gameObject.GetComponent<SFXObject>() != null)
		{
			// Disabling the AudioSource is what silences the object; SFXObject plays only in
			// Start, so toggling it does not stop or restart a clip.
			gameObject.GetComponent<SFXObject>().enabled = false;
		}
		if (gameObject.GetComponent<AudioSource>() != null)
		{
			gameObject.GetComponent<AudioSource>().enabled = false;
		}
		if (gameObject.GetComponent<BoxCollider>() != null)
		{
			gameObject.GetComponent<Collider>().enabled = false;
		}
		if (gameObject.GetComponent<MeshCollider>() != null)
		{
			gameObject.GetComponent<Collider>().enabled = false;
		}
		if (gameObject.GetComponent<ParticleSystem>() != null)
		{
			gameObject.GetComponent<ParticleSystem>().Stop();
		}		
	}
}
