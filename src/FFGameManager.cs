/*
 * Keeps the run's score and exposes itself through the static current for other scripts. It also
 * treats the Escape key as a pause toggle. Points rise on 'add point' and return to zero on
 * 'restart level', and reaching exactly 10 reports the puzzle solved.
 */
using UnityEngine;

public class FFGameManager : MonoBehaviour {

    public int points;
    public static FFGameManager current;
    public GameObject pointsText;
	public GameObject tutorialDialog;

	public GameObject parrot;
	public GameObject kreator;

    void Awake()
    {
        current = this;
        Application.targetFrameRate = 60;
    }

    void OnEnable()
    {
        Messenger.AddListener("add point", OnAddPoint);
        Messenger.AddListener("restart level", OnRestartLevel);
		Messenger.AddListener ("hide tutorial", OnHideTutorial);
    }

    void OnDisable()
    {
        Messenger.RemoveListener("add point", OnAddPoint);
        Messenger.RemoveListener("restart level", OnRestartLevel);
		Messenger.RemoveListener ("hide tutorial", OnHideTutorial);
    }

	/// <summary>
	/// The score label is looked up and redrawn every frame, but only in the hatch_arcade_puzzle
	/// scene.
	/// </summary>
	void Update (){
		if (Application.loadedLevelName == "hatch_arcade_puzzle") {
			pointsText = GameObject.Find ("pointsText");
			pointsText.GetComponent<tk2dTextMesh> ().text = (points).ToString ();
			pointsText.GetComponent<tk2dTextMesh> ().Commit ();
		} // if app loadedLevelNm End

		if (Input.GetKeyDown (KeyCode.Escape) && GameObject.Find("gui_pause").GetComponent<FFDialogManagerPause>().isPause == false){
			Messenger.Broadcast ("show pause dialog");
            return;
		} else if (Input.GetKeyDown (KeyCode.Escape) && GameObject.Find("gui_pause").GetComponent<FFDialogManagerPause>().isPause == true){
			Messenger.Broadcast ("hide pause dialog");
		}
	} // update method  end

    void OnRestartLevel(){
        points = 0;
    }

    void OnAddPoint(){
        points++;
        // Because this tests for equality, it fires once per run, when the count steps from 9 to
        // 10. A later run that reaches 10 fires it again.
        if (points == 10)
        {
            GameObject.Find("PuzzleManager").GetComponent<PuzzleArcadeManager>().OnPuzzleSolved();
        }
    }

	void OnHideTutorial (){
		tutorialDialog.GetComponent<Renderer>().enabled = false;
	}
}
