/*
 * Moves the slingshot along a looping path and fires it on click. A shot counts as a hit only if
 * the slingshot is near the lock once the firing animation has played. A hit opens the cabin lock
 * and tells PuzzleSlingshotManager the puzzle is solved.
 */
using UnityEngine;
using System.Collections;

public class PuzzleSlingshot : MonoBehaviour {

	public bool slingshotFired;
	
	// Use this for initialization
	void Start () {
		OnSlingshotMove();
	}
	
	// Update is called once per frame
	void Update () {
		// Clears the fired flag whenever the firing animation is not playing, so the next shot is
		// judged fresh.
		if(!gameObject.GetComponent<tk2dSpriteAnimator>().IsPlaying("slingshot")){
			slingshotFired = false;
		}
	}
	
	void OnEnable(){
		Messenger.AddListener("hit goal", Hit);
	}
	
	void OnDisable(){
		Messenger.RemoveListener("hit goal", Hit);
	}
	
	public void OnSlingshotMove(){
		iTween.MoveTo(gameObject, iTween.Hash("path", iTweenPath.GetPath ("slingshot path"), "speed", 1f, "looptype", "loop", "easetype", iTween.EaseType.linear));
	}
	
	void OnMouseDown () {
        Messenger.Broadcast("slingshot aim shoot");
		StartCoroutine(ResetSlingshot());
	}
	
	void Hit(){
		gameObject.GetComponent<Collider>().enabled = false;
		StartCoroutine(OpenLatch());
		GameObject.Find("PuzzleManager").GetComponent<PuzzleSlingshotManager>().OnPuzzleSolved();
	}
	
	IEnumerator OpenLatch(){
		yield return new WaitForSeconds(.3f);
        Messenger.Broadcast("unlock library sfx");
		GameObject.Find("cabin_lock").GetComponent<tk2dSpriteAnimator>().Play("cabin_brava");
	}
	
	/// <summary>
	/// The collider stays off for the whole 1.5-second shot, so clicks cannot stack, and stays off
	/// once the puzzle is solved. The hit window is x between -0.25 and 0.15 and y between -0.25
	/// and 0.25, both exclusive. At (0.1, 0.2) the shot hits; at (0.2, 0) it misses.
	/// </summary>
	IEnumerator ResetSlingshot(){
		gameObject.GetComponent<Collider>().enabled = false;
		yield return new WaitForSeconds(.7f);
		gameObject.GetComponent<tk2dSpriteAnimator>().Play("slingshot");
		yield return new WaitForSeconds(.5f);
		
        Messenger.Broadcast("default sfx");
		if(!slingshotFired){
			if(gameObject.transform.position.x > -.25f && gameObject.transform.position.x < .15f && gameObject.transform.position.y > -.25f && gameObject.transform.position.y < .25f){
				Hit();
			}
			
			slingshotFired = true;
		}
		yield return new WaitForSeconds(.3f);
		gameObject.GetComponent<Collider>().enabled = !TAMCXML.CheckAction("slingshot_puzzle_solved");
		gameObject.GetComponent<tk2dSpriteAnimator>().StopAndResetFrame();
	}
}
