/*
 * Listens for "arc parent callback" while enabled, and its handler does nothing.
 */
using UnityEngine;

public class ArcParentCallback : MonoBehaviour 
{
	void OnEnable ()
	{
		Messenger.AddListener("arc parent callback", DoCallback);
	}

	void OnDisable ()
	{
		Messenger.RemoveListener("arc parent callback", DoCallback);
	}

	void DoCallback ()
	{
	}
}
