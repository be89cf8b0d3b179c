/*
 * Copies the public color onto a sibling 2D Toolkit sprite at start, and again whenever the two
 * differ, in the editor too, so animating the field recolors the sprite.
 */
using UnityEngine;

[ExecuteInEditMode]
public class tk2dAnimationAdapter : MonoBehaviour {
	
	public Color color = Color.white;
	private tk2dBaseSprite sprite;

	// Use this for initialization
	void Start ()
	{
		sprite = GetComponent<tk2dBaseSprite>();
		if (sprite != null) {
			sprite.color = color;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (sprite != null && sprite.color != color) {
			sprite.color = color;
		}
	}
}
