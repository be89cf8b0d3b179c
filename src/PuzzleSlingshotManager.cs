/*
 * Runs the slingshot screen's solve and exit. Start offers the skip button only when the
 * load_slingshot action is set. Solving, by a hit or a skip message, records the action, opens the
 * cabin interior scene and shows the success comment. One second later it fades out and loads the
 * swamp cabin after a further second.
 */
using UnityEngine;
using System.Collections;

public class PuzzleSlingshotManager : MonoBehaviour {
	
	void OnEnable(){
		Messenger.AddListener("puzzle close", OnPuzzleClose);
		Messenger.AddListener("skip swamp_slingshot_puzzle", OnPuzzleSolved);
		Messenger.AddListener("skip puzzle", OnPuzzleSolved);
	}
	
	void OnDisable(){
		Messenger.RemoveListener("puzzle close", OnPuzzleClose);
		Messenger.RemoveListener("skip swamp_slingshot_puzzle", OnPuzzleSolved);
		Messenger.RemoveListener("skip puzzle", OnPuzzleSolved);
		Messenger.Broadcast("show hint");
	}

	// Use this for initialization
	void Start () {
		if(TAMCXML.CheckAction("load_slingshot")){
			TAMCXML.SetAvailable("slingshot_puzzle_solved");
			Messenger.Broadcast("show skip");
		}
	}
	
	/// <summary>
	/// Replaces any existing black fade with a fresh fade-out before the scene load.
	/// </summary>
	void OnPuzzleClose(){
		if(GameObject.Find("fade_black")){
            Destroy(GameObject.Find("fade_black"));
        }
        GameObject fadeInOut_Effect = Instantiate(Resources.Load("GUI/fade_out_black"), new Vector3(0, 0, -5), Quaternion.identity) as GameObject;
        fadeInOut_Effect.name = "fade_out_black";
        fadeInOut_Effect.GetComponent<CrossFade>().FadeOut();
        StartCoroutine(LoadScene("swamp_cabin", 1));
	}
	
	IEnumerator LoadScene(string scnName, float scnTime){
		yield return new WaitForSeconds(scnTime);
		Application.LoadLevel(scnName);
	}
	
	public void OnPuzzleSolved(){
		TAMCXML.SetAction("slingshot_puzzle_solved");
		TAMCXML.SetSceneAvailable("swamp_cabin_inside");
		Messenger.Broadcast("puzzle solved");
		
		GameObject.Find("SceneManager").GetComponent<CommentManager>().DisplayComment("success_message",1);
		StartCoroutine(ExitSlinghsot());
	}
	
	IEnumerator ExitSlinghsot(){
		yield return new WaitForSeconds(1);
		OnPuzzleClose();
	}
}
