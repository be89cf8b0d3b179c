/*
 * Drives the world map of eight areas by reacting to named messages that show or hide it,
 * discover, unlock or travel to an area, redraw it, and show tooltips. Each area has a teleport
 * object whose MapLocationManager locationState (invisible, locked, unlocked or current) UpdateMap
 * turns into cloud, lock and pin visuals, while lasting states are written as strings through
 * TAMCXML.SaveLocationState. The usual chain is: save a state, broadcast "update xml states" with
 * the area name, then call UpdateMap for that area after a delay. Travel fades to black, saves the
 * old area as unlocked and the new one as current, and one second later loads the area's scene, or
 * its intro video scene while the intro flag is unset. Every method matches areas by exact
 * scene-name strings such as "houses_main".
 */
using UnityEngine;
using System.Collections;

public class MapManager : MonoBehaviour {
	public GameObject map;
	/// <summary>
	/// Marker that UpdateMap moves onto the teleport object of whichever area it finds in the
	/// current state.
	/// </summary>
	public GameObject pin;
	/// <summary>
	/// Cloud objects cover the areas. UpdateMap keeps a cloud active only while its area is
	/// invisible, and RemoveClouds plays its clearing animation. The drive-in has no cloud.
	/// </summary>
	public GameObject cloudHouses;
	public GameObject cloudGasStation;
	public GameObject cloudUniversity;
	public GameObject cloudDriveIn;
	public GameObject cloudSwamp;
	public GameObject cloudPathWay;
	public GameObject cloudMansion;
	public GameObject cloudHatch;
	/// <summary>
	/// Teleport objects carry the MapLocationManager whose locationState UpdateMap reads, and their
	/// positions place the pin and the discovery particle.
	/// </summary>
	public GameObject teleportHouses;
	public GameObject teleportGasStation;
	public GameObject teleportUniversity;
	public GameObject teleportDriveIn;
	public GameObject teleportSwamp;
	public GameObject teleportPathWay;
	public GameObject teleportMansion;
	public GameObject teleportHatch;
	/// <summary>
	/// Only the Renderer of each lock object is toggled: it is shown for the locked state and
	/// hidden for every other state.
	/// </summary>
	public GameObject lockHouses;
	public GameObject lockGasStation;
	public GameObject lockUniversity;
	public GameObject lockDriveIn;
	public GameObject lockSwamp;
	public GameObject lockPathWay;
	public GameObject lockMansion;
	public GameObject lockHatch;
	/// <summary>
	/// Tooltips are shown and hidden by scaling them between 0.7 and zero. pathway_main uses
	/// mansionPathwayTooltip and mansion_cellar_main uses mansionTooltip.
	/// </summary>
	public GameObject driveinTooltip;
	public GameObject mansionPathwayTooltip;
	public GameObject gasStationTooltip;
	public GameObject housesTooltip;
	public GameObject universityTooltip;
	public GameObject mansionTooltip;
	public GameObject swampTooltip;
	public GameObject hatchTooltip;
	/// <summary>
	/// Scene name of the area the player is at. UpdateMap sets it when it finds a current area, and
	/// OnSetLocation sets it when travel starts; it stays unchanged when the university trip is
	/// refused.
	/// </summary>
	public string currentMapLocation;

	/// <summary>
	/// Registers every message handler. Each one is removed in OnDisable with the same name and
	/// type arguments, so a new message has to be added in both places to keep the pairing.
	/// </summary>
	void OnEnable () {
		Messenger.AddListener ("show map", OnShowMap);
		Messenger.AddListener ("hide map", OnHideMap);
		Messenger<string>.AddListener ("discover location", OnDiscoverLocation);
		Messenger<string, string>.AddListener ("set location", OnSetLocation);
		Messenger<string>.AddListener ("unlock location", OnUnlockLocation);
		Messenger<string>.AddListener ("update map", UpdateMap);
		Messenger<string>.AddListener ("show map tooltip", OnShowMapTooltip);
		Messenger<string>.AddListener ("hide map tooltip", OnHideMapTooltip);
	}
	
	void OnDisable () {
		Messenger.RemoveListener ("show map", OnShowMap);
		Messenger.RemoveListener ("hide map", OnHideMap);
		Messenger<string>.RemoveListener ("discover location", OnDiscoverLocation);
		Messenger<string, string>.RemoveListener ("set location", OnSetLocation);
		Messenger<string>.RemoveListener ("unlock location", OnUnlockLocation);
		Messenger<string>.RemoveListener ("update map", UpdateMap);
		Messenger<string>.RemoveListener ("show map tooltip", OnShowMapTooltip);
		Messenger<string>.RemoveListener ("hide map tooltip", OnHideMapTooltip);
	}

