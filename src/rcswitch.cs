/*
 * Handles clicks on the remote control handle. If the bomb has been assembled, the first click
 * records the activation, sets the elevator flag and loads the explosion video after one second.
 * Every click plays a half-second handle-flick animation.
 */
using UnityEngine;
using System.Collections;

public class RCSwitch : MonoBehaviour
{	
	
	void OnMouseDown ()
	{
		if (TAMCXML.CheckAction("assemble_bomb")) 
		{
			if (!TAMCXML.CheckAction("activate_potassium_bomb")) 
			{
				GameObject.Find("rc_handle").tag = "Untagged";
				TAMCXML.SetAction("activate_potassium_bomb");
				TAMCXML.SetAvailable("elevator_started");
				StartCoroutine(PlayExplosionVideo());
			}
			StartCoroutine(SwitchRC());	
		}
		else
		{
			GameObject.Find("SceneManager").GetComponent<CommentManager>().DisplayComment("nothing_happens", 2);
			StartCoroutine(SwitchRC());	
		}						
	}
	
	IEnumerator SwitchRC ()
	{
		GameObject.Find("rc_handle").GetComponent<Collider>().enabled = false;
		SpriteHide("rc_handle");
		SpriteShow("handle_moved");
		yield return new WaitForSeconds(0.5f);
		SpriteShow("rc_handle");
		SpriteHide("handle_moved");
		// After activation the handle's collider stays off, so the handle cannot be used again.
		if (!TAMCXML.CheckAction("activate_potassium_bomb")) GameObject.Find("rc_handle").GetComponent<Collider>().enabled = true;
	}
	
	IEnumerator PlayExplosionVideo ()
	{
		yield return new WaitForSeconds(1f);
		Application.LoadLevel("video_lift_explosion");
	}
	
	public void SpriteHide(string spriteObj)
	{
		GameObject.Find(spriteObj).GetComponent<SpriteMan>().HideTween(1, 0); 
	}
	
	public void SpriteShow(string spriteObj)
	{
		GameObject.Find(spriteObj).GetComponent<SpriteMan>().ShowTween(0, 1); 
	}	
}
