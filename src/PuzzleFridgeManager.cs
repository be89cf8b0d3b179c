/*
 * Runs the fridge lock, with eight on-screen digits and three sliding pins driven by the "number
 * click", "pin lock click" and "pin lock check" messages. Each digit cycles from 0 to 9. When the
 * digits read 1 2 8 7 5 5 4 9, fridge_lock_numbers, the hatch_fridge_sho scene and the chloroform
 * item are recorded and the door animation plays. Each pin cycles from 0 to 2. The check only acts
 * once UV lamps are active: it opens the fridge for pins 2, 1, 0 and otherwise resets the
 * cylinders.
 */
using UnityEngine;
using System.Collections;

public class PuzzleFridgeManager : MonoBehaviour
{
	#region Variables
	//PUBLIC VARS
	public int nr1, nr2, nr3, nr4, nr5, nr6, nr7, nr8;
	/// <summary>
	/// Pin positions, each kept in 0 to 2 by OnPinLockClick, while nr1 to nr8 are digits kept in 0
	/// to 9 by OnNumberClick; both Start branches set the pins to 0, 0, 2.
	/// </summary>
	public int pin1, pin2, pin3;
	#endregion

	#region Messanger method
	void OnEnable()
	{
		Messenger<string>.AddListener("number click", OnNumberClick);
	    Messenger<string>.AddListener("pin lock click", OnPinLockClick);
	    Messenger.AddListener("pin lock check", OnPinLockCheck);
	}
	void OnDisable()
	{
	    Messenger<string>.RemoveListener("number click", OnNumberClick);
	    Messenger<string>.RemoveListener("pin lock click", OnPinLockClick);
	    Messenger.RemoveListener("pin lock check", OnPinLockCheck);
	}
	#endregion

	#region Puzzle method

	void Start () {
		// The digit renderers are only made visible when activate_uv_lamps is recorded.
		CheckUVLamp();     
		
		// Unsolved: the digits start from zero, and the displayed texts are not refreshed here.
		if(!TAMCXML.CheckAction("fridge_lock_numbers")) {
			nr1 = 0;
			nr2 = 0;
			nr3 = 0;
			nr4 = 0;
			nr5 = 0;
			nr6 = 0;
			nr7 = 0;
			nr8 = 0;
			
			pin1 = 0;
			pin2 = 0;
			pin3 = 2;
			
			return;
			
		}
		
		nr1 = 1;
		nr2 = 2;
		nr3 = 8;
		nr4 = 7;
		nr5 = 5;
		nr6 = 5;
		nr7 = 4;
		nr8 = 9;
		pin1 = 0;
		pin2 = 0;
		pin3 = 2;
		// An empty name matches no button, so no digit changes. The call refreshes the eight texts
		// and, because they match, reruns the solved branch, skipping the lock sound since the
		// action is already set.
		OnNumberClick("");
		
	}
			