	/// <summary>
	/// On entering university_main after the wailand video, with houses still invisible, the houses
	/// area is revealed. The full refresh below runs in the same frame, before the discovery
	/// coroutine has cleared anything, so houses is redrawn only by its own delayed UpdateMap about
	/// 4.5 seconds later (1.5 + 2 + 1).
	/// </summary>
	void Start () {
		if (Application.loadedLevelName == "university_main" && TAMCXML.CheckAction("video_wailand_seen") && GameObject.Find("teleport_houses").GetComponent<MapLocationManager>().locationState == MapLocationManager.State.invisible)
		{
			OnDiscoverLocation("houses_main");
		}
		UpdateMap ("");
	}

	/// <summary>
	/// Redraws one area, or all eight when given an empty string; any other name matches no block
	/// and does nothing. Each block reads the area's locationState. Current moves the pin there,
	/// records currentMapLocation and clears cloud and lock. Unlocked clears both. Locked clears
	/// the cloud but shows the lock. Invisible shows the cloud and hides the lock.
	/// </summary>
	void UpdateMap (string locationName) {
		// The drive-in has no cloud, so this block touches only its lock, the pin and
		// currentMapLocation.
		if (locationName == "drivein_main" || locationName == "") {
			// The state is a single value, so at most one of these four checks fires per area. In
			// a full refresh where several areas report current, the pin and currentMapLocation
			// end at the last one in this order, the mansion cellar.
			if (teleportDriveIn.GetComponent<MapLocationManager>().locationState == MapLocationManager.State.current) {
				pin.transform.position = teleportDriveIn.transform.position;
				lockDriveIn.GetComponent<Renderer>().enabled = false;
				currentMapLocation = "drivein_main";
			}
			if (teleportDriveIn.GetComponent<MapLocationManager>().locationState == MapLocationManager.State.unlocked) {
				lockDriveIn.GetComponent<Renderer>().enabled = false;
			}
			if (teleportDriveIn.GetComponent<MapLocationManager>().locationState == MapLocationManager.State.locked) {
				lockDriveIn.GetComponent<Renderer>().enabled = true;
			}
			if (teleportDriveIn.GetComponent<MapLocationManager>().locationState == MapLocationManager.State.invisible) {
				lockDriveIn.GetComponent<Renderer>().enabled = false;
			}
		}
		if (locationName == "gas_station_main" || locationName == "") {
			if (teleportGasStation.GetComponent<MapLocationManager>().locationState == MapLocationManager.State.current) {
				pin.transform.position = teleportGasStation.transform.position;
				cloudGasStation.SetActive (false);
				lockGasStation.GetComponent<Renderer>().enabled = false;
				currentMapLocation = "gas_station_main";
			}
			if (teleportGasStation.GetComponent<MapLocationManager>().locationState == MapLocationManager.State.unlocked) {
				cloudGasStation.SetActive (false);
				lockGasStation.GetComponent<Renderer>().enabled = false;
			}
			if (teleportGasStation.GetComponent<MapLocationManager>().locationState == MapLocationManager.State.locked) {
				cloudGasStation.SetActive (false);
				lockGasStation.GetComponent<Renderer>().enabled = true;
			}
			if (teleportGasStation.GetComponent<MapLocationManager>().locationState == MapLocationManager.State.invisible) {
				cloudGasStation.SetActive (true);
				lockGasStation.GetComponent<Renderer>().enabled = false;
			}
		}
		if (locationName == "university_main" || locationName == "") {
			if (teleportUniversity.GetComponent<MapLocationManager>().locationState == MapLocationManager.State.current) {
				pin.transform.position = teleportUniversity.transform.position;
				cloudUniversity.SetActive (false);
				lockUniversity.GetComponent<Renderer>().enabled = false;
				currentMapLocation = "university_main";
			}
			if (teleportUniversity.GetComponent<MapLocationManager>().locationState == MapLocationManager.State.unlocked) {
				cloudUniversity.SetActive (false);
				lockUniversity.GetComponent<Renderer>().enabled = false;
			}
			if (teleportUniversity.GetComponent<MapLocationManager>().locationState == MapLocationManager.State.locked) {
				cloudUniversity.SetActive (false);
				lockUniversity.GetComponent<Renderer>().enabled = true;
			}
			if (teleportUniversity.GetComponent<MapLocationManager>().locationState == MapLocationManager.State.invisible) {
				cloudUniversity.SetActive (true);
				lockUniversity.GetComponent<Renderer>().enabled = false;
			}
		}
		if (locationName == "houses_main" || locationName == "") {
			if (teleportHouses.GetComponent<MapLocationManager>().locationState == MapLocationManager.State.current) {
				pin.transform.position = teleportHouses.transform.position;
				cloudHouses.SetActive (false);
				lockHouses.GetComponent<Renderer>().enabled = false;
				currentMapLocation = "houses_main";
			}
			if (teleportHouses.GetComponent<MapLocationManager>().locationState == MapLocationManager.State.unlocked) {
				cloudHouses.SetActive (false);
				lockHouses.GetComponent<Renderer>().enabled = false;
			}
			if (teleportHouses.GetComponent<MapLocationManager>().locationState == MapLocationManager.State.locked) {
				cloudHouses.SetActive (false);
				lockHouses.GetComponent<Renderer>().enabled = true;
			}
			if (teleportHouses.GetComponent<MapLocationManager>().locationState == MapLocationManager.State.invisible) {
				cloudHouses.SetActive (true);
				lockHouses.GetComponent<Renderer>().enabled = false;
			}
		}
		if (locationName == "pathway_main" || locationName == "") {
			if (teleportPathWay.GetComponent<MapLocationManager>().locationState == MapLocationManager.State.current) {
				pin.transform.position = teleportPathWay.transform.position;
				cloudPathWay.SetActive (false);
				lockPathWay.GetComponent<Renderer>().enabled = false;
				currentMapLocation = "pathway_main";
			}
			if (teleportPathWay.GetComponent<MapLocationManager>().locationState == MapLocationManager.State.unlocked) {
				cloudPathWay.SetActive (false);
				lockPathWay.GetComponent<Renderer>().enabled = false;
			}
			if (teleportPathWay.GetComponent<MapLocationManager>().locationState == MapLocationManager.State.locked) {
				cloudPathWay.SetActive (false);
				lockPathWay.GetComponent<Renderer>().enabled = true;
			}
			if (teleportPathWay.GetComponent<MapLocationManager>().locationState == MapLocationManager.State.invisible) {
				cloudPathWay.SetActive (true);
				lockPathWay.GetComponent<Renderer>().enabled = false;
			}
		}
		if (locationName == "swamp_main" || locationName == "") {
			if (teleportSwamp.GetComponent<MapLocationManager>().locationState == MapLocationManager.State.current) {
				pin.transform.position = teleportSwamp.transform.position;
				cloudSwamp.SetActive (false);
				lockSwamp.GetComponent<Renderer>().enabled = false;
				currentMapLocation = "swamp_main";
			}
			if (teleportSwamp.GetComponent<MapLocationManager>().locationState == MapLocationManager.State.unlocked) {
				cloudSwamp.SetActive (false);
				lockSwamp.GetComponent<Renderer>().enabled = false;
			}
			if (teleportSwamp.GetComponent<MapLocationManager>().locationState == MapLocationManager.State.locked) {
				cloudSwamp.SetActive (false);
				lockSwamp.GetComponent<Renderer>().enabled = true;
			}
			if (teleportSwamp.GetComponent<MapLocationManager>().locationState == MapLocationManager.State.invisible) {
				cloudSwamp.SetActive (true);
				lockSwamp.GetComponent<Renderer>().enabled = false;
			}
		}
		if (locationName == "hatch_main" || locationName == "") {
			if (teleportHatch.GetComponent<MapLocationManager>().locationState == MapLocationManager.State.current) {
				pin.transform.position = teleportHatch.transform.position;
				cloudHatch.SetActive (false);
				lockHatch.GetComponent<Renderer>().enabled = false;
				currentMapLocation = "hatch_main";
			}
			if (teleportHatch.GetComponent<MapLocationManager>().locationState == MapLocationManager.State.unlocked) {
				cloudHatch.SetActive (false);
				lockHatch.GetComponent<Renderer>().enabled = false;
			}
			if (teleportHatch.GetComponent<MapLocationManager>().locationState == MapLocationManager.State.locked) {
				cloudHatch.SetActive (false);
				lockHatch.GetComponent<Renderer>().enabled = true;
			}
			if (teleportHatch.GetComponent<MapLocationManager>().locationState == MapLocationManager.State.invisible) {
				cloudHatch.SetActive (true);
				lockHatch.GetComponent<Renderer>().enabled = false;
			}
		}
		if (locationName == "mansion_cellar_main" || locationName == "") {
			if (teleportMansion.GetComponent<MapLocationManager>().locationState == MapLocationManager.State.current) {
				pin.transform.position = teleportMansion.transform.position;
				cloudMansion.SetActive (false);
				lockMansion.GetComponent<Renderer>().enabled = false;
				currentMapLocation = "mansion_cellar_main";
			}
			if (teleportMansion.GetComponent<MapLocationManager>().locationState == MapLocationManager.State.unlocked) {
				cloudMansion.SetActive (false);
				lockMansion.GetComponent<Renderer>().enabled = false;
			}
			if (teleportMansion.GetComponent<MapLocationManager>().locationState == MapLocationManager.State.locked) {
				cloudMansion.SetActive (false);
				lockMansion.GetComponent<Renderer>().enabled = true;
			}
			if (teleportMansion.GetComponent<MapLocationManager>().locationState == MapLocationManager.State.invisible) {
				cloudMansion.SetActive (true);
				lockMansion.GetComponent<Renderer>().enabled = false;
			}
		}		
	}

