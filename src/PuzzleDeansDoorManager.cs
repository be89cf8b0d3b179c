/*
 * Runs the dean's office door lock in two stages. Three digit wheels each cycle from 0 to 9 and
 * show a label. At 6-2-8 they move the puzzle_blocker, and OnNumberComplete animates the three
 * symbol pointers into place. The three symbol dials also cycle from 0 to 9, turning 36 degrees
 * per press, and are tested only when the knob event arrives; 6-2-7 solves the door. Digits and
 * symbols are loaded from and saved to the puzzle's XML entry. Solving or skipping shows a success
 * comment, waits one second and closes to the left wing scene, saving on the way.
 */
using System.Collections;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
public class PuzzleDeansDoorManager : MonoBehaviour {

    public GameObject pointer01;
    public GameObject pointer02;
    public GameObject pointer03;
    /// <summary>
    /// Digit wheel values, wrapped within 0..9 by the up and down handlers and saved as doffice1 to
    /// doffice3.
    /// </summary>
    public int number01;
    public int number02;
    public int number03;
    /// <summary>
    /// Symbol dial values, wrapped within 0..9 by the press handlers and saved as symbol1 to
    /// symbol3; only these are compared in OnCheckKnob.
    /// </summary>
    public int symbol01;
    public int symbol02;
    public int symbol03;

    public GameObject number01Label;
    public GameObject number02Label;
    public GameObject number03Label;

    void OnPuzzleClose () {
        // Saving before the fade means the wheels and dials are restored from the save on the next
        // visit.
        OnPuzzleSave ();
        if (GameObject.Find ("fade_black")) {
            Destroy (GameObject.Find ("fade_black"));
        }
        var fo = Instantiate (Resources.Load ("GUI/fade_out_black"), new Vector3 (0, 0, -5), Quaternion.identity) as GameObject;
        fo.name = "fade_out_black";
        fo.GetComponent<CrossFade> ().FadeOut ();

        StartCoroutine (LoadScene ("university_inside_left_wing", 1.0f));
    }

    IEnumerator LoadScene (string scnName, float scnTime) {
        yield return new WaitForSeconds (scnTime);
        Application.LoadLevel (scnName);
    }
    void OnCheckStart () {
        // The save must hold exactly one entry with this name; Single throws otherwise.
        XElement puzzle = TAMCXML.SaveGameXML ().Descendants ("puzzles").Elements ("puzzle")
            .Single (x => x.Attribute ("name").Value == "university_inside_deans_office_door_puzzle");
        number01 = int.Parse (puzzle.Element ("doffice1").Value);
        number02 = int.Parse (puzzle.Element ("doffice2").Value);
        number03 = int.Parse (puzzle.Element ("doffice3").Value);
        symbol01 = int.Parse (puzzle.Element ("symbol1").Value);
        symbol02 = int.Parse (puzzle.Element ("symbol2").Value);
        symbol03 = int.Parse (puzzle.Element ("symbol3").Value);

        number01Label.GetComponent<tk2dTextMesh> ().text = number01.ToString ();
        number01Label.GetComponent<tk2dTextMesh> ().Commit ();
        number02Label.GetComponent<tk2dTextMesh> ().text = number02.ToString ();
        number02Label.GetComponent<tk2dTextMesh> ().Commit ();
        number03Label.GetComponent<tk2dTextMesh> ().text = number03.ToString ();
        number03Label.GetComponent<tk2dTextMesh> ().Commit ();

        // Once all three door parts are placed, the blocker is set to y 0.444 and the scene is
        // offered as skippable; until then the blocker keeps its scene position.
        if (TAMCXML.CheckAction ("put_doffice_part1") && TAMCXML.CheckAction ("put_doffice_part2") && TAMCXML.CheckAction ("put_doffice_part3")) {
            GameObject pblock = GameObject.Find ("puzzle_blocker");
            pblock.transform.position = new Vector3 (pblock.transform.position.x, 0.444f, pblock.transform.position.z);
            TAMCXML.SetSkippable (Application.loadedLevelName);
            Messenger.Broadcast ("show skip");
        }

    }

