/*
 * Runs a given coroutine on this host and destroys the host GameObject once it finishes; callers
 * can yield the returned Coroutine.
 */
using UnityEngine;
using System.Collections;

public class CoroutinerInstance : MonoBehaviour {

	public Coroutine ProcessWork (IEnumerator iterationResult){
		return StartCoroutine(DestroyWhenComplete(iterationResult));
		
	}
	
	public IEnumerator DestroyWhenComplete (IEnumerator iterationResult) {
		yield return StartCoroutine(iterationResult);
		
		Destroy(gameObject);
	}
}
