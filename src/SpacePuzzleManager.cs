/*
 * Handles the two ways out of the space puzzle through Messenger events. "puzzle close" fades to
 * black and returns to drivein_woods. "skip drivein_space_puzzle", or a direct call to
 * OnPuzzleSolved, records the solve and runs OnFinishGame, which rewrites saved location and item
 * state for the endgame and loads video_game_ending. Both exits start the fade first and load
 * through LoadScene's one-second wait, so the fade plays before the scene changes.
 */
using UnityEngine;
using System.Collections;

public class SpacePuzzleManager : MonoBehaviour {
    /// <summary>
    /// The listeners are added here and removed in OnDisable, so the handlers run only while this
    /// component is enabled.
    /// </summary>
    void OnEnable() {
        Messenger.AddListener("puzzle close", OnPuzzleClose);
        Messenger.AddListener("skip drivein_space_puzzle", OnPuzzleSolved);
        Messenger.Broadcast("show skip");
    }

    void OnDisable() {
        Messenger.RemoveListener("puzzle close", OnPuzzleClose);
        Messenger.RemoveListener("skip drivein_space_puzzle", OnPuzzleSolved);
        Messenger.Broadcast("show hint");
    }

    void Start() {
        Messenger.Broadcast("show skip");
    }

    public void OnPuzzleSolved() {
        Messenger<string, int>.Broadcast("objective", "objectives_dialog_solved", 31);
        TAMCXML.SetAction("solve_space_puzzle");
        Messenger.Broadcast("puzzle solved");
        // GameObject.Find returns null when no object named SceneManager exists, and this line
        // then throws before OnFinishGame runs.
        GameObject.Find("SceneManager").GetComponent<CommentManager>().DisplayComment("success_message", 1);
        OnFinishGame();
    }

    void OnPuzzleClose() {
        // Removes an existing fade_black overlay before adding a new one. The new instance is
        // renamed fade_out_black, so this check never matches it.
        if (GameObject.Find("fade_black")) {
            Destroy(GameObject.Find("fade_black"));
        }

        GameObject fadeBlack = Instantiate(Resources.Load("GUI/fade_out_black"), new Vector3(0, 0, -5), Quaternion.identity) as GameObject;
        fadeBlack.name = "fade_out_black";
        fadeBlack.GetComponent<CrossFade>().FadeOut();

        StartCoroutine(LoadScene("drivein_woods", 1f));
    }

    private IEnumerator LoadScene(string scnName, float scnTime) {
        yield return new WaitForSeconds(scnTime);
        Application.LoadLevel(scnName);
    }

    void OnFinishGame() {
        if (GameObject.Find("fade_black")) {
            Destroy(GameObject.Find("fade_black"));
        }

        GameObject fadeBlack = Instantiate(Resources.Load("GUI/fade_out_black"), new Vector3(0, 0, -5), Quaternion.identity) as GameObject;
        fadeBlack.name = "fade_out_black";
        fadeBlack.GetComponent<CrossFade>().FadeOut();

        // houses_main becomes current and every other main location is locked, and each one is
        // also marked unavailable. Then three hidden-object scenes are closed, and the endgame
        // items and put_dynamite are opened.
        TAMCXML.SaveLocationState("houses_main", "current");
        TAMCXML.SetSceneUnAvailable("houses_main");
        TAMCXML.SaveLocationState("drivein_main", "locked");
        TAMCXML.SetSceneUnAvailable("drivein_main");
        TAMCXML.SaveLocationState("gas_station_main", "locked");
        TAMCXML.SetSceneUnAvailable("gas_station_main");
        TAMCXML.SaveLocationState("university_main", "locked");
        TAMCXML.SetSceneUnAvailable("university_main");
        TAMCXML.SaveLocationState("swamp_main", "locked");
        TAMCXML.SetSceneUnAvailable("swamp_main");
        TAMCXML.SaveLocationState("pathway_main", "locked");
        TAMCXML.SetSceneUnAvailable("pathway_main");
        TAMCXML.SaveLocationState("hatch_main", "locked");
        TAMCXML.SetSceneUnAvailable("hatch_main");
        TAMCXML.SaveLocationState("mansion_cellar_main", "locked");
        TAMCXML.SetSceneUnAvailable("mansion_cellar_main");
        TAMCXML.SetSceneUnAvailable("drivein_trashcan_ho");
        TAMCXML.SetSceneUnAvailable("houses_kitchen_sink_ho");
        TAMCXML.SetSceneUnAvailable("mansion_casket_ho");
        TAMCXML.SetItemAvailable("item_butt");
        TAMCXML.SetItemAvailable("item_dynamite");
        TAMCXML.SetItemAvailable("item_chain");
        TAMCXML.SetAvailable("put_dynamite");
        // Sent only after every save above, so listeners refresh from the final state.
        Messenger<string>.Broadcast("update xml states", "");
        StartCoroutine(LoadScene("video_game_ending", 1f));
    }
}
