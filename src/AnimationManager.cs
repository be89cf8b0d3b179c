/*
 * Whenever a tk2d animation is not playing, enables the renderer and replays it after a random
 * delay between randomMin and randomMax seconds.
 */
using UnityEngine;
using System.Collections;

public class AnimationManager : MonoBehaviour 
{
	public float randomMin;
	public float randomMax;
	public float randomTime;

	public string animationName;

	bool isWaiting;

	void Update()
	{
		// An idle animation starts one delayed play; none other starts until that one has played.
		if (!gameObject.GetComponent<tk2dSpriteAnimator>().IsPlaying(animationName) && !isWaiting)
		{
			randomTime = Random.Range(randomMin, randomMax);

			isWaiting = true;
			StartCoroutine("PlayAnimation", randomTime);
		}
	}

	// Coroutines stop when the object is deactivated, so the next enable starts a new delayed play.
	void OnDisable()
	{
		isWaiting = false;
	}

	IEnumerator PlayAnimation(float randomTime)
	{
		yield return new WaitForSeconds(randomTime);
		gameObject.GetComponent<Renderer>().enabled = true;
		gameObject.GetComponent<tk2dSpriteAnimator>().Play(animationName);
		isWaiting = false;
	}
}
