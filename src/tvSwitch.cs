/*
 * Cycles a three-position TV switch on each click, moving the switch handle and the glitch sprites
 * to a fixed spot for each position. It then reports the position and the knob value to the TV
 * puzzle. Start sets position 1 without reporting.
 */
using UnityEngine;

public class TvSwitch : MonoBehaviour
{
	
	public int switchPosition;
	
	void Start()
	{
		switchPosition = 1;
		ChangeSwitchPosition();
		ChangeGlitchPosition();
	}
	
	//move glitches
	void OnMouseDown ()
	{
		Messenger.Broadcast("default sfx");
		switchPosition += 1;
		
		// Positions run 1, 2, 3 and back to 1.
		if (switchPosition > 3)
		{
			switchPosition = 1;
		}
		
		ChangeSwitchPosition();
		ChangeGlitchPosition();
		
		GameObject.Find("PuzzleManager").GetComponent<PuzzleTvManager>().CheckTvPuzzle(GameObject.Find("tv_knob").GetComponent<TvKnob>().rot, switchPosition);
	}
	
	private void ChangeSwitchPosition()
	{
		if (switchPosition == 1)
		{
			GameObject.Find("switch").transform.localPosition = new Vector3(-0.03f, 0f, -0.2f);
		}
		if (switchPosition == 2)
		{
			GameObject.Find("switch").transform.localPosition = new Vector3(0f, 0f, -0.2f);
		}
		if (switchPosition == 3)
		{
			GameObject.Find("switch").transform.localPosition = new Vector3(0.03f, 0f, -0.2f);
		}
	}
	
	private void ChangeGlitchPosition()
	{
		if (switchPosition == 1)
		{
			// Each position shifts the glitches horizontally: about 3.6 right, centred, or about
			// 3.6 left.
			GameObject.Find("glitches").transform.position = new Vector3(3.61f, 0f , 0.5f);
		}
		if (switchPosition == 2)
		{
			GameObject.Find("glitches").transform.position = new Vector3(0, 0f , 0.5f);
		}
		if (switchPosition == 3)
		{
			GameObject.Find("glitches").transform.position = new Vector3(-3.58f, 0f , 0.5f);
		}
	}
}
