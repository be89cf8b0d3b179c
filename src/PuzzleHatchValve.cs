/*
 * Clicking the valve broadcasts its object name as "on rotate valve", and the hatch manager uses
 * that name to pick a counter.
 */
using UnityEngine;
/// <summary>
/// Small part of a puzzle, this passes the value of the clicked valve
/// </summary>
public class PuzzleHatchValve : MonoBehaviour {

	void OnMouseDown()
	{// passes the name of the object

	
		Messenger<string>.Broadcast ("on rotate valve", gameObject.name);
	
	}
	
}
