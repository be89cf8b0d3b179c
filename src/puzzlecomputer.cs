/*
 * Runs the laptop antenna puzzle. Two graph lines are stepped by AzimuthChange and
 * ElevationChange, and their step counts are restored from and written back to the puzzle's entry
 * in the XML save game. Messenger events drive it: a change event checks whether both counts equal
 * 4, a skip event marks the puzzle solved directly, and save or close events store the counts.
 * Either way of solving sets the save flags, waits two seconds and then takes the same close path,
 * which saves, fades to black and loads the desk scene one second later.
 */
using System.Collections;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;

public class PuzzleComputer : MonoBehaviour {

    public GameObject warningDialog;
    public GameObject antennaSetDialog;
    public GameObject computerGUI;

    /// <summary>
    /// Each subscription here is removed in OnDisable, so a disabled object gets no events.
    /// </summary>
    void OnEnable () {
        Messenger.AddListener ("puzzle close", OnPuzzleClose);
        Messenger.AddListener ("computer puzzle change", OnPuzzleCheck);
        Messenger.AddListener("skip drivein_airstream_laptop_puzzle", OnFinished);
        Messenger.AddListener ("puzzle save", OnPuzzleSave);
    }

    void OnDisable () {
        Messenger.RemoveListener ("puzzle close", OnPuzzleClose);
        Messenger.RemoveListener ("computer puzzle change", OnPuzzleCheck);
        Messenger.RemoveListener("skip drivein_airstream_laptop_puzzle", OnFinished);
        Messenger.RemoveListener ("puzzle save", OnPuzzleSave);
    }

    void Start () {
        // Counts the two conditions for offering a skip: the antenna and its cable are fixed, and
        // the magnets puzzle is done. Only when both hold (count 2) is the scene marked skippable.
        int skip_count = 0;
        if (TAMCXML.CheckAction ("fix_antena_cable") && TAMCXML.CheckAction ("fix_antena")) {
            warningDialog.SetActive (false);
            computerGUI.SetActive (true);
            skip_count++;
        }
        if (TAMCXML.CheckAction ("puzzle_magnets")) {
            computerGUI.GetComponent<Collider>().enabled = false;
            skip_count++;
        }
        if (skip_count == 2) {
            TAMCXML.SetSkippable (Application.loadedLevelName);
            Messenger.Broadcast ("show skip");
        }

        // Runs after the visibility changes above, because GameObject.Find only returns active
        // objects and the graphs are restored only when laptop_dialog is active.
        LoadPuzzle ();
    }

    void LoadPuzzle () {
        if (GameObject.Find ("laptop_dialog") != null) {
            // Single needs exactly one puzzle element with this name in the save; none or a
            // duplicate throws and stops the load.
            XElement puzzle = TAMCXML.SaveGameXML ().Descendants ("puzzles").Elements ("puzzle")
                .Single (x => x.Attribute ("name").Value == "drivein_airstream_laptop_puzzle");
            //azimuth
            GameObject.Find ("graph1_line").GetComponent<AzimuthChange> ().number_moved_azimuth = int.Parse (puzzle.Element ("azimuth").Value);
            GameObject.Find ("graph2_line").GetComponent<ElevationChange> ().number_moved_elevation = int.Parse (puzzle.Element ("elevation").Value);

            // Only the counts are stored, so they are replayed as rotations: an azimuth of 4 turns
            // graph1_line by 4 × -45 = -180 degrees, and an elevation of 4 turns graph2_line by 4
            // × -15 = -60 degrees. A count of 0 leaves the line as placed.
            for (int i = 0; i < int.Parse (puzzle.Element ("azimuth").Value); i++) {
                GameObject.Find ("graph1_line").GetComponent<AzimuthChange> ().transform.Rotate (0, 0, -45, Space.World);
            }
            for (int i = 0; i < int.Parse (puzzle.Element ("elevation").Value); i++) {
                GameObject.Find ("graph2_line").GetComponent<ElevationChange> ().transform.Rotate (0, 0, -15, Space.World);
            }
        }
    }

    void OnPuzzleClose () {   //save the game progress, back to the original scene
        OnPuzzleSave ();
        Messenger.Broadcast ("show hint");

        // Any existing fade_black is removed before the fade-out overlay is created, so only the
        // new overlay covers the scene.
        if (GameObject.Find ("fade_black")) {
            Destroy (GameObject.Find ("fade_black"));
        }
        var fo = Instantiate (Resources.Load ("GUI/fade_out_black"), new Vector3 (0, 0, -5), Quaternion.identity) as GameObject;
        fo.name = "fade_out_black";
        fo.GetComponent<CrossFade> ().FadeOut ();

        // The one-second delay lets the fade-out play before the desk scene replaces this one.
        StartCoroutine (LoadScene ("drivein_airstream_desk", 1.0f));
    }

