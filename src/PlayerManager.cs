/*
 * Subscribes to "player enter" while enabled; the handler has an empty body.
 */
using UnityEngine;

public class PlayerManager : MonoBehaviour 
{
	
	void OnEnable() 
	{
		Messenger.AddListener("player enter", OnPlayerEnter);
	}
	void OnDisable() 
	{
		Messenger.RemoveListener("player enter", OnPlayerEnter);
	}
	
	void OnPlayerEnter()
	{

	}

}
