/*
 * Sends branchToMove along the named iTween path at constant speed 0.2, starting in Start and
 * looping forever.
 */
using UnityEngine;

public class PuzzlePecaljkaGrana: MonoBehaviour {

	public GameObject branchToMove;
	public string pathToMove;

	void Start(){
		MoveAlongPath();
	}

	void MoveAlongPath(){
		iTween.MoveTo(branchToMove, iTween.Hash("path", iTweenPath.GetPath(pathToMove), "speed" , .2f, "looptype", "loop", "easetype", iTween.EaseType.linear));
	}

}
