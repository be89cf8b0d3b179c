/*
 * Runs the go board screen's exit. "init go puzzle", sent once both button sets are placed, makes
 * the board ready; from then on the skip message records go_puzzle_solved, fades out and loads the
 * swamp cabin's inside after a second.
 */
using UnityEngine;
using System.Collections;

public class PuzzleGoManager : MonoBehaviour {

	public bool isReady;
	
	void OnEnable(){
		Messenger.AddListener("init go puzzle", OnInitGoPuzzle);
		Messenger.AddListener("skip swamp_go_puzzle", OnPuzzleSkip);
	}
	
	void OnDisable(){
		Messenger.RemoveListener("init go puzzle", OnInitGoPuzzle);
		Messenger.RemoveListener("skip swamp_go_puzzle", OnPuzzleSkip);
	}
	
	void OnInitGoPuzzle(){
		isReady = true;
	}
	
	void OnPuzzleSkip(){
		if(isReady){
			TAMCXML.SetAction("go_puzzle_solved");
			if(GameObject.Find("fade_black")){
				Destroy(GameObject.Find("fade_black"));
			}
			GameObject fadeInOut_Effect = Instantiate(Resources.Load("GUI/fade_out_black"), new Vector3(0, 0, -5), Quaternion.identity) as GameObject;
			fadeInOut_Effect.name = "fade_out_black";
			fadeInOut_Effect.GetComponent<CrossFade>().FadeOut();
			StartCoroutine(LoadScene("swamp_cabin_inside", 1));
		}
	}
	
	IEnumerator LoadScene(string scnName, float scnTime){
		yield return new WaitForSeconds(scnTime);
		Application.LoadLevel(scnName);
	}
}