    void OnEnable () {
        Messenger.AddListener ("check knob", OnCheckKnob);
        Messenger.AddListener ("puzzle close", OnPuzzleClose);
        Messenger.AddListener ("check deans start", OnCheckStart);
        Messenger.AddListener ("skip university_inside_deans_office_door_puzzle", OnFinished);
        Messenger.AddListener ("skip puzzle", OnFinished);
        Messenger.AddListener ("puzzle save", OnPuzzleSave);
    }
    void OnDisable () {
        Messenger.RemoveListener ("check knob", OnCheckKnob);
        Messenger.RemoveListener ("puzzle close", OnPuzzleClose);
        Messenger.RemoveListener ("check deans start", OnCheckStart);
        Messenger.RemoveListener ("skip university_inside_deans_office_door_puzzle", OnFinished);
        Messenger.RemoveListener ("skip puzzle", OnFinished);
        Messenger.RemoveListener ("puzzle save", OnPuzzleSave);
        Messenger.Broadcast("show hint");
    }
    void OnFinished () {
        TAMCXML.SetAction ("deans_puzzle");
        // Skipping goes straight to OnPuzzleComplete, which shows the success comment and then
        // closes the puzzle.
        StartCoroutine ("OnPuzzleComplete");
    }

    void Start () {
        // Loading the saved values before OnCheckBar means a save already at 6-2-8 replays the
        // unlock animation on entry.
        OnCheckStart ();
        OnCheckBar ();

    }
    void OnPuzzleSave () {
        XDocument saveGame = TAMCXML.SaveGameXML ();
        XElement puzzle = saveGame.Descendants ("puzzles").Elements ("puzzle")
            .Single (x => x.Attribute ("name").Value == "university_inside_deans_office_door_puzzle");

        puzzle.Element ("doffice1").Value = number01.ToString ();
        puzzle.Element ("doffice2").Value = number02.ToString ();
        puzzle.Element ("doffice3").Value = number03.ToString ();
        puzzle.Element ("symbol1").Value = symbol01.ToString ();
        puzzle.Element ("symbol2").Value = symbol02.ToString ();
        puzzle.Element ("symbol3").Value = symbol03.ToString ();

        FENBENEXUniIO.WSAXMLSave (saveGame, TAMCXML.filepath);
    }

    public void Symbol1press(){
        // Each press turns the pointer a tenth of a circle, so ten presses bring it back to its
        // start, matching the wrap of the value. From 9, or from any larger value loaded from the
        // save, the value goes to 0.
        pointer01.transform.Rotate(0, 0, -36);
        if(symbol01 >= 9){
            symbol01 = 0;
        }else{
            symbol01++;
        }
    }

    public void Symbol2press(){
        pointer02.transform.Rotate(0, 0, -36);
        if(symbol02 >= 9){
            symbol02 = 0;
        }else{
            symbol02++;
        }
    }
    public void Symbol3press(){
        pointer03.transform.Rotate(0, 0, -36);
        if(symbol03 >= 9){
            symbol03 = 0;
        }else{
            symbol03++;
        }
    }

    /// <summary>
    /// The up and down handlers wrap both ways (9 up gives 0, 0 down gives 9), refresh the label
    /// and check the code again after every change.
    /// </summary>
    public void Pointer1up () {
        if(number01 >= 9){
            number01 = 0;
        }else{
            number01++;
        }
        number01Label.GetComponent<tk2dTextMesh> ().text = number01.ToString ();
        number01Label.GetComponent<tk2dTextMesh> ().Commit ();
        OnCheckBar ();
    }
    public void Pointer1down () {
        if(number01 <= 0){
            number01 = 9;
        }else{
            number01--;
        }
        number01Label.GetComponent<tk2dTextMesh> ().text = number01.ToString ();
        number01Label.GetComponent<tk2dTextMesh> ().Commit ();
        OnCheckBar ();
    }
    public void Pointer2up () {
        if(number02 >= 9){
            number02 = 0;
        }else{
            number02++;
        }
        number02Label.GetComponent<tk2dTextMesh> ().text = number02.ToString ();
        number02Label.GetComponent<tk2dTextMesh> ().Commit ();
        OnCheckBar ();
    }
    public void Pointer2down () {
        if(number02 <= 0){
            number02 = 9;
        }else{
            number02--;
        }
        number02Label.GetComponent<tk2dTextMesh> ().text = number02.ToString ();
        number02Label.GetComponent<tk2dTextMesh> ().Commit ();
        OnCheckBar ();
    }
    public void Pointer3up () {
        if(number03 >= 9){
            number03 = 0;
        }else{
            number03++;
        }
        number03Label.GetComponent<tk2dTextMesh> ().text = number03.ToString ();
        number03Label.GetComponent<tk2dTextMesh> ().Commit ();
        OnCheckBar ();
    }
    public void Pointer3down () {
        if(number03 <= 0){
            number03 = 9;
        }else{
            number03--;
        }
        number03Label.GetComponent<tk2dTextMesh> ().text = number03.ToString ();
        number03Label.GetComponent<tk2dTextMesh> ().Commit ();
        OnCheckBar ();
    }

