/*
 * Drives the black fade overlay: FadeOut shows the object named fade_out_black and FadeIn hides
 * fade_in_black, both found by name with GameObject.Find. On mobile platforms, Start also shows a
 * loading panel child.
 */
using UnityEngine;
using System.Collections;

public class CrossFade : MonoBehaviour {
	
	void Start () {
		if (Application.isMobilePlatform){
			transform.Find("loading_panel").gameObject.SetActive(true);
		}
	}
	
	public void FadeOut () {
		SpriteShow("fade_out_black");
	}
	
	public void FadeIn () {
		SpriteHide("fade_in_black");
	}
	
	IEnumerator Pause (float _timeInterval, string afterPauseMethod) {
		
		yield return new WaitForSeconds(_timeInterval);
		StartCoroutine(afterPauseMethod);
		
	}
	
	public void SpriteHide (string spriteObj) {
		GameObject.Find(spriteObj).GetComponent<SpriteMan>().HideTween(1,0);
		
	}
	
	public void SpriteShow (string spriteObj) {
		GameObject.Find(spriteObj).GetComponent<SpriteMan>().ShowTween(0,1);
	}
}
