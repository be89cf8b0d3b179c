/*
 * Runs a puzzle screen whose state is the world positions and slot numbers (tempPosition) of ten
 * valves, two tapes and four screen pointers. Start restores that state from the puzzle's element
 * in the save-game XML. OnPuzzleSave writes it back, and OnPuzzleClose saves before fading out and
 * loading the lab scene. Clicks arrive as "lamp moved" messages: two clicks on pieces of the same
 * lampType swap their positions and slot numbers, and the aim methods step the selected pointer.
 * After every change CheckPuzzle re-runs four checks, lights one indicator per passing check, and
 * calls OnPuzzleSolved once all four pass.
 */
using UnityEngine;
using System.Collections;
using System.Xml.Linq;
using System.Linq;
using System.Globalization;

public class PuzzleMindhuntingMachineManager : MonoBehaviour {
	
	/// <summary>
	/// Pieces compared in CheckSizeLamps. Each must carry a PuzzleMindhuntingLamp, and that check
	/// passes only while every one's tempPosition equals its finalPosition.
	/// </summary>
	public GameObject lampScale1Pos;
	public GameObject lampScale2Pos;
	public GameObject lampScale3Pos;
	public GameObject lampScale4Pos;
	public GameObject lampScale5Pos;
	public GameObject lampScale6Pos;
	/// <summary>
	/// The four pieces compared in CheckFatLamps, under the same tempPosition-equals-finalPosition
	/// rule.
	/// </summary>
	public GameObject lampFat1Pos;
	public GameObject lampFat2Pos;
	public GameObject lampFat3Pos;
	public GameObject lampFat4Pos;
	/// <summary>
	/// The two tapes compared in CheckTapes, under the same rule.
	/// </summary>
	public GameObject tape1Pos;
	public GameObject tape2Pos;
	
	/// <summary>
	/// Indicator objects. CheckPuzzle turns each one's Renderer on while its matching check passes
	/// and off otherwise.
	/// </summary>
	public GameObject lampSize;
	public GameObject lampFat;
	public GameObject lampTape;
	public GameObject lampAim;
	
	/// <summary>
	/// Two-click selection state for OnLampMoved: lampClickIndex is 0 while waiting for the first
	/// piece and 1 while waiting for the second. lamps holds the pieces clicked in that order, and
	/// Start sizes it to 2.
	/// </summary>
	public int lampClickIndex;
	public GameObject[] lamps;

	/// <summary>
	/// The skip message runs the same static OnPuzzleSolved that a real solve reaches, so skipping
	/// also marks the save, updates objectives and closes the scene.
	/// </summary>
	private void OnEnable()
	{
		Messenger.AddListener("puzzle close", new Callback(this.OnPuzzleClose));
		Messenger<GameObject>.AddListener("lamp moved", new Callback<GameObject>(this.OnLampMoved));
		Messenger.AddListener("skip mansion_mindhunting_puzzle", new Callback(OnPuzzleSolved));
		Messenger.AddListener("puzzle save", new Callback(this.OnPuzzleSave));
	}
		
	/// <summary>
	/// Removal passes new delegates built from the same instance methods; C# delegate equality
	/// matches them to the ones added in OnEnable. Leaving the screen also broadcasts "show hint".
	/// </summary>
	private void OnDisable()
	{
		Messenger.RemoveListener("puzzle close", new Callback(this.OnPuzzleClose));
		Messenger<GameObject>.RemoveListener("lamp moved", new Callback<GameObject>(this.OnLampMoved));
		Messenger.RemoveListener("skip mansion_mindhunting_puzzle", new Callback(OnPuzzleSolved));
		Messenger.RemoveListener("puzzle save", new Callback(this.OnPuzzleSave));

		Messenger.Broadcast("show hint");
	}

