/*
 * Runs the arcade joystick puzzle scene. It shows the skip button on start and the hint on
 * disable, and flashes the moved joystick sprite for 0.2 s on each move message. On solve or skip
 * it records the result in the save, shows a success comment and fades back to the living room.
 */
using UnityEngine;
using System.Collections;

public class PuzzleArcadeManager : MonoBehaviour 
{
	public GameObject joystickNeutral;
	public GameObject joystickMoved;
	
	void OnEnable() 
	{
		Messenger.AddListener("puzzle close", OnPuzzleClose);
		Messenger.AddListener("skip hatch_arcade_puzzle", OnPuzzleSolved);
		Messenger.AddListener("move joystick", OnMoveJoystick);
	}
	void OnDisable() 
	{
		Messenger.RemoveListener("puzzle close", OnPuzzleClose);
		Messenger.RemoveListener("skip hatch_arcade_puzzle", OnPuzzleSolved);
		Messenger.RemoveListener("move joystick", OnMoveJoystick);
		Messenger.Broadcast("show hint");
	}
	
	void Start()
	{
		Messenger.Broadcast("show skip");
	}

	void OnPuzzleClose()
	{
		// Any existing fade_black is removed before the fade-out overlay is created at z -5, and
		// the scene changes 1 s later.
		if(GameObject.Find("fade_black"))
		{
			Destroy (GameObject.Find ("fade_black"));
		}
		GameObject fade_out_black = Instantiate (Resources.Load ("GUI/fade_out_black"), new Vector3 (0f, 0f, -5f), Quaternion.identity) as GameObject;
		fade_out_black.name = "fade_out_black";
		fade_out_black.GetComponent<CrossFade> ().FadeOut ();
		StartCoroutine(LoadScene("hatch_living_room",1f));
	}
	
	IEnumerator LoadScene(string scnName, float scnTime)
	{
		yield return new WaitForSeconds(scnTime);
		Application.LoadLevel(scnName);
	}

	/// <summary>
	/// The skip message also lands here, so skipping grants the same action and item as solving.
	/// </summary>
	public void OnPuzzleSolved()
	{
		TAMCXML.SetAction("solve_arcade_puzzle");
		TAMCXML.SetItemAvailable("item_rc_toy");
		Messenger.Broadcast("puzzle solved");
		GameObject.Find("SceneManager").GetComponent<CommentManager>().DisplayComment("success_message", 1);
		OnPuzzleClose();
	}
	
	public void OnMoveJoystick()
	{
		joystickNeutral.GetComponent<Renderer>().enabled = false;
		joystickMoved.GetComponent<Renderer>().enabled = true;
		StartCoroutine (OnMoveJoystickBack());
	}
	
	IEnumerator OnMoveJoystickBack()
	{
		yield return new WaitForSeconds(0.2f);
		joystickNeutral.GetComponent<Renderer>().enabled = true;
		joystickMoved.GetComponent<Renderer>().enabled = false;
	}
}
