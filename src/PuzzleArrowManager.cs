/*
 * Holds the nine-pad arrow puzzle state, loading it from the save and writing it back. Start reads
 * faces arrow1 to arrow9 from the fridge puzzle node and sets each pad's sprite and face. Each
 * "check arrow" message advances the matching entry. When all nine entries read 0, the puzzle is
 * marked solved, and closing the zone saves the nine faces.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Xml.Linq;

public class PuzzleArrowManager : MonoBehaviour 
{
	
	public int[] arrowFaceArray;

	void OnEnable() 
	{
		Messenger<int>.AddListener("check arrow", CheckArrow);
		Messenger.AddListener("zzone close", OnZZoneClose);
	}
	
	void OnDisable() 
	{
		Messenger<int>.RemoveListener("check arrow", CheckArrow);
		Messenger.RemoveListener("zzone close", OnZZoneClose);
	}
	
	/// <summary>
	/// This runs on every "zzone close", including the one broadcast after solving, so the all-zero
	/// solved faces are saved as well.
	/// </summary>
	void OnZZoneClose()
	{
		XDocument XMLGameSave = TAMCXML.SaveGameXML();
		// Single throws unless exactly one puzzle node has this name, so the save must contain it.
		XElement puzzleLoad = XMLGameSave.Descendants("puzzles").Elements("puzzle").Single(x => x.Attribute("name").Value == "zzone_fridge_puzzle");		
		
		puzzleLoad.SetElementValue("arrow1", arrowFaceArray[0]);
		puzzleLoad.SetElementValue("arrow2", arrowFaceArray[1]);
		puzzleLoad.SetElementValue("arrow3", arrowFaceArray[2]);
		puzzleLoad.SetElementValue("arrow4", arrowFaceArray[3]);
		puzzleLoad.SetElementValue("arrow5", arrowFaceArray[4]);
		puzzleLoad.SetElementValue("arrow6", arrowFaceArray[5]);
		puzzleLoad.SetElementValue("arrow7", arrowFaceArray[6]);
		puzzleLoad.SetElementValue("arrow8", arrowFaceArray[7]);
		puzzleLoad.SetElementValue("arrow9", arrowFaceArray[8]);
		
		FENBENEXUniIO.WSAXMLSave(XMLGameSave, TAMCXML.filepath);
	}

	void Start ()
	{
		LoadPuzzle ();
	}
	
	void LoadPuzzle()
	{
		XElement puzzleLoad = TAMCXML.SaveGameXML().Descendants("puzzles").Elements("puzzle").Single(x => x.Attribute("name").Value == "zzone_fridge_puzzle");		
		
		arrowFaceArray = new int[9];
		arrowFaceArray[0] = System.Convert.ToInt16(puzzleLoad.Element("arrow1").Value);
		arrowFaceArray[1] = System.Convert.ToInt16(puzzleLoad.Element("arrow2").Value);
		arrowFaceArray[2] = System.Convert.ToInt16(puzzleLoad.Element("arrow3").Value);
		arrowFaceArray[3] = System.Convert.ToInt16(puzzleLoad.Element("arrow4").Value);
		arrowFaceArray[4] = System.Convert.ToInt16(puzzleLoad.Element("arrow5").Value);
		arrowFaceArray[5] = System.Convert.ToInt16(puzzleLoad.Element("arrow6").Value);
		arrowFaceArray[6] = System.Convert.ToInt16(puzzleLoad.Element("arrow7").Value);
		arrowFaceArray[7] = System.Convert.ToInt16(puzzleLoad.Element("arrow8").Value);
		arrowFaceArray[8] = System.Convert.ToInt16(puzzleLoad.Element("arrow9").Value);
		
		string rotationString = "drive_in_inside_fridge_puzzle_pad_";
		// load sprites
		for(int i = 0; i < 9; i++)
		{
			GameObject pad = GameObject.Find("puzzle_sprite_0"+(i+1).ToString());
			// Pad i+1 is named "puzzle_sprite_0" plus its number, and its sprite is the prefix
			// plus face plus number; face 5 on pad 2 gives "..._pad_52". The pad's own face
			// counter is also set so the pad and the manager start in step.
			pad.GetComponent<tk2dBaseSprite>().SetSprite (pad.GetComponent<tk2dSprite>().Collection, rotationString + arrowFaceArray[i].ToString() + (i+1).ToString());
			pad.GetComponent<PuzzleArrowElementRotate>().arrow_face = arrowFaceArray[i];
		}
	}
	
	void CheckArrow(int arrowIndex)
	{
		string saveString = "";
		bool puzzleSolved = true;
		for(int i = 0; i < 9; i++)
		{
			if(i == arrowIndex-1)
			{
				// This entry advances alongside the pad's own counter and wraps the same way. For
				// arrowIndex 3, entry i=2 goes from 7 to 8 and then to 0.
				arrowFaceArray[i]++;
				if(arrowFaceArray[i] == 8)
				{
					arrowFaceArray[i] = 0;
				}
			}
			// The puzzle is solved only when every face is 0, for example eight pads at 0 and pad
			// 3 just wrapped from 7.
			if (arrowFaceArray[i]!=0)
			{
				puzzleSolved = false;
			}
			saveString = saveString + arrowFaceArray[i].ToString();
		}
		
		if(puzzleSolved)
		{
			for(int i = 0; i < 9; i++)
			{
				// Turning off the colliders stops the pads from being turned after the puzzle is
				// solved.
				GameObject.Find("puzzle_sprite_0"+(i+1).ToString()).GetComponent<Collider>().enabled = false;
			}
			TAMCXML.SetAction ("fridge_picture_puzzle");
		    TAMCXML.SetAction ("puzzle_arrow");
			TAMCXML.SetItemAvailable ("item_sprinkler");
			TAMCXML.SetAvailable ("take_meat");


			XDocument XMLGameSave = TAMCXML.SaveGameXML ();
				
			XElement puzzleLoad = XMLGameSave.Descendants ("puzzles").Elements ("puzzle").Single (x => x.Attribute ("name").Value == "zzone_fridge_puzzle");		
			
			puzzleLoad.SetAttributeValue ("solved", "true");
			
			FENBENEXUniIO.WSAXMLSave(XMLGameSave, TAMCXML.filepath);
			Messenger.Broadcast("puzzle solved");
			Messenger.Broadcast("zzone close");
		}

	}
}
