/*
 * Runs the theremin puzzle. Arrow clicks step two hands: the left hand shifts pitchValue by 0.05
 * per step and the right hand shifts volumeValue by 0.05 per step. Every frame, Update maps both
 * values onto the looping sound and the LED lamp. Each step, and each 'fork start' message,
 * re-checks the solution against the tuning fork's forkPlay flag. Solving it, or the skip message,
 * records progress, frees the book item, and after a two-second pause fades out and reloads the
 * arts room scene.
 */
using UnityEngine;
using System.Collections;

public class PuzzleThereminManager : MonoBehaviour
{
	public AudioClip thereminSound;
	public float pitchValue;
	public float volumeValue;
	public float ledAlpha;
	public float ledColor;
	public GameObject ledLamp;
	public bool thereminSolved;
	public GameObject leftHand;
	public GameObject rightHand;
	/// <summary>
	/// Steps run from 0 to 9, and the move methods refuse to go past either end, so pitchValue
	/// stays between 0.7 and 1.15.
	/// </summary>
	public int leftStep;
	/// <summary>
	/// Uses the same 0-to-9 range, so volumeValue stays between 0.65 and 1.1.
	/// </summary>
	public int rightStep;
	
	void OnEnable ()
	{
		Messenger.AddListener("puzzle close", OnPuzzleClose);	
		Messenger.AddListener("fork start", OnForkStart);		
		Messenger.AddListener("skip university_inside_university_arts_room_puzzle", OnPuzzleSolved);	
	}

	void OnDisable ()
	{
		Messenger.RemoveListener("puzzle close", OnPuzzleClose);	
		Messenger.RemoveListener("fork start", OnForkStart);	
		Messenger.RemoveListener("skip university_inside_university_arts_room_puzzle", OnPuzzleSolved);	
		Messenger.Broadcast("show hint");
	}
	
	void Start ()
	{
		leftStep = 0;
		rightStep = 0;
		thereminSolved = false;
		pitchValue = 0.7f;
		volumeValue = 0.65f;
		ledColor = 0f;
		ledAlpha = 0f;
		
		Messenger.Broadcast("show skip");
		// Background music is muted while the puzzle is open; OnPuzzleClose restores it from the
		// saved GameMusicVolume preference.
		Messenger<float>.Broadcast("set music volume", 0);
		
		PlayTheremin();
	}
	
	void Update ()
	{		
		// The fold peaks at pitch 1 when pitchValue is exactly 1 and falls off on either side: the
		// start value 0.7 gives 1 - 0.3*2 = 0.4, and the top step 1.15 gives 0.7.
		GetComponent<AudioSource>().pitch = 1f - Mathf.Abs(1f - pitchValue) * 2f;
		GetComponent<AudioSource>().volume = volumeValue;
		
		ledColor = 1f - Mathf.Abs(1f - pitchValue) * 2f;
		// The same fold drives the lamp size, peaking at 2 when volumeValue is 1; the start value
		// 0.65 gives 2 - 0.35*2 = 1.3.
		ledAlpha = 2f - Mathf.Abs(1f - volumeValue) * 2f;
		
		// Color.Lerp clamps its factor, so the lamp is fully green only at the target pitch and
		// drifts toward cyan away from it.
		ledLamp.GetComponent<tk2dBaseSprite>().color = Color.Lerp(Color.cyan, Color.green, ledColor);
		ledLamp.GetComponent<tk2dBaseSprite>().scale = new Vector3(ledAlpha, ledAlpha);
	}
	
	// Event functions:
	
	void OnForkStart ()
	{
		// Once the puzzle is recorded as solved, striking the fork does nothing here.
		if (!TAMCXML.CheckAction("theremin_solved_puzzle"))
		{
			Messenger.Broadcast("fork tone");
			PlayTheremin();
			OnPuzzleCheck();
		}
	}
	
	void PlayTheremin ()
	{
		GetComponent<AudioSource>().loop = true;
		GetComponent<AudioSource>().clip = thereminSound;
		GetComponent<AudioSource>().Play();		
	}
	
	void OnPuzzleCheck ()
	{
		GameObject fork = GameObject.Find("tuning_fork");
		
		// All three conditions must hold at once: the fork must be sounding and both values must
		// be within 0.05 of 1. From the starting values that means six left-hand steps right (0.7
		// + 6*0.05) and seven right-hand steps down (0.65 + 7*0.05).
		if ((fork.GetComponent<PuzzleThereminFork>().forkPlay) && (volumeValue > 0.95f && volumeValue < 1.05f) && (pitchValue > 0.95f && pitchValue < 1.05f))
		{
			thereminSolved = true;			
			OnPuzzleSolved();
		}
	}
	
	void OnPuzzleSolved ()
	{
		TAMCXML.SetItemAvailable("item_book");
		TAMCXML.SetAction("theremin_solved_puzzle");
		Messenger.Broadcast("puzzle solved");		
		GameObject.Find("SceneManager").GetComponent<CommentManager>().DisplayComment("success_message", 1);	
		// OnPuzzleClose runs two seconds later and loads the scene one second after that, so the
		// success comment is on screen for about three seconds.
		StartCoroutine(ExitTheremin());
	}
	
