/*
 * Runs the TV puzzle: an outside caller reports the knob and switch settings to CheckTvPuzzle, and
 * the right setting or the skip message solves it. Solving stops the TV sound, hands out items,
 * writes entry 18 to the tablet log, records tv_puzzle and plays the hint video scene instead of
 * returning. Closing without solving fades back to the living room.
 */
using UnityEngine;
using System.Collections;

public class PuzzleTvManager : MonoBehaviour
{	
	
	void OnEnable ()
	{
		Messenger.AddListener("puzzle close", OnPuzzleClose);	
		Messenger.AddListener("skip houses_living_room_tv_puzzle", OnPuzzleSolved);	
	}

	void OnDisable ()
	{
		Messenger.RemoveListener("puzzle close", OnPuzzleClose);	
		Messenger.RemoveListener("skip houses_living_room_tv_puzzle", OnPuzzleSolved);	
		Messenger.Broadcast("show hint");
	}
	
	void Start ()
	{
		Messenger.Broadcast("show skip");
	}
	
	
	public void CheckTvPuzzle (float tvKnob, int tvSwitch)
	{
		// The knob is compared exactly, so the caller must pass a knob value of exactly 0, not
		// merely one near it.
		if (tvKnob == 0 && tvSwitch == 2)
		{
			OnPuzzleSolved();
		}		
	}
	
	void OnPuzzleClose ()
	{	
		if (GameObject.Find("fade_black")) Destroy(GameObject.Find("fade_black"));
		GameObject FadeToBlack = Instantiate(Resources.Load("GUI/fade_out_black"), new Vector3(0, 0, -5), Quaternion.identity) as GameObject;
		FadeToBlack.name = "fade_out_black";
		FadeToBlack.GetComponent<CrossFade>().FadeOut();
		StartCoroutine(LoadScene("houses_living_room", 1f));					
	}
	
	IEnumerator LoadScene (string scnName, float scnTime)
	{
		yield return new WaitForSeconds(scnTime);
		Application.LoadLevel(scnName);
	}
	
	void OnPuzzleSolved ()
	{	
		gameObject.GetComponent<AudioSource>().Stop();
		TAMCXML.SetItemAvailable("item_hat");
		TAMCXML.SetItemAvailable("item_kerchief");
		// The shoe is freed only if the open_gate action has already been recorded.
		if (TAMCXML.CheckAction("open_gate")) {TAMCXML.SetItemAvailable("item_shoe");}
		Messenger<int>.Broadcast("tablet set log", 18);
		TAMCXML.SetAction("tv_puzzle");
		Messenger.Broadcast("puzzle solved");	
		if (GameObject.Find("fade_black")) Destroy(GameObject.Find("fade_black"));
		GameObject FadeToBlack = Instantiate(Resources.Load("GUI/fade_out_black"), new Vector3(0, 0, -5), Quaternion.identity) as GameObject;
		FadeToBlack.name = "fade_out_black";
		FadeToBlack.GetComponent<CrossFade>().FadeOut();
		StartCoroutine(LoadScene("video_tv_hint", 1f));			
	}

}