	/// <summary>
	/// Slides the map up to y 0 over half a second and spawns a backdrop from Resources on the GUI
	/// layer at z -4.5. The copy is renamed zzone_back_map, which is the name OnHideMap looks up to
	/// dismiss it, so the two names must stay in step.
	/// </summary>
	void OnShowMap () {
		iTween.MoveTo (gameObject, iTween.Hash("name", "mapUp", "y", 0, "time", 0.5f, "easeType", "easeOutQuad"));
		GameObject zzoneBack = Instantiate(Resources.Load("zzone_back")) as GameObject;
		zzoneBack.gameObject.name = "zzone_back_map";
		zzoneBack.layer = LayerMask.NameToLayer ("GUI");
		zzoneBack.transform.position = new Vector3 (0, 0, -4.5f);
	}

	/// <summary>
	/// Plays a click and asks the named backdrop, if one exists, to hide through its ZZoneBack
	/// component. It then slides the map down to y -3 over 0.3 seconds, a quicker exit than the 0.5
	/// second entry.
	/// </summary>
	void OnHideMap () {
		Messenger.Broadcast("click sfx");
		if (GameObject.Find ("zzone_back_map")) {
			GameObject.Find ("zzone_back_map").GetComponent<ZZoneBack>().OnZZoneBackHide();
		}
		iTween.MoveTo (gameObject, iTween.Hash("name", "mapDown", "y", -3, "time", 0.3f, "easeType", "easeInQuad"));
	}

