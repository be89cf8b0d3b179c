/*
 * Turns one arrow pad a step per click through faces 0 to 7, then swaps its sprite and tells the
 * manager which pad changed. The pad number comes from the last character of the object name, so
 * at face 7 pad "puzzle_sprite_03" wraps to face 0 and gets sprite
 * "drive_in_inside_fridge_puzzle_pad_03".
 */
using UnityEngine;

public class PuzzleArrowElementRotate : MonoBehaviour 
{

	public int arrow_face;

	void OnMouseDown()
	{
		arrow_face ++;
		if(arrow_face == 8)
		{
			arrow_face = 0;
		}
		
		string tempName = this.gameObject.name;
		
		string rotationString = "drive_in_inside_fridge_puzzle_pad_";
		this.gameObject.GetComponent<tk2dBaseSprite>().SetSprite (this.gameObject.GetComponent<tk2dSprite>().Collection, rotationString + arrow_face.ToString() + tempName.Substring(tempName.Length -1));		
		
		Messenger<int>.Broadcast ("check arrow", System.Convert.ToInt16(tempName.Substring(tempName.Length -1)));
		
		Messenger.Broadcast("click sfx");
	}
}
