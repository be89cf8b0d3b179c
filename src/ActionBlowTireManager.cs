/*
 * Drives four dashboard lights from "car led green" and "car led red" messages, each carrying a
 * light number from 1 to 4. Every light keeps its own state field, and a light only changes while
 * unlit. A green light therefore stays green, and a red light ignores signals until a one-second
 * coroutine restores the plain sprite. Listeners are added in OnEnable and removed in OnDisable,
 * which also asks for the hint.
 */
using UnityEngine;
using System.Collections;

public class ActionBlowTireManager : MonoBehaviour {

	public tk2dSprite carLed1;
	public tk2dSprite carLed2;
	public tk2dSprite carLed3;
	public tk2dSprite carLed4;
	public States isLedLit1;
	public States isLedLit2;
	public States isLedLit3;
	public States isLedLit4;

	public enum States {unlit, green, red};

    private void OnEnable(){
		Messenger<int>.AddListener("car led green", OnCarLedGreen);
		Messenger<int>.AddListener("car led red", OnCarLedRed);
    }
    
    private void OnDisable(){
		Messenger<int>.RemoveListener("car led green", OnCarLedGreen);
		Messenger<int>.RemoveListener("car led red", OnCarLedRed);
		// Unregistering first keeps a disabled manager from reacting to later light messages.
		Messenger.Broadcast("show hint");
    }
    
    private void Start(){
    	Messenger.Broadcast("show skip");
    }

	/// <summary>
	/// Numbers outside 1 to 4 match no branch and are ignored.
	/// </summary>
	private void OnCarLedGreen(int ledNumber){
    	if(ledNumber == 1 && isLedLit1 == States.unlit){
			carLed1.SetSprite("blow_tire_drive_light_led_green");
			isLedLit1 = States.green;
		}
    	if(ledNumber == 2 & isLedLit2 == States.unlit){
			carLed2.SetSprite("blow_tire_drive_light_led_green");
			isLedLit2 = States.green;
		}
    	if(ledNumber == 3 & isLedLit3 == States.unlit){
			carLed3.SetSprite("blow_tire_drive_light_led_green");
			isLedLit3 = States.green;
		}
    	if(ledNumber == 4 & isLedLit4 == States.unlit){
			carLed4.SetSprite("blow_tire_drive_light_led_green");
			isLedLit4 = States.green;
		}
	}

	private void OnCarLedRed(int ledNumber){
    	if(ledNumber == 1 && isLedLit1 == States.unlit){
			carLed1.SetSprite("blow_tire_drive_light_led_red");
			isLedLit1 = States.red;
			// Starting it by name passes the light number, so only that light is reset one second
			// later.
			StartCoroutine("OnCarLedUnlit", 1);
		}
    	if(ledNumber == 2 & isLedLit2 == States.unlit){
			carLed2.SetSprite("blow_tire_drive_light_led_red");
			isLedLit2 = States.red;
			StartCoroutine("OnCarLedUnlit", 2);
		}
    	if(ledNumber == 3 & isLedLit3 == States.unlit){
			carLed3.SetSprite("blow_tire_drive_light_led_red");
			isLedLit3 = States.red;
			StartCoroutine("OnCarLedUnlit", 3);
		}
    	if(ledNumber == 4 & isLedLit4 == States.unlit){
			carLed4.SetSprite("blow_tire_drive_light_led_red");
			isLedLit4 = States.red;
			StartCoroutine("OnCarLedUnlit", 4);
		}
	}	
    
	/// <summary>
	/// A number outside 1 to 4 matches no case and changes nothing after the wait.
	/// </summary>
	public IEnumerator OnCarLedUnlit(int which){
		yield return new WaitForSeconds(1f);
		switch(which){
			case 1:
				carLed1.SetSprite("blow_tire_drive_light_led");
				isLedLit1 = States.unlit;
				break;
			
			case 2:
				carLed2.SetSprite("blow_tire_drive_light_led");
				isLedLit2 = States.unlit;
				break;
			
			case 3:
				carLed3.SetSprite("blow_tire_drive_light_led");
				isLedLit3 = States.unlit;
				break;
			
			case 4:
				carLed4.SetSprite("blow_tire_drive_light_led");
				isLedLit4 = States.unlit;
				break;
		}
	}
}
