/*
 * Broadcasts this object's name as "wheel mouse down" when it is left-clicked.
 */
using UnityEngine;

public class ActionWheelColliderScript : MonoBehaviour 
{
	void OnMouseDown() 
	{
		if (Input.GetMouseButtonDown(0))
		{
			Messenger<string>.Broadcast("wheel mouse down", this.gameObject.name);
		}
	}
}