	/// <summary>
	/// Opens the map first so the fog lifts while it is on screen, then starts the timed cloud
	/// removal.
	/// </summary>
	void OnDiscoverLocation (string locationName) {
		OnShowMap ();
		StartCoroutine (RemoveClouds (locationName));
	}

	/// <summary>
	/// Waits 1.5 seconds, by which time the 0.5 second rise has ended, then plays the clearing
	/// animation and saves the new state. It waits 2 more seconds, broadcasts "update xml states"
	/// and redraws the area one second later, 4.5 seconds in all. Gas station, houses and pathway
	/// are saved as unlocked; university, swamp, hatch and mansion cellar as locked. drivein_main
	/// has no case, so it only gets the broadcast and the redraw.
	/// </summary>
	IEnumerator RemoveClouds (string locationName) {
		yield return new WaitForSeconds(1.5f);
		if (locationName == "gas_station_main") {
			cloudGasStation.GetComponent<Animation>().Play("black_clouds_clear");
			TAMCXML.SaveLocationState (locationName, "unlocked");
		}
		if (locationName == "university_main") {
			cloudUniversity.GetComponent<Animation>().Play("black_clouds_clear");
			TAMCXML.SaveLocationState (locationName, "locked");
		}
		if (locationName == "houses_main") {
			cloudHouses.GetComponent<Animation>().Play("black_clouds_clear");
			TAMCXML.SaveLocationState (locationName, "unlocked");
		}
		if (locationName == "pathway_main") {
			cloudPathWay.GetComponent<Animation>().Play("black_clouds_clear");
			TAMCXML.SaveLocationState (locationName, "unlocked");
		}
		// Discovering the swamp also reveals the hatch and the mansion cellar. From the start of
		// the swamp run: the swamp clears at 1.5 s, the two nested runs clear at 3.0 s, the swamp
		// redraw runs at 4.5 s, CloseSwampMap hides the map at about 5.5 s, and the hatch and
		// mansion redraws land at 6.0 s, after the map has gone down.
		if (locationName == "swamp_main") {
			cloudSwamp.GetComponent<Animation>().Play("black_clouds_clear");
			TAMCXML.SaveLocationState (locationName, "locked");
			// The swamp intro is made available only once all five of these actions are recorded.
			// Otherwise only the discovery action below is set.
			if (TAMCXML.CheckAction("fasten_propeller") && TAMCXML.CheckAction("video_zachary_seen") && TAMCXML.CheckAction("video_stacy_seen") && TAMCXML.CheckAction("video_jerry_seen") && TAMCXML.CheckAction("video_zoey_seen"))
			{
				TAMCXML.SetAvailable("intro_swamp_seen");
			}
			TAMCXML.SetAction("swamp_hatch_discovered");
			StartCoroutine(CloseSwampMap());
			StartCoroutine(RemoveClouds("hatch_main"));
			StartCoroutine(RemoveClouds("mansion_cellar_main"));
		}
		if (locationName == "hatch_main") {
			cloudHatch.GetComponent<Animation>().Play("black_clouds_clear");
			TAMCXML.SaveLocationState (locationName, "locked");
		}
		if (locationName == "mansion_cellar_main") {
			cloudMansion.GetComponent<Animation>().Play("black_clouds_clear");
			TAMCXML.SaveLocationState (locationName, "locked");
		}
		// A redraw sets the cloud inactive once the area reads as no longer invisible, so this
		// wait lets the clearing animation play before that can happen.
		yield return new WaitForSeconds(2f);
		Messenger<string>.Broadcast("update xml states", locationName);
		StartCoroutine (DelayUpdateMap (locationName));
	}

