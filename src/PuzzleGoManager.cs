/*
 * Runs the go board screen as far as the code tells of it: "init go puzzle", sent once both button
 * sets are placed, or Start, finding both placed on a return visit, makes it ready, and the skip
 * message, once ready, records go_puzzle_solved and goes out through OnPuzzleClose, which the
 * "puzzle close" message also reaches: it fades back to the cabin a second later.
 */
using UnityEngine;
using System.Collections;

public class PuzzleGoManager : MonoBehaviour {

	public bool puzzleReady;

	void OnEnable(){
		Messenger.AddListener("puzzle close", OnPuzzleClose);
		Messenger.AddListener("init go puzzle", OnInitGoPuzzle);
		Messenger.AddListener("skip swamp_go_puzzle", OnPuzzleSolved);
	}

	void OnDisable(){
		Messenger.RemoveListener("puzzle close", OnPuzzleClose);
		Messenger.RemoveListener("init go puzzle", OnInitGoPuzzle);
		Messenger.RemoveListener("skip swamp_go_puzzle", OnPuzzleSolved);
		Messenger.Broadcast("show hint");
	}

	void Start(){
		if(TAMCXML.CheckAction("set_white_buttons") && TAMCXML.CheckAction("set_black_buttons")){
			OnInitGoPuzzle();
			Messenger.Broadcast("show skip");
		}
	}

	void OnInitGoPuzzle(){
		puzzleReady = true;
	}

	void OnPuzzleSolved(){
		if(!puzzleReady) return;
		TAMCXML.SetAction("go_puzzle_solved");
		OnPuzzleClose();
	}

	void OnPuzzleClose(){
		if(GameObject.Find("fade_black")){
			Destroy(GameObject.Find("fade_black"));
		}
		GameObject fade_out_black = Instantiate(Resources.Load("GUI/fade_out_black"), new Vector3(0, 0, -5), Quaternion.identity) as GameObject;
		fade_out_black.name = "fade_out_black";
		fade_out_black.GetComponent<CrossFade>().FadeOut();
		StartCoroutine(LoadScene("swamp_cabin_inside", 1));
	}

	IEnumerator LoadScene(string scnName, float scnTime){
		yield return new WaitForSeconds(scnTime);
		Application.LoadLevel(scnName);
	}
}