    IEnumerator LoadScene (string scnName, float scnTime) {
        yield return new WaitForSeconds (scnTime);
        Application.LoadLevel (scnName);
    }

    void OnFinished () {
        //set solved
        XDocument saveGame = TAMCXML.SaveGameXML ();
        // On the skip path the puzzle is marked solved and the save is written at once, without
        // looking at the graph counts.
        XElement xpuzzle = saveGame.Descendants ("puzzles").Elements ("puzzle")
            .Single (x => x.Attribute ("name").Value == "drivein_airstream_laptop_puzzle");
        xpuzzle.SetAttributeValue ("solved", "true");
        FENBENEXUniIO.WSAXMLSave (saveGame, TAMCXML.filepath);
        //scene change setting
        TAMCXML.SetAction ("computer_fix_puzzle");
        TAMCXML.SetAvailable ("discover_university");
        // The microphone becomes a hint target only when discover_university has not been done and
        // frequency_find has.
        if (!TAMCXML.CheckAction ("discover_university") && TAMCXML.CheckAction ("frequency_find")) {
            GameObject.Find ("microphone").tag = "hintableobject";
        }
        TAMCXML.SetAction ("drivein_airstream_laptop_puzzle");

        Messenger.Broadcast ("show hint");
        Messenger.Broadcast ("puzzle solved");
        StartCoroutine (ExitComputerPuzzle ());
    }

    IEnumerator ExitComputerPuzzle(){
        yield return new WaitForSeconds(2.0f);
        // Closing calls OnPuzzleSave, so the graph counts are written again after the solved flag.
        OnPuzzleClose ();
    }

    //save the progress on graph if it is in the middle of the puzzle
    void OnPuzzleSave () {   
        // Does nothing when the laptop dialog is absent or inactive, so a save event from
        // elsewhere leaves the stored counts unchanged.
        if (GameObject.Find ("laptop_dialog") != null) {
            XDocument saveGame = TAMCXML.SaveGameXML ();
            XElement puzzle = saveGame.Descendants ("puzzles").Elements ("puzzle")
                .Single (x => x.Attribute ("name").Value == "drivein_airstream_laptop_puzzle");

            puzzle.Element ("azimuth").Value = GameObject.Find ("graph1_line").GetComponent<AzimuthChange> ().number_moved_azimuth.ToString ();
            puzzle.Element ("elevation").Value = GameObject.Find ("graph2_line").GetComponent<ElevationChange> ().number_moved_elevation.ToString ();
            FENBENEXUniIO.WSAXMLSave (saveGame, TAMCXML.filepath);
        }
    }

    //check the graph parameters
    void OnPuzzleCheck () {
        // Solved only when both lines have been stepped exactly 4 times; any other pair shows the
        // wrong-position message.
        if (GameObject.Find ("graph1_line").GetComponent<AzimuthChange> ().number_moved_azimuth == 4 && GameObject.Find ("graph2_line").GetComponent<ElevationChange> ().number_moved_elevation == 4) {
            string result = string.Format ("Azimuth and elevation are {0} now set at the right position", System.Environment.NewLine);
            antennaSetDialog.SetActive (true);
            GameObject.Find ("antenna_text").GetComponent<tk2dTextMesh> ().text = result;
            GameObject.Find ("antenna_text").GetComponent<tk2dTextMesh> ().Commit ();
            // Pause hides the result dialog after two seconds. In the solved case the exit
            // coroutine starts at about the same moment and also waits two seconds.
            StartCoroutine ("Pause");

            //setting after successful completion
            XDocument saveGame = TAMCXML.SaveGameXML ();
            XElement puzzle = saveGame.Descendants ("puzzles").Elements ("puzzle")
                .Single (x => x.Attribute ("name").Value == "drivein_airstream_laptop_puzzle");

            puzzle.SetAttributeValue ("solved", "true");
            FENBENEXUniIO.WSAXMLSave (saveGame, TAMCXML.filepath);
            TAMCXML.SetAction ("computer_fix_puzzle");
            TAMCXML.SetAction ("drivein_airstream_laptop_puzzle");
            TAMCXML.SetAvailable ("discover_university");

            Messenger.Broadcast ("show hint");
            Messenger.Broadcast ("puzzle solved");
            StartCoroutine (ExitComputerPuzzle ());
        } else {
            string result = string.Format ("Azimuth and elevation are {0} at the wrong position", System.Environment.NewLine);
            antennaSetDialog.SetActive (true);
            GameObject.Find ("antenna_text").GetComponent<tk2dTextMesh> ().text = result;
            GameObject.Find ("antenna_text").GetComponent<tk2dTextMesh> ().Commit ();
            StartCoroutine ("Pause");
        }
    }

    IEnumerator Pause () {
        yield return new WaitForSeconds (2.0f);
        antennaSetDialog.SetActive (false);
        //closed dialog
    }
}
