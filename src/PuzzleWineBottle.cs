/*
 * Clicking a bottle sprite hides it and its collider, then announces the bottle's name for the
 * wine manager.
 */
using UnityEngine;

public class PuzzleWineBottle : MonoBehaviour
{
	void OnMouseDown ()
	{
		gameObject.GetComponent<Renderer>().enabled = false;
		gameObject.GetComponent<Collider>().enabled = false;
		Messenger<string>.Broadcast("on push bottle", gameObject.name);
		Messenger.Broadcast("put wine bottle sfx");
	}
}