	/// <summary>
	/// Parses text in the form Vector3.ToString produces, such as "(-0.190, -0.390, 0.000)". The
	/// first and last characters (the parentheses) are cut, the rest is split on commas, and each
	/// of the first three parts goes through float.Parse, which accepts the leading space and reads
	/// a point as the decimal separator whatever the system's locale. Input without three
	/// comma-separated numbers throws.
	/// </summary>
	public Vector3 getVector3(string rString)
	{
		string[] temp 	= rString.Substring (1, rString.Length-2).Split (',');
		float x 		= float.Parse(temp[0], CultureInfo.InvariantCulture);
		float y 		= float.Parse(temp[1], CultureInfo.InvariantCulture);
		float z 		= float.Parse(temp[2], CultureInfo.InvariantCulture);
		
		return new Vector3(x, y, z);
	}

	/// <summary>
	/// Writes a position as getVector3 reads it, three decimals per axis with a point as the
	/// decimal separator whatever the system's locale, such as "(-0.190, -0.390, 0.000)".
	/// </summary>
	string getVector3String(Vector3 v)
	{
		return string.Format(CultureInfo.InvariantCulture, "({0:F3}, {1:F3}, {2:F3})", v.x, v.y, v.z);
	}

	
	/// <summary>
	/// Resets the click selection and makes pointer 1 the aimed one. It then restores every piece
	/// from the save before running CheckPuzzle, so the indicators reflect the loaded state, and a
	/// saved state that already passes all four checks goes straight to the solved path.
	/// </summary>
	void Start()
	{
		lampClickIndex = 0;
		lamps = new GameObject[2];
		selectedAim = 1;

		// Single throws unless exactly one puzzle element carries this name. Every puzzle element
		// read here must also have a name attribute.
		XElement thisPuzzle = (from x in TAMCXML.SaveGameXML().Descendants("puzzles").Elements("puzzle") where x.Attribute("name").Value == "mansion_mindhunting_puzzle" select x).Single();

		// Valves always take their saved position. tempPosition is applied only when present;
		// otherwise the slot number set on the component in the scene stays.
		GameObject.Find("valve_fat_01").transform.position = getVector3(thisPuzzle.Element("fat1").Attribute("vector3").Value);
		if (thisPuzzle.Element("fat1").Attribute("tempPosition") != null) { GameObject.Find("valve_fat_01").GetComponent<PuzzleMindhuntingLamp>().tempPosition = int.Parse(thisPuzzle.Element("fat1").Attribute("tempPosition").Value); }
		GameObject.Find("valve_fat_02").transform.position = getVector3(thisPuzzle.Element("fat2").Attribute("vector3").Value);
		if (thisPuzzle.Element("fat2").Attribute("tempPosition") != null) { GameObject.Find("valve_fat_02").GetComponent<PuzzleMindhuntingLamp>().tempPosition = int.Parse(thisPuzzle.Element("fat2").Attribute("tempPosition").Value); }
		GameObject.Find("valve_fat_03").transform.position = getVector3(thisPuzzle.Element("fat3").Attribute("vector3").Value);
		if (thisPuzzle.Element("fat3").Attribute("tempPosition") != null) { GameObject.Find("valve_fat_03").GetComponent<PuzzleMindhuntingLamp>().tempPosition = int.Parse(thisPuzzle.Element("fat3").Attribute("tempPosition").Value); }
		GameObject.Find("valve_fat_04").transform.position = getVector3(thisPuzzle.Element("fat4").Attribute("vector3").Value);
		if (thisPuzzle.Element("fat4").Attribute("tempPosition") != null) { GameObject.Find("valve_fat_04").GetComponent<PuzzleMindhuntingLamp>().tempPosition = int.Parse(thisPuzzle.Element("fat4").Attribute("tempPosition").Value); }
		
		GameObject.Find("valve_size_01").transform.position = getVector3(thisPuzzle.Element("size1").Attribute("vector3").Value);
		if (thisPuzzle.Element("size1").Attribute("tempPosition") != null) { GameObject.Find("valve_size_01").GetComponent<PuzzleMindhuntingLamp>().tempPosition = int.Parse(thisPuzzle.Element("size1").Attribute("tempPosition").Value); }
		GameObject.Find("valve_size_02").transform.position = getVector3(thisPuzzle.Element("size2").Attribute("vector3").Value);
		if (thisPuzzle.Element("size2").Attribute("tempPosition") != null) { GameObject.Find("valve_size_02").GetComponent<PuzzleMindhuntingLamp>().tempPosition = int.Parse(thisPuzzle.Element("size2").Attribute("tempPosition").Value); }
		GameObject.Find("valve_size_03").transform.position = getVector3(thisPuzzle.Element("size3").Attribute("vector3").Value);
		if (thisPuzzle.Element("size3").Attribute("tempPosition") != null) { GameObject.Find("valve_size_03").GetComponent<PuzzleMindhuntingLamp>().tempPosition = int.Parse(thisPuzzle.Element("size3").Attribute("tempPosition").Value); }
		GameObject.Find("valve_size_04").transform.position = getVector3(thisPuzzle.Element("size4").Attribute("vector3").Value);
		if (thisPuzzle.Element("size4").Attribute("tempPosition") != null) { GameObject.Find("valve_size_04").GetComponent<PuzzleMindhuntingLamp>().tempPosition = int.Parse(thisPuzzle.Element("size4").Attribute("tempPosition").Value); }
		GameObject.Find("valve_size_05").transform.position = getVector3(thisPuzzle.Element("size5").Attribute("vector3").Value);
		if (thisPuzzle.Element("size5").Attribute("tempPosition") != null) { GameObject.Find("valve_size_05").GetComponent<PuzzleMindhuntingLamp>().tempPosition = int.Parse(thisPuzzle.Element("size5").Attribute("tempPosition").Value); }
		GameObject.Find("valve_size_06").transform.position = getVector3(thisPuzzle.Element("size6").Attribute("vector3").Value);
		if (thisPuzzle.Element("size6").Attribute("tempPosition") != null) { GameObject.Find("valve_size_06").GetComponent<PuzzleMindhuntingLamp>().tempPosition = int.Parse(thisPuzzle.Element("size6").Attribute("tempPosition").Value); }
		
		// Pointers store only a position, because CheckAims judges them by coordinates rather than
		// by slot number.
		GameObject.Find("screen_pointer1").transform.position = getVector3(thisPuzzle.Element("scp1").Attribute("vector3").Value);
		GameObject.Find("screen_pointer2").transform.position = getVector3(thisPuzzle.Element("scp2").Attribute("vector3").Value);
		GameObject.Find("screen_pointer3").transform.position = getVector3(thisPuzzle.Element("scp3").Attribute("vector3").Value);
		GameObject.Find("screen_pointer4").transform.position = getVector3(thisPuzzle.Element("scp4").Attribute("vector3").Value);

		// Tapes are the reverse of the valves: the position is optional and stays at the scene
		// default when absent, but tempPosition must exist or reading its Value fails.
		if (thisPuzzle.Element("tape1").Attribute("vector3") != null) { GameObject.Find("tape_01").transform.position = getVector3(thisPuzzle.Element("tape1").Attribute("vector3").Value); }
		GameObject.Find("tape_01").GetComponent<PuzzleMindhuntingLamp>().tempPosition = int.Parse(thisPuzzle.Element("tape1").Attribute("tempPosition").Value);
		if (thisPuzzle.Element("tape2").Attribute("vector3") != null) { GameObject.Find("tape_02_part").transform.position = getVector3(thisPuzzle.Element("tape2").Attribute("vector3").Value); }
		GameObject.Find("tape_02_part").GetComponent<PuzzleMindhuntingLamp>().tempPosition = int.Parse(thisPuzzle.Element("tape2").Attribute("tempPosition").Value);

		// Runs before CheckAimButtons, so aimMoved is not yet set here; nothing on the CheckPuzzle
		// path reads it.
		CheckPuzzle();

		// The skip button is offered only once the enable_mindhunting_machine action has been
		// recorded.
		if (TAMCXML.CheckAction("enable_mindhunting_machine"))
		{
			Messenger.Broadcast("show skip");
		}

		// Highlights the pointer chosen above and stores it in aimMoved, which the Move methods
		// need before their first call.
		CheckAimButtons();
	}
	
