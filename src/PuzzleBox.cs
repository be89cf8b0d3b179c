/*
 * Holds a box's kutija_open clip frozen on its first frame. On click it plays the clip and
 * broadcasts the opening, a sound cue and the siluetToCall silhouette.
 */
using UnityEngine;

public class PuzzleBox : MonoBehaviour {

	private Vector3 screenPoint;
	private Vector3 offset;
	public bool boxOpened = false;
	public string siluetToCall;

	private float doubleClickStart = 0;

	void Start()
	{
        // Setting speed to zero at time zero pins the clip to its first frame.
        GetComponent<Animation>()["kutija_open"].time = 0.0f;
        GetComponent<Animation>()["kutija_open"].speed = 0.0f;
        GetComponent<Animation>().Play("kutija_open");
    }

	void OnMouseDown()
	{
		OnOpenBox();
        Messenger<GameObject>.Broadcast("box opened", gameObject, MessengerMode.DONT_REQUIRE_LISTENER);

        // Tutorial 8 appears only once because the flag is set first, so later clicks skip it.
        if (!GameObject.Find("TutorialManager").GetComponent<TutorialManager>().tutorialBox)
        {
            GameObject.Find("TutorialManager").GetComponent<TutorialManager>().tutorialBox = true;
            Messenger<int>.Broadcast("show tutorial", 8);
        }
    }

	void OnOpenBox()
	{
        GetComponent<Animation>()["kutija_open"].time = 0.0f;
        GetComponent<Animation>()["kutija_open"].speed = 1.0f;
        GetComponent<Animation>().Play("kutija_open");

        Messenger.Broadcast("box open sfx");

        Messenger<string>.Broadcast("siluet show", siluetToCall);
	}
}
