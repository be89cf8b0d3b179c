/*
 * Runs the cash register puzzle. The 10, 7 and 50 buttons each write a fixed value into one slot
 * of priceNumbers and show their digit. Pulling the handle plays its animation and accepts the
 * entry only when all three slots hold those values. Acceptance opens the cash box, records the
 * register and pump actions, marks the register scene skippable and makes get_coin available.
 * Skipping presses all three buttons and pulls the handle in code.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PuzzleCashregister : MonoBehaviour 
{
	/// <summary>
	/// One slot per button, zeroed in Start; values are never cleared, so a button pressed before a
	/// failed pull still counts on the next pull.
	/// </summary>
	public int[] priceNumbers;
	
	private void OnEnable() {Messenger.AddListener("button ten pressed", OnButtonTenPressed); Messenger.AddListener("button seven pressed", OnButtonSevenPressed); Messenger.AddListener("button fifty pressed", OnButtonFiftyPressed); Messenger.AddListener("skip gas_station_inside_cashregister", OnFinished); Messenger.AddListener("check price", OnCheckPrice);}
	private void OnDisable() {Messenger.RemoveListener("button ten pressed", OnButtonTenPressed); Messenger.RemoveListener("button seven pressed", OnButtonSevenPressed); Messenger.RemoveListener("button fifty pressed", OnButtonFiftyPressed); Messenger.RemoveListener("skip gas_station_inside_cashregister", OnFinished); Messenger.RemoveListener("check price", OnCheckPrice); Messenger.Broadcast("show hint");}
	
	// Use this for initialization
	void Start () 
	{
		priceNumbers = new int[3];
		
		// The skip is offered only while the puzzle is unsolved and the button has already been
		// put on the register.
		if(!TAMCXML.CheckAction("cash_register_puzzle") && TAMCXML.CheckAction("put_cashregister_button"))
			Messenger.Broadcast("show skip");
	}
	
	private void OnFinished()
	{
		OnButtonTenPressed();
		OnButtonSevenPressed();
		OnButtonFiftyPressed();
		OnCheckPrice();
	}
	
	private void OnButtonTenPressed()
	{
		Messenger.Broadcast("click sfx");
		
		priceNumbers[0] = 10;
		// The 7 and 50 hotspots become clickable only here, so a player must press 10 first, while
		// OnFinished calls all three handlers directly.
		GameObject.Find("hotspot_button_7").GetComponent<Collider>().enabled = true;
		GameObject.Find("hotspot_button_50").GetComponent<Collider>().enabled = true;
		GameObject.Find("sprite_number1").GetComponent<Renderer>().enabled = true;
	}

	private void OnButtonSevenPressed()
	{
		Messenger.Broadcast("click sfx");
		
		priceNumbers[1] = 7;
		GameObject.Find("sprite_number7").GetComponent<Renderer>().enabled = true;
	}

	private void OnButtonFiftyPressed()
	{
		Messenger.Broadcast("click sfx");
		
		priceNumbers[2] = 50;
		GameObject.Find("sprite_number5").GetComponent<Renderer>().enabled = true;
	}
	
	private void OnCheckPrice()
	{
		GameObject.Find("cashregister_handle").GetComponent<tk2dSpriteAnimator>().Play("cashmashine_handle");
		
		Messenger.Broadcast("cashregister sfx");
		
		GameObject.Find("hotspot_handle").GetComponent<Collider>().enabled = false;
		StartCoroutine(EnableHandle());
	
		// Example: pressing 10 and 50 and then pulling gives {10, 0, 50} and fails; pressing 7 and
		// pulling again gives {10, 7, 50} and succeeds.
		if(priceNumbers[0] == 10 && priceNumbers[1] == 7 && priceNumbers[2] == 50)
		{
			GameObject.Find("zz_call").GetComponent<Collider>().enabled = true; // enable opening money box call (open cashbox)
			GameObject.Find("sprite_cashbox_open").GetComponent<Renderer>().enabled = true;
			
			TAMCXML.SetAction("cash_register_puzzle");
			
			TAMCXML.SetAction("hotspot_pump_handle");
			TAMCXML.SetAction("hotspot_pump"); // open pump animation
			
			TAMCXML.SetSkippable("gas_station_inside_cashregister"); // show skip in next scene until gasing finished
			
			TAMCXML.SetAvailable("get_coin");
			Messenger.Broadcast("show hint");
		}
		
	}
	
	private IEnumerator EnableHandle()
	{
		yield return new WaitForSeconds(1.0f);
		
		// The handle is re-enabled one second after a pull only if it still exists and the puzzle
		// is unsolved, so after a success it stays disabled.
		if(GameObject.Find("hotspot_handle") != null)
		{
			if(!TAMCXML.CheckAction("cash_register_puzzle"))
				GameObject.Find("hotspot_handle").GetComponent<Collider>().enabled = true;
		}
	}
}