	/// <summary>
	/// Mirrors Start. Each piece's position is written by getVector3String, three decimals per axis
	/// in the parenthesised form that getVector3 reads back, plus tempPosition for valves and tapes.
	/// SetAttributeValue adds an attribute when it is missing, so after one save the optional
	/// attributes Start checks for are present. The whole document is then written to
	/// TAMCXML.filepath.
	/// </summary>
	void OnPuzzleSave()
	{	
		XDocument gameXML = TAMCXML.SaveGameXML();
		XElement thisPuzzle = (from x in gameXML.Descendants("puzzles").Elements("puzzle") where x.Attribute("name").Value == "mansion_mindhunting_puzzle" select x).Single();

		thisPuzzle.Element("fat1").SetAttributeValue("vector3", 	getVector3String(GameObject.Find("valve_fat_01").transform.position));
		thisPuzzle.Element("fat1").SetAttributeValue("tempPosition",GameObject.Find("valve_fat_01").GetComponent<PuzzleMindhuntingLamp>().tempPosition.ToString());
		thisPuzzle.Element("fat2").SetAttributeValue("vector3", 	getVector3String(GameObject.Find("valve_fat_02").transform.position));
		thisPuzzle.Element("fat2").SetAttributeValue("tempPosition",GameObject.Find("valve_fat_02").GetComponent<PuzzleMindhuntingLamp>().tempPosition.ToString());
		thisPuzzle.Element("fat3").SetAttributeValue("vector3", 	getVector3String(GameObject.Find("valve_fat_03").transform.position));
		thisPuzzle.Element("fat3").SetAttributeValue("tempPosition",GameObject.Find("valve_fat_03").GetComponent<PuzzleMindhuntingLamp>().tempPosition.ToString());
		thisPuzzle.Element("fat4").SetAttributeValue("vector3", 	getVector3String(GameObject.Find("valve_fat_04").transform.position));
		thisPuzzle.Element("fat4").SetAttributeValue("tempPosition",GameObject.Find("valve_fat_04").GetComponent<PuzzleMindhuntingLamp>().tempPosition.ToString());
		
		thisPuzzle.Element("size1").SetAttributeValue("vector3", 	getVector3String(GameObject.Find("valve_size_01").transform.position));
		thisPuzzle.Element("size1").SetAttributeValue("tempPosition",GameObject.Find("valve_size_01").GetComponent<PuzzleMindhuntingLamp>().tempPosition.ToString());
		thisPuzzle.Element("size2").SetAttributeValue("vector3", 	getVector3String(GameObject.Find("valve_size_02").transform.position));
		thisPuzzle.Element("size2").SetAttributeValue("tempPosition",GameObject.Find("valve_size_02").GetComponent<PuzzleMindhuntingLamp>().tempPosition.ToString());
		thisPuzzle.Element("size3").SetAttributeValue("vector3", 	getVector3String(GameObject.Find("valve_size_03").transform.position));
		thisPuzzle.Element("size3").SetAttributeValue("tempPosition",GameObject.Find("valve_size_03").GetComponent<PuzzleMindhuntingLamp>().tempPosition.ToString());
		thisPuzzle.Element("size4").SetAttributeValue("vector3", 	getVector3String(GameObject.Find("valve_size_04").transform.position));
		thisPuzzle.Element("size4").SetAttributeValue("tempPosition",GameObject.Find("valve_size_04").GetComponent<PuzzleMindhuntingLamp>().tempPosition.ToString());
		thisPuzzle.Element("size5").SetAttributeValue("vector3", 	getVector3String(GameObject.Find("valve_size_05").transform.position));
		thisPuzzle.Element("size5").SetAttributeValue("tempPosition",GameObject.Find("valve_size_05").GetComponent<PuzzleMindhuntingLamp>().tempPosition.ToString());
		thisPuzzle.Element("size6").SetAttributeValue("vector3", 	getVector3String(GameObject.Find("valve_size_06").transform.position));
		thisPuzzle.Element("size6").SetAttributeValue("tempPosition",GameObject.Find("valve_size_06").GetComponent<PuzzleMindhuntingLamp>().tempPosition.ToString());

		thisPuzzle.Element("scp1").SetAttributeValue("vector3", 	getVector3String(GameObject.Find("screen_pointer1").transform.position));
		thisPuzzle.Element("scp2").SetAttributeValue("vector3", 	getVector3String(GameObject.Find("screen_pointer2").transform.position));
		thisPuzzle.Element("scp3").SetAttributeValue("vector3", 	getVector3String(GameObject.Find("screen_pointer3").transform.position));
		thisPuzzle.Element("scp4").SetAttributeValue("vector3", 	getVector3String(GameObject.Find("screen_pointer4").transform.position));
		
		thisPuzzle.Element("tape1").SetAttributeValue("vector3", 	getVector3String(GameObject.Find("tape_01").transform.position));
		thisPuzzle.Element("tape1").SetAttributeValue("tempPosition",GameObject.Find("tape_01").GetComponent<PuzzleMindhuntingLamp>().tempPosition.ToString());
		thisPuzzle.Element("tape2").SetAttributeValue("vector3", 	getVector3String(GameObject.Find("tape_02_part").transform.position));
		thisPuzzle.Element("tape2").SetAttributeValue("tempPosition",GameObject.Find("tape_02_part").GetComponent<PuzzleMindhuntingLamp>().tempPosition.ToString());
		
		
		FENBENEXUniIO.WSAXMLSave(gameXML, TAMCXML.filepath);
	}
	
