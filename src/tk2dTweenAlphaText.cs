/*
 * Runs the same linear alpha fade as the sprite version, but on a sibling 2D Toolkit text mesh.
 * When startLoop is set, the fade starts once from Start instead of waiting for a TweenAlphaStart
 * call.
 */
using UnityEngine;

public class tk2dTweenAlphaText : MonoBehaviour
{
	
	public Color color = Color.white;
	private tk2dTextMesh textMesh;
	
	public float fromValue;
	public float toValue;
	public float tweenTime;
	
	public bool startLoop;
		
	void Start()
	{
		textMesh = GetComponent<tk2dTextMesh>();
		textMesh.color = color;
		
		if(startLoop)
		{
			TweenAlphaStart();
		}
	}
	
	void Update()
	{
		textMesh = GetComponent<tk2dTextMesh>();
		textMesh.color = color;
	}
	
	public void TweenAlphaStart()
	{
		iTween.ValueTo (gameObject, iTween.Hash ("from", fromValue, "to", toValue, "onupdatetarget", gameObject, "onupdate", "UpdateFromValue", "time", tweenTime, "easetype", iTween.EaseType.linear));
	}
	
	public void UpdateFromValue (float newValue)
	{
		toValue = newValue;
		color.a = toValue;
		textMesh.color = color;
		
	}
}
