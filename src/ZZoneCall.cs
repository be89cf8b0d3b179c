/*
 * Hotspot that opens the close-up panel named by zzoneName: a click broadcasts "zzone show" with
 * this object, which ZZoneShow uses as the point the panel grows from and returns to. Hovering or
 * clicking first scans the panel once per opening, and if nothing is left to do the collider is
 * disabled and zzKilled stops any further opening.
 */
using UnityEngine;

public class ZZoneCall : MonoBehaviour {

	public string zzoneName;
	public string myAction;
	public string tmpName;
	public string tmpUnlocked;
	public bool activate;
	public string filepath;
	public string playerName;
	public bool isCheckedThisZone;
	public bool dontCheck;
	public bool zzKilled;


	void OnEnable () {
		isCheckedThisZone = false;
		Messenger<string>.AddListener ("action changed", OnZZoneCallCheck);
	}

	void OnDisable () {
		Messenger<string>.RemoveListener ("action changed", OnZZoneCallCheck);
	}

	void Start () {

		OnZZoneCallCheck (myAction);
	}

	void OnDrawGizmos(){
		Gizmos.color = new Color (1.0f, 1.0f, 0.0f, 0.5f);
		Gizmos.DrawCube (transform.position, GetComponent<Collider>().bounds.size);
	}
	
	void OnMouseDown () {
		if (GameObject.Find ("HintManager") != null) {
			GameObject.Find("HintManager").GetComponent<HintManager>().DestroyHintAnim();
		}
		OnItemCheckedFinished ();
		if (!zzKilled) {
			Messenger<string, GameObject>.Broadcast ("zzone show", zzoneName, gameObject);
		}
	}

	void OnMouseOver(){
		OnItemCheckedFinished ();
	}

	void OnMouseExit()
	{
		Messenger.Broadcast ("cursor default");
	}
	
	/// <summary>
	/// Unlike the exits, a satisfied myAction turns this hotspot off.
	/// </summary>
	void OnZZoneCallCheck(string callerAction){
		if (myAction == callerAction) {
			activate = TAMCXML.CheckAction (myAction);
			if (activate) {
				gameObject.transform.GetComponent<Collider>().enabled = false;
			}
		}
	}

	void OnItemCheckedFinished(){
		if (dontCheck == false) {
			// isCheckedThisZone limits the scan to once until ZZoneShow.OnZZoneClose or OnEnable
			// clears it. The panel counts as finished when no child is tagged "Item" or "popcorn"
			// and every "Hotspot" child has a non-empty action that TAMCXML.CheckAction accepts;
			// "Hotspot" children without a Hotspot component are ignored.
			if (isCheckedThisZone == false) {
				GameObject zzone = GameObject.Find (zzoneName);
				bool all = true;
				foreach (Transform child in zzone.transform) {

					if (child.tag.ToString () == "Item") {
						all = false;
					}
					if (child.tag.ToString () == "popcorn") {
						all = false;
					}

					if (child.tag.ToString () == "Hotspot") {
						if (child.GetComponent<Hotspot> () != null) {
							if (TAMCXML.CheckAction (child.GetComponent<Hotspot> ().myAction) == false || child.GetComponent<Hotspot> ().myAction == "") {
								all = false;
							}
						}
					}
				}


				if (all) {
					zzKilled = all;
					gameObject.transform.GetComponent<Collider>().enabled = false;
				} else {
					if (GameManager.playerDifficulty < 2) {
						Messenger.Broadcast ("cursor zoom");
					}
				}

				isCheckedThisZone = true;

			} else {
				if (GameManager.playerDifficulty < 2) {
					Messenger.Broadcast ("cursor zoom");
				}
			}

		} else {
			if (GameManager.playerDifficulty < 2) {
				Messenger.Broadcast ("cursor zoom");
			}
		}
	}
}
