/*
 * Fades a sibling 2D Toolkit sprite when TweenAlphaStart runs a linear iTween value tween from
 * fromValue to toValue over tweenTime seconds. iTween calls UpdateFromValue by name on each step,
 * which sets the alpha of color, and Update reapplies color every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class tk2DTweenAlpha : MonoBehaviour
{
	
	public Color color = Color.white;
	private tk2dBaseSprite sprite;
	
	public float fromValue;
	public float toValue;
	public float tweenTime;
	
	void Start()
	{
		sprite = GetComponent<tk2dBaseSprite>();
		sprite.color = color;
	}
	
	void Update()
	{
		sprite = GetComponent<tk2dBaseSprite>();
		sprite.color = color;
	}
	
	public void TweenAlphaStart()
	{
		iTween.ValueTo (gameObject, iTween.Hash ("from", fromValue, "to", toValue, "onupdatetarget", gameObject, "onupdate", "UpdateFromValue", "time", tweenTime, "easetype", iTween.EaseType.linear));
	}
	
	public void UpdateFromValue (float newValue)
	{
		toValue = newValue;
		color.a = toValue;
		sprite.color = color;
	}
}