	/// <summary>
	/// Saves first so the state survives the scene change. It then removes any existing fade_black
	/// object, spawns the fade_out_black prefab at z -5, starts its fade, and loads mansion_lab
	/// after one second.
	/// </summary>
	void OnPuzzleClose()
	{
		OnPuzzleSave();
		
		if (GameObject.Find("fade_black")) { Destroy(GameObject.Find("fade_black")); }
		GameObject fade = Instantiate(Resources.Load("GUI/fade_out_black"), new Vector3(0,0,-5), Quaternion.identity) as GameObject;
		fade.name ="fade_out_black";
		fade.GetComponent<CrossFade>().FadeOut();
		StartCoroutine(LoadScene("mansion_lab", 1f));
	}
	
	/// <summary>
	/// Delays the level load by scnTime seconds; OnPuzzleClose passes 1 so the fade can play before
	/// the scene is replaced.
	/// </summary>
	IEnumerator LoadScene(string scnName, float scnTime)
	{
		yield return new WaitForSeconds(scnTime);
		Application.LoadLevel(scnName);
	}
	
	/// <summary>
	/// Static so that the skip message and CheckPuzzle can both call it; it reaches an instance
	/// only through the PuzzleManager object found at the end, which must carry this component. It
	/// records the solve action and makes run_mindhunting_machine available only if
	/// send_gab_message was already recorded. It then broadcasts the objective update, sets
	/// solved="true" on the puzzle element, saves, broadcasts "puzzle solved" and shows the success
	/// comment.
	/// </summary>
	public static void OnPuzzleSolved()
	{
		TAMCXML.SetAction("solve_mindhunting_machine_puzzle");

		if (TAMCXML.CheckAction("send_gab_message"))
		{
			TAMCXML.SetAvailable("run_mindhunting_machine");
		}

		Messenger<string, int>.Broadcast("objective", "objectives_dialog_solved", 29);

		XDocument gameXML = TAMCXML.SaveGameXML();
		XElement thisPuzzle = (from x in gameXML.Descendants("puzzles").Elements("puzzle") where x.Attribute("name").Value == "mansion_mindhunting_puzzle" select x).Single();
		thisPuzzle.SetAttributeValue("solved", "true");
		FENBENEXUniIO.WSAXMLSave(gameXML, TAMCXML.filepath);

		Messenger.Broadcast("puzzle solved");
		GameObject.Find("SceneManager").GetComponent<CommentManager>().DisplayComment("success_message", 1); 
		// Closing saves the piece state again and loads the lab scene, so a solve always ends by
		// leaving this screen.
		GameObject.Find("PuzzleManager").GetComponent<PuzzleMindhuntingMachineManager>().OnPuzzleClose();
	}
	
	
	/// <summary>
	/// Handles one click per message. On the first click the piece is stored, its "&lt;name&gt;_on"
	/// object is hidden if one exists, and it is scaled to 1.1 to mark the selection. On the second
	/// click the two pieces are swapped only when their lampType matches. Either way, the first
	/// piece's _on object and scale are then restored and the index returns to 0.
	/// </summary>
	void OnLampMoved(GameObject movedLamp)
	{
		lamps[lampClickIndex] = movedLamp.gameObject;
		if (lampClickIndex == 0)
		{
			if (GameObject.Find(lamps[0].name + "_on"))
			{
				GameObject.Find(lamps[0].name + "_on").GetComponent<Renderer>().enabled = false;
			}
			lamps[0].transform.localScale = new Vector3(1.1f, 1.1f, 1f);
		}
		if (lampClickIndex == 1)
		{
			// For example, a size valve clicked after a fat valve differs in lampType, so nothing
			// moves and the selection is just cleared. Clicking the same piece twice matches its
			// own type and swaps it with itself, leaving its slot unchanged.
			if (lamps[0].GetComponent<PuzzleMindhuntingLamp>().lampType == lamps[1].GetComponent<PuzzleMindhuntingLamp>().lampType)
			{
				int slot1 = lamps[0].GetComponent<PuzzleMindhuntingLamp>().tempPosition;
				int slot2 = lamps[1].GetComponent<PuzzleMindhuntingLamp>().tempPosition;
				// Both positions are copied into locals before either tween starts, so each piece
				// heads to where the other stood at the second click.
				Vector3 position1 = lamps[0].transform.position;
				Vector3 position2 = lamps[1].transform.position;
				lamps[0].transform.localScale = new Vector3(1, 1, 1);
				iTween.MoveTo(lamps[0].gameObject, iTween.Hash("position", position2, "time", 1, "easetype", iTween.EaseType.easeInOutQuart));
				iTween.MoveTo(lamps[1].gameObject, iTween.Hash("position", position1, "time", 1, "easetype", iTween.EaseType.easeInOutQuart));
				// Slot numbers are exchanged at once while the one-second tweens are still
				// running, so CheckPuzzle below already judges the new arrangement.
				lamps[0].GetComponent<PuzzleMindhuntingLamp>().tempPosition = slot2;
				lamps[1].GetComponent<PuzzleMindhuntingLamp>().tempPosition = slot1;
				
				CheckPuzzle();
			}
			if (GameObject.Find(lamps[0].name + "_on"))
			{
				GameObject.Find(lamps[0].name + "_on").GetComponent<Renderer>().enabled = true;
			}
			
			lamps[0].transform.localScale = new Vector3(1, 1, 1);
			lampClickIndex = 0;
		}
		else
		{
			// Reached only from index 0, and the branch above resets index 1 to 0, so clicks
			// alternate 0, 1, 0, 1.
			lampClickIndex += 1;
		}
	}

