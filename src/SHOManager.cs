/*
 * Runs a hidden-object scene by clearing up to five condition strings as matching actions arrive;
 * when all are empty it records finalCondition and starts the method named by resultAction.
 * PopulateHud first clears conditions already met in saved progress, spawns the scene's item set
 * under SHOInventory and notes the start second. When shoCondition is recorded, OnSHOSolved marks
 * the scene done, restores the standard HUD, shows the result item after three seconds and, after
 * seven, SHOExit saves the elapsed time, fades out and loads sceneToLoad. The OnSolve and
 * OnAssemble methods show finished sprites and ask hotspots to recheck.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class SHOManager : MonoBehaviour {
	public string shoCondition1;
	public string shoCondition2;
	public string shoCondition3;
	public string shoCondition4;
	public string shoCondition5;
	public string finalCondition;
	public string shoCondition;
	public string shoFinalItem;
	public string resultAction;
	public string sceneToLoad;
	
	public int shoStartTimer;
	public int shoTimer;
	
	private GameObject shoItems;
	
	void OnEnable () {
		Messenger<string>.AddListener("sho condition", OnSHOCondition);
		Messenger.AddListener("sho solved", OnSHOSolved);
		Messenger.AddListener("hud up pop", PopulateHud);
	}	
	void OnDisable () {
		Messenger<string>.RemoveListener("sho condition", OnSHOCondition);
		Messenger.RemoveListener("sho solved", OnSHOSolved);
		Messenger.RemoveListener("hud up pop", PopulateHud);
		// The spawned item set lives only while this manager is enabled.
		Destroy(shoItems);
	}	
	
	void PopulateHud()
	{
		// Conditions already recorded in saved progress are blanked, so a reloaded scene asks only
		// for what is still missing.
		if ((shoCondition1!="")&&(TAMCXML.CheckAction(shoCondition1)))
			shoCondition1 = "";
		if ((shoCondition2!="")&&(TAMCXML.CheckAction(shoCondition2)))
			shoCondition2 = "";
		if ((shoCondition3!="")&&(TAMCXML.CheckAction(shoCondition3)))
			shoCondition3 = "";
		if ((shoCondition4!="")&&(TAMCXML.CheckAction(shoCondition4)))
			shoCondition4 = "";
		if ((shoCondition5!="")&&(TAMCXML.CheckAction(shoCondition5)))
			shoCondition5 = "";
		
		if (GameObject.Find("SHOInventory") != null)
		{
			// The item prefab is looked up in Resources under SHO by the current scene's name,
			// then parented and placed at the SHOInventory object.
			shoItems = Instantiate(Resources.Load("SHO/"+Application.loadedLevelName)) as GameObject;
			shoItems.gameObject.name = Application.loadedLevelName;
			shoItems.transform.parent = GameObject.Find("SHOInventory").transform;
			shoItems.transform.position = GameObject.Find("SHOInventory").transform.position;
			// Convert.ToInt16 rounds Time.time to the nearest whole second, so a start at 12.6 s
			// is stored as 13.
			shoStartTimer = System.Convert.ToInt16(Time.time);
		}
	}
	
	void OnSHOCondition(string condition)
	{
		// Once finalCondition is recorded, later conditions are ignored, so resultAction starts
		// only once.
		if (!TAMCXML.CheckAction(finalCondition))
		{
			// Every slot holding the same string is cleared by one matching message.
			if (shoCondition1 == condition)
				shoCondition1 = "";
			if (shoCondition2 == condition)
				shoCondition2 = "";
			if (shoCondition3 == condition)
				shoCondition3 = "";
			if (shoCondition4 == condition)
				shoCondition4 = "";
			if (shoCondition5 == condition)
				shoCondition5 = "";
			
			// Blank slots count as met, so slots left empty in the Inspector never hold the scene
			// back.
			if ((shoCondition1 == "") && (shoCondition2 == "") && (shoCondition3 == "") && (shoCondition4 == "") && (shoCondition5 == ""))
			{
				TAMCXML.SetAction(finalCondition);	
				// StartCoroutine starts the method on this component whose name is in
				// resultAction, so it must match one of the methods below.
				StartCoroutine(resultAction);
			}
		}
	}
	
	void OnSHOSolved()
	{
		if (TAMCXML.CheckAction(shoCondition))
		{
			TAMCXML.SetAction(Application.loadedLevelName);
			Messenger<string>.Broadcast("change hud", "STANDARD");
			// The exit runs seven seconds after the result item appears at three, which leaves
			// time to see the item before the fade.
			StartCoroutine(Pause(7f,"SHOExit"));
			Messenger.Broadcast("blank zone back");
			StartCoroutine(GetSHOItem());	
		}
	}

	IEnumerator GetSHOItem()
	{
		yield return new WaitForSeconds(3f);
		GameObject.Find("zzone_back_blank").GetComponent<SpriteMan>().ShowTween(0f,0.5f);
		Messenger.Broadcast("activate result item");
	}
	
	void SHOExit()
	{
		// Elapsed time is the rounded current second minus the start second: with a start of 13
		// and Time.time at 95.4, the stored value is "82" under "ach_" plus the scene name.
		TAMCXML.SetGetShoTimers("ach_"+Application.loadedLevelName,(System.Convert.ToInt16(Time.time)-shoStartTimer).ToString ());
		GameObject.Find ("HUD").GetComponent<HUD>().canMove = true;
		Messenger.Broadcast("hud down");
		// Any existing fade_black is removed before fade_out_black is spawned at z -5.
		if (GameObject.Find("fade_black"))
		{
			Destroy(GameObject.Find("fade_black"));	
		}
		GameObject fade = Instantiate(Resources.Load("GUI/fade_out_black"), new Vector3(0f, 0f, -5f), Quaternion.identity) as GameObject;
        fade.name = "fade_out_black";
		
		fade.GetComponent<CrossFade>().FadeOut();
		// The one-second wait gives the fade time to play before the scene changes.
		StartCoroutine(LoadScene(sceneToLoad, 1f));
	}
	
	IEnumerator LoadScene(string scnName, float scnTime)
    {
		yield return new WaitForSeconds(scnTime);
	 	Application.LoadLevel(scnName);
    }
	/// <summary>
	/// Starts the method named afterPauseMethod on this component after the given delay.
	/// </summary>
	IEnumerator Pause(float _timeInterval, string afterPauseMethod) 
	{
	    yield return new WaitForSeconds(_timeInterval);
	    StartCoroutine(afterPauseMethod);
	}
	
	void OnSolveBoxes()
	{
		SpriteShow("box_final");
		SpriteShow("fuel_final");
		Messenger.Broadcast("siluet check");
	}
	
	void OnAssembleJackhammer()
	{
		SpriteShow("jackhammer_final");
		Messenger.Broadcast("siluet check");
	}
	
	void OnAssembleBrushes()
	{
		SpriteShow("brushes_final");
		Messenger.Broadcast("siluet check");
	}
	
	void OnAssemblePotassium()
	{
		StartCoroutine(AssemblePotassium());
	}
	
	/// <summary>
	/// At 0.2 s the sliced potassium is hidden. At 2.7 s the knife is shown, the action is recorded
	/// and the knife animation plays with the whole pieces visible. PotassiumBits then waits
	/// another 2.6 s, shows the sliced piece again and hides the knife and whole pieces.
	/// </summary>
	IEnumerator AssemblePotassium()
	{
		yield return new WaitForSeconds(0.2f);
		GameObject.Find("pottasium_sliced_in_pot").GetComponent<Renderer>().enabled = false;
		yield return new WaitForSeconds(2.5f);
		SpriteShow("knife");
		TAMCXML.SetAction("hatch_fridge_sho");
		GameObject.Find("knife").GetComponent<Animation>().Play("hatch_dome_fridge_knife");
		SpriteShow("pottasium_in_pot");
		SpriteShow("pottasium_in_pot_slice");
		StartCoroutine(PotassiumBits());
		Messenger.Broadcast("siluet check");
	}
	
	void OnAssembleFishBox()
	{
		TAMCXML.SetAction("swamp_cabin_rockingchair_sho");
		SpriteShow("poklopac_open");
		Messenger.Broadcast("siluet check");
	}
	
	void OnAssembleHalberd()
	{
		SpriteShow("halberd_final");	
		TAMCXML.SetAction("pathway_gate_sho");
		TAMCXML.SetAvailable ("open_arch_gate");
		Messenger.Broadcast("siluet check");
	}
	
	IEnumerator PotassiumBits()
	{
		yield return new WaitForSeconds(2.6f);
		GameObject.Find("pottasium_sliced_in_pot").GetComponent<Renderer>().enabled = true;
		SpriteShow("pottasium_sliced_in_pot");
		SpriteHide("knife_sprite");
		SpriteHide("pottasium_in_pot");
		SpriteHide("pottasium_in_pot_slice");
		GameObject.Find("knife").GetComponent<Renderer>().enabled = false;
	}
	
	/// <summary>
	/// The named object must exist and carry a SpriteMan, because the result of GameObject.Find is
	/// used directly.
	/// </summary>
	public void SpriteHide(string spriteObj)
	{
		GameObject.Find(spriteObj).GetComponent<SpriteMan>().HideTween(1f,0f);
	}
	
	public void SpriteShow(string spriteObj)
	{
		GameObject.Find(spriteObj).GetComponent<SpriteMan>().ShowTween(0f,1f);
	}
}
