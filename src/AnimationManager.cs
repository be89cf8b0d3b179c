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

	void Update()
	{
		// Every frame the animation is idle starts another delayed play.
		if (!gameObject.GetComponent<tk2dSpriteAnimator>().IsPlaying(animationName))
		{
			randomTime = Random.Range(randomMin, randomMax);

			StartCoroutine("PlayAnimation", randomTime);
		}
	}

	IEnumerator PlayAnimation(float randomTime)
	{
		yield return new WaitForSeconds(randomTime);
		gameObject.GetComponent<Renderer>().enabled = true;
		gameObject.GetComponent<tk2dSpriteAnimator>().Play(animationName);
	}
}