	/// <summary>
	/// All four checks run on every call, even if an earlier one fails, so every indicator is
	/// refreshed each time. The solve path runs on any call where all four pass.
	/// </summary>
	void CheckPuzzle()
	{
		bool puzzleCheckSize 	= CheckSizeLamps();
		bool puzzleCheckFat 	= CheckFatLamps();
		bool puzzleCheckTape 	= CheckTapes();
		bool puzzleCheckAim 	= CheckAims();

		if (puzzleCheckSize == true)
		{
			lampSize.GetComponent<Renderer>().enabled = true;
		}
		else
		{
			lampSize.GetComponent<Renderer>().enabled = false;
		}

		if (puzzleCheckFat == true)
		{
			lampFat.GetComponent<Renderer>().enabled = true;
		}
		else
		{
			lampFat.GetComponent<Renderer>().enabled = false;
		}
		
		if (puzzleCheckTape == true)
		{
			lampTape.GetComponent<Renderer>().enabled = true;
		}
		else
		{
			lampTape.GetComponent<Renderer>().enabled = false;
		}
		
		if (puzzleCheckAim == true)
		{
			lampAim.GetComponent<Renderer>().enabled = true;
		}
		else
		{
			lampAim.GetComponent<Renderer>().enabled = false;
		}
		
		if (puzzleCheckSize == true && puzzleCheckFat == true && puzzleCheckTape == true && puzzleCheckAim == true)
		{
			OnPuzzleSolved();
		}
	}
	
