/*
 * Shows one-time tutorial prefabs in response to Messenger events and scene loads, recording each
 * one as a TAMCXML action so it is not shown again. A shown tutorial is named tutorial so that a
 * click, a newer tutorial or the destroy event can find and remove it. CheckTutorial picks the
 * tutorial that fits the scene and game actions. The tablet pickup animates the tablet into the
 * HUD.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class TutorialManager : MonoBehaviour
{
	
	public GameObject[] tutorials;
	public GameObject tablet;
	public GameObject tutorialMap;
	public bool tutorialBox;
	public GameObject tutorialGabriellaLarge;
	public GameObject tutorialGabriella;
	
 	public string filepath;
 	public string playerName;
	
	
	private void OnEnable()
	{
		Messenger<int>.AddListener ("show tutorial", ShowTutorial);
		Messenger.AddListener("tutorial pickup tablet", OnPickupTablet);
		Messenger.AddListener("destroy tutorial", DestroyTutorial);
		Messenger.AddListener("setup tutorial", SetupTutorial);
		
		Messenger.AddListener("show hud tablet", ShowHudTablet);
	}
	
	private void OnDisable()
	{		
		Messenger<int>.RemoveListener("show tutorial", ShowTutorial);
		Messenger.RemoveListener ("tutorial pickup tablet", OnPickupTablet);
		Messenger.RemoveListener("destroy tutorial", DestroyTutorial);
		Messenger.RemoveListener("setup tutorial", SetupTutorial);
		
		Messenger.RemoveListener("show hud tablet", ShowHudTablet);
	}
	
	void Update()
	{
		// Any left click removes the visible tutorial, so a click dismisses it.
		if (Input.GetMouseButtonDown(0) && GameObject.Find("tutorial") != null)
		{
			Destroy(GameObject.Find("tutorial"));
		}
	}
	
	private void SetupTutorial()
	{
	}
	
	/// <summary>
	/// Saves game state and clears any visible tutorial. It then shows this one after 0.6 seconds
	/// unless its action is already recorded; tutorialID must be a valid index into tutorials.
	/// </summary>
	private void ShowTutorial(int tutorialID)
	{
		TAMCXML.SaveGameXML();
		//ako vec postoji tutorijal sa scene, brise ga
		if (GameObject.Find("tutorial") != null)
		{
			Destroy(GameObject.Find("tutorial"));
		}
		//delay za tutorijale
		if (!TAMCXML.CheckAction("tutorial" + tutorialID.ToString()))
		{
		StartCoroutine(WaitTut(0.6f, tutorialID));
		}
	}
	
	void DestroyTutorial()
	{
		if (GameObject.Find("tutorial") != null)
		{
			Destroy(GameObject.Find("tutorial"));
		}
	}
	
	/// <summary>
	/// Hides the glow and tweens the tablet upright over 1.5 seconds and to its HUD spot over 2. It
	/// swaps which collider takes clicks and records tutorial1. ShowHudTablet is the move's
	/// oncomplete callback.
	/// </summary>
	public void OnPickupTablet()
	{
		GameObject.Find("tablet_glow").GetComponent<Renderer>().enabled = false;
		tablet.GetComponent<Renderer>().enabled = true;
		iTween.RotateTo (tablet, iTween.Hash("rotation", new Vector3(0, 0, 0), "time", 1.5f, "easetype", iTween.EaseType.easeInOutQuart));
		iTween.MoveTo (tablet, iTween.Hash("position", new Vector3(-1.37f, -0.82f, -3f), "time", 2, "easetype", iTween.EaseType.easeInOutQuart, "oncomplete", "ShowHudTablet", "oncompletetarget", gameObject));
		GameObject.Find("tablet_button").transform.GetComponent<Collider>().enabled = true;
		GameObject.Find("tablet_glow").transform.GetComponent<Collider>().enabled = false;
		
		//tutorial showed
		GameObject.Find("tablet_glow").GetComponent<AudioSource>().Stop();
		TAMCXML.SetAction("tutorial1");
		
		DestroyTutorial();
	}
	
	void ShowHudTablet()
	{
		TAMCXML.SaveGameXML();
		tablet.SetActive (false);
		GameObject.Find("tablet_sprite").GetComponent<Renderer>().enabled = true;
		Messenger.Broadcast("show tablet");
		
		// The tablet tutorial gets its own name, so the click handler and DestroyTutorial, which
		// look for tutorial, leave it in place.
		if (!TAMCXML.CheckAction("tutorial2") && Application.loadedLevelName == "drivein_main")
		{
			((GameObject)Instantiate(Resources.Load("Tutorials/tutorialTablet"))).gameObject.name = "tutorialTablet";
		}
	}
	
	//delay za tutorijale
	IEnumerator WaitTut(float waitTime, int tutorialID)
	{
		// After the delay, the tutorial spawns and is recorded only if the loaded scene is the one
		// TAMCXML lists for its action. Otherwise nothing is recorded, so a later call can still
		// show it.
		yield return new WaitForSeconds(waitTime);
		if (Application.loadedLevelName == TAMCXML.GetActionScene("tutorial" + tutorialID.ToString()))
		{
			((GameObject)Instantiate(tutorials[tutorialID], tutorials[tutorialID].transform.position, tutorials[tutorialID].transform.rotation)).gameObject.name = "tutorial";
			TAMCXML.SetAction("tutorial" + tutorialID.ToString());
		}
	}
	
	//ovo se poziva kada ucita scena "showtutorial" i OnLevelWasLoaded - ciljano za pojedine scene
	public void CheckTutorial()
	{
		// Checks run in order, and showing tutorial 4 or 5 returns at once. With the bottle in
		// inventory and put_bottle unrecorded, tutorial 4 comes first, then 5 once the carfuel
		// zone is visible; zzone_carfuel must exist when 5 is tested.
		if (Application.loadedLevelName == "drivein_main")
		{
			if (GameObject.Find("item_bottle") != null && GameObject.Find("item_bottle").GetComponent<Item>().itemState == Item.State.Inventory && !TAMCXML.CheckAction("put_bottle"))
			{
				if (!TAMCXML.CheckAction("tutorial4"))
				{
					ShowTutorial(4);
					return;
				}
				//ako postoji zone_carfuel
 				else if (!TAMCXML.CheckAction("tutorial5") && GameObject.Find("zzone_carfuel").GetComponent<ZZoneShow>().isZZoneVisible)
				{
					
					ShowTutorial(5);
					return;
				}
			}
			//ako je tutorial1 showed i tutorial 2 nije - ovo je greska za load gejma
			if (TAMCXML.CheckAction("tutorial1") && !TAMCXML.CheckAction("tutorial2"))
			{
				ShowTutorial(2);
			}
			else if (!TAMCXML.CheckAction("drivein_airstream_boxes_sho") && TAMCXML.CheckAction("tutorial5") && !TAMCXML.CheckAction("tutorial7"))
			{
				ShowTutorial(6);

			}
		}
		
		if (Application.loadedLevelName == "drivein_airstream")
		{
			if (!TAMCXML.CheckAction("drivein_airstream_boxes_sho")) 
			{
				ShowTutorial(7);
			}
		  
		}
	}
	
	void OnLevelWasLoaded()
	{
		// Menu-type scenes are skipped, and nothing is checked until the showtutorial action
		// exists.
		if (Application.loadedLevelName != "splash" && Application.loadedLevelName != "main_menu" && Application.loadedLevelName != "credits" && Application.loadedLevelName != "nag_screen" && TAMCXML.CheckAction("showtutorial"))
		{
			CheckTutorial();
		}
		if (Application.loadedLevelName == "drivein_main")
		{
			// The tablet reference is found again on each load of drivein_main, since
			// OnPickupTablet animates it.
			tablet = GameObject.Find("tablet_fall");
		}
	}
}
