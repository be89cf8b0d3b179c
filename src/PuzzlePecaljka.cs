/*
 * Controls how the fishing puzzle ends. On start it shows the skip button. When solved, it records
 * the pecaljka_puzzle action, broadcasts the solved and result-item messages, then after five
 * seconds fades to black and loads gas_station_bridge. A puzzle close message goes down the same
 * fade-and-load path straight away.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PuzzlePecaljka: MonoBehaviour {

	void OnEnable(){
		Messenger.AddListener("puzzle close", OnPuzzleClose);
	}

	void OnDisable(){
		Messenger.RemoveListener("puzzle close", OnPuzzleClose);
		Messenger.Broadcast("show hint");
	}

	void Start(){
		Messenger.Broadcast("show skip");
	}

	public void OnPuzzleSolved(){
		StartCoroutine(Pause(5,"OnPuzzleClose"));
		Messenger.Broadcast("puzzle solved");
		Messenger.Broadcast("blank zone back");
		TAMCXML.SetAction("pecaljka_puzzle");
		GameObject.Find("zzone_back_blank").GetComponent<SpriteMan>().ShowTween(0, 0.5f);
		Messenger.Broadcast("activate result item");
	}

	void OnPuzzleClose(){
		if(GameObject.Find("fade_black")) Destroy(GameObject.Find("fade_black"));
		GameObject fadeOut = Instantiate(Resources.Load("GUI/fade_out_black"),new Vector3(0,0,-5),Quaternion.identity)as GameObject;
		fadeOut.name = "fade_out_black";
		fadeOut.GetComponent<CrossFade>().FadeOut();
		StartCoroutine(LoadScene("gas_station_bridge",1.0f));
	}

	IEnumerator LoadScene(string scnName, float scnTime){
		yield return new WaitForSeconds(scnTime);
		Application.LoadLevel(scnName);
	}

	/// <summary>
	/// Waits the given number of seconds, then passes the method name to StartCoroutine;
	/// OnPuzzleSolved uses this to delay closing by 5 seconds.
	/// </summary>
	IEnumerator Pause(float _timeInterval, string afterPauseMethod){
		yield return new WaitForSeconds (_timeInterval);
		StartCoroutine(afterPauseMethod);
	}
}