	void OnPinLockCheck () {
						
		// Without activate_uv_lamps the check button does nothing.
		if(TAMCXML.CheckAction("activate_uv_lamps")){
			
			Messenger.Broadcast("default sfx");
			
			GameObject.Find("button").GetComponent<SpriteMan>().HideTween(1.0f, 0.0f);
			GameObject.Find("button_press").GetComponent<Renderer>().enabled = true;
			
			// All three cylinders first rise to y 0.12; the correct pins then send them to -0.05.
			float pos = 0.12f;			
			iTween.MoveTo(GameObject.Find("cylinder01"), iTween.Hash("y", pos, "time", 0.5f, "easetype", "linear"));				
			iTween.MoveTo(GameObject.Find("cylinder02"), iTween.Hash("y", pos, "time", 0.5f, "easetype", "linear"));			
			iTween.MoveTo(GameObject.Find("cylinder03"), iTween.Hash("y", pos, "time", 0.5f, "easetype", "linear"));				
									 
			// Uses the pin state kept by OnPinLockClick; for example, clicking plocica01 twice
			// from 0 gives pin1 = 2.
			if( pin1 == 2 && pin2 == 1 && pin3 == 0 ) {																	
				pos = -0.05f;
				iTween.MoveTo(GameObject.Find("cylinder01"), iTween.Hash("y", pos, "time", 0.5f, "easetype", "linear"));				
				iTween.MoveTo(GameObject.Find("cylinder02"), iTween.Hash("y", pos, "time", 0.5f, "easetype", "linear"));				
				iTween.MoveTo(GameObject.Find("cylinder03"), iTween.Hash("y", pos, "time", 0.5f, "easetype", "linear"));					
				StartCoroutine("PuzzleFinished");				
			} else {												
				StartCoroutine("BackLockPin");				
			}
					 
		}
		
	}
			
			
	/// <summary>
	/// open_fridge is recorded one second after the unlock sound, then the door and lock sprites
	/// swap, and the zone closes after another second.
	/// </summary>
	public IEnumerator PuzzleFinished () {
	
	    Messenger.Broadcast("unlock library sfx");
		
		yield return new WaitForSeconds(1);
		
		TAMCXML.SetAction("open_fridge");
		
		GameObject.Find("fridge_door_close").GetComponent<Renderer>().enabled = false;
		GameObject.Find("fridge_door_open").GetComponent<Renderer>().enabled = true;
		GameObject.Find("lock").GetComponent<Renderer>().enabled = false;
		GameObject.Find("unlock").GetComponent<Renderer>().enabled = true;
		
		yield return new WaitForSeconds(1);
		Messenger.Broadcast("zzone close");
	}
			
			
	public IEnumerator BackLockPin () {
			
		// A wrong combination waits one second, drops the cylinders to 0.15, brings the button
		// back, and hides the pressed image a second later.
		yield return new WaitForSeconds(1);
				
		float pos = 0.15f;	
		iTween.MoveTo(GameObject.Find("cylinder01"), iTween.Hash("y", pos, "time", 0.5f, "easetype", "linear"));				
		iTween.MoveTo(GameObject.Find("cylinder02"), iTween.Hash("y", pos, "time", 0.5f, "easetype", "linear"));			
		iTween.MoveTo(GameObject.Find("cylinder03"), iTween.Hash("y", pos, "time", 0.5f, "easetype", "linear"));		
		
		GameObject.Find("button").GetComponent<SpriteMan>().ShowTween(0.0f, 1.0f);
		
		yield return new WaitForSeconds(1);
		GameObject.Find("button_press").GetComponent<Renderer>().enabled = false;
		
	}
	
			
	void OnPinLockClick (string pinName) {
		
		// An unknown name changes no pin but still re-tweens all three plates and plays the sound.
		if(pinName == "plocica01")
			++pin1;
		if(pinName == "plocica02")
			++pin2;
		if(pinName == "plocica03")
			++pin3;
		
		// Each pin wraps after 2, so clicking a pin that is at 2 sends it back to 0.
		if(pin1 >2) 
			pin1 = 0;
		if(pin2 >2) 
			pin2 = 0;
		if(pin3 >2) 
			pin3 = 0;
		
		
		GameObject plate1 = GameObject.Find("plocica01");
		GameObject plate2 = GameObject.Find("plocica02");
		GameObject plate3 = GameObject.Find("plocica03");
		
		// The target x is a fixed base plus 0.2 per step; for example, pin1 at 2 gives 0.06 + 0.4
		// = 0.46, and pin3 at 0 gives -0.25.
		float pos_x1 = 0.06f + (pin1*0.2f);
		float pos_x2 = -0.12f + (pin2*0.2f);
		float pos_x3 = -0.25f + (pin3*0.2f);
		
				
		iTween.MoveTo(plate1, iTween.Hash("x", pos_x1, "time", 0.5f, "easetype", "linear"));
		iTween.MoveTo(plate2, iTween.Hash("x", pos_x2, "time", 0.5f, "easetype", "linear"));	
		iTween.MoveTo(plate3, iTween.Hash("x", pos_x3, "time", 0.5f, "easetype", "linear"));
					
		Messenger.Broadcast("put book sfx");
		
	}

