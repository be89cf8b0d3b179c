/*
 * Solves the notes puzzle by hovering. Each pointer entry draws one more stroke and advances the
 * frequency sprite's frame. The third entry records notepad_write, makes frequency_find available,
 * sets tablet log 5 and reports zzone_notes finished. isSolved then stops later hovers from
 * repeating any of this.
 */
using UnityEngine;

public class PuzzlePen: MonoBehaviour {
	public tk2dSpriteAnimator frequency;
	public int drawCounter;
	public bool startPuzzle;
	public bool isSolved;

	void OnEnable(){
		Messenger.AddListener("start pen puzzle", OnPuzzleStart);
	}

	void OnDisable(){
		Messenger.RemoveListener("start pen puzzle", OnPuzzleStart);
	}

	void Start(){
		startPuzzle = true;
		drawCounter = 0;
		isSolved = false;
	}


	void OnMouseEnter(){
		Messenger.Broadcast("cursor puzzle notes"); //change cursor
		if(!isSolved){
			// Traced from Start: entries raise drawCounter to 1, 2, 3, showing frames 2, 3, 4, and
			// the third entry also passes the >= 3 check below.
			if(startPuzzle && drawCounter <= 3){
				drawCounter++;
				Messenger.Broadcast("pen draw sfx");
			}

			if(drawCounter == 0){
				ShowFrequency(1);
			}
			if(drawCounter == 1){
				ShowFrequency(2);
			}
			if(drawCounter == 2){
				ShowFrequency(3);
			}
			if(drawCounter == 3){
				ShowFrequency(4);
			}
			if(drawCounter >= 3){
				TAMCXML.SetAction("notepad_write");
				TAMCXML.SetAvailable("frequency_find");
				Messenger.Broadcast("cursor default");
				ShowFrequency(4);
				Messenger.Broadcast("puzzle solved");
				Messenger.Broadcast("tablet display glow"); //change color of frequency log from blue to orange
				Messenger<int>.Broadcast("tablet set log", 5); //activate log #5
				isSolved = true;
				Messenger<string>.Broadcast("zzone check finished", "zzone_notes");
			}
		}
	}

	void OnMouseExit(){
		Messenger.Broadcast("cursor default"); //change cursor to normal
	}

	void ShowFrequency(int frame){
		frequency.SetFrame(frame);
	}

	void OnPuzzleStart(){
		startPuzzle = true;
	}
}
