/*
 * Fades its own sprite by looking itself up by name with GameObject.Find: Start and FadeOut call
 * ShowTween(0, 0.7), and FadeIn calls HideTween(0.7, 0).
 */
using UnityEngine;
using System.Collections;

public class CommentBox : MonoBehaviour {

	void Start () {
		FadeOut ();
	}
	
	public void FadeOut () {
		SpriteShow(gameObject.name);
	}
	
	public void FadeIn () {
		SpriteHide(gameObject.name);
	}
	
	IEnumerator Pause (float _timeInterval, string afterPauseMethod) {
		
		yield return new WaitForSeconds(_timeInterval);
		// Starts the named coroutine method on this component once the delay ends.
		StartCoroutine(afterPauseMethod);
		
	}
	
	public void SpriteHide (string spriteObj) {
		GameObject.Find(spriteObj).GetComponent<SpriteMan>().HideTween(0.7f,0);
		
	}
	
	public void SpriteShow (string spriteObj) {
		GameObject.Find(spriteObj).GetComponent<SpriteMan>().ShowTween(0,0.7f);
	}
}
