/*
 * Each click while the magnet puzzle is unsolved advances this magnet one step, turns it -45
 * degrees and asks the manager to check the solution.
 */
using UnityEngine;

public class PuzzleMagnetRotate : MonoBehaviour
{
    private void OnMouseDown()
	{
		if (TAMCXML.CheckAction("puzzle_magnets") == false)
		{
			number_magnet_rotation ++;
			this.gameObject.transform.Rotate(0, 0, -45);
			// Going from 7 to 8 wraps to 0, and eight turns of -45 degrees make -360, so the
			// counter matches the transform again.
			if (number_magnet_rotation > 7)
			{
				//Rotatable only between 0-7 value, but with current magnets orientation
				number_magnet_rotation = 0;
			}
			if (number_magnet_rotation < 0)
            {
				number_magnet_rotation = 7;
            }
			Messenger.Broadcast("check magnet");
			Messenger.Broadcast("fridge magnet rotate sfx");
		}
	}

	public int number_magnet_rotation;
	
}
