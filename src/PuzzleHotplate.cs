/*
 * Closes the hotplate puzzle: a "puzzle close" message fades the screen out and loads
 * gas_station_inside after one second. OnPuzzleSolved is public and not bound to any message. It
 * shows the blank back zone and the result item, and it starts a five-second pause whose target is
 * the close method.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
/// <summary>
/// A simple puzzle type, the close and solved methods are quite typical of all puzzle types.
/// </summary>
public class PuzzleHotplate : MonoBehaviour {

    //Adds the listeners
    private void OnEnable()
    {
        Messenger.AddListener("puzzle close", OnPuzzleClose);
    }

    //Removes the listeners
    private void OnDisable()
    {
        Messenger.RemoveListener("puzzle close", OnPuzzleClose);
    }

    // The puzzle close resets the scene the puzzle originated from
    private void OnPuzzleClose()
    {
        // Any leftover fade_black object is destroyed first, so only the new fade-out overlay
        // covers the scene.
        if (GameObject.Find("fade_black"))
        Destroy(GameObject.Find("fade_black"));

        GameObject blackInfo = Instantiate(Resources.Load("GUI/fade_out_black"), new Vector3(0, 0, -5), Quaternion.identity) as GameObject;
        blackInfo.name = "fade_out_black";
        blackInfo.GetComponent<CrossFade>().FadeOut();
        StartCoroutine(LoadScene("gas_station_inside", 1.0f));
    }
    private IEnumerator LoadScene(string scnName, float scnTime)
    {
        // Pause 
        yield return new WaitForSeconds(scnTime);
        Application.LoadLevel(scnName);
    }
    
    // When the puzzle is solved the result item is revealed and the puzzle closes after a pause
	public void OnPuzzleSolved () 
    {
        // The pause starts first, but the reveal steps below still run in this same frame.
        StartCoroutine(Pause(5.0f, "OnPuzzleClose"));
        Messenger.Broadcast ("blank zone back");
        GameObject.Find("zzone_back_blank").GetComponent<SpriteMan>().ShowTween(0, 0.5f);
        Messenger.Broadcast("activate result item");

	}
    
    //A pause before the named method is started, this is ussually positioned between the onPuzzleSolved and the puzzle close
    private IEnumerator Pause(float _timeInterval, string afterPauseMethod)
    {
        yield return new WaitForSeconds(_timeInterval);
        StartCoroutine(afterPauseMethod);
    }
}
