/*
 * Keeps three clickable magnets in step with the save file and decides when their puzzle is
 * solved. Start locks the magnets if the "puzzle_magnets" action is already set, then LoadPuzzle
 * reads each stored step count from the "zzone_frizider" puzzle element and turns the object -45
 * degrees per step. Every click raises "check magnet", and CheckMagnet looks for the steps 4, 2
 * and 6. On a match it locks the magnets, marks the puzzle solved and broadcasts "zzone close",
 * whose handler writes the current steps back. "action changed" reveals each magnet once its fit
 * action is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Linq;
using System.Linq;

public class PuzzleMagnetManager : MonoBehaviour
{
	//Referencing the three magnets
	public GameObject magnet1;
	public GameObject magnet3;
	public GameObject magnet4;

	/// <summary>
	/// Each place object pairs with one magnet, T with magnet1, N with magnet3 and E with magnet4,
	/// and its collider goes off once that magnet is fitted.
	/// </summary>
	public GameObject magnetPlaceN;
	public GameObject magnetPlaceT;
	public GameObject magnetPlaceE;
	


    //Events  
    void OnEnable()
	{
		Messenger.AddListener("check magnet", CheckMagnet);
		Messenger<string>.AddListener("action changed", OnCheckMagnetClipped);
		Messenger.AddListener("zzone close", OnZZoneClose);
	}

	void OnDisable()
	{
		Messenger.RemoveListener("check magnet", CheckMagnet);
		Messenger<string>.RemoveListener("action changed", OnCheckMagnetClipped);
		Messenger.RemoveListener("zzone close", OnZZoneClose);
	}
	
	/// <summary>
	/// Finds the magnets by name, not through the fields, so the scene objects must be called
	/// magnet1, magnet3 and magnet4. Single() throws unless exactly one puzzle element has this
	/// name.
	/// </summary>
	void OnZZoneClose()
    {
		XDocument SaveData = TAMCXML.SaveGameXML();
		GameObject mag1 = GameObject.Find("magnet1");
		GameObject mag3 = GameObject.Find("magnet3");
		GameObject mag4 = GameObject.Find("magnet4");

		XElement PuzzleCheck =
					(from e in SaveData.Descendants("puzzles").Elements("puzzle")
					 where e.Attribute("name").Value == "zzone_frizider"
					 select e).Single();

		PuzzleCheck.Element("magnet1").Value = mag1.GetComponent<PuzzleMagnetRotate>().number_magnet_rotation.ToString();
		PuzzleCheck.Element("magnet3").Value = mag3.GetComponent<PuzzleMagnetRotate>().number_magnet_rotation.ToString();
		PuzzleCheck.Element("magnet4").Value = mag4.GetComponent<PuzzleMagnetRotate>().number_magnet_rotation.ToString();

		FENBENEXUniIO.WSAXMLSave(SaveData, TAMCXML.filepath);
	}

    /// <summary>
    /// Only the colliders are turned off when the puzzle is solved, so LoadPuzzle still runs and
    /// restores the solved orientation.
    /// </summary>
    void Start()
    {
		if (TAMCXML.CheckAction("puzzle_magnets") == true)
		{
			magnet1.GetComponent<Collider>().enabled = false;
			magnet3.GetComponent<Collider>().enabled = false;
			magnet4.GetComponent<Collider>().enabled = false;
		}

		LoadPuzzle();
    }

    private void LoadPuzzle()
    {
		XDocument SaveData = TAMCXML.SaveGameXML();
		GameObject mag1 = GameObject.Find("magnet1");
		GameObject mag3 = GameObject.Find("magnet3");
		GameObject mag4 = GameObject.Find("magnet4");

		XElement PuzzleCheck =
					(from e in SaveData.Descendants("puzzles").Elements("puzzle")
					 where e.Attribute("name").Value == "zzone_frizider"
					 select e).Single();

		// The counters are restored before any click, so later clicks carry on from the saved
		// step.
		mag1.GetComponent<PuzzleMagnetRotate>().number_magnet_rotation = int.Parse(PuzzleCheck.Element("magnet1").Value);
		mag3.GetComponent<PuzzleMagnetRotate>().number_magnet_rotation = int.Parse(PuzzleCheck.Element("magnet3").Value);
		mag4.GetComponent<PuzzleMagnetRotate>().number_magnet_rotation = int.Parse(PuzzleCheck.Element("magnet4").Value);

		// Rotation is applied relative to the starting pose of the scene, so that pose must be
		// step 0. A saved 3 gives three turns, -135 degrees in total.
		for (int i = 0; i < int.Parse(PuzzleCheck.Element("magnet1").Value); i++)
		{
			mag1.GetComponent<PuzzleMagnetRotate>().transform.Rotate(0, 0, -45);
		}

		for (int i = 0; i < int.Parse(PuzzleCheck.Element("magnet3").Value); i++)
		{
			mag3.GetComponent<PuzzleMagnetRotate>().transform.Rotate(0, 0, -45);
		}

		for (int i = 0; i < int.Parse(PuzzleCheck.Element("magnet4").Value); i++)
		{
			mag4.GetComponent<PuzzleMagnetRotate>().transform.Rotate(0, 0, -45);
		}
	}

	void CheckMagnet()
	{
		// Runs on every rotation. It unlocks these story steps as soon as all three magnets are
		// fitted, whether or not the orientations are right.
		if (TAMCXML.CheckAction("magnet1_fit") == true && TAMCXML.CheckAction("magnet3_fit") == true && TAMCXML.CheckAction("magnet4_fit") == true)
		{
			TAMCXML.SetAvailable("puzzle_magnets");
			TAMCXML.SetSkippable("drivein_airstream_magnets_puzzle");
		}

		// The solution is steps 4, 2 and 6, that is -180, -90 and -270 degrees from the start.
		if (magnet1.GetComponent<PuzzleMagnetRotate>().number_magnet_rotation == 4)
		{
			if (magnet3.GetComponent<PuzzleMagnetRotate>().number_magnet_rotation == 2)
			{
				if (magnet4.GetComponent<PuzzleMagnetRotate>().number_magnet_rotation == 6)
				{
					magnet1.GetComponent<Collider>().enabled = false;
					magnet3.GetComponent<Collider>().enabled = false;
					magnet4.GetComponent<Collider>().enabled = false;

					// The laptop steps open only if both antenna actions are already done.
					if(TAMCXML.CheckAction("fix_antena_cable") && TAMCXML.CheckAction("fix_antena"))
					{
						TAMCXML.SetSkippable("drivein_airstream_laptop_puzzle");
						TAMCXML.SetAvailable("computer_fix_puzzle");
						TAMCXML.SetAvailable("drivein_airstream_laptop_puzzle");
					}

					TAMCXML.SetAction("puzzle_magnets");
					XDocument SaveData = TAMCXML.SaveGameXML();
					XElement PuzzleCheck =
					(from e in SaveData.Descendants("puzzles").Elements("puzzle")
					 where e.Attribute("name").Value == "zzone_frizider"
					 select e).Single();
					// The solved flag is saved before the broadcasts, so the "zzone close" handler
					// below works on a save that is already marked solved.
					PuzzleCheck.SetAttributeValue("solved", "true");
					FENBENEXUniIO.WSAXMLSave(SaveData, TAMCXML.filepath);

					Messenger.Broadcast("puzzle solved");
					Messenger.Broadcast("tablet display glow");
					Messenger.Broadcast("zzone close");
					Messenger<int>.Broadcast("tablet set log", 6);
				}
			}
		}
	}
	IEnumerator CloseMagnets()
	{
		Messenger<string>.Broadcast("zzone check finished", "zzone_frizider");
		yield return new WaitForSeconds(2f);
	}

	/// <summary>
	/// callerAction is ignored. Every action change re-checks all three fit actions, so repeated
	/// calls leave the same state.
	/// </summary>
	void OnCheckMagnetClipped(string callerAction)
	{
		if(TAMCXML.CheckAction("magnet1_fit") == true)
        {
			this.magnet1.GetComponent<Renderer>().enabled = true;
			this.magnet1.GetComponent<Collider>().enabled = true;
			this.magnetPlaceT.GetComponent<Collider>().enabled = false;
        }
		if(TAMCXML.CheckAction("magnet3_fit") == true)
        {
			this.magnet3.GetComponent<Renderer>().enabled = true;
			this.magnet3.GetComponent<Collider>().enabled = true;
			this.magnetPlaceN.GetComponent<Collider>().enabled = false;
        }
		if(TAMCXML.CheckAction("magnet4_fit") == true)
        {
			this.magnet4.GetComponent<Renderer>().enabled = true;
			this.magnet4.GetComponent<Collider>().enabled = true;
			this.magnetPlaceE.GetComponent<Collider>().enabled = false;
        }
	}
}
