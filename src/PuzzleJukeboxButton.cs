/*
 * Each jukebox button broadcasts its own object name as "place song name" and plays the default
 * click sound when clicked.
 */
using UnityEngine;

public class PuzzleJukeboxButton : MonoBehaviour
{
    //When clicked, the buttons pass their name to the jukebox manager and play a click sound
private void OnMouseDown()
{
    Messenger<string>.Broadcast("place song name", gameObject.name);
    Messenger.Broadcast("default sfx");
}

}