	/// <summary>
	/// Travels to an area. For any name it hides the map on a later frame, replaces a fade_black
	/// object with a fresh fade_out_black that starts fading, and plays footsteps at the end; an
	/// unknown name does only these. For a known area it saves prevLocation as unlocked and the
	/// target as current, broadcasts both names, marks the scene available, and loads it after one
	/// second. While the area's intro flag is unset, it loads the intro video scene instead.
	/// </summary>
	void OnSetLocation (string locationName, string prevLocation) {
		StartCoroutine (WaitToHideMap ());
		if (GameObject.Find ("fade_black")) {
			Destroy (GameObject.Find ("fade_black"));
		}
		GameObject fadeBlack = Instantiate (Resources.Load ("GUI/fade_out_black"), new Vector3 (0, 0, -5), Quaternion.identity) as GameObject;
		fadeBlack.name = "fade_out_black";
		fadeBlack.GetComponent<CrossFade>().FadeOut ();
		// The drive-in and the gas station have no intro video and always load their own scene.
		if (locationName == "drivein_main") {
			TAMCXML.SaveLocationState (prevLocation, "unlocked");
			TAMCXML.SaveLocationState (locationName, "current");
			Messenger<string>.Broadcast("update xml states", prevLocation);
			Messenger<string>.Broadcast("update xml states", locationName);
			TAMCXML.SetSceneAvailable("drivein_main");
			StartCoroutine(LoadScene("drivein_main", 1));
			currentMapLocation = locationName;
		}
		if (locationName == "gas_station_main") {
			TAMCXML.SaveLocationState (prevLocation, "unlocked");
			TAMCXML.SaveLocationState (locationName, "current");
			Messenger<string>.Broadcast("update xml states", prevLocation);
			Messenger<string>.Broadcast("update xml states", locationName);
			TAMCXML.SetSceneAvailable("gas_station_main");
			StartCoroutine(LoadScene("gas_station_main", 1));
			currentMapLocation = locationName;
		}
		// The university can be reached only after tireblow_action_sequence is recorded. Before
		// that, the trip is turned into the tire blowup video.
		if (locationName == "university_main") {
			if (TAMCXML.CheckAction("tireblow_action_sequence"))
			{
				TAMCXML.SaveLocationState (prevLocation, "unlocked");
				TAMCXML.SaveLocationState (locationName, "current");
				Messenger<string>.Broadcast("update xml states", prevLocation);
				Messenger<string>.Broadcast("update xml states", locationName);
				TAMCXML.SetSceneAvailable("university_main");
				TAMCXML.SetSceneAvailable("university_main");
				if (TAMCXML.CheckAction("intro_university_seen"))
				{
					StartCoroutine(LoadScene("university_main", 1));
				}
				else
				{
					StartCoroutine(LoadScene("video_university_intro", 1));
				}
				currentMapLocation = locationName;
			}
			else
			{
				// Refused trip: the map is hidden here as well as by the coroutine above, and the
				// drive-in, gas station and university are all saved as locked. prevLocation and
				// currentMapLocation are left as they were, and the blowup video loads after a
				// second.
				OnHideMap();
				TAMCXML.SaveLocationState ("gas_station_main", "locked");
				TAMCXML.SaveLocationState (locationName, "locked");
				TAMCXML.SaveLocationState ("drivein_main", "locked");
				Messenger<string>.Broadcast("update xml states", "gas_station_main");
				Messenger<string>.Broadcast("update xml states", locationName);
				Messenger<string>.Broadcast("update xml states", "drivein_main");
				StartCoroutine(LoadScene("video_tire_blowup", 1));
			}
		}
		// Houses, swamp, hatch and mansion cellar mark their scene available before the intro
		// check, so this happens on both branches. The saves and broadcasts are the same on each
		// branch; only the scene that loads differs.
		if (locationName == "houses_main") {
			TAMCXML.SetSceneAvailable("houses_main");
			if (TAMCXML.CheckAction("intro_houses_seen"))
			{
				TAMCXML.SaveLocationState (prevLocation, "unlocked");
				TAMCXML.SaveLocationState (locationName, "current");
				Messenger<string>.Broadcast("update xml states", prevLocation);
				Messenger<string>.Broadcast("update xml states", locationName);
				StartCoroutine(LoadScene("houses_main", 1));
				currentMapLocation = locationName;
			}
			else
			{
				TAMCXML.SaveLocationState (prevLocation, "unlocked");
				TAMCXML.SaveLocationState (locationName, "current");
				Messenger<string>.Broadcast("update xml states", prevLocation);
				Messenger<string>.Broadcast("update xml states", locationName);
				currentMapLocation = locationName;
				StartCoroutine(LoadScene("video_houses_intro", 1));
			}
		}
		if (locationName == "pathway_main") {
			TAMCXML.SetSceneAvailable("pathway_main");
			TAMCXML.SaveLocationState (prevLocation, "unlocked");
			TAMCXML.SaveLocationState (locationName, "current");
			Messenger<string>.Broadcast("update xml states", prevLocation);
			Messenger<string>.Broadcast("update xml states", locationName);
			StartCoroutine(LoadScene("pathway_main", 1));
			currentMapLocation = locationName;
		}
		if (locationName == "swamp_main") {
			TAMCXML.SetSceneAvailable("swamp_main");
			if (TAMCXML.CheckAction("intro_swamp_seen"))
			{
				TAMCXML.SaveLocationState (prevLocation, "unlocked");
				TAMCXML.SaveLocationState (locationName, "current");
				Messenger<string>.Broadcast("update xml states", prevLocation);
				Messenger<string>.Broadcast("update xml states", locationName);
				StartCoroutine(LoadScene("swamp_main", 1));
				currentMapLocation = locationName;
			}
			else
			{
				TAMCXML.SaveLocationState (prevLocation, "unlocked");
				TAMCXML.SaveLocationState (locationName, "current");
				Messenger<string>.Broadcast("update xml states", prevLocation);
				Messenger<string>.Broadcast("update xml states", locationName);
				currentMapLocation = locationName;
				StartCoroutine(LoadScene("video_swamp_intro", 1));
			}
		}
		if (locationName == "hatch_main") {
			TAMCXML.SetSceneAvailable("hatch_main");
			if (TAMCXML.CheckAction("intro_hatch_seen"))
			{
				TAMCXML.SaveLocationState (prevLocation, "unlocked");
				TAMCXML.SaveLocationState (locationName, "current");
				Messenger<string>.Broadcast("update xml states", prevLocation);
				Messenger<string>.Broadcast("update xml states", locationName);
				StartCoroutine(LoadScene("hatch_main", 1));
				currentMapLocation = locationName;
			}
			else
			{
				TAMCXML.SaveLocationState (prevLocation, "unlocked");
				TAMCXML.SaveLocationState (locationName, "current");
				Messenger<string>.Broadcast("update xml states", prevLocation);
				Messenger<string>.Broadcast("update xml states", locationName);
				currentMapLocation = locationName;
				StartCoroutine(LoadScene("video_hatch_intro", 1));
			}
		}
		if (locationName == "mansion_cellar_main") {
			TAMCXML.SetSceneAvailable("mansion_cellar_main");
			if (TAMCXML.CheckAction("intro_mansion_seen"))
			{
				TAMCXML.SaveLocationState (prevLocation, "unlocked");
				TAMCXML.SaveLocationState (locationName, "current");
				Messenger<string>.Broadcast("update xml states", prevLocation);
				Messenger<string>.Broadcast("update xml states", locationName);
				StartCoroutine(LoadScene("mansion_cellar_main", 1));
				currentMapLocation = locationName;
			}
			else
			{
				TAMCXML.SaveLocationState (prevLocation, "unlocked");
				TAMCXML.SaveLocationState (locationName, "current");
				Messenger<string>.Broadcast("update xml states", prevLocation);
				Messenger<string>.Broadcast("update xml states", locationName);
				// Only this intro branch redraws the previous area at once, reading its component
				// state a second before the scene load.
				UpdateMap(prevLocation);
				StartCoroutine(LoadScene("video_mansion_intro", 1));
				currentMapLocation = locationName;
			}
		}
		// Sounds on every call, including refused and unknown trips.
		Messenger.Broadcast("footsteps sfx");
	}

