/*
 * Fades the attached sprite in from 0 to 0.7 on start. FadeOut reverses this, and Pause starts a
 * coroutine by name after a delay.
 */
using UnityEngine;
using System.Collections;

public class NavigationBackGradient : MonoBehaviour 
{
	void Start () 
	{
		FadeIn();
	}

	void FadeIn()
	{
		GetComponent<SpriteMan>().ShowTween(0f, 0.7f);
	}

	void FadeOut()
	{
		GetComponent<SpriteMan>().HideTween(0.7f, 0f);
	}

	IEnumerator Pause(float _timeInterval, string afterPauseMethod)
	{
		yield return new WaitForSeconds(_timeInterval);
		StartCoroutine(afterPauseMethod);
	}
}
