/*
 * Runs the cable puzzle. Each of four cables has a start head that must sit in its matching spark
 * slot and an end head that must sit in its matching cap slot. Every frame the manager reads which
 * head each slot holds, as reported by PuzzleCablesSpark, into eight states, colours one lamp per
 * fully connected cable and tests for the solved pattern. Solving or skipping plays the success
 * comment, records the cables_puzzle action and closes the puzzle after one second. Closing always
 * saves the head name held by each slot to the drivein_puzzle_cables entry of the save XML, fades
 * to black and loads drivein_main one second later.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;

public class PuzzleCablesManager : MonoBehaviour
{

	/// <summary>
	/// Connection state of one slot end; CheckHeadPosition and CheckSparkPosition only ever assign
	/// conRight or conWrong.
	/// </summary>
	public enum State
	{
		conRight,		
		conWrong,		
		conOff		
	}

	// lamps that light up when a cable is connected correctly on both ends
	public GameObject lamp1;
	public GameObject lamp2;
	public GameObject lamp3;
	public GameObject lamp4;

	// the slot points for cables go there first
	public GameObject spark1;
	/// <summary>
	/// Spark slots do not match their pair number: spark1 must hold cable1_head, spark4
	/// cable2_head, spark2 cable3_head and spark3 cable4_head.
	/// </summary>
	public GameObject spark2;
	public GameObject spark3;
	public GameObject spark4;
	
	// the ends of the cables go there
	public GameObject cap1;
	/// <summary>
	/// Cap slots do match their pair number: capN must hold cableBN_head.
	/// </summary>
	public GameObject cap2;
	public GameObject cap3;
	public GameObject cap4;
	
	public bool isSparkPosition = false;
	public bool isHeadPosition = false;
	
	public bool onCap1 = false;
	public bool onCap2 = false;
	public bool onCap3 = false;
	public bool onCap4 = false;
	
	/// <summary>
	/// cableSparkNState belongs to cable pair N, not to slot sparkN; CheckSparkPosition gives the
	/// mapping.
	/// </summary>
	public State cableSpark1State;		
	public State cableSpark2State;		
	public State cableSpark3State;		
	public State cableSpark4State;		
	public State cableCap1State;		
	public State cableCap2State;		
	public State cableCap3State;		
	public State cableCap4State;		
		
	/// <summary>
	/// Set once the solved pattern is found, which stops Update from rerunning the solved check, so
	/// the success broadcast, save and exit happen once per scene load.
	/// </summary>
	public bool isSolved = false;
	
	/// <summary>
	/// Each listener is removed again in OnDisable, so broadcasts never reach a disabled manager;
	/// the skip message for drivein_puzzle_cables is routed to OnFinished.
	/// </summary>
	private void OnEnable() {Messenger.AddListener("parent check", ParentCheck); Messenger.AddListener("puzzle close", OnPuzzleClose); Messenger.AddListener("puzzle cables check", OnPuzzleSolvedCheck); Messenger.AddListener("skip drivein_puzzle_cables", OnFinished); Messenger.AddListener("puzzle save", OnPuzzleSave);}
	private void OnDisable() {Messenger.RemoveListener("parent check", ParentCheck); Messenger.RemoveListener("puzzle close", OnPuzzleClose); Messenger.RemoveListener("puzzle cables check", OnPuzzleSolvedCheck); Messenger.RemoveListener("skip drivein_puzzle_cables", OnFinished); Messenger.RemoveListener("puzzle save", OnPuzzleSave);}
	
	// Use this for initialization
	private void Start () 
	{
		// Every end starts as conWrong, so no lamp is lit before the first ParentCheck in Update.
		cableCap1State = State.conWrong;		
		cableCap2State = State.conWrong;		
		cableCap3State = State.conWrong;		
		cableCap4State = State.conWrong;		
		cableSpark1State = State.conWrong;		
		cableSpark2State = State.conWrong;		
		cableSpark3State = State.conWrong;		
		cableSpark4State = State.conWrong;
		isSolved = false;
		
		Messenger.Broadcast("show skip");
	}

	// Update is called once per frame
	private void Update () 
	{
		// States are refreshed first so the solved check and the lamp colours below use this
		// frame's parenting.
		ParentCheck();
		
		
		// Runs every frame until solved; the "puzzle cables check" message can also run it at any
		// time.
		if(!isSolved)
			OnPuzzleSolvedCheck();
		
		// Pair 1 (spark1 and cap1) lights lamp1 yellow; a lamp turns black as soon as either end
		// of its pair is not conRight.
		if(cableSpark1State == State.conRight && cableCap1State == State.conRight)
			lamp1.GetComponent<tk2dBaseSprite>().color = new Color32(255,255,0,255);
		else lamp1.GetComponent<tk2dBaseSprite>().color = new Color32(0,0,0,255);
		
		// Lamp numbers don't follow pair numbers: pair 2 is shown on lamp4 in cyan, pair 3 on
		// lamp2 in red and pair 4 on lamp3 in green.
		if(cableSpark2State == State.conRight && cableCap2State == State.conRight)
			lamp4.GetComponent<tk2dBaseSprite>().color = new Color32(0,255,255,255);
		else lamp4.GetComponent<tk2dBaseSprite>().color = new Color32(0,0,0,255);
		
		if(cableSpark3State == State.conRight && cableCap3State == State.conRight)
			lamp2.GetComponent<tk2dBaseSprite>().color = new Color32(255,0,0,255);
		else lamp2.GetComponent<tk2dBaseSprite>().color = new Color32(0,0,0,255);
		
		if(cableSpark4State == State.conRight && cableCap4State == State.conRight)
			lamp3.GetComponent<tk2dBaseSprite>().color = new Color32(0,255,0,255);
		else lamp3.GetComponent<tk2dBaseSprite>().color = new Color32(0,0,0,255);
	}


	/*
	 * head = end
	 * black rubber cap = ender
	 * 
	 * spark = start
	 * colored rubber cap = starter
	 */

	// check which head is connected with which spark
	private void CheckHeadPosition()
	{
		// A cap end becomes conRight only when the cap recorded its own cableBN_head and holds
		// exactly one child; if the name matches but the child count isn't 1, the state keeps its
		// previous value rather than dropping to conWrong.
		if(cap1.GetComponent<PuzzleCablesSpark>().objToparent == "cableB1_head")
		{
			if(cap1.gameObject.transform.childCount ==1)
				cableCap1State = State.conRight;
		
		}else cableCap1State = State.conWrong;
		
		if(cap2.GetComponent<PuzzleCablesSpark>().objToparent == "cableB2_head")
		{
			if(cap2.gameObject.transform.childCount ==1)
				cableCap2State = State.conRight;
		
		}else cableCap2State = State.conWrong;
		
		if(cap3.GetComponent<PuzzleCablesSpark>().objToparent == "cableB3_head")
		{
			if(cap3.gameObject.transform.childCount ==1)
				cableCap3State = State.conRight;
		
		}else cableCap3State = State.conWrong;
		
		if(cap4.GetComponent<PuzzleCablesSpark>().objToparent == "cableB4_head")
		{
			if(cap4.gameObject.transform.childCount ==1)
				cableCap4State = State.conRight;
		
		}else cableCap4State = State.conWrong;
	}

	// check which head is connected with which spark
	private void CheckSparkPosition()
	{
		// A spark end needs both exactly one child and the right recorded name, and every other
		// case resets it to conWrong. Example: cable2_head parented in spark4 gives
		// cableSpark2State conRight, while the same head in spark2 leaves it conWrong.
		if(spark1.gameObject.transform.childCount ==1 && spark1.GetComponent<PuzzleCablesSpark>().objToparent == "cable1_head")
			cableSpark1State = State.conRight;
		else cableSpark1State = State.conWrong;
			
		if(spark4.gameObject.transform.childCount ==1 && spark4.GetComponent<PuzzleCablesSpark>().objToparent == "cable2_head")
			cableSpark2State = State.conRight;
		else cableSpark2State = State.conWrong;
			
		if(spark2.gameObject.transform.childCount ==1 && spark2.GetComponent<PuzzleCablesSpark>().objToparent == "cable3_head")
			cableSpark3State = State.conRight;
		else cableSpark3State = State.conWrong;
			
		if(spark3.gameObject.transform.childCount ==1 && spark3.GetComponent<PuzzleCablesSpark>().objToparent == "cable4_head")
			cableSpark4State = State.conRight;
		else cableSpark4State = State.conWrong;
	}

	/// <summary>
	/// Runs both every frame from Update and on the "parent check" message.
	/// </summary>
	private void ParentCheck()
	{
		CheckHeadPosition();
		CheckSparkPosition();
	}

	private void SetGreenLamp()
	{
		lamp1.GetComponent<tk2dBaseSprite>().color = new Color32(0,255,0,255);
	}

	private void SetYellowLamp()
	{
		lamp1.GetComponent<tk2dBaseSprite>().color = new Color32(255,255,0,255);
	}

	private void SetWhiteLamp()
	{
		lamp1.GetComponent<tk2dBaseSprite>().color = new Color32(255,255,255,255);
	}
	
	
	
	
	
	// save the position of the connections
	private void OnPuzzleSave()
	{
		// Single throws if the save document has no puzzle named drivein_puzzle_cables or has more
		// than one.
		XDocument xdoc = TAMCXML.SaveGameXML();
		XElement savePuzzle = xdoc.Descendants("puzzles").Elements("puzzle").Single(x => x.Attribute("name").Value == "drivein_puzzle_cables");
		// Slots are looked up here by scene name rather than through the inspector fields, so the
		// objects must keep the names cap1 to cap4 and spark1 to spark4.
		GameObject cap1 = GameObject.Find("cap1");
		GameObject cap2 = GameObject.Find("cap2");
		GameObject cap3 = GameObject.Find("cap3");
		GameObject cap4 = GameObject.Find("cap4");
		GameObject spark1 = GameObject.Find("spark1");
		GameObject spark2 = GameObject.Find("spark2");
		GameObject spark3 = GameObject.Find("spark3");
		GameObject spark4 = GameObject.Find("spark4");
		
		int cap1ChildCount = cap1.transform.childCount;
		int cap2ChildCount = cap2.transform.childCount;
		int cap3ChildCount = cap3.transform.childCount;
		int cap4ChildCount = cap4.transform.childCount;
		int spark1ChildCount = spark1.transform.childCount;
		int spark2ChildCount = spark2.transform.childCount;
		int spark3ChildCount = spark3.transform.childCount;
		int spark4ChildCount = spark4.transform.childCount;
		
		// NEW RESET ALL FIRST TO PREVENT PREFAB SHARED ATTRS AFTER RESETTING THE GAME //
		savePuzzle.Element("cap1").Value = "";
		savePuzzle.Element("cap2").Value = "";
		savePuzzle.Element("cap3").Value = "";
		savePuzzle.Element("cap4").Value = "";
		savePuzzle.Element("spark1").Value = "";
		savePuzzle.Element("spark2").Value = "";
		savePuzzle.Element("spark3").Value = "";
		savePuzzle.Element("spark4").Value = "";
		// END //
		
		if(cap1ChildCount > 0)
			if(cap1.transform.GetChild(cap1ChildCount - 1) != null)
				savePuzzle.Element("cap1").Value = cap1.transform.GetChild(cap1ChildCount - 1).name; // saved as string
		// Only the name of the child at the highest index is stored. An empty slot therefore stays
		// an empty string, and a slot with several children records just one of them.
		if(cap2ChildCount > 0)
			if(cap2.transform.GetChild(cap2ChildCount - 1) != null)
				savePuzzle.Element("cap2").Value = cap2.transform.GetChild(cap2ChildCount - 1).name; // saved as string
		if(cap3ChildCount > 0)
			if(cap3.transform.GetChild(cap3ChildCount - 1) != null)
				savePuzzle.Element("cap3").Value = cap3.transform.GetChild(cap3ChildCount - 1).name; // saved as string
		if(cap4ChildCount > 0)
			if(cap4.transform.GetChild(cap4ChildCount - 1) != null)
				savePuzzle.Element("cap4").Value = cap4.transform.GetChild(cap4ChildCount - 1).name; // saved as string
		if(spark1ChildCount > 0)
			if(spark1.transform.GetChild(spark1ChildCount - 1) != null)
				savePuzzle.Element("spark1").Value = spark1.transform.GetChild(spark1ChildCount - 1).name; // saved as string
		if(spark2ChildCount > 0)
			if(spark2.transform.GetChild(spark2ChildCount - 1) != null)
				savePuzzle.Element("spark2").Value = spark2.transform.GetChild(spark2ChildCount - 1).name; // saved as string
		if(spark3ChildCount > 0)
			if(spark3.transform.GetChild(spark3ChildCount - 1) != null)
				savePuzzle.Element("spark3").Value = spark3.transform.GetChild(spark3ChildCount - 1).name; // saved as string
		if(spark4ChildCount > 0)
			if(spark4.transform.GetChild(spark4ChildCount - 1) != null)
				savePuzzle.Element("spark4").Value = spark4.transform.GetChild(spark4ChildCount - 1).name; // saved as string
		
		Messenger.Broadcast("show hint");
	
		// The document is written to TAMCXML.filepath in one call, after all eight values are set.
		FENBENEXUniIO.WSAXMLSave(xdoc,TAMCXML.filepath);
	}

	// exit with X. save the game
	private void OnPuzzleClose()
	{
		// Every exit passes through this save, including the one after a solve, because
		// ExitCablesPuzzle also ends here.
		OnPuzzleSave(); // we saved it even it is not correct before fading! :)
	
		if(GameObject.Find("fade_black"))
		{
			// this is in car, we don't destroy it when we load drivein. this destroys the black screen for other fading and second enter
			Destroy(GameObject.Find("fade_black"));
		}
		
		// The overlay is spawned at z -5 and named fade_out_black; LoadScene then waits one second
		// so the fade can play before drivein_main loads.
		GameObject fo = Instantiate(Resources.Load("GUI/fade_out_black"), new Vector3(0f,0f,-5f), Quaternion.identity) as GameObject;
		fo.name = "fade_out_black";
		fo.GetComponent<CrossFade> ().FadeOut ();
		
		StartCoroutine(LoadScene("drivein_main", 1.0f));
	}

	/// <summary>
	/// Waits scnTime seconds of scaled game time, then loads the scene by name with
	/// Application.LoadLevel.
	/// </summary>
	private IEnumerator LoadScene(string scnName, float scnTime)
	{
		yield return new WaitForSeconds(scnTime);
		Application.LoadLevel(scnName);
	}

	/// <summary>
	/// Handles the skip message with the same announcement, action and exit as a real solve; the
	/// solved attribute and car_ignition availability are written only by OnPuzzleSolvedCheck.
	/// </summary>
	private void OnFinished()
	{
		Messenger.Broadcast("puzzle solved");
		GameObject.Find("SceneManager").GetComponent<CommentManager>().DisplayComment("success_message", 1); // say "we did it!"
		
		TAMCXML.SetAction("cables_puzzle");
		
		StartCoroutine(ExitCablesPuzzle());
	}

	// called when cable has pos change.
	// if puzzle is solved, trigger global solved signal
	public void OnPuzzleSolvedCheck()
	{
		// All eight ends must be conRight; a single wrong end keeps the puzzle open and isSolved
		// false.
		if(cableCap1State == State.conRight && 	cableCap2State == State.conRight &&	cableCap3State == State.conRight && cableCap4State == State.conRight &&
			cableSpark1State == State.conRight && 	cableSpark2State == State.conRight &&	cableSpark3State == State.conRight && cableSpark4State == State.conRight)
		{
			Messenger.Broadcast("puzzle solved");
			GameObject.Find("SceneManager").GetComponent<CommentManager>().DisplayComment("success_message", 1); // say "we did it!"
			
			// Set before the save and the exit so the next Update skips this check.
			isSolved = true;
			
			// TXML ACTION VERY IMPORTANT WITHOUT THIS THE PUZZLE WILL NEVER BE SOLVED AFTER IT IS LOADED AGAIN
			XDocument xdoc = TAMCXML.SaveGameXML();
			// Sets solved="true" on the puzzle element and writes the file immediately, separately
			// from the slot save that OnPuzzleClose does later.
			xdoc.Descendants("puzzles").Elements("puzzle").Single(x => x.Attribute("name").Value == "drivein_puzzle_cables").SetAttributeValue("solved", "true");
			FENBENEXUniIO.WSAXMLSave(xdoc,TAMCXML.filepath);
		
			// set the available action when cap and cables solved too (dependencies)
			if(TAMCXML.CheckAction("discover_university") && TAMCXML.CheckAction("fill_canister") && TAMCXML.CheckAction("silhouette_controlbox_key01"))
				TAMCXML.SetAvailable("car_ignition");
			
			TAMCXML.SetAction("cables_puzzle");
			
			// The exit waits one second for the success comment, then OnPuzzleClose saves, fades
			// and loads drivein_main one further second later.
			StartCoroutine(ExitCablesPuzzle());
		}
	}

	/// <summary>
	/// Runs as a coroutine on this object, so the close only happens if the object is still active
	/// when the second has passed.
	/// </summary>
	private IEnumerator ExitCablesPuzzle()
	{
		yield return new WaitForSeconds(1.0f); // let it hear the success_message
		OnPuzzleClose(); // destroy the screen from other scene and back to the main scene from current one
	}
}
