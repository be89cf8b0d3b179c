/*
 * A click sets none of the lamp's own fields. It only broadcasts the lamp object itself and plays
 * a default sound.
 */
using UnityEngine;

public class PuzzleMindhuntingLamp : MonoBehaviour
{
    public string lampType;
    public int tempPosition;
    public int finalPosition;

    void OnMouseDown()
    {
        Messenger<GameObject>.Broadcast("lamp moved", this.gameObject);
		Messenger.Broadcast("default sfx");
	}
}
