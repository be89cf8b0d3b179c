/*
 * Lets the player drag a chess piece with the mouse and, on release, casts a ray along +Z from the
 * piece to find the hotspot under it. Dropping it on hotspot_A4 solves the puzzle: the piece is
 * parented there, the answer is shown, the chess action and tablet log entry are recorded and the
 * table zone is reported finished. Dropping it on hotspot_AX snaps the piece there with a short
 * red flash, and any other drop returns it to hotspot_A0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PuzzleChessDrag : MonoBehaviour 
{
	private Vector3 screenPoint;
	
	private Vector3 offset;
	
	private RaycastHit hit;
	
	private void OnMouseDown()
	{
		// The piece's screen depth is kept so OnMouseDrag can turn the mouse position back into a
		// world point on the same plane.
		screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
		offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
	}
	
	private void OnMouseUp()
	{
		CheckPlace();
	}
	
	private void OnMouseDrag()
	{
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint);
		
		// The piece follows the cursor at that depth, keeping the offset it was grabbed at.
		transform.position = curPosition + offset;
	}

	private void CheckPlace()
	{
		// A miss and a hit on any other collider both send the piece back to hotspot_A0.
		if (Physics.Raycast(transform.position, Vector3.forward, out hit)) 
    	{
			if(hit.collider.name == "hotspot_A4")
			{
				transform.parent = hit.collider.transform; // new parent, inherits position and parameters
				transform.position = hit.collider.transform.position; // set the new position
				StartCoroutine(ChangeDisplay("right"));
				TAMCXML.SetAction("chess_puzzle_solved");
				OnChessZZ("");
				Messenger<int>.Broadcast("tablet set log", 14);
				Messenger.Broadcast("tablet display glow");
				Messenger<string>.Broadcast("zzone check finished", "zzone_table");
			}
			else if(hit.collider.name == "hotspot_AX")
			{
				transform.parent = hit.collider.transform; // new parent, inherits position and parameters
				transform.position = hit.collider.transform.position; // set the new position
				StartCoroutine(ChangeDisplay("wrong"));
			}
			else
			{
				// Parenting first makes the piece move with the hotspot from then on.
				transform.parent = GameObject.Find("hotspot_A0").transform; // new parent, inherits position and parameters
				transform.position = GameObject.Find("hotspot_A0").transform.position; // set the new position
			}
		}
		else
		{
			transform.parent = GameObject.Find("hotspot_A0").transform; // new parent, inherits position and parameters
			transform.position = GameObject.Find("hotspot_A0").transform.position; // set the new position
		}
	}

	private IEnumerator ChangeDisplay(string type)
	{
		// The wrong case hides the red mark again after half a second; the right case leaves a4
		// shown and both question marks hidden.
		if(type == "wrong")
		{
			GameObject.Find("question_red").GetComponent<Renderer>().enabled = true;
			Messenger.Broadcast("pump handle sfx");
			yield return new WaitForSeconds(0.5f);
			GameObject.Find("question_red").GetComponent<Renderer>().enabled = false;
		}
		else if(type == "right")
		{
			GameObject.Find("a4").GetComponent<Renderer>().enabled = true;
			GameObject.Find("question_red").GetComponent<Renderer>().enabled = false;
			GameObject.Find("question_yellow").GetComponent<Renderer>().enabled = false;
			Messenger.Broadcast("solved sfx");
			yield return new WaitForSeconds(0.5f);
		}
	}
	
	void OnChessZZ(string itemName)
	{
		// OnChessZZ is called right after chess_puzzle_solved is set, so at that point only
		// lens_picked decides whether library_desk_done is recorded.
		if(TAMCXML.CheckAction("lens_picked") && TAMCXML.CheckAction("chess_puzzle_solved")) // chess ok and lens picked
			TAMCXML.SetAction("library_desk_done");
	}
}
