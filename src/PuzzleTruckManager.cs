/*
 * Ends the truck puzzle. OnPuzzleSolved, called from outside, shows the blank zone backdrop and
 * broadcasts 'activate result item' so the reward is presented.
 * Five seconds later it hands OnPuzzleClose by name to StartCoroutine. Closing, by that route or
 * by the 'puzzle close' message, fades to black and loads houses_gate one second later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PuzzleTruckManager : MonoBehaviour
{	
	void OnEnable ()
	{
		Messenger.AddListener("puzzle close", OnPuzzleClose);	
	}

	void OnDisable ()
	{
		Messenger.RemoveListener("puzzle close", OnPuzzleClose);	
	}
	
	public void OnPuzzleSolved ()
	{
		StartCoroutine(Pause(5.0f, "OnPuzzleClose"));
		Messenger.Broadcast("blank zone back");
		GameObject.Find("zzone_back_blank").GetComponent<SpriteMan>().ShowTween(0.0f, 0.5f);
		Messenger.Broadcast("activate result item");
	}
	
	void OnPuzzleClose ()
	{	
		if (GameObject.Find("fade_black")) Destroy(GameObject.Find("fade_black"));
		GameObject FadeToBlack = Instantiate(Resources.Load("GUI/fade_out_black"), new Vector3(0, 0, -5), Quaternion.identity) as GameObject;
		FadeToBlack.name = "fade_out_black";
		FadeToBlack.GetComponent<CrossFade>().FadeOut();
		StartCoroutine(LoadScene("houses_gate", 1f));					
	}
	
	IEnumerator Pause (float _timeInterval, string afterPauseMethod)
	{
		yield return new WaitForSeconds(_timeInterval);
		StartCoroutine(afterPauseMethod);
	}
	
	IEnumerator LoadScene (string scnName, float scnTime)
	{
		yield return new WaitForSeconds(scnTime);
		Application.LoadLevel(scnName);
	}	

}
