/*
 * Slides a clickable tile one grid step into a free neighbouring cell and tracks whether the tile
 * has reached its target cell. A click runs CrossCheck first, which probes the four sides with
 * short raycasts and updates the grid coordinates. The click then starts the Move animation and at
 * once calls PlaceCheck, which compares the coordinates with the target, tints the sprite and asks
 * the scrabble manager to re-check the whole puzzle.
 */
using UnityEngine;
using System.Collections;

public class MoveTile : MonoBehaviour 
{
	public string direction;
	public int currentX;
	public int currentY;
	public int finalX;
	public int finalY;
	public bool inPlace;
	
	// Use this for initialization
	void Start ()
	{
		inPlace = false;
	}

	void OnMouseDown()
	{
		CrossCheck();
		// The coroutine gets the direction as an argument, so setting the field to "neutral"
		// afterwards does not stop a slide that is already running.
		StartCoroutine(Move(direction));
		// PlaceCheck reads the coordinates that CrossCheck has already changed, so it runs before
		// the slide finishes.
		PlaceCheck();
		direction = "neutral";
	}

	void CrossCheck()
	{
		// A side counts as free when a 1-unit ray from the tile's centre hits no collider. Every
		// free side changes the coordinates, and direction keeps the last free side found.
		if (!Physics.Raycast(new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z), 
		                     new Vector3(0, -1, 0), 1))
		{
			// The ray that looks down the world y axis sets "up" and raises currentY, and Move
			// then shifts the tile toward negative y.
			direction = "up";
			currentY ++;
		}
		if (!Physics.Raycast(new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z), 
		                     new Vector3(0, 1, 0), 1))
		{
			direction = "down";
			currentY --;
		}
		if (!Physics.Raycast(new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z), 
		                     new Vector3(-1, 0, 0), 1))
		{
			direction = "left";
			currentX --;
		}
		if (!Physics.Raycast(new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z), 
		                     new Vector3(1, 0, 0), 1))
		{
			direction = "right";
			currentX ++;
		}

	}

	public IEnumerator Move(string dir)
	{
		int i = 0;
		
		if (dir == "down")
		{
			Messenger.Broadcast("fridge magnet rotate sfx");
			i = 1;
			// Ten steps of 0.1 move the tile exactly one unit, which matches the ray length used
			// to find the free cell.
			while (i <= 10)
			{
				yield return new WaitForSeconds(0.005f);
				float newpositionY = transform.position.y + 0.1f;
				transform.position = new Vector3(transform.position.x, newpositionY, transform.position.z);
				i++;
			}
		}
		if (dir == "up")
		{
			Messenger.Broadcast("fridge magnet rotate sfx");
			i = 1;
			while (i <= 10)
			{
				yield return new WaitForSeconds(0.005f);
				float newpositionY = transform.position.y - 0.1f;
				transform.position = new Vector3(transform.position.x, newpositionY, transform.position.z);
				i++;
			}
		}
		if (dir == "left")
		{
			Messenger.Broadcast("fridge magnet rotate sfx");
			i = 1;
			while (i <= 10)
			{
				yield return new WaitForSeconds(0.005f);
				float newpositionX = transform.position.x - 0.1f;
				transform.position = new Vector3(newpositionX, transform.position.y, transform.position.z);
				i++;
			}
		}
		if (dir == "right")
		{
			Messenger.Broadcast("fridge magnet rotate sfx");
			i = 1;
			while (i <= 10)
			{
				yield return new WaitForSeconds(0.005f);
				float newpositionX = transform.position.x + 0.1f;
				transform.position = new Vector3(newpositionX, transform.position.y, transform.position.z);
				i++;
			}
		}
		direction = "neutral";
	}

	public void PlaceCheck()
	{
		// Only tiles tagged "letter" can be in place; all other tiles always get the white tint.
		if (currentX == finalX && currentY == finalY && this.gameObject.tag == "letter")
		{
			inPlace = true;
			this.GetComponentInChildren<tk2dSprite>().color = Color.yellow;
			Messenger.Broadcast("default sfx");
		}
		else
		{
			inPlace = false;
			this.GetComponentInChildren<tk2dSprite>().color = Color.white;

		}
		GameObject.Find("PuzzleScrabbleManager").GetComponent<PuzzleScribbleManager>().CheckScribblePuzzle();
	}
}
