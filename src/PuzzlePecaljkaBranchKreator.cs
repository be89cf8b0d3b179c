/*
 * Spawns floating branches at this object's position: a looping coroutine broadcasts create branch
 * after each wait, and the listener instantiates one prefab picked at random from branches.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PuzzlePecaljkaBranchKreator: MonoBehaviour {

	public int maxBranchRandom;
	public GameObject[] branches;
	public int randomTime;
	public int randomBranch;

	void OnEnable(){
		Messenger.AddListener("create branch", OnCreateBranch);
	}

	void OnDisable(){
		Messenger.RemoveListener("create branch", OnCreateBranch);
	}
	
	void Start(){
		StartCoroutine("Pause");
	}

	void OnCreateBranch(){
		// Integer Range excludes its upper bound, so with maxBranchRandom 3 this yields 0, 1 or 2;
		// maxBranchRandom must not exceed branches.Length.
		randomBranch = UnityEngine.Random.Range(0, maxBranchRandom);
		Instantiate(branches[randomBranch], new Vector3(transform.position.x, transform.position.y, transform.position.z), Quaternion.identity);
	}

	IEnumerator Pause(){
		while (true) {
			// Integer Range excludes its maximum, so this always yields 1 and a branch appears
			// once per second.
			randomTime = UnityEngine.Random.Range(1, 2);
			yield return new WaitForSeconds(randomTime);
			Messenger.Broadcast("create branch");
		}
	}
}