	IEnumerator ExitTheremin()
	{
		yield return new WaitForSeconds(2f);
		OnPuzzleClose();
	}

	void OnPuzzleClose ()
	{	
		// Any leftover fade object is removed before the fade-out overlay is created.
		if (GameObject.Find("fade_black")) Destroy(GameObject.Find("fade_black"));
		GameObject FadeToBlack = Instantiate(Resources.Load("GUI/fade_out_black"), new Vector3(0, 0, -5), Quaternion.identity) as GameObject;
		FadeToBlack.name = "fade_out_black";
		FadeToBlack.GetComponent<CrossFade>().FadeOut();
		Messenger<float>.Broadcast("set music volume", float.Parse(TAMCXML.GetPrefs("GameMusicVolume")));
		StartCoroutine(LoadScene("university_inside_university_arts_room", 1f));			
	}
	
	IEnumerator LoadScene (string scnName, float scnTime)
	{
		yield return new WaitForSeconds(scnTime);
		Application.LoadLevel(scnName);
	}
	
	public void OnLeftHandLeft ()
	{
		if (leftStep > 0)
		{
			// Both left arrows are made unclickable until iTween's oncomplete calls EnableMouse,
			// so a new step cannot start while the hand is still moving.
			if (GameObject.Find("strelica_lefthand_right")) GameObject.Find("strelica_lefthand_right").GetComponent<Collider>().enabled = false;
			if (GameObject.Find("strelica_lefthand_left")) GameObject.Find("strelica_lefthand_left").GetComponent<Collider>().enabled = false;
			iTween.MoveAdd(leftHand, iTween.Hash("amount", new Vector3(-0.1f,0,0), "time", 0.5f, "easetype", iTween.EaseType.easeOutBounce, "oncomplete", "EnableMouse", "oncompletetarget", gameObject));
			leftStep--;
			// Moving the left hand left lowers pitchValue. The counter and the value always change
			// together, keeping pitchValue at 0.7 + 0.05*leftStep.
			pitchValue-=0.05f;
			OnPuzzleCheck();
		}
	}
	
	
	public void OnLeftHandRight ()
	{
		if (leftStep < 9)
		{
			if (GameObject.Find("strelica_lefthand_right")) GameObject.Find("strelica_lefthand_right").GetComponent<Collider>().enabled = false;
			if (GameObject.Find("strelica_lefthand_left")) GameObject.Find("strelica_lefthand_left").GetComponent<Collider>().enabled = false;
			iTween.MoveAdd(leftHand, iTween.Hash("amount", new Vector3(0.1f,0,0), "time", 0.5f, "easetype", iTween.EaseType.easeOutBounce, "oncomplete", "EnableMouse", "oncompletetarget", gameObject));
			leftStep++;
			pitchValue+=0.05f;
			OnPuzzleCheck();
		}
	}
	
	public void OnRightHandUp ()
	{
		if (rightStep > 0)
		{
			if (GameObject.Find("strelica_righthand_up")) GameObject.Find("strelica_righthand_up").GetComponent<Collider>().enabled = false;
			if (GameObject.Find("strelica_righthand_down")) GameObject.Find("strelica_righthand_down").GetComponent<Collider>().enabled = false;
			iTween.MoveAdd(rightHand, iTween.Hash("amount", new Vector3(0,0.1f,0), "time", 0.5f, "easetype", iTween.EaseType.easeOutBounce, "oncomplete", "EnableMouse", "oncompletetarget", gameObject));
			rightStep--;
			// Up lowers the volume and down raises it, keeping volumeValue at 0.65 +
			// 0.05*rightStep.
			volumeValue-=0.05f;
			OnPuzzleCheck();
		}
	}
	
	public void OnRightHandDown ()
	{
		if (rightStep < 9)
		{
			if (GameObject.Find("strelica_righthand_up")) GameObject.Find("strelica_righthand_up").GetComponent<Collider>().enabled = false;
			if (GameObject.Find("strelica_righthand_down")) GameObject.Find("strelica_righthand_down").GetComponent<Collider>().enabled = false;
			iTween.MoveAdd(rightHand, iTween.Hash("amount", new Vector3(0,-0.1f,0), "time", 0.5f, "easetype", iTween.EaseType.easeOutBounce, "oncomplete", "EnableMouse", "oncompletetarget", gameObject));
			rightStep++;
			volumeValue+=0.05f;
			OnPuzzleCheck();
		}
	}
	
	/// <summary>
	/// iTween calls this when a hand tween ends; it re-enables all four arrows, whichever pair was
	/// locked.
	/// </summary>
	public void EnableMouse ()
	{
		if (GameObject.Find("strelica_righthand_up")) GameObject.Find("strelica_righthand_up").GetComponent<Collider>().enabled = true;
		if (GameObject.Find("strelica_righthand_down")) GameObject.Find("strelica_righthand_down").GetComponent<Collider>().enabled = true;
		if (GameObject.Find("strelica_lefthand_right")) GameObject.Find("strelica_lefthand_right").GetComponent<Collider>().enabled = true;
		if (GameObject.Find("strelica_lefthand_left")) GameObject.Find("strelica_lefthand_left").GetComponent<Collider>().enabled = true;
	}

}
