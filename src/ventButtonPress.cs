/*
 * Handles a ventilator keypad digit. A press animates the key only when the passage is active, the
 * chloroform is set and the ventilator is not yet on, and digit 6 then switches the ventilator on.
 * Each unmet condition shows its own comment instead, checked from the outermost: ventilator
 * already on, passage inactive, chloroform not set.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class VentButtonPress : MonoBehaviour
{
	
	public int digit;
	
	void OnMouseDown()
	{
		if (TAMCXML.CheckAction ("activate_ventilator") == false)
		{
			if (TAMCXML.CheckAction("activate_passage"))
			{
				if (TAMCXML.CheckAction("set_chloroform_ventilator"))
				{
					StartCoroutine(PressButton(digit));
					
					// Only digit 6 records activate_ventilator, opens mansion_lab and starts the
					// monitor fall; other digits animate and report that nothing happens.
					if (digit == 6)
					{
						TAMCXML.SetAction("activate_ventilator");
						Messenger.Broadcast("activate ventilator sfx");
						TAMCXML.SetSceneAvailable("mansion_lab");
						StartCoroutine(DisableGravy());
					}
					else
					{
						GameObject.Find("SceneManager").GetComponent<CommentManager>().DisplayComment("nothing_happens", 2);
					}
				}
				else
				{
					GameObject.Find("SceneManager").GetComponent<CommentManager>().DisplayComment("vent_not_set", 2);
				}
			}
			else
			{
				GameObject.Find("SceneManager").GetComponent<CommentManager>().DisplayComment("give_up_presence", 2);
			}
		}
		else
		{
			GameObject.Find("SceneManager").GetComponent<CommentManager>().DisplayComment("vent_set", 2);
		}
	}
	
	IEnumerator PressButton (int pressedDigit)
	{
		// Object names are built from the digit, so digit 6 uses number06 and number06_press. The
		// collider stays off for 0.25 seconds to block repeat presses while the pressed sprite
		// shows.
		GameObject.Find("number0" + pressedDigit.ToString()).GetComponent<Collider>().enabled = false;
		yield return new WaitForSeconds(0.05f);
		GameObject.Find("number0" + pressedDigit.ToString()).GetComponent<Renderer>().enabled = false;
		GameObject.Find("number0" + pressedDigit.ToString() + "_press").GetComponent<Renderer>().enabled = true;
		yield return new WaitForSeconds(0.2f);
		GameObject.Find("number0" + pressedDigit.ToString()).GetComponent<Renderer>().enabled = true;
		GameObject.Find("number0" + pressedDigit.ToString() + "_press").GetComponent<Renderer>().enabled = false;
		GameObject.Find("number0" + pressedDigit.ToString()).GetComponent<Collider>().enabled = true;
	}
	
	IEnumerator DisableGravy()
	{
		//disable menu button
		Messenger.Broadcast("disable menu button");
		
		// The menu button stays disabled for the three seconds the fall animation is shown, then
		// is enabled again.
		GameObject.Find("mansion_gravy_monitor_fall").GetComponent<Renderer>().enabled = true;
		GameObject.Find("mansion_gravy_monitor_fall").GetComponent<tk2dSpriteAnimator>().Play("gravy_fall");
		Messenger<string, int>.Broadcast("objective", "objectives_dialog_solved", 28);
		yield return new WaitForSeconds(3f);
		GameObject.Find("mansion_gravy_monitor_fall").GetComponent<Renderer>().enabled = false;
		
		//enable menu button
		Messenger.Broadcast("enable menu button");
	}
}
