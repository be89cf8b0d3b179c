/*
 * Each clickable map location reads its saved state, both at Start and on "update xml states"
 * events, and then broadcasts "update map". Hovering shows or hides its tooltip. Clicking stops
 * the discover particle, clears the hint path and, only when the location is unlocked, requests
 * travel there from the map's current location.
 */
using UnityEngine;

public class MapLocationManager : MonoBehaviour {
	
	public enum State {
		invisible,
		locked,
		unlocked,
		current
	};
	
	public string mapLocation;
	public State locationState;
	
	void OnEnable() {
		Messenger<string>.AddListener ("update xml states", LoadXMLState);
	}
	
	void OnDisable() {
		Messenger<string>.RemoveListener ("update xml states", LoadXMLState);
	}
	
	// Use this for initialization
	void Start () {
		LoadXMLStateStart ();
	}
	
	void LoadXMLState (string locationName) {
		// An empty name refreshes every location, while a name refreshes only the location that
		// matches it.
		if (mapLocation == locationName || locationName == "") {
			// Any state string not matched below, null included, leaves the location invisible;
			// for example "locked" gives State.locked.
			locationState = State.invisible;
			string stats = TAMCXML.GetLocationState (mapLocation);
			if (stats == "current") {
				locationState = State.current;
			} if (stats == "invisible") {
				locationState = State.invisible;
			} if (stats == "locked") {
				locationState = State.locked;
			} if (stats == "unlocked") {
				locationState = State.unlocked;
			}
			Messenger<string>.Broadcast ("update map", mapLocation);
		}
	}
	
	/// <summary>
	/// Same mapping as LoadXMLState, with no name filter.
	/// </summary>
	void LoadXMLStateStart () {
		locationState = State.invisible;
		string stats = TAMCXML.GetLocationState (mapLocation);
		if (stats == "current") {
			locationState = State.current;
		} if (stats == "invisible") {
			locationState = State.invisible;
		} if (stats == "locked") {
			locationState = State.locked;
		} if (stats == "unlocked") {
			locationState = State.unlocked;
		}
		Messenger<string>.Broadcast ("update map", mapLocation);
	}
	
	void OnMouseDown () {
		GameObject.Find ("map_discover_particle").GetComponent<ParticleSystem>().Stop();
		HintManager.hintPath = new System.Collections.Generic.List<string>();
		// The request carries the destination and then the current location, read from the
		// MapManager on the object named "Map".
		if (locationState == State.unlocked) {
			Messenger<string, string>.Broadcast ("set location", mapLocation, GameObject.Find ("Map").GetComponent<MapManager>().currentMapLocation);
		}
	}
	
	void OnMouseEnter () {
		Messenger<string>.Broadcast ("show map tooltip", mapLocation);
	}
	
	void OnMouseExit () {
		Messenger<string>.Broadcast ("hide map tooltip", mapLocation);
	}
}