	/// <summary>
	/// Delays the load by scnTime seconds; every caller passes 1, which gives the fade time to run
	/// first. As a coroutine on this component, it stops if the object is deactivated before the
	/// delay ends.
	/// </summary>
	IEnumerator LoadScene (string scnName, float scnTime) {
		yield return new WaitForSeconds(scnTime);
		Application.LoadLevel (scnName);
	}

	/// <summary>
	/// Shakes the map button and saves any of the eight known areas as unlocked, whatever its
	/// earlier state, even invisible. An unknown name still shakes, broadcasts and schedules a
	/// redraw that matches no block.
	/// </summary>
	void OnUnlockLocation (string locationName) {
		ShakeMap ();
		if (locationName == "drivein_main") {
			TAMCXML.SaveLocationState (locationName, "unlocked");
		}
		if (locationName == "gas_station_main") {
			TAMCXML.SaveLocationState (locationName, "unlocked");
		}
		if (locationName == "university_main") {
			TAMCXML.SaveLocationState (locationName, "unlocked");
		}
		if (locationName == "houses_main") {
			TAMCXML.SaveLocationState (locationName, "unlocked");
		}
		if (locationName == "pathway_main") {
			TAMCXML.SaveLocationState (locationName, "unlocked");
		}
		if (locationName == "swamp_main") {
			TAMCXML.SaveLocationState (locationName, "unlocked");
		}
		if (locationName == "hatch_main") {
			TAMCXML.SaveLocationState (locationName, "unlocked");
		}
		if (locationName == "mansion_cellar_main") {
			TAMCXML.SaveLocationState (locationName, "unlocked");
		}
		Messenger<string>.Broadcast("update xml states", locationName);
		StartCoroutine (DelayUpdateMap (locationName));
	}

