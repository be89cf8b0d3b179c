/*
 * Runs the hook. Touching the knife parents the knife to the hook. Touching any branch drops the
 * knife back to a fixed spot. Reaching the pointer while carrying something solves the puzzle
 * through PuzzlePecaljka on PuzzleManager, and the skip message calls the same finish.
 */
using UnityEngine;

public class PuzzlePecaljkaUdica: MonoBehaviour {

	void OnEnable(){
		Messenger.AddListener("skip gas_station_bridge_pecaljka_puzzle", OnFinished);
	}

	void OnDisable(){
		Messenger.RemoveListener("skip gas_station_bridge_pecaljka_puzzle", OnFinished);
	}

	void TouchABranch(){
		// Any child counts as carrying. The splash plays only when carrying, but the knife is
		// detached and reset on every branch hit.
		if(gameObject.transform.childCount > 0){
			Messenger.Broadcast("water splash sfx");
			if(GameObject.Find("water_splash")) GameObject.Find("water_splash").GetComponent<tk2dSpriteAnimator>().Play();
		}
		GameObject.Find("sprite_utility_knife").transform.parent = null;
		GameObject.Find("sprite_utility_knife").transform.position = new Vector3(-1.19f,0.25f,0);
	}

	void OnTriggerEnter(Collider col){
		if(col.name == "sprite_utility_knife") {
			col.transform.parent = transform;
			col.transform.localPosition = new Vector3(0.0f,0.0f,0.1f);
		}
		if(col.name == "branch1" || col.name == "branch2" || col.name == "branch3" || col.name == "branch4" || col.name == "branch5" || col.name == "branch6" || col.name == "branch7" || col.name == "branch8" || col.name == "branch9"){
			TouchABranch();
		}
		if(col.name == "pointer" && gameObject.transform.childCount > 0){
			// The collider is turned off first, so no later trigger can call OnFinished again.
			gameObject.GetComponent<Collider>().enabled = false;
			OnFinished();
			SpriteShow("pointer");
		}
	}

	void OnFinished(){
		GameObject.Find("PuzzleManager").GetComponent<PuzzlePecaljka>().OnPuzzleSolved();
	}

	public void SpriteHide(string spriteObj){
		GameObject.Find(spriteObj).GetComponent<SpriteMan>().HideTween(1,0);
	}
	
	public void SpriteShow(string spriteObj){
		GameObject.Find(spriteObj).GetComponent<SpriteMan>().ShowTween(0,1);
	}

}