	/// <summary>
	/// True only when all six size pieces sit in their final slot. Slots are compared as integers,
	/// not by world position, so tweens in progress do not matter.
	/// </summary>
	bool CheckSizeLamps()
	{
		if (lampScale1Pos.GetComponent<PuzzleMindhuntingLamp>().tempPosition == lampScale1Pos.GetComponent<PuzzleMindhuntingLamp>().finalPosition &&
		    lampScale2Pos.GetComponent<PuzzleMindhuntingLamp>().tempPosition == lampScale2Pos.GetComponent<PuzzleMindhuntingLamp>().finalPosition &&
		    lampScale3Pos.GetComponent<PuzzleMindhuntingLamp>().tempPosition == lampScale3Pos.GetComponent<PuzzleMindhuntingLamp>().finalPosition &&
		    lampScale4Pos.GetComponent<PuzzleMindhuntingLamp>().tempPosition == lampScale4Pos.GetComponent<PuzzleMindhuntingLamp>().finalPosition &&
		 	lampScale5Pos.GetComponent<PuzzleMindhuntingLamp>().tempPosition == lampScale5Pos.GetComponent<PuzzleMindhuntingLamp>().finalPosition &&
			lampScale6Pos.GetComponent<PuzzleMindhuntingLamp>().tempPosition == lampScale6Pos.GetComponent<PuzzleMindhuntingLamp>().finalPosition)
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	bool CheckFatLamps()
	{
		if (lampFat1Pos.GetComponent<PuzzleMindhuntingLamp>().tempPosition == lampFat1Pos.GetComponent<PuzzleMindhuntingLamp>().finalPosition &&
		    lampFat2Pos.GetComponent<PuzzleMindhuntingLamp>().tempPosition == lampFat2Pos.GetComponent<PuzzleMindhuntingLamp>().finalPosition &&
		    lampFat3Pos.GetComponent<PuzzleMindhuntingLamp>().tempPosition == lampFat3Pos.GetComponent<PuzzleMindhuntingLamp>().finalPosition &&
		    lampFat4Pos.GetComponent<PuzzleMindhuntingLamp>().tempPosition == lampFat4Pos.GetComponent<PuzzleMindhuntingLamp>().finalPosition)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	
	bool CheckTapes()
	{
		if (tape1Pos.GetComponent<PuzzleMindhuntingLamp>().tempPosition == tape1Pos.GetComponent<PuzzleMindhuntingLamp>().finalPosition &&
		    tape2Pos.GetComponent<PuzzleMindhuntingLamp>().tempPosition == tape2Pos.GetComponent<PuzzleMindhuntingLamp>().finalPosition)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	
	/// <summary>
	/// Looks up the four pointers by name and requires each to lie strictly inside x from -0.2 to
	/// -0.18 and y from -0.4 to -0.38, with slots 1 to 4 of temp holding one result per pointer.
	/// Example: a pointer at (-0.34, -0.54) reaches about (-0.19, -0.39) after three right and
	/// three up steps of 0.05, which passes.
	/// </summary>
	bool CheckAims()
	{
		bool[] temp = new bool[5];
		
		for (int i=1; i<=4; i++)
		{
			float pX = GameObject.Find("screen_pointer" + i.ToString()).transform.position.x;
			float pY = GameObject.Find("screen_pointer" + i.ToString()).transform.position.y;

			if (pX > -0.2f && pX < -0.18f && pY > -0.4f && pY < -0.38f)
			{
				temp[i] = true;
			}
			else
			{
				temp[i] = false;
			}
		}
		
		if (temp[1] == true && temp[2] == true && temp[3] == true && temp[4] == true)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	
	// AIM ADJUSTMENT BUTTONS
	public int selectedAim;
	/// <summary>
	/// The pointer the Move methods shift. CheckAimButtons sets it to the pointer numbered
	/// selectedAim (1 to 4), which Start sets to 1.
	/// </summary>
	public GameObject aimMoved;
	
	/// <summary>
	/// The pointer matching selectedAim gets its pressed-button renderer on and its tk2d sprite
	/// tinted red; the others get their button off and white. A selectedAim outside 1 to 4 leaves
	/// every pointer white and aimMoved unchanged.
	/// </summary>
	public void CheckAimButtons()
	{
		for (int i=1; i<=4; i++)
		{
			if (i == selectedAim)
			{
				GameObject.Find("button_number_press0" + i.ToString()).GetComponent<Renderer>().enabled = true;
				GameObject.Find("screen_pointer" + i.ToString()).GetComponent<tk2dBaseSprite>().color = new Color(1,0,0,1);
				aimMoved = GameObject.Find("screen_pointer" + i.ToString());
			}
			else
			{
				GameObject.Find("button_number_press0" + i.ToString()).GetComponent<Renderer>().enabled = false;
				GameObject.Find("screen_pointer" + i.ToString()).GetComponent<tk2dBaseSprite>().color = new Color(1,1,1,1);
			}
		}
	}
	
	/// <summary>
	/// Each Move method steps aimMoved by 0.05 on one axis, but only if the result stays inside x
	/// from -0.34 to -0.04 and y from -0.54 to -0.24. It calls CheckPuzzle even when the step is
	/// refused.
	/// </summary>
	void MoveSelectedAimUp()
	{
		if (aimMoved.transform.position.y + 0.05f <= -0.24f)
		{
			aimMoved.transform.position = new Vector3(aimMoved.transform.position.x, aimMoved.transform.position.y + 0.05f, aimMoved.transform.position.z);
		}
		CheckPuzzle();
	}
	
	/// <summary>
	/// Lower limit -0.54: from -0.50 a step would reach -0.55, so the pointer stays put.
	/// </summary>
	void MoveSelectedAimDown()
	{
		if (aimMoved.transform.position.y - 0.05f >= -0.54f)
		{
			aimMoved.transform.position = new Vector3(aimMoved.transform.position.x, aimMoved.transform.position.y - 0.05f, aimMoved.transform.position.z);
		}
		CheckPuzzle();
	}
	
	/// <summary>
	/// Left limit -0.34: from -0.30 the step to -0.35 is refused.
	/// </summary>
	void MoveSelectedAimLeft()
	{
		if (aimMoved.transform.position.x - 0.05f >= -0.34f)
		{
			aimMoved.transform.position = new Vector3(aimMoved.transform.position.x - 0.05f, aimMoved.transform.position.y, aimMoved.transform.position.z);
		}
		CheckPuzzle();
	}
	
	/// <summary>
	/// Right limit -0.04: from -0.04 the next step to 0.01 is refused.
	/// </summary>
	void MoveSelectedAimRight()
	{
		if (aimMoved.transform.position.x + 0.05f <= -0.04f)
		{
			aimMoved.transform.position = new Vector3(aimMoved.transform.position.x + 0.05f, aimMoved.transform.position.y, aimMoved.transform.position.z);
		}
		CheckPuzzle();
	}
}