	/// <summary>
	/// Redraws one area a second after its state was saved and broadcast. Given an empty name, it
	/// would redraw all eight.
	/// </summary>
	IEnumerator DelayUpdateMap (string locationName) {
		yield return new WaitForSeconds(1f);
		UpdateMap (locationName);
	}
	
	/// <summary>
	/// Looks up the button by name on each call and shakes its scale by 0.1 in x and y for 3
	/// seconds, leaving z unshaken.
	/// </summary>
	void ShakeMap () {
		iTween.ShakeScale(GameObject.Find("map_button"), iTween.Hash("amount", new Vector3(0.1f, 0.1f, 0.0f), "time", 3));
	}

	/// <summary>
	/// Hides the map 4 seconds after the swamp cloud clears, about 5.5 seconds after discovery
	/// started.
	/// </summary>
	IEnumerator CloseSwampMap () {
		yield return new WaitForSeconds(4f);
		StartCoroutine(WaitToHideMap());
	}

	/// <summary>
	/// Yields once before hiding, so the hide runs in a later frame than the call that started it.
	/// </summary>
	IEnumerator WaitToHideMap () {
		yield return new WaitForSeconds(0f);
		OnHideMap ();
	}
	
	/// <summary>
	/// Grows the matching tooltip to 0.7 over 0.3 seconds, but only when the area's saved state,
	/// read through TAMCXML, is not invisible, so hidden areas never show a tooltip.
	/// </summary>
	void OnShowMapTooltip (string location) {
		if (TAMCXML.GetLocationState(location) != "invisible")
		{
			if (location == "drivein_main") {
				iTween.ScaleTo(driveinTooltip, iTween.Hash ("scale", new Vector3 (0.7f, 0.7f, 0.7f), "time", 0.3f, "easetype", iTween.EaseType.easeOutCubic));
			}
			if (location == "gas_station_main") {
				iTween.ScaleTo(gasStationTooltip, iTween.Hash ("scale", new Vector3 (0.7f, 0.7f, 0.7f), "time", 0.3f, "easetype", iTween.EaseType.easeOutCubic));
			}
			if (location == "university_main") {
				iTween.ScaleTo(universityTooltip, iTween.Hash ("scale", new Vector3 (0.7f, 0.7f, 0.7f), "time", 0.3f, "easetype", iTween.EaseType.easeOutCubic));
			}
			if (location == "houses_main") {
				iTween.ScaleTo(housesTooltip, iTween.Hash ("scale", new Vector3 (0.7f, 0.7f, 0.7f), "time", 0.3f, "easetype", iTween.EaseType.easeOutCubic));
			}
			if (location == "pathway_main") {
				iTween.ScaleTo(mansionPathwayTooltip, iTween.Hash ("scale", new Vector3 (0.7f, 0.7f, 0.7f), "time", 0.3f, "easetype", iTween.EaseType.easeOutCubic));
			}
			if (location == "swamp_main") {
				iTween.ScaleTo(swampTooltip, iTween.Hash ("scale", new Vector3 (0.7f, 0.7f, 0.7f), "time", 0.3f, "easetype", iTween.EaseType.easeOutCubic));
			}
			if (location == "hatch_main") {
				iTween.ScaleTo(hatchTooltip, iTween.Hash ("scale", new Vector3 (0.7f, 0.7f, 0.7f), "time", 0.3f, "easetype", iTween.EaseType.easeOutCubic));
			}
			if (location == "mansion_cellar_main") {
				iTween.ScaleTo(mansionTooltip, iTween.Hash ("scale", new Vector3 (0.7f, 0.7f, 0.7f), "time", 0.3f, "easetype", iTween.EaseType.easeOutCubic));
			}
		}
	}
	
