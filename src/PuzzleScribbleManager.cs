/*
 * Restores and saves the letter-tile word puzzle, keeping each tile's world position and grid
 * coordinates in a puzzle element of the save XML. Start loads that element and places the tiles,
 * then each MoveTile re-checks its placement, and CheckScribblePuzzle counts the letters in place
 * to detect a solve. Saving rebuilds the whole puzzle element from the live tagged objects. It
 * runs on the "puzzle save" message, on close and on level unload. Solving, by the count or by a
 * skip message, marks the puzzle solved, plays the slot animation, and closes the screen five
 * seconds later by fading to black and loading the main hall.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Linq;
using System.Xml.Linq;
using System.Globalization;


public class PuzzleScribbleManager : MonoBehaviour {
	/// <summary>
	/// Refilled from the "letter" tag each time it is used, so it never holds a set from an earlier
	/// call.
	/// </summary>
	private GameObject[] letterTiles;
	
	/// <summary>
	/// Each listener added here is removed in OnDisable, and both skip messages lead to the same
	/// solve path.
	/// </summary>
	void OnEnable(){
		Messenger.AddListener("puzzle close", OnPuzzleClose);
		Messenger.AddListener("skip university_inside_scrabble_puzzle", OnPuzzleSolved);
		Messenger.AddListener("skip puzzle", OnPuzzleSolved);
		Messenger.AddListener("puzzle save", OnPuzzleSave);
	}
	
	void OnDisable(){
		Messenger.RemoveListener("puzzle close", OnPuzzleClose);
		Messenger.RemoveListener("skip university_inside_scrabble_puzzle", OnPuzzleSolved);
		Messenger.RemoveListener("skip puzzle", OnPuzzleSolved);
		Messenger.RemoveListener("puzzle save", OnPuzzleSave);
		// Brings the hint button back once the puzzle screen goes away.
		Messenger.Broadcast("show hint");
	}
	
	// Use this for initialization
	void Start () {
		LoadPuzzleElements();
		Messenger.Broadcast("show skip");
	}
	
	/// <summary>
	/// Parses text shaped like Vector3.ToString output by dropping the first and last characters
	/// and splitting on commas. For "(1.5, -2.0, 0.0)" the inner text splits into "1.5", " -2.0"
	/// and " 0.0", which float.Parse reads as 1.5, -2 and 0, with a point as the decimal separator
	/// whatever the system's locale. A string with fewer than three parts throws.
	/// </summary>
	public Vector3 getVector3(string rString)
    {
        string[] temp = rString.Substring(1, rString.Length - 2).Split(',');
        float x = float.Parse(temp[0], CultureInfo.InvariantCulture);
        float y = float.Parse(temp[1], CultureInfo.InvariantCulture);
        float z = float.Parse(temp[2], CultureInfo.InvariantCulture);
        return new Vector3(x, y, z);
    }
	/// <summary>
	/// Writes a position as getVector3 reads it, three decimals per axis with a point as the
	/// decimal separator whatever the system's locale, such as "(1.500, -2.000, 0.000)".
	/// </summary>
	string getVector3String(Vector3 v)
	{
		return string.Format(CultureInfo.InvariantCulture, "({0:F3}, {1:F3}, {2:F3})", v.x, v.y, v.z);
	}
	private void LoadPuzzleElements(){
		XDocument xDoc = TAMCXML.SaveGameXML();
		
		// Each kind holds at most 22 saved entries, and a 23rd would run past the array end.
		int[] blankTilePosCurX = new int[22], blankTilePosCurY = new int[22], blankTilePosFinX = new int[22], blankTilePosFinY = new int[22];
		Vector3[] blankTilePosVector3 = new Vector3[22];
		string[] blankTileNames = new string[22];
		
		int[] letterTilePosCurX = new int[22], letterTilePosCurY = new int[22], letterTilePosFinX = new int[22], letterTilePosFinY = new int[22];
		Vector3[] letterTilePosVector3 = new Vector3[22];
		string[] letterTileNames = new string[22];
		
		int intBlankTile = 0;
		int intLetterTile = 0;
		int intGetCounter = 0;
		
		
		// Every child element of the named puzzle is read, so every one must carry the curx, cury,
		// finx, finy and vector3 attributes.
		foreach (XElement item in xDoc.Descendants("puzzle"))
		{
			if (item.Attribute("name").Value == "universisty_inside_scrabble_puzzle")
			{
				foreach (XElement state in item.Descendants())
				{
					// Elements named blank_tile fill the blank arrays. Any other name goes to the
					// letter arrays and is used later only if it matches a letter sprite's name.
					if (state.Name.ToString() == "blank_tile")
					{
						blankTileNames[intBlankTile]	= state.Name.ToString();
						blankTilePosCurX[intBlankTile]	= Convert.ToInt16(state.Attribute("curx").Value);
						blankTilePosCurY[intBlankTile]	= Convert.ToInt16(state.Attribute("cury").Value);
						blankTilePosFinX[intBlankTile]	= Convert.ToInt16(state.Attribute("finx").Value);
						blankTilePosFinY[intBlankTile]	= Convert.ToInt16(state.Attribute("finy").Value);
						
						blankTilePosVector3[intBlankTile] = getVector3(state.Attribute("vector3").Value);
						
						intBlankTile++;
					}
					else
					{
						letterTileNames[intLetterTile]		= state.Name.ToString();
						letterTilePosCurX[intLetterTile]	= Convert.ToInt16(state.Attribute("curx").Value);
						letterTilePosCurY[intLetterTile]	= Convert.ToInt16(state.Attribute("cury").Value);
						letterTilePosFinX[intLetterTile]	= Convert.ToInt16(state.Attribute("finx").Value);
						letterTilePosFinY[intLetterTile]	= Convert.ToInt16(state.Attribute("finy").Value);
						
						letterTilePosVector3[intLetterTile] = getVector3(state.Attribute("vector3").Value);
						
						intLetterTile++;
					}
				}
			}
		}
		
		//Load positions for tiles
		foreach(GameObject blankTile in GameObject.FindGameObjectsWithTag("tile")){
			// Blank tiles are not matched by name: the nth object found with the "tile" tag takes
			// the nth saved blank position.
			blankTile.transform.position = blankTilePosVector3[intGetCounter];
			intGetCounter++;
		}
		
		foreach(GameObject letterTile in GameObject.FindGameObjectsWithTag("letter")){
			for (int i = 0; i < intLetterTile; i++)
			{
				// Letters are matched by their child sprite's name, and PlaceCheck then lets
				// MoveTile re-evaluate placement from the restored grid coordinates.
				if (letterTileNames[i] == letterTile.GetComponentInChildren<tk2dSprite>().name)
				{
					letterTile.transform.position = letterTilePosVector3[i];
					letterTile.GetComponent<MoveTile>().currentX =letterTilePosCurX[i];
					letterTile.GetComponent<MoveTile>().currentY = letterTilePosCurY[i];
					letterTile.GetComponent<MoveTile>().PlaceCheck();
				}
			}
		}
	}
	
	/// <summary>
	/// The puzzle counts as solved only when exactly 11 letter tiles report inPlace, so with 10
	/// nothing happens.
	/// </summary>
	public void CheckScribblePuzzle(){
		letterTiles = GameObject.FindGameObjectsWithTag("letter");
		int letterCount = 0;

		foreach(GameObject letter in letterTiles){
			if(letter.GetComponent<MoveTile>().inPlace){
				letterCount++;
			}
		}
		
		if(letterCount == 11){
			OnPuzzleSolved();
		}
		
	}
	
	/// <summary>
	/// Pause waits 5 seconds before starting OnPuzzleClose, which leaves time for the slot
	/// animation and the result item.
	/// </summary>
	void OnPuzzleSolved(){
		StartCoroutine(Pause(5f, "OnPuzzleClose"));
		
		Messenger.Broadcast("blank zone back");
		
		TAMCXML.SetAction("scrabble_puzzle");
		XDocument xDoc = TAMCXML.SaveGameXML();
		// Single throws unless exactly one puzzle element carries this name.
		var puzzleSingle = xDoc.Descendants("puzzles").Elements("puzzle").Single( x => x.Attribute("name").Value == "universisty_inside_scrabble_puzzle");
		puzzleSingle.SetAttributeValue("solved", "true");

		FENBENEXUniIO.WSAXMLSave (xDoc, TAMCXML.filepath);
		
		GameObject.Find("slot_anim").GetComponent<tk2dSpriteAnimator>().Play();
		GameObject.Find("zzone_back_blank").GetComponent<SpriteMan> ().ShowTween (0.0f, 0.5f);
		Messenger.Broadcast ("activate result item");
	}
	
	public void OnPuzzleSave(){
		SavePuzzle();
	}
	
	#region Save functions
	public void SavePuzzle(){
		GameObject[] tiles = GameObject.FindGameObjectsWithTag("tile");
		letterTiles = GameObject.FindGameObjectsWithTag("letter");
		
		//Save values to the save file
		XDocument xDoc = TAMCXML.SaveGameXML();
		string solved = (string)xDoc.Descendants("puzzle").Where(x => (string)x.Attribute("name") == "universisty_inside_scrabble_puzzle").Select(x => x.Attribute("solved")).FirstOrDefault() ?? "false";
		// Old state for this puzzle is removed first, so repeated saves replace the element
		// instead of adding duplicates.
		xDoc.Descendants("puzzle").Where(x => (string)x.Attribute("name") == "universisty_inside_scrabble_puzzle").Remove();
		xDoc.Element("puzzles");
		
		XElement puzzleState = new XElement("puzzle");
		puzzleState.SetAttributeValue("name", "universisty_inside_scrabble_puzzle");
		puzzleState.SetAttributeValue("solved", solved);
		puzzleState.SetAttributeValue("result_item", "");
		
		foreach(GameObject tileObj in tiles){
            // Each blank tile is saved as blank_tile, the name LoadPuzzleElements reads blank
            // tiles by.
            XElement tilePos = new XElement ("blank_tile", 
				                                  new XAttribute ("vector3", getVector3String(tileObj.transform.position)), 
				                                  new XAttribute ("curx", tileObj.GetComponent<MoveTile>().currentX.ToString()),
				                                  new XAttribute ("cury", tileObj.GetComponent<MoveTile>().currentY.ToString()),
				                                  new XAttribute ("finx", tileObj.GetComponent<MoveTile>().finalX.ToString()),
				                                  new XAttribute ("finy", tileObj.GetComponent<MoveTile>().finalY.ToString()));

			puzzleState.Add(tilePos);
		}

		foreach(GameObject letterObj in letterTiles){
            XElement letterPos = new XElement (letterObj.GetComponentInChildren<tk2dSprite>().name, 
				                                  new XAttribute ("vector3", getVector3String(letterObj.transform.position)), 
				                                  new XAttribute ("curx", letterObj.GetComponent<MoveTile>().currentX.ToString()),
				                                  new XAttribute ("cury", letterObj.GetComponent<MoveTile>().currentY.ToString()),
				                                  new XAttribute ("finx", letterObj.GetComponent<MoveTile>().finalX.ToString()),
				                                  new XAttribute ("finy", letterObj.GetComponent<MoveTile>().finalY.ToString()));

			puzzleState.Add(letterPos);
		}
		
		XElement root = xDoc.Root;   //Could use xDoc.Element since there is only 1 child
        XElement puzzlesNode = root.Element("puzzles");
		puzzlesNode.Add(puzzleState);

        //Save data to XML file
		FENBENEXUniIO.WSAXMLSave (xDoc, TAMCXML.filepath);
	}
	#endregion
	
	/// <summary>
	/// Saves before leaving, then replaces any existing black fade with a fresh fade-out and loads
	/// the main hall one second later.
	/// </summary>
	void OnPuzzleClose(){
		SavePuzzle();
		
		if(GameObject.Find("fade_black")){
            Destroy(GameObject.Find("fade_black"));
        }
        GameObject fadeInOut_Effect = Instantiate(Resources.Load("GUI/fade_out_black"), new Vector3(0, 0, -5), Quaternion.identity) as GameObject;
        fadeInOut_Effect.name = "fade_out_black";
        fadeInOut_Effect.GetComponent<CrossFade>().FadeOut();
        StartCoroutine(LoadScene("university_inside_main_hall", 1));
	}
	
	IEnumerator LoadScene(string scnName, float scnTime){
		yield return new WaitForSeconds(scnTime);
		Application.LoadLevel(scnName);
	}
	
	/// <summary>
	/// Waits the given number of seconds, then starts the named method through StartCoroutine's
	/// string overload.
	/// </summary>
	IEnumerator Pause(float _timeInterval, string afterPauseMethod){
        yield return new WaitForSeconds(_timeInterval); 
        StartCoroutine(afterPauseMethod);
    }
	
	/// <summary>
	/// Saves once more when a level unloads.
	/// </summary>
	void OnLevelWasUnloaded(){
		SavePuzzle();
	}
}
