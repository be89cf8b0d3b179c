/*
 * Makes the raven appear at random intervals. Each cycle waits a random whole number of seconds
 * from 10 to 29, then shows and animates the sprite, plays its cry at the saved SFX volume and
 * schedules the next cycle. A 'raven fly' message also schedules a cycle.
 */
using UnityEngine;
using System.Collections;

public class RavenManager : MonoBehaviour
{	
	public int pauseIndex;
	
	void OnEnable ()
	{
		Messenger.AddListener("raven fly", OnRavenFly);	
	}

	void OnDisable ()
	{
		Messenger.RemoveListener("raven fly", OnRavenFly);	
	}
	
	void Start ()
	{
		OnRavenFly();
	}
		
	void OnRavenFly ()
	{
		pauseIndex = Random.Range(10, 30);
		StartCoroutine(Pause(pauseIndex, "RavenAnim"));
	}
	
	IEnumerator Pause (float _timeInterval, string afterPauseMethod)
	{
		yield return new WaitForSeconds(_timeInterval);
		StartCoroutine(afterPauseMethod);
	}	

	void RavenAnim ()
	{
		GetComponent<AudioSource>().volume = float.Parse(TAMCXML.GetPrefs("GameSFXVolume"));
		gameObject.GetComponent<Renderer>().enabled = true;
		gameObject.GetComponent<tk2dSpriteAnimator>().Play();
		GetComponent<Animation>().Play();
		GetComponent<AudioSource>().Play();
		OnRavenFly();
	}
}