	void OnNumberClick (string gumbName)
	{
				
		// The clicked button's name picks the digit to advance; the wrap from 9 to 0 happens
		// below.
		if( gumbName == "number01" )
		    nr1++;
		        
	    if( gumbName == "number02" )
	        nr2++;
			  		    
		if( gumbName == "number03" )
	        nr3++;
		    		    
		if( gumbName == "number04" )
	        nr4++;
		    
		if( gumbName == "number05" )
	        nr5++;
		    
		if( gumbName == "number06" )
		    nr6++;
		    
		if( gumbName == "number07" )
	        nr7++;
		    
		if( gumbName == "number08" )
	        nr8++;
		    
		if(nr1 >9)
		    nr1 = 0;
		if(nr2 >9)
			nr2 = 0;
		if(nr3 >9)
			nr3 = 0;
	    if(nr4 >9)
	    	nr4 = 0;
	    if(nr5 >9)
	    	nr5 = 0;
	    if(nr6 >9)
	    	nr6 = 0;		    	
	    if(nr7 >9)
	    	nr7 = 0;
	    if(nr8 >9)
	    	nr8 = 0;
		        
	    // All eight texts are rewritten on every call, whichever digit changed.
	    GameObject.Find("number01").GetComponent<tk2dTextMesh>().text = nr1.ToString();
		GameObject.Find("number02").GetComponent<tk2dTextMesh>().text = nr2.ToString();
		GameObject.Find("number03").GetComponent<tk2dTextMesh>().text = nr3.ToString();
		GameObject.Find("number04").GetComponent<tk2dTextMesh>().text = nr4.ToString();
		GameObject.Find("number05").GetComponent<tk2dTextMesh>().text = nr5.ToString();
		GameObject.Find("number06").GetComponent<tk2dTextMesh>().text = nr6.ToString();
		GameObject.Find("number07").GetComponent<tk2dTextMesh>().text = nr7.ToString();
		GameObject.Find("number08").GetComponent<tk2dTextMesh>().text = nr8.ToString();
				
		// This branch runs on every click while the code stays correct, restarting ShowLockDoor
		// each time; the lock sound only plays the first time.
		if(nr1 == 1 && nr2 == 2 && nr3 == 8 && nr4 == 7 && nr5 == 5 && nr6 == 5 && nr7 == 4 && nr8 == 9){

			if(!TAMCXML.CheckAction("fridge_lock_numbers"))
				Messenger.Broadcast ("fridge lock sfx");
		
			TAMCXML.SetAction("fridge_lock_numbers");
			TAMCXML.SetSceneAvailable("hatch_fridge_sho");
			TAMCXML.SetAvailable("hatch_fridge_sho");
		    TAMCXML.SetItemAvailable("item_chloroform");	
	        
	         StartCoroutine("ShowLockDoor");
        
		}
						
		Messenger.Broadcast("click sfx");
	}
			
	/// <summary>
	/// Waits one second after the lock sound, then plays hatch_fridge_lock_door on the door object.
	/// </summary>
	public IEnumerator ShowLockDoor () {
		yield return new WaitForSeconds (1.0f);
		
		GameObject.Find("door").GetComponent<Animation>().Play("hatch_fridge_lock_door");
	}

		/// <summary>
		/// Checks the UV lamp.
		/// </summary>
		void CheckUVLamp () {
	        if (TAMCXML.CheckAction("activate_uv_lamps")){
	        	
	        	GameObject.Find("number01").GetComponent<Renderer>().enabled = true;
	        	GameObject.Find("number02").GetComponent<Renderer>().enabled = true;
	        	GameObject.Find("number03").GetComponent<Renderer>().enabled = true;
	        	GameObject.Find("number04").GetComponent<Renderer>().enabled = true;
	        	GameObject.Find("number05").GetComponent<Renderer>().enabled = true;
	        	GameObject.Find("number06").GetComponent<Renderer>().enabled = true;
	        	GameObject.Find("number07").GetComponent<Renderer>().enabled = true;
	        	GameObject.Find("number08").GetComponent<Renderer>().enabled = true;
	 
	        }
	    }
	#endregion
	
} // END class PuzzleFridgeManager