	/// <summary>
	/// Shrinks the tooltip to zero with no state check, so hiding works for every known name;
	/// unknown names do nothing.
	/// </summary>
	void OnHideMapTooltip (string location) {
		if (location == "drivein_main") {
			iTween.ScaleTo(driveinTooltip, iTween.Hash ("scale", new Vector3 (0, 0, 0), "time", 0.3f, "easetype", iTween.EaseType.easeOutCubic));
		}
		if (location == "gas_station_main") {
			iTween.ScaleTo(gasStationTooltip, iTween.Hash ("scale", new Vector3 (0, 0, 0), "time", 0.3f, "easetype", iTween.EaseType.easeOutCubic));
		}
		if (location == "university_main") {
			iTween.ScaleTo(universityTooltip, iTween.Hash ("scale", new Vector3 (0, 0, 0), "time", 0.3f, "easetype", iTween.EaseType.easeOutCubic));
		}
		if (location == "houses_main") {
			iTween.ScaleTo(housesTooltip, iTween.Hash ("scale", new Vector3 (0, 0, 0), "time", 0.3f, "easetype", iTween.EaseType.easeOutCubic));
		}
		if (location == "pathway_main") {
			iTween.ScaleTo(mansionPathwayTooltip, iTween.Hash ("scale", new Vector3 (0, 0, 0), "time", 0.3f, "easetype", iTween.EaseType.easeOutCubic));
		}
		if (location == "swamp_main") {
			iTween.ScaleTo(swampTooltip, iTween.Hash ("scale", new Vector3 (0, 0, 0), "time", 0.3f, "easetype", iTween.EaseType.easeOutCubic));
		}
		if (location == "hatch_main") {
			iTween.ScaleTo(hatchTooltip, iTween.Hash ("scale", new Vector3 (0, 0, 0), "time", 0.3f, "easetype", iTween.EaseType.easeOutCubic));
		}
		if (location == "mansion_cellar_main") {
			iTween.ScaleTo(mansionTooltip, iTween.Hash ("scale", new Vector3 (0, 0, 0), "time", 0.3f, "easetype", iTween.EaseType.easeOutCubic));
		}
	}

	/// <summary>
	/// Runs the same houses discovery as Start when a later scene load lands in university_main. It
	/// also moves the discovery particle onto the houses teleport in x and y, keeping the
	/// particle's own z, and plays it. The particle and the teleport are found by name each time,
	/// so both must exist in the loaded scene.
	/// </summary>
	void OnLevelWasLoaded () {
		if (Application.loadedLevelName == "university_main" && TAMCXML.CheckAction("video_wailand_seen") && GameObject.Find("teleport_houses").GetComponent<MapLocationManager>().locationState == MapLocationManager.State.invisible)
		{
			OnDiscoverLocation("houses_main");
			GameObject.Find("map_discover_particle").transform.position = new Vector3(GameObject.Find("teleport_houses").transform.position.x, GameObject.Find("teleport_houses").transform.position.y, GameObject.Find("map_discover_particle").transform.position.z);
			GameObject.Find("map_discover_particle").GetComponent<ParticleSystem>().Play();
		}
	}
}
