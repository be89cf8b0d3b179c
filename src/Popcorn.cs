/*
 * Makes a popcorn collectible that exists only in the Collectors and Steam editions, and only
 * until it is picked up. Start destroys it in other editions, or when the save already lists its
 * object name. A click fades and disables it and broadcasts the pickup. After 0.6 s it reports its
 * "zzone_" parent, if it has one, and destroys itself.
 */
using UnityEngine;
using System;
using System.Collections;

public class Popcorn : MonoBehaviour 
{
	public string popcornZZone;
	public bool ceEdition;
	
	// Use this for initialization
	void Start () 
	{
		if(TAMCXML.gameEdition == "Collectors Edition")
		{
			ceEdition = true;
		}
		else
		{
			ceEdition = false;
		}
		if (ceEdition || TAMCXML.gameEdition == "Steam Edition")
		{
			if(TAMCXML.CheckPopcorn(gameObject.name))
			{
				Destroy(gameObject);
			}
			else
			{
				popcornZZone = "";
				if(gameObject.transform.parent && gameObject.transform.parent.name.StartsWith("zzone_"))
				{
					popcornZZone = gameObject.transform.parent.name;
				}
			}
		}
		else
		{
			Destroy(gameObject);
		}
	}

	void OnMouseDown()
	{
		StartCoroutine (PickPopcorn());
	}
	
	IEnumerator PickPopcorn()
	{
		// Remove Popcorn
		SpriteHide(gameObject.name);				
		// Disabling the collider stops a second click from starting another pickup during the 0.6
		// s wait.
		gameObject.GetComponent<Collider>().enabled = false;
		gameObject.tag = "Untagged";

		// Notify of Pickup
		Messenger<string>.Broadcast ("popcorn", gameObject.name);

		// Wait for object to disappear
		yield return new WaitForSeconds(0.6f);

		// Notify of ZZone close
		if (popcornZZone != "") 
		{
			Messenger<string>.Broadcast ("zzone check finished", popcornZZone);
		}
		
		Destroy(gameObject);
	}
	
	public void SpriteHide(string spriteObj)
	{
		GameObject.Find(spriteObj).GetComponent<SpriteMan>().HideTween(1f, 0f);
	}
	
	public void SpriteShow(string spriteObj)
	{
		GameObject.Find(spriteObj).GetComponent<SpriteMan>().ShowTween(0f, 1f);
	}
}
