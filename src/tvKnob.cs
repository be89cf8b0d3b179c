/*
 * Turns a TV knob by clicks, maps its value to the opacity of the noise and glitch sprites, and
 * reports the value to the TV puzzle. rot starts at 200, moves in steps of 10 between -200 and
 * 200, and wraps past either end. Opacity is |rot| / 255, so at 200 it is about 0.78 and the noise
 * clears toward rot 0.
 */
using UnityEngine;

public class TvKnob : MonoBehaviour
{
	
	public float rot;
	
	void Start()
	{
		rot = 200f;
		GameObject.Find("tv_noise2").GetComponent<tk2dBaseSprite>().color = new Color (255, 255, 255, Mathf.Abs (rot/255f));
		GameObject.Find("tv_glitch1").GetComponent<tk2dBaseSprite>().color = new Color (255, 255, 255, Mathf.Abs (rot/255f) + 20f);
		GameObject.Find("tv_glitch2").GetComponent<tk2dBaseSprite>().color = new Color (255, 255, 255, Mathf.Abs (rot/255f));
		GameObject.Find("tv_glitch3").GetComponent<tk2dBaseSprite>().color = new Color (255, 255, 255, Mathf.Abs (rot/255f) + 20f);
	}
	
	void OnMouseDown ()
	{
		Messenger.Broadcast("default sfx");
		Vector3 wantedPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        
		// A click left of the knob lowers rot and rotates it +10 degrees on z. From -200, a left
		// click gives -210, which wraps to 200.
		if (wantedPos.x < transform.position.x)
	        {
			rot -= 10;
										
			if (rot < -200f)
			{
				rot = 200f;
			}
				transform.Rotate(new Vector3(0,0,10));
	        }
      
		if (wantedPos.x > transform.position.x)
	        {
	    		rot += 10;
			
			if (rot > 200f)
			{
				rot = -200f;
			}
				transform.Rotate(new Vector3(0,0,-10));
	        }
		
		GameObject.Find("tv_noise2").GetComponent<tk2dBaseSprite>().color = new Color (255, 255, 255, Mathf.Abs (rot/255f));
		GameObject.Find("tv_glitch1").GetComponent<tk2dBaseSprite>().color = new Color (255, 255, 255, Mathf.Abs (rot/255f) + 0.2f);
		GameObject.Find("tv_glitch2").GetComponent<tk2dBaseSprite>().color = new Color (255, 255, 255, Mathf.Abs (rot/255f));
		GameObject.Find("tv_glitch3").GetComponent<tk2dBaseSprite>().color = new Color (255, 255, 255, Mathf.Abs (rot/255f) + 0.25f);
		
		// Passes the new value together with the switch's current position, so the puzzle sees
		// both controls.
		GameObject.Find("PuzzleManager").GetComponent<PuzzleTvManager>().CheckTvPuzzle(rot, GameObject.Find("switch_main1").GetComponent<TvSwitch>().switchPosition);
	}
}
