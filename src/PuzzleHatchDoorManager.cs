/*
 * Runs the hatch door valve puzzle. Four counters, one per valve, each cycle from 0 to 5 and set
 * the height of a matching clipper and the angle of that valve. Clicks arrive as "on rotate valve"
 * messages. OnRotateValve advances the clicked counter and, once startMode is false, also shifts
 * the linked counters; CompleteCheck then opens the big valve when all four read 5. The scramble
 * must finish before startMode is cleared, so that it moves no linked counters. Solving, or either
 * skip message, records progress and fades back to hatch_main.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
/// <summary>
/// The Hatch Door Manager
/// This is an example of one of the Puzzle managers.
/// Puzzle managers control how the puzzle works and also flag when the puzzle is complete.
/// 
/// Gang of 4 - Behavioral - Observer ('Broadcast' and 'Recieve') 
/// </summary>

public class PuzzleHatchDoorManager : MonoBehaviour 
{											  
	/// <summary>
	/// Counter for valve_small_01 and clipper_01. It is kept in 0 to 5 by wrapping, and the puzzle
	/// is solved when all four counters are 5.
	/// </summary>
	public int stormGlass1; // these integers keep track of the object states
	public int stormGlass2;
	public int stormGlass3;
	public int stormGlass4;
	
	
	/// <summary>
	/// While true, a valve turn changes only its own counter. Start sets it true and StartPuzzle
	/// clears it after the scramble, so if the puzzle is never started the links stay off.
	/// </summary>
	public bool startMode ; // If this is false the puzzle doesn't scramble the valves because the puzzle has already been loaded
	
	//Adds the listeners
	private void OnEnable ()
	{
		Messenger.AddListener ("puzzle close", OnPuzzleClose);
		Messenger<string>.AddListener ("on rotate valve", OnRotateValve);
		Messenger.AddListener ("skip hatch_door_puzzle", OnPuzzleSolved);
		Messenger.AddListener ("skip puzzle", OnPuzzleSolved);

		
	}
	
	//Removes the listeners
	private void OnDisable ()
	{
		Messenger.RemoveListener ("puzzle close", OnPuzzleClose);
		Messenger<string>.RemoveListener ("on rotate valve", OnRotateValve);
		Messenger.RemoveListener ("skip hatch_door_puzzle", OnPuzzleSolved);
		Messenger.RemoveListener ("skip puzzle", OnPuzzleSolved);
		Messenger.Broadcast("show hint");

	}
	
	private void Start()
	{   startMode = true;
		
		// Without this recorded action the counters stay at their default of 0 and no skip button
		// is requested.
		if (TAMCXML.CheckAction("activate_hatch_door_puzzle") == true)
		{StartPuzzle ();
			Messenger.Broadcast("show skip");
		}		
		
	
	}
	
	// This method scrambles the valve states when you first visit the puzzle
	public void StartPuzzle()
	{
		// From all zeros the scramble leaves the counters at 4, 3, 1 and 2. The links are off
		// during it, so the valve 2 and valve 4 turns here move no other counter.
		OnRotateValve("valve_small_01");
		OnRotateValve("valve_small_01");
		OnRotateValve("valve_small_01");
		OnRotateValve("valve_small_01");
		OnRotateValve("valve_small_02");
		OnRotateValve("valve_small_02");
		OnRotateValve("valve_small_02");
		OnRotateValve("valve_small_03");
		OnRotateValve("valve_small_04");
		OnRotateValve("valve_small_04");
		startMode = false;
	}
	    // This method applys the valve state when the valve is clicked
		private void OnRotateValve(string valveName)
	{
		Messenger.Broadcast("valve tire repair sfx");
		
		if(valveName=="valve_small_01"){
			stormGlass1 ++;
			// Wrapping 5 back to 0 means six clicks return a valve to where it began.
			if(stormGlass1 > 5){stormGlass1 = 0;}
			// Counter 0 gives y 0.59 and counter 5 gives 0.84, and the valve turns 60 degrees per
			// step.
			float modPos = (0.59f + (stormGlass1 * .05f)); // this is the offset position from the start of the storm clipper object based on the valve state
			
			iTween.MoveTo( GameObject.Find ("clipper_01"), iTween.Hash("y", modPos, "time", 0.5f, "easetype", "linear"));
			iTween.RotateTo(GameObject.Find ("valve_small_01"), iTween.Hash("rotation",new Vector3(0f,0f,(stormGlass1 * 60f)),"time", 1,"easetype", iTween.EaseType.easeInOutQuad));
		
		}
		if(valveName=="valve_small_02"){
			stormGlass2 ++;
			if(stormGlass2 > 5){stormGlass2 = 0;}
			float modPos = (0.59f + (stormGlass2 * .05f));
			
			iTween.MoveTo( GameObject.Find ("clipper_02"), iTween.Hash("y", modPos, "time", 0.5f, "easetype", "linear"));
			iTween.RotateTo(GameObject.Find ("valve_small_02"), iTween.Hash("rotation",new Vector3(0f,0f,(stormGlass2 * 60f)),"time", 1,"easetype", iTween.EaseType.easeInOutQuad));
			// Turning valve 2 raises counter 2 and lowers counters 1 and 4, so for example 4, 3,
			// 1, 2 becomes 3, 4, 1, 1.
			if(startMode == false)
			{down14 ();} // This is what scrambles the dependent valves
		}
		if(valveName=="valve_small_03"){
			stormGlass3 ++;
			if(stormGlass3 > 5){stormGlass3 = 0;}
			// Clippers 3 and 4 use a lower base, from -0.26 at 0 to -0.01 at 5.
			float modPos = (-0.26f + (stormGlass3 * .05f));
			
			iTween.MoveTo( GameObject.Find ("clipper_03"), iTween.Hash("y", modPos, "time", 0.5f, "easetype", "linear"));
			iTween.RotateTo(GameObject.Find ("valve_small_03"), iTween.Hash("rotation",new Vector3(0f,0f,(stormGlass3 * 60f)),"time", 1,"easetype", iTween.EaseType.easeInOutQuad));
			
			// Turning valve 3 raises all four counters by one. Only the clippers of the linked
			// valves move, so their valve sprites keep their old angle.
			if(startMode == false){
			stormGlass1 ++;
			if(stormGlass1 > 5){stormGlass1 = 0;}
			modPos = (0.59f + (stormGlass1 * .05f));
			iTween.MoveTo( GameObject.Find ("clipper_01"), iTween.Hash("y", modPos, "time", 0.5f, "easetype", "linear"));
						
			stormGlass2 ++;
			if(stormGlass2 > 5){stormGlass2 = 0;}
			modPos = (0.59f + (stormGlass2 * .05f));
			iTween.MoveTo( GameObject.Find ("clipper_02"), iTween.Hash("y", modPos, "time", 0.5f, "easetype", "linear"));
			
			stormGlass4 ++;
			if(stormGlass4 > 5){stormGlass4 = 0;}
			modPos = (-0.26f + (stormGlass4 * .05f));
			iTween.MoveTo( GameObject.Find ("clipper_04"), iTween.Hash("y", modPos, "time", 0.5f, "easetype", "linear"));
			}
			
		}
		if(valveName=="valve_small_04"){
			stormGlass4 ++;
			if(stormGlass4 > 5){stormGlass4 = 0;}
			float modPos = (-0.26f + (stormGlass4 * .05f));
			
			iTween.MoveTo( GameObject.Find ("clipper_04"), iTween.Hash("y", modPos, "time", 0.5f, "easetype", "linear"));
			iTween.RotateTo(GameObject.Find ("valve_small_04"), iTween.Hash("rotation",new Vector3(0f,0f,(stormGlass4 * 60f)),"time", 1,"easetype", iTween.EaseType.easeInOutQuad));
			// Turning valve 4 raises counter 4 and lowers counter 3, with 0 wrapping down to 5.
			if(startMode == false)
			{stormGlass3 --;
				if(stormGlass3 < 0 ){stormGlass3 = 5;}
				modPos = (-0.26f + (stormGlass3 * .05f));
				iTween.MoveTo( GameObject.Find ("clipper_03"), iTween.Hash("y", modPos, "time", 0.5f, "easetype", "linear"));}
		}
		
		CompleteCheck ();
	}
	private void CompleteCheck()
	{    // Once the valves match the heat requirements, it enables the door to rotate and completes the puzzle
		// Every counter must be exactly 5, and the scramble from zeros never reaches this.
		if(stormGlass1==5 && stormGlass2==5 && stormGlass3==5 && stormGlass4==5)
		   {
			iTween.RotateTo(GameObject.Find ("valve_big"), iTween.Hash("rotation",new Vector3(0f,0f,210f),"time", 2,"easetype", iTween.EaseType.easeInOutQuad));
			Messenger.Broadcast("default sfx");
            OnPuzzleSolved();
	
		   }
	}
	/// <summary>
	/// Lowers counters 1 and 4 by one, with wrap, and moves their clippers. It is called only for a
	/// valve 2 turn while the links are on.
	/// </summary>
	private void down14()
	{
		stormGlass1 -- ;
		if(stormGlass1 < 0 ){stormGlass1 = 5;}
		float modPos = (0.59f + (stormGlass1 * .05f));
		iTween.MoveTo( GameObject.Find ("clipper_01"), iTween.Hash("y", modPos, "time", 0.5f, "easetype", "linear"));
		stormGlass4 --;
		if(stormGlass4 < 0 ){stormGlass4 = 5;}
		modPos = (-0.26f + (stormGlass4 * .05f));
		iTween.MoveTo( GameObject.Find ("clipper_04"), iTween.Hash("y", modPos, "time", 0.5f, "easetype", "linear"));
	}	

	private void OnPuzzleClose()
	{
		// An existing fade_black object is removed before the fade-out overlay is made.
		if(GameObject.Find("fade_black")){Destroy(GameObject.Find ("fade_black"));}
		// The overlay is loaded from Resources and placed at z -5, and the scene change waits one
		// second for it to fade.
		GameObject blackInfo = Instantiate(Resources.Load("GUI/fade_out_black"), new Vector3 (0, 0, -5), Quaternion.identity) as GameObject;
		blackInfo.name = "fade_out_black";
		blackInfo.GetComponent<CrossFade>().FadeOut();
		StartCoroutine (LoadScene ("hatch_main", 1.0f));
	}
	
	  private IEnumerator LoadScene(string scnName, float scnTime)
	{
		// Pause 
		yield return new WaitForSeconds(scnTime);
		Application.LoadLevel (scnName);
	}

	private void OnPuzzleSolved()
	{
		// Progress is saved before closing, so a skip unlocks hatch_stairs the same way a real
		// solve does.
		TAMCXML.SetSceneAvailable("hatch_stairs");
		TAMCXML.SetAction ("solve_hatch_door_puzzle");
			Messenger.Broadcast ("puzzle solved");
			GameObject.Find ("SceneManager").GetComponent<CommentManager> ().DisplayComment ("success_message", 1);
		OnPuzzleClose();
	}
	
}