    void OnCheckBar () {
        // Reached after every wheel change, so the blocker move and the animation start each time
        // the wheels land on 6-2-8, for example when 6-2-7 gets Pointer3up.
        if (number01 == 6 && number02 == 2 && number03 == 8) {
            GameObject pblock = GameObject.Find ("puzzle_blocker");
            pblock.transform.position = new Vector3 (pblock.transform.position.x, 0.684f, pblock.transform.position.z);

            StartCoroutine ("OnNumberComplete");
        }
    }

    /// <summary>
    /// Spins the pointers to fixed angles, then to the angles of the current symbols, and after the
    /// last two-second wait moves the blocker to y 0.82.
    /// </summary>
    public IEnumerator OnNumberComplete () {
        Messenger.Broadcast ("car lug wrench sfx");
        iTween.RotateTo(GameObject.Find("pointer01"), iTween.Hash("rotation", new Vector3(0, 0, 180f), "time", 1, "easetype", iTween.EaseType.easeInOutQuad));
        yield return new WaitForSeconds (1.0f);
        iTween.RotateTo(GameObject.Find("pointer02"), iTween.Hash("rotation", new Vector3(0, 0, -210f), "time", 1, "easetype", iTween.EaseType.easeInOutQuad));
        iTween.RotateTo(GameObject.Find("pointer03"), iTween.Hash("rotation", new Vector3(0, 0, 210f), "time", 1, "easetype", iTween.EaseType.easeInOutQuad));
        yield return new WaitForSeconds (1.0f);
        // Each target angle is an offset minus 36 per symbol step, with offsets 0, 90 and 180 for
        // the three pointers. For example, symbol01 = 3 gives -108 degrees and symbol02 = 3 gives
        // 90 - 108 = -18 degrees.
        iTween.RotateTo(GameObject.Find("pointer01"), iTween.Hash("rotation", new Vector3(0, 0, 0 - 36 * symbol01), "time", 1, "easetype", iTween.EaseType.easeInOutQuad));
        iTween.RotateTo(GameObject.Find("pointer02"), iTween.Hash("rotation", new Vector3(0, 0, 90 - 36 * symbol02), "time", 2, "easetype", iTween.EaseType.easeInOutQuad));
        iTween.RotateTo(GameObject.Find("pointer03"), iTween.Hash("rotation", new Vector3(0, 0, 180 - 36 * symbol03), "time", 2, "easetype", iTween.EaseType.easeInOutQuad));
        yield return new WaitForSeconds (2.0f);
        GameObject nblock = GameObject.Find ("puzzle_blocker");
        nblock.transform.position = new Vector3 (nblock.transform.position.x, 0.82f, nblock.transform.position.z);

    }

    void OnCheckKnob () {
        // The success path records the deans_puzzle action, makes the office scene available and
        // saves the solved flag before closing.
        if (symbol01 == 6 && symbol02 == 2 && symbol03 == 7) {
            TAMCXML.SetAction ("deans_puzzle");
            TAMCXML.SetSceneAvailable ("university_inside_deans_office");
            XDocument saveGame = TAMCXML.SaveGameXML ();
            XElement puzzle = saveGame.Descendants ("puzzles").Elements ("puzzle")
                .Single (x => x.Attribute ("name").Value == "university_inside_deans_office_door_puzzle");

            puzzle.SetAttributeValue ("solved", "true");
            FENBENEXUniIO.WSAXMLSave (saveGame, TAMCXML.filepath);

            StartCoroutine ("OnPuzzleComplete");
        } else {
            // A wrong combination only swaps the knob sprites; no values change and nothing is
            // saved.
            GameObject.Find ("door_knob_down").GetComponent<SpriteMan> ().ShowTween (0, 1);
            GameObject.Find ("door_knob").GetComponent<SpriteMan> ().HideTween (1, 0);
        }
    }

    public IEnumerator OnPuzzleComplete () {
        Messenger.Broadcast ("puzzle solved");
        GameObject.Find ("SceneManager").GetComponent<CommentManager> ().DisplayComment ("success_message", 1);

        yield return new WaitForSeconds (1.0f);
        OnPuzzleClose ();
    }
}
