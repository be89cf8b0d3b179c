/*
 * Runs the payphone keypad. Buttons broadcast set number, digits build an entry of up to six
 * characters on the LCD, * clears it, and # compares it with finalNumber. A match, or the skip
 * message, plays the magnet animation, records phonebooth_puzzle and makes item_magnet03
 * available. It then returns to drivein_phonebooth_inside after six seconds plus a one-second
 * fade. A mismatch shows ERROR.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PuzzlePhone: MonoBehaviour {
	
	public tk2dTextMesh phoneNumberLCD;
	public string phoneNumber;
	public string finalNumber;
	/// <summary>
	/// Position of the next digit, counted from 1; digits are accepted while it is at most 6, so
	/// six fit.
	/// </summary>
	public int counter;
	public GameObject magnetAnim;
	public GameObject magnetItem;
	
	void OnEnable(){
		Messenger<string>.AddListener("set number", SetNumber);
		Messenger.AddListener("puzzle close", OnPuzzleClose);
		Messenger.AddListener("skip drivein_phonebooth_puzzle", PuzzleSolved);
	}
	
	void OnDisable(){
		Messenger<string>.RemoveListener("set number", SetNumber);
		Messenger.RemoveListener("puzzle close", OnPuzzleClose);
		Messenger.RemoveListener("skip drivein_phonebooth_puzzle", PuzzleSolved);
	}
	
	void Start(){
		counter = 1;
		Messenger.Broadcast("show skip");
	}
	
	void SetError(){
		phoneNumber = "ERROR";
		phoneNumberLCD.text = "ERROR";
		phoneNumberLCD.Commit();
		// Setting 6 keeps the next digit accepted, and that digit clears ERROR and restarts
		// counting at 1 before it is appended.
		counter = 6;
	}
	
	void SetNumber(string number){
		
		if(number != "#" && number != "*" && counter <= 6){ // counter asigunra da se samo 6 broja unose
			if(phoneNumber == "ERROR"){
				phoneNumber = "";
				phoneNumberLCD.text = "";
				phoneNumberLCD.Commit();	
				counter = 1;
			}
			phoneNumber = phoneNumber + number;
			phoneNumberLCD.text = phoneNumber;
			phoneNumberLCD.Commit();
			counter++;
		} else if(number == "*"){
			phoneNumber = "";
			phoneNumberLCD.text = "";
			phoneNumberLCD.Commit();
			counter = 1;
		} else if(number == "#"){ // testira unesene numere (testNumber)
			TestNumber();
		}
		// Every key, including * and #, is rebroadcast as phone dial, even a seventh digit that
		// was ignored.
		Messenger<string>.Broadcast("phone dial", number);
	}
	
	void TestNumber(){
		if(phoneNumber == finalNumber){
			PuzzleSolved();
		} else {
			SetError();
		}
	}
	
	void PuzzleSolved () {
		Messenger.Broadcast("magnet2 sfx");
		magnetAnim.SetActive(true);
		Messenger.Broadcast("blank zone back");
		StartCoroutine("Pause");
		TAMCXML.SetAction("phonebooth_puzzle");
		TAMCXML.SetItemAvailable("item_magnet03");
	}

	/// <summary>
	/// Hides the magnet animation after 1 second, shows the result item, then closes after 5 more
	/// seconds.
	/// </summary>
	IEnumerator Pause(){
		yield return new WaitForSeconds(1);
		magnetAnim.SetActive(false);
		GameObject.Find("zzone_back_blank").GetComponent<SpriteMan>().ShowTween(0, 0.5f);
		Messenger.Broadcast("activate result item");
		yield return new WaitForSeconds(5);
		OnPuzzleClose();
	}

	void OnPuzzleClose(){
		Messenger.Broadcast("show hint");
		if(GameObject.Find("fade_black")) Destroy(GameObject.Find("fade_black"));
		GameObject fadeOut = Instantiate(Resources.Load("GUI/fade_out_black"),new Vector3(0,0,-5),Quaternion.identity)as GameObject;
		fadeOut.name = "fade_out_black";
		fadeOut.GetComponent<CrossFade>().FadeOut();
		StartCoroutine(LoadScene("drivein_phonebooth_inside",1.0f));
	}
	
	IEnumerator LoadScene(string scnName, float scnTime){
		yield return new WaitForSeconds(scnTime);
		Application.LoadLevel(scnName);
	}
}
