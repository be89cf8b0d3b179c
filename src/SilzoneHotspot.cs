/*
 * Clickable hotspot that opens the silhouette puzzle named siluetToCall. Once silAction is
 * recorded and the puzzle is unsolved, it is enabled, tagged hintable and, unless isSHO, shows an
 * animated marker; this is checked at start and on every siluet check message. It is turned off
 * when its puzzle is reported solved, and back on when the puzzle is closed unsolved.
 */
using UnityEngine;

public class SilzoneHotspot : MonoBehaviour {
	
	public GameObject silzoneMarker;
	public string siluetToCall;
	public string silAction;
	public bool isSHO;
	
	void OnEnable () {
		Messenger<string>.AddListener("siluet solved hotspot disable", OnSiluetHotspotDisable);
		Messenger<string>.AddListener("siluet close", OnSilMarkerShow);
		Messenger.AddListener("siluet check", CheckSiluetZone);
	}	
	void OnDisable () {
		Messenger<string>.RemoveListener("siluet solved hotspot disable", OnSiluetHotspotDisable);
		Messenger<string>.RemoveListener("siluet close", OnSilMarkerShow);
		Messenger.RemoveListener("siluet check", CheckSiluetZone);
	}		
    void Start () {
		// An already solved puzzle leaves the hotspot unclickable from the start.
		if (TAMCXML.CheckAction(siluetToCall))
		{
			gameObject.GetComponent<Collider>().enabled = false;
		}
		else
		{
			CheckSiluetZone ();
		}
	}
	
	void CheckSiluetZone()
	{
		if ((TAMCXML.CheckAction(silAction)) && (!TAMCXML.CheckAction(siluetToCall))) 
		{
			if (!isSHO)
			{
				silzoneMarker.SetActive(true);
				silzoneMarker.GetComponent<tk2dSpriteAnimator>().Play("silzone_marker_anim");
			}
			gameObject.tag = "hintableobject";
			gameObject.GetComponent<Collider>().enabled = true;
		}
	}
	
	void OnMouseDown()
	{
		Messenger<string>.Broadcast("siluet show", siluetToCall);
		
			if (Application.loadedLevelName == "drivein_airstream_boxes_sho")		{
				if(!TAMCXML.CheckAction("tutorial12")) {
					Messenger<int>.Broadcast("show tutorial", 12);
				}
			}
			// Clicking removes any leftover tutorial object once tutorial 13 has been recorded.
			if (TAMCXML.CheckAction("tutorial13")&&GameObject.Find("tutorial"))  {
				Destroy(GameObject.Find("tutorial"));

			}
	}
	
	void OnSiluetHotspotDisable(string hotspotName)
	{
		if (siluetToCall == hotspotName)
		{
			gameObject.GetComponent<Collider>().enabled = false;
			// silzoneMarker must be assigned even when isSHO is set, because it is hidden here
			// unconditionally.
			silzoneMarker.SetActive(false);
		}
	}
	
	void OnSilMarkerShow(string silhide)
	{
		// A closed puzzle re-arms its hotspot only while unsolved; after solving, the recorded
		// action keeps it off.
		if ((!TAMCXML.CheckAction(siluetToCall)) && (siluetToCall == silhide))
		{
			if (!isSHO)
			{
				silzoneMarker.SetActive(true);
				silzoneMarker.GetComponent<tk2dSpriteAnimator>().Play("silzone_marker_anim");
			}
			gameObject.GetComponent<Collider>().enabled = true;
			gameObject.tag = "hintableobject";
		}
	}
}
