/*
 * Runs the wine rack puzzle, a 3x3 grid of bottles numbered 1 to 9, where pressing one flips it
 * and its up, down, left and right neighbours. Each bottle has three sprites: _a for state 2, _c
 * for state 0, and _b, which is shown briefly during a flip. The puzzle is solved once no bottle
 * is in state 2, which opens the secret passage.
 */
using UnityEngine;
using System.Collections;


public class PuzzleWineManager : MonoBehaviour
{
	string bottleNow;
	public int[] wineState;
	
	void Start ()
	{
		// Index 0 is unused padding so bottle numbers index directly, and its 0 never blocks the
		// win check. Bottles 1 to 9 start as 2,2,2 / 0,2,0 / 2,2,2.
		wineState = new int[]{0,2,2,2,0,2,0,2,2,2};
	}
	
	void OnEnable ()
	{
		Messenger<string>.AddListener("on push bottle", OnPushBottle);		
	}

	void OnDisable ()
	{
		Messenger<string>.RemoveListener("on push bottle", OnPushBottle);
	}	
	
	
	void OnPushBottle (string bottleName)
	{
		// Names are expected in the form 'wine_bottle<digit>_<letter>'; dropping the last two
		// characters leaves, for example, 'wine_bottle5'.
		bottleNow = bottleName.Substring (0, bottleName.Length - 2);
		string spriteLetter = bottleName[bottleName.Length - 1].ToString();
		StartCoroutine(ShowThird(spriteLetter));
	}
	
	void FlipBottle (int bottleNumber)
	{
		if (wineState[bottleNumber] == 2)
		{
			GameObject.Find("wine_bottle" + bottleNumber + "_a").GetComponent<Renderer>().enabled = false;
			wineState[bottleNumber] = 0;
		}
		else
		{
			GameObject.Find("wine_bottle" + bottleNumber + "_c").GetComponent<Renderer>().enabled = false;
			wineState[bottleNumber] = 2;
		}
	}
	
	public IEnumerator ShowThird(string stateBottle)
	{
		char lastDigit = bottleNow[bottleNow.Length-1];
		// Only the last character is read, so bottle numbers must be single digits.
		int bottleNumber = System.Convert.ToInt16(lastDigit.ToString());
		
		changeToB (bottleNow);
		FlipBottle(bottleNumber);
		// Neighbour rules on the grid 1-2-3 / 4-5-6 / 7-8-9: pressing 5 flips 5, 2, 6, 4 and 8,
		// while pressing 3 flips only 3, 2 and 6, because 3 % 3 is 0 and 3 is not above 3.
		if (bottleNumber > 3) { changeToB ("wine_bottle" + (bottleNumber-3)); FlipBottle (bottleNumber-3); }
		if (bottleNumber < 9 && (bottleNumber % 3) > 0) { changeToB ("wine_bottle" + (bottleNumber+1)); FlipBottle (bottleNumber+1); }
		if (bottleNumber > 1 && bottleNumber % 3 != 1) { FlipBottle (bottleNumber-1); changeToB ("wine_bottle" + (bottleNumber-1)); }
		if (bottleNumber < 7) { changeToB ("wine_bottle" + (bottleNumber+3)); FlipBottle (bottleNumber+3); }

		// All bottles are locked during the flip, so no press can land mid-change.
		for (int i = 1; i < 10; i++)
		{	
			GameObject.Find("wine_bottle"+i+"_a").GetComponent<Collider>().enabled = false;
			GameObject.Find("wine_bottle"+i+"_c").GetComponent<Collider>().enabled = false;
		}
		
		yield return new WaitForSeconds(0.1f);
		
		finishChange();
		
		for (int i = 1; i < 10; i++)
		{	
			GameObject.Find("wine_bottle"+i+"_a").GetComponent<Collider>().enabled = GameObject.Find("wine_bottle"+i+"_a").GetComponent<Renderer>().enabled;
			GameObject.Find("wine_bottle"+i+"_c").GetComponent<Collider>().enabled = GameObject.Find("wine_bottle"+i+"_c").GetComponent<Renderer>().enabled;
		}
		
		bool bottleLeftInState2 = false;
		
		foreach (int state in wineState)
		{
			if (state == 2)
			{
				bottleLeftInState2 = true;
				break;
			}
		}
		
		if (!bottleLeftInState2)
		{
			TAMCXML.SetAction("solve_wine_puzzle");
			TAMCXML.SetAvailable("activate_passage");
			Messenger.Broadcast("zzone close");
			GameObject.Find("secret_door_anim").GetComponent<Renderer>().enabled = true;
			GameObject.Find("secret_door_anim").GetComponent<tk2dSpriteAnimator>().Play("mansion_secret_door");
			Messenger.Broadcast("activate passage sfx");
		}
	}
	
	void changeToB (string nameOfBottle)
	{
		GameObject.Find(nameOfBottle + "_b").GetComponent<Renderer>().enabled = true;
	}
	
	void finishChange()
	{
		for (int i = 1; i < 10; i++)
		{
			GameObject.Find("wine_bottle" + i + "_b").GetComponent<Renderer>().enabled = false;
			if (wineState[i] == 2)
			{
				GameObject.Find("wine_bottle" + i + "_a").GetComponent<Renderer>().enabled = true;
				GameObject.Find("wine_bottle" + i + "_a").GetComponent<Collider>().enabled = true;
			}
			else
			{
				GameObject.Find("wine_bottle" + i + "_c").GetComponent<Renderer>().enabled = true;
				GameObject.Find("wine_bottle" + i + "_c").GetComponent<Collider>().enabled = true;
			}
		}
	}
}
