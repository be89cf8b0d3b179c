/*
 * Shows a tooltip and its text while the pointer is over one of three tablet buttons, and hides
 * them when the pointer leaves. This object's name decides which pair is used.
 */
using UnityEngine;

public class TabletButtonTooltip : MonoBehaviour {

	void OnMouseEnter (){
		// Names other than the three listed do nothing. GameObject.Find only returns active
		// objects, so the tooltips must stay active and only their renderers are switched.
		if (this.gameObject.name == "log_button") {
			GameObject.Find("log_tooltip").GetComponent<Renderer>().enabled = true;
			GameObject.Find("log_tooltip_text").GetComponent<Renderer>().enabled = true;
		}

		if (this.gameObject.name == "crew_button") {
			GameObject.Find("crew_tooltip").GetComponent<Renderer>().enabled = true;
			GameObject.Find("crew_tooltip_text").GetComponent<Renderer>().enabled = true;
		}

		if (this.gameObject.name == "objectives_button") {
			GameObject.Find("objectives_tooltip").GetComponent<Renderer>().enabled = true;
			GameObject.Find("objectives_tooltip_text").GetComponent<Renderer>().enabled = true;
		}
    }

    /// <summary>
    /// Mirrors OnMouseEnter with the renderers turned off.
    /// </summary>
    void OnMouseExit(){
		if (this.gameObject.name == "log_button") {
			GameObject.Find("log_tooltip").GetComponent<Renderer>().enabled = false;
			GameObject.Find("log_tooltip_text").GetComponent<Renderer>().enabled = false;
		}

		if (this.gameObject.name == "crew_button") {
			GameObject.Find("crew_tooltip").GetComponent<Renderer>().enabled = false;
			GameObject.Find("crew_tooltip_text").GetComponent<Renderer>().enabled = false;
		}
		
		if (this.gameObject.name == "objectives_button") {
			GameObject.Find("objectives_tooltip").GetComponent<Renderer>().enabled = false;
			GameObject.Find("objectives_tooltip_text").GetComponent<Renderer>().enabled = false;
		}
    }
}
