/*
 * Waits pauseTime seconds after the scene starts, then loads sceneToLoad; the coroutine is started
 * by its name.
 */
using UnityEngine;
using System.Collections;

public class NorsatroSplashManager : MonoBehaviour 
{
	public string sceneToLoad;
	public float pauseTime;

	// Use this for initialization
	void Start () 
	{
		StartCoroutine("EndSplash");
	}

	IEnumerator EndSplash()
	{
		// Wait for a set amount of time before going to the next scene
		yield return new WaitForSeconds(pauseTime);
		Application.LoadLevel(sceneToLoad);
	}
}
