/*
 * Runs the hint and skip buttons. Messenger events start a hint search or a skip, while Update
 * counts both cooldowns down, moves the charge bars and pulses the glow. A hint press goes through
 * OnCheckHints, which tries local targets first and falls back to route planning: an open zone,
 * loose items and hintables, item-on-hotspot pairs, puzzles, HO, SHO, then silhouettes and
 * map-wide targets. Every target test reads the save XML from TAMCXML.SaveGameXML. CheckRoute
 * turns the level tree under its map element into level names queued in the static hintPath, which
 * later presses consume one step at a time. Item-on-hotspot hints take two steps: the search
 * stores itemHint and hotspotHint and raises the HUD, and HudPopedUp draws the markers when "hud
 * poped up" arrives.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Xml.Linq;

/// <summary>
/// One instance survives scene loads (see Awake) and is reachable through current. All state below
/// lives on that instance except hintPath, which is static.
/// </summary>
public class HintManager : MonoBehaviour
{
    /// <summary>
    /// Name of the inventory item to circle when the HUD comes up. It is paired with hotspotHint,
    /// and HudPopedUp does nothing unless both are non-empty.
    /// </summary>
    private	string   itemHint;
    /// <summary>
    /// Name of the item or action the last route search picked. While it is non-empty, the item and
    /// hintable passes accept only that one object, so repeated presses keep pointing at the same
    /// target. An empty value lets any target qualify.
    /// </summary>
    public  string   hintElement;
    /// <summary>
    /// Whole seconds left on the hint cooldown, recomputed each frame from timerStart. Zero means
    /// ready, and the button's collider is turned back on. StartTimer sets it to 1 only so that
    /// Update enters the counting branch.
    /// </summary>
    public  int      hintTimer;
    /// <summary>
    /// Whole seconds left on the skip cooldown, counted from stimerStart the same way as hintTimer.
    /// </summary>
    public  int      skipTimer;
    /// <summary>
    /// Whole seconds left on the glow pulse over the buttons, counted from gtimerStart.
    /// </summary>
    public	int      glowTimer;
    /// <summary>
    /// Time.time at which the hint cooldown ends. Because it is an absolute time, the remaining
    /// seconds never depend on how often Update recomputes them.
    /// </summary>
    public  float    timerStart;
    /// <summary>
    /// Absolute end time of the skip cooldown. Update skips the skip branch while a hint cooldown
    /// runs, but no skip time is lost, because this end time keeps running.
    /// </summary>
    public  float   stimerStart;
    /// <summary>
    /// Absolute end time of the glow pulse.
    /// </summary>
    public  float    gtimerStart;
    public	GameObject      clippingCharge;
    private string   hotspotHint;
    /// <summary>
    /// Levels still to visit for the current route hint, stored as last path segments in walking
    /// order. CheckRoute fills it, OnCheckHints consumes it from the front, and OnLevelWasLoaded
    /// removes a level once the player arrives there.
    /// </summary>
    public static List<string> hintPath;
    /// <summary>
    /// The surviving singleton instance, set in Awake.
    /// </summary>
    public  static HintManager current;
    public float _lastTime;

    /// <summary>
    /// Cooldown lengths in seconds, set by OnChangeDifficulty. PushUpBat also divides by them to
    /// scale the charge bars.
    /// </summary>
    private int hintTimerInterval;
    private int skipTimerInterval;


    /// <summary>
    /// Name and object of the zone that IsZZoneActive found open. isChildOf uses them to limit
    /// searches to that zone's children, and an empty name lifts the limit.
    /// </summary>
    public	string   ZZoneActiveName;
    public	GameObject  ZZoneActive;
    /// <summary>
    /// Passes left in the OnCheckHints search loop. It starts at 1 or 2, and every helper that
    /// shows a hint sets it to 0 so no further pass runs.
    /// </summary>
    private int hintCheckCounter;
    // Use this for initialization
    void OnEnable()
    {
        // Each handler added here is removed in OnDisable under the same event name, so a disabled
        // or destroyed instance receives no broadcasts.
        Messenger.AddListener("check hints", OnCheckHints);
        Messenger.AddListener("check skip", OnCheckSkip);
        Messenger.AddListener("hud poped up", HudPopedUp);
        Messenger.AddListener("show skip", CountSkip);
        Messenger.AddListener("show hint", ResetHint);
        Messenger.AddListener("destroy hint anim",  DestroyHintAnim);
        Messenger.AddListener("changed player difficulty", OnChangeDifficulty);
    }

    void OnDisable()
    {
        Messenger.RemoveListener("check hints", OnCheckHints);
        Messenger.RemoveListener("check skip", OnCheckSkip);
        Messenger.RemoveListener("hud poped up", HudPopedUp);
        Messenger.RemoveListener("show skip", CountSkip);
        Messenger.RemoveListener("show hint", ResetHint);
        Messenger.RemoveListener("destroy hint anim",  DestroyHintAnim);
        Messenger.RemoveListener("changed player difficulty", OnChangeDifficulty);
    }

    /// <summary>
    /// The intervals must exist before the first hint press. Without this call they would only be
    /// set when the difficulty event arrives.
    /// </summary>
    void Start()
    {
        OnChangeDifficulty();
        itemHint  = "";
        hotspotHint  = "";
    }

    /// <summary>
    /// Counts the hint cooldown if one is active, otherwise the skip cooldown. It then re-enables
    /// any button whose timer is 0 and pulses the glow sprite. GameObject.Find returns null when a
    /// button isn't in the scene, so each step is guarded by its own lookup.
    /// </summary>
    void Update () {
        // The hint collider is switched off on every frame of the countdown, so clicks cannot
        // start a new search until the cooldown ends.
        if (hintTimer > 0){
			if(GameObject.Find("hint_button") != null ){
				GameObject.Find("hint_button").GetComponent<Collider>().enabled = false;
			}
            if (glowTimer  > 0){
                glowTimer = (int)(gtimerStart - Time.time);
            }
            // The int cast truncates toward zero, so the value steps down 45, 44, … and becomes
            // exactly 0 once less than a second remains. The branch then stops running, hintTimer
            // stays 0, and the checks below treat the button as ready.
            hintTimer = (int)(timerStart - Time.time);
            if (GameObject.Find("hint_button")!=null){
                PushUpBat();
            }
            // On the frame the countdown reaches 0, a glow of about three seconds is armed: with
            // hintTimer 0, glowTimer becomes 3 and gtimerStart becomes the current whole second
            // plus 3.
            if (hintTimer < 1){
                glowTimer = hintTimer + 3;
                gtimerStart = (int)Time.time+3+hintTimer;
            }
        }
        else if(skipTimer > 0){
            if (GameObject.Find ("skip_button") != null) {
			  // The collider is still enabled only on the first frame of a skip cooldown. So the
			  // skip bar is reset to -0.3 just once, before the collider is disabled for the rest
			  // of the countdown.
			  if (GameObject.Find ("skip_button").GetComponent<Collider>().enabled == true) {
				GameObject.Find ("skip_clip_charge").transform.localPosition = new Vector3 (0, -0.3f, -0.0125f);
			  }
			  GameObject.Find ("skip_button").GetComponent<Collider>().enabled = false;
            }
            if (glowTimer  > 0){
                glowTimer = (int)(gtimerStart - Time.time);
            }
            skipTimer = (int)(stimerStart - Time.time);
            if (GameObject.Find("skip_button")!=null){
                // PushUpBat moves the hint bar whenever hint_button exists. From this branch the
                // skip bar therefore only moves in scenes that have no hint button.
                PushUpBat();
            }
            if (skipTimer < 1){
                glowTimer = skipTimer + 3;
                gtimerStart = (int)Time.time+3+skipTimer;
            }
        }
		// When the hint is charged, the hint bar is held at -0.79, the position PushUpBat reaches
		// when no time is left. This is skipped when the hint button sits at y 0.
		if (hintTimer == 0 && GameObject.Find ("hint_button") != null ) {
			if(GameObject.Find("hint_button").transform.position.y != 0) {
				GameObject.Find("hint_clip_charge").transform.position = new Vector3 (GameObject.Find ("hint_clip_charge").transform.position.x, -0.79f, GameObject.Find ("hint_clip_charge").transform.position.z);
			}
		}
		// The colliders are re-enabled every frame while their timer is 0, undoing the disabling
		// done during the countdown.
		if ( GameObject.Find("skip_button") != null && skipTimer == 0) {
			GameObject.Find("skip_button").GetComponent<Collider>().enabled = true;
		}
		if ( GameObject.Find("hint_button") != null && hintTimer == 0) {
			GameObject.Find("hint_button").GetComponent<Collider>().enabled = true;
		}



        // The glow runs only at difficulty levels below 2. lmt is the time left and its fractional
        // part drives the alpha, which rises while the integer part is even and falls while it is
        // odd, giving a two-second triangle wave. Example: 2.25 s left gives an even 2 and alpha 1
        // − 0.25 = 0.75; 1.25 s left gives an odd 1 and alpha 0.25.
        if (GameManager.playerDifficulty < 2 && glowTimer > 0){
            glowTimer = (int)(gtimerStart - Time.time);
            float lmt = gtimerStart - Time.time;
            float residue = lmt - (float)Math.Floor(lmt);
			if (GameObject.Find ("glow_skip_hint") != null) {

				if ((int)lmt % 2 == 1) {
					GameObject.Find ("glow_skip_hint").GetComponent<SpriteMan> ().color = new Color (121f, 177f, 255f, residue);
				} else {
					GameObject.Find ("glow_skip_hint").GetComponent<SpriteMan> ().color = new Color (121f, 177f, 255f, 1f - residue);
				}

			}

        }


    }

    /// <summary>
    /// Rotates point about pivot: the offset from the pivot is rotated, then the pivot is added
    /// back. Example: point (1,0,0), pivot (0,0,0) and Quaternion.Euler(0,0,90) give (0,1,0).
    /// </summary>
    public static Vector3 RotatePointAroundPivot(Vector3 point, Vector3 pivot, Quaternion angle) {
        return angle * ( point - pivot ) + pivot;
    }

    /// <summary>
    /// Difficulty 0 gives 45 s hint and 150 s skip cooldowns; any other level gives 90 s and 300 s.
    /// A running countdown keeps its end time, but its bar is rescaled at once because PushUpBat
    /// divides by these values.
    /// </summary>
    public void OnChangeDifficulty(){
        if (GameManager.playerDifficulty == 0){
            hintTimerInterval = 45;
            skipTimerInterval = 150;
        }
        else{
            hintTimerInterval = 90;
            skipTimerInterval = 300;
        }
    }

    /// <summary>
    /// Maps the remaining time to a bar offset between 0.35 (just started) and 0 (done). Example: a
    /// 45 s interval with 9 s left gives 9 × 0.35 / 45 = 0.07, so the hint bar sits at -0.86. The
    /// skip bar uses the same formula as a local y from -0.35 up to 0.
    /// </summary>
    private void PushUpBat(){
        GameObject hintClip = GameObject.Find("hint_clip_charge");
        GameObject skipClip = GameObject.Find("skip_clip_charge");
        float hintOffset = ((timerStart - Time.time) * (0.35f/hintTimerInterval));
        float skipOffset = ((stimerStart - Time.time) * (0.35f/skipTimerInterval));
        if (GameObject.Find("hint_button")!=null){
            hintClip.transform.position = new Vector3 (hintClip.transform.position.x, (-0.79f- hintOffset), hintClip.transform.position.z);
        }
        else{
			skipClip.transform.localPosition = new Vector3 (0.0f, -1f * skipOffset, -0.0125f);
        }
    }

    /// <summary>
    /// Keeps the first instance across scene loads and destroys any later duplicate, so the
    /// Messenger handlers are registered once.
    /// </summary>
    void Awake () {
        if (current != null && current != this) {
            Destroy (this.gameObject);
            return;
        } else {
            DontDestroyOnLoad (this.gameObject);
            current = this;

        }
        // Both cooldowns start out charged at 0 and no route is queued.
        hintPath = new List<string>();
        hintTimer = 0;
        skipTimer = 0;
        timerStart = 22;
        stimerStart = 22;
    }


    /// <summary>
    /// Handler for "show hint". It arms a glow ending two seconds from now and clears the skip
    /// cooldown, so the skip button becomes ready at once.
    /// </summary>
    void ResetHint(){
        glowTimer = 3;
        gtimerStart = Time.time + 2;
        skipTimer = 0;
        stimerStart = 22;
    }

    /// <summary>
    /// Drops any queued route and makes both buttons ready immediately.
    /// </summary>
    public void ResetHintTimers() {
        hintPath = new List<string>();
        hintTimer = 0;
        skipTimer = 0;
        timerStart = 22;
        stimerStart = 22;
    }

    /// <summary>
    /// Second half of an item-on-hotspot hint, run on "hud poped up". It circles the inventory item
    /// on the HUD and its paired hotspot, using the same names that HintHotspots or the zone search
    /// stored.
    /// </summary>
    private void HudPopedUp(){
        if(itemHint != "" && hotspotHint != ""){
            GameObject[] hintItems = GameObject.FindGameObjectsWithTag("Item");
            GameObject[] hintHotspots = GameObject.FindGameObjectsWithTag("Hotspot");
            foreach (GameObject hintItem in hintItems) {
                // Component.name is the GameObject's name, so this matches the object named in
                // itemHint.
                if (hintItem.GetComponent<Item>().name == itemHint) {
                    hintItem.GetComponent<Item>().ItemPositionOnHud(itemHint);
                    (Instantiate(Resources.Load("Hint/hint_circle_item")) as GameObject).transform.position = hintItem.transform.position;
                }
            }

            foreach (GameObject hintHotspot in hintHotspots) {
                if (hintHotspot.GetComponent<Hotspot>() && hintHotspot.GetComponent<Hotspot>().name == hotspotHint) {
                    // When the hotspot is a child of a zone, the marker and the bat go to the
                    // transform isItemonZZone returns instead of the hotspot itself.
                    Transform hintPlace = isItemonZZone(hotspotHint, "");
                    if(hintPlace == null){
                        (Instantiate(Resources.Load("Hint/hint_circle_hotspot")) as GameObject).transform.position = hintHotspot.transform.position;
                        StartCoroutine(PlayBat(hintHotspot.transform.position));
                    }
                    else{
                        (Instantiate(Resources.Load("Hint/hint_circle_hotspot")) as GameObject).transform.position = hintPlace.position;
                        StartCoroutine(PlayBat(hintPlace.position));
                    }

                }
            }
            // All three are cleared, so a later "hud poped up" draws nothing until a new search
            // stores names again.
            hintElement = "";
            itemHint  = "";
            hotspotHint = "";
        }
    }

    /// <summary>
    /// The cooldown starts only when no route is queued. While hintPath has entries, presses just
    /// advance the route and use no charge. The hint bar is snapped to -0.79 here, and from the
    /// next frame PushUpBat lowers it by the remaining-time share.
    /// </summary>
    public void StartTimer() {
        if (hintPath.Count == 0){
            timerStart = Time.time + hintTimerInterval;
            hintTimer = 1;
            _lastTime = hintTimer;
            GameObject hintClip = GameObject.Find("hint_clip_charge");
            hintClip.transform.position = new Vector3 (hintClip.transform.position.x, -0.79f, hintClip.transform.position.z);
        }
    }

    /// <summary>
    /// Handler for "show skip". It starts the skip cooldown from now and a glow that ends two
    /// seconds later.
    /// </summary>
    public void CountSkip(){
        glowTimer = 3;
        gtimerStart = Time.time + 2;
        stimerStart = Time.time + skipTimerInterval;
        skipTimer = 1;
    }

    /// <summary>
    /// Writes to the level's ach_ entry through TAMCXML, then broadcasts "skip " plus the level
    /// name, so only a listener registered under the current level's name receives it.
    /// </summary>
    private void OnCheckSkip () {
        TAMCXML.SetGetAchSHP("ach_"+Application.loadedLevelName,"1","");
        Messenger.Broadcast("skip "+Application.loadedLevelName);

    }

    /// <summary>
    /// Handles a hint press. After the bunker route check, the search runs only when the hint is
    /// charged and branches on the HUD mode. Each branch shows at most one marker or one route
    /// step.
    /// </summary>
    private void OnCheckHints () {
        // While TAMCXML.CheckAction reports launch_puzzle_started, every press first plans a new
        // route from here to houses_bunker_inside, unless the player is already there.
        if (TAMCXML.CheckAction("launch_puzzle_started") && Application.loadedLevelName != "houses_bunker_inside"){
            hintPath = new List<string>();
            CheckRoute(Application.loadedLevelName, "houses_bunker_inside");
        }
        TAMCXML.SetGetAchSHP("ach_"+Application.loadedLevelName,"","1");
        // This call and the bunker check above run on every press. Everything below needs
        // hintTimer at 0 or less.
        if (hintTimer <= 0){
            //hintElement check
            if (GameObject.Find(hintElement) == null && hintPath.Count == 0){
                hintElement = "";
            }
            else{
                // A remembered target that is already in the inventory, or whose object is now
                // untagged, is dropped so the search can choose again.
                if (GameObject.Find(hintElement) != null  && GameObject.Find(hintElement).tag == "Item" && GameObject.Find(hintElement).GetComponent<Item>().itemState == Item.State.Inventory){
                    hintElement = "";
                }
                if (GameObject.Find(hintElement) != null  && GameObject.Find(hintElement).tag == "Untagged"){
                    hintElement = "";
                }
            }

            //hint start
            if(HUDManager.isHoMode){
                // In HO mode any hoitem will do: the first one found is marked and the loop ends
                // at once.
                GameObject[] hintableHos = GameObject.FindGameObjectsWithTag("hoitem");
                foreach (GameObject hintableItem in hintableHos) {
                    (Instantiate(Resources.Load("Hint/hint_circle_hotspot")) as GameObject).transform.position = hintableItem.transform.position;
                    StartCoroutine(PlayBat(hintableItem.transform.position));
                    StartTimer();
                    break;
                }
            }
            else if(HUDManager.isSHoMode){
                GameObject[] hintableItems = GameObject.FindGameObjectsWithTag("hintableobject");
                foreach (GameObject hintableItem in hintableItems) {
                    // Single needs exactly one action named after the silhouette; zero or several
                    // matches throw.
                    XDocument dx = TAMCXML.SaveGameXML();
                    String siluetName = hintableItem.GetComponent<SilzoneHotspot>().siluetToCall;
                    // The first silhouette whose action's unlocked value isn't "true" is marked,
                    // and the cooldown starts.
                    if (String.Compare(dx.Descendants("actions").Elements("action").Single(x => x.Element("name").Value == siluetName).Element("unlocked").Value.ToString(),"true") != 0) {
                        (Instantiate(Resources.Load("Hint/hint_circle_hotspot")) as GameObject).transform.position = hintableItem.transform.position;
                        StartCoroutine(PlayBat(hintableItem.transform.position));
                        StartTimer();
                        break;
                    }
                }
            }
            else{

                // IsZZoneActive decides between the zone-limited search here and the general
                // search below.
                IsZZoneActive();
                if (ZZoneActive != null){
                    XDocument dx = TAMCXML.SaveGameXML();

                    GameObject[] hintableItems = GameObject.FindGameObjectsWithTag("Item");
                    GameObject[] hintableHotspots = GameObject.FindGameObjectsWithTag("Hotspot");
                    GameObject[] hintHintables = GameObject.FindGameObjectsWithTag("hintableobject");

                    // Inside an open zone, an inventory item whose available action pairs with a
                    // hotspot in that zone wins first. The names are stored and the HUD is raised,
                    // so HudPopedUp draws the markers. Single on pair_item throws unless each
                    // inventory item has exactly one action.
                    foreach (GameObject hintableHotspot in hintableHotspots){
                        if (isChildOf(hintableHotspot.name) && hintableHotspot.GetComponent<Hotspot>() != null){
                            foreach (GameObject hintItem in hintableItems) {
                                if (hintItem.GetComponent<Item>().itemState == Item.State.Inventory) {
                                    var itemAction = dx.Descendants("actions").Elements("action").Single(x => x.Element("pair_item").Value == hintItem.name);
                                    if (String.Compare(itemAction.Element("available").Value.ToString(),"true") == 0 && itemAction.Element("pair_hotspot").Value.ToString() == hintableHotspot.name) {
                                        itemHint = hintItem.name;
                                        hotspotHint = itemAction.Element("pair_hotspot").Value;
                                        hintCheckCounter = 0;
                                        // Keeps the HUD up for eight seconds after now.
                                        GameObject.Find("HUD").GetComponent<HUD>().whenHudGoingDown=Time.time+8;
                                        Messenger.Broadcast("hud up pop");
                                        ZZoneActive = null;
                                        StartTimer();
                                        return;
                                    }
                                }
                            }
                        }
                    }

                    // Next come loose items (state value 0) lying in the zone whose save entry
                    // isn't "false". If hintElement is set, only that item qualifies.
                    foreach (GameObject hintItem in hintableItems){
                        if (isItemonZZone(hintItem.name, ZZoneActiveName) != null ){
                            if (hintItem.GetComponent<Item>().itemState == Item.State.World ){
                                if (hintElement == hintItem.name || hintElement == "") {
                                    if (String.Compare(dx.Descendants("items").Elements("item").Single(x => x.Element("name").Value == hintItem.name).Element("available").Value.ToString(),"false") != 0) {
                                        Transform hintPlace = isItemonZZone(hintItem.name, "");
                                        (Instantiate(Resources.Load("Hint/hint_circle_item")) as GameObject).transform.position = hintPlace.position;
                                        hintCheckCounter = 0;
                                        StartCoroutine(PlayBat(hintPlace.position));
                                        StartTimer();
                                        ZZoneActive = null;
                                        return;
                                    }
                                }
                            }
                        }

                    }
                    // Then hintable objects in the zone, checked through their action's available
                    // value, when the item pass has marked nothing.
                    foreach (GameObject hintHintable in hintHintables){
                        if (isItemonZZone(hintHintable.name, ZZoneActiveName) != null ){
                            if (hintElement == hintHintable.name || hintElement == "") {
                                if (String.Compare(dx.Descendants("actions").Elements("action").Single(x => x.Element("pair_item").Value == hintHintable.name).Element("available").Value.ToString(),"false") != 0) {
                                    Transform hintPlace = isItemonZZone(hintHintable.name, "");
                                    (Instantiate(Resources.Load("Hint/hint_circle_item")) as GameObject).transform.position = hintPlace.position;
                                    hintCheckCounter = 0;
                                    StartCoroutine(PlayBat(hintPlace.position));
                                    StartTimer();
                                    break;
                                }
                            }
                        }
                    }
                    ZZoneActive = null;
                }
                else{
                // Normally one pass runs. When ZZoneActiveName is set, a second pass is allowed;
                // the name is cleared at the end of each pass, so the retry runs without the zone
                // limit in isChildOf.
                hintCheckCounter = 1;
                //If it's actually Puzzlezone,
                if (ZZoneActiveName !="" ){
                    hintCheckCounter = 2;
                }
                do{
                    hintCheckCounter -=1;
                    if (hintPath.Count == 0){
                        // Order of precedence: loose items and hintables, then item-on-hotspot
                        // pairs. Outside puzzle scenes it continues with a target in the current
                        // region found by WhoIsAParent, then puzzles, HO, SHO, and finally
                        // silhouettes and map-wide targets. The first helper that returns true
                        // ends the chain and starts the cooldown, subject to StartTimer's
                        // empty-route check.
                        if (HintItems() == false && HintHotspots() == false) {
                            // IndexOf < 0 means "_puzzle" isn't in the scene name at all. In a
                            // puzzle scene with no local target, the player gets the nothing_to_do
                            // comment.
                            if (Application.loadedLevelName.ToString().IndexOf("_puzzle") < 0){
                                // Without a leading "-", WhoIsAParent searches the current
                                // top-level region for an unused item or locked action. It sets
                                // hintElement, may queue a route, and returns an empty string when
                                // it finds nothing.
                                if( WhoIsAParent(Application.loadedLevelName) == ""){
                                    if(HintPuzzles() == false){
                                        // When a route search has left hintElement set, HO, SHO
                                        // and the remaining searches are skipped and no cooldown
                                        // starts.
                                        if (hintElement == "") {
                                            if(HintHO()== false){
                                                if(HintSHO()== false){
                                                    if(HintOther() == false){
                                                        if (GameObject.Find("SceneManager")!=null){
                                                            GameObject.Find("SceneManager").GetComponent<CommentManager>().DisplayComment("nothing_to_do", 2);
                                                        }
                                                    }
                                                    else{
                                                    StartTimer();
                                                }
                                                }
                                                else{
                                                    StartTimer();
                                                }
                                            }
                                            else{
                                                StartTimer();
                                            }
                                        }
                                    }
                                    else{
                                        StartTimer();
                                    }
                                }
                                else{
                                    StartTimer();
                                }
                            }
                            else{
                                if (GameObject.Find("SceneManager")!=null){
                                    GameObject.Find("SceneManager").GetComponent<CommentManager>().DisplayComment("nothing_to_do", 2);
                                }
                            }
                        }
                        else {
                            StartTimer();
                        }
                    }
                    else{
                        // With a route queued, each press broadcasts the next level and removes it
                        // from the front. No cooldown starts.
                        string lvlName = hintPath.First();
                        Messenger<string>.Broadcast("show hint path", lvlName);
                        hintPath.Remove(lvlName);
                    }
                    ZZoneActiveName = "";
                }
                while (hintCheckCounter > 0);
            }
            }

        }
        return;
    }

//if is good level, remove it from hintpath
    void OnLevelWasLoaded(){
        // Removes the first route entry equal to the level just loaded. The break is needed:
        // changing a List during its foreach would make the next step of the enumerator throw.
        foreach (string hintPathItem in hintPath) {
            if (hintPathItem == Application.loadedLevelName){
                hintPath.Remove(hintPathItem);
                break;
            }
        }
    }

    /// <summary>
    /// A zone counts as open when the object named by its trigger's zzoneName sits at x 0 and y 0,
    /// and the first such trigger wins. Each zzoneName must name an active object, since
    /// GameObject.Find returns null otherwise.
    /// </summary>
    private void IsZZoneActive(){
        ZZoneActiveName = "";
        GameObject[] hintHotspotsOnScene = GameObject.FindGameObjectsWithTag("zzone");
		foreach (GameObject znav in hintHotspotsOnScene) {
            string zzoneName = znav.GetComponent<ZZoneCall>().zzoneName;
            GameObject zzoneZone = GameObject.Find(zzoneName);
            if (zzoneZone.transform.position.x == 0.00f && zzoneZone.transform.position.y == 0.00f){
                ZZoneActiveName = zzoneName;
                ZZoneActive = zzoneZone;
                break;
            }
        }
    }

    /// <summary>
    /// Finds which zone holds an object named itemName and returns the transform a marker should
    /// go to, or null when no zone holds it.
    /// </summary>
    private Transform isItemonZZone(string itemName, string zzonename){
        GameObject[] allZZones = GameObject.FindGameObjectsWithTag("zzone");
        foreach (GameObject allZZone in allZZones) {
           Transform currZZone = GameObject.Find(allZZone.GetComponent<ZZoneCall>().zzoneName).transform;
           // An empty zzonename searches every zone.
           if (zzonename == currZZone.name || zzonename == ""){
               // Only direct children of the zone object are compared; deeper descendants are
               // never found.
               foreach (Transform item in currZZone) {
                   if (item.name == itemName){
                       // When the zone object sits at negative x, the trigger's transform is
                       // returned instead of the child, so the marker goes to the trigger.
                       if(currZZone.transform.position.x < 0f){
                           return allZZone.transform;
                       }
                       else{
                           return item;
                       }
                   }
               }
           }
        }
        return null;
    }

    /// <summary>
    /// Has two modes. With a leading "-", it returns the name of the scene's ancestor directly
    /// under the map element. Without it, it searches that region for the next unused item or
    /// locked action, sets hintElement, and returns the target's scene.
    /// </summary>
    private string WhoIsAParent(String sceneNow){
        XDocument doc = TAMCXML.SaveGameXML();
        string hintTo = "";
        bool nowIsOutside = false;

        //item paris checking

        var hintItem = from chkItem in doc.Descendants("item")
        select new {
            itemname = chkItem.Element("name"),
            itemused = chkItem.Element("used"),
            itemavailable = chkItem.Element("available"),
            itemscene = chkItem.Element("scene")
        };
        var hintActi = from chkHot in doc.Descendants("action")
        select new {
            actname = chkHot.Element("name"),
            actpairitem = chkHot.Element("pair_item"),
            actpairhot = chkHot.Element("pair_hotspot"),
            actscene = chkHot.Element("scene"),
            actavailable = chkHot.Element("available"),
            actunlock = chkHot.Element("unlocked")
        };

        //item hashtable
        GameObject[] hintItems = GameObject.FindGameObjectsWithTag("Item");

        //search hintables
        GameObject[] hintHintables = GameObject.FindGameObjectsWithTag("hintableobject");

        GameObject[] silZones = GameObject.FindGameObjectsWithTag("silzone");


        //check outside

        if(sceneNow[0].ToString() == "-"){
            // sceneNow must be non-empty, because its first character is read.
            nowIsOutside = true;
        }
        if (nowIsOutside){
            sceneNow = sceneNow.Substring(1);
        }


        //check who`s a parent
        foreach(XElement mapr in doc.Descendants("map"))
        {
            // Walks up from the matching element until its parent is the map root, leaving hintTo
            // at the ancestor directly under map. Example: for map > town_main > street > shop and
            // sceneNow shop, hintTo ends as town_main.
            foreach (XElement mapChild in mapr.Descendants())
            {
        			if (mapChild.Name.ToString() == sceneNow)
        			{
                        XElement mapChildParent = mapChild;
                        do{
                            hintTo = mapChildParent.Name.ToString();
                            mapChildParent = mapChildParent.Parent;
                        }
                        while (mapChildParent.Name != "map");

                        // break leaves only the inner loop, so later map elements are still
                        // scanned.
                        break;
        			}
        	}

        }
        // With the prefix, the region name is returned, and a scene absent from the map yields an
        // empty string. Without the prefix, an absent scene comes back unchanged.
        if (nowIsOutside){
            hintTo = "-"+hintTo;
        }
        if(hintTo != ""){
            if (String.Compare(hintTo[0].ToString(),"-")== 0){
                return(hintTo.Substring(1));
            }
        }
        else{
            return sceneNow;
        }




        // The search covers the region element and everything under it in document order, skipping
        // elements whose access isn't "true". Every element there needs an access attribute, or
        // the lookup throws.
        IEnumerable<XNode> hintLevelMap = from descN in doc.Descendants(hintTo).DescendantNodesAndSelf()
        select descN;
        //search all items
        foreach(XNode ahintLevelMap in hintLevelMap){
            if (ahintLevelMap is XElement){
                if(String.Compare((ahintLevelMap as XElement).Attribute("access").Value.ToString(),"true") == 0){
                    // An item counts when its save scene is this element and it is available and
                    // unused, unless an object of that name is in the inventory. A reachable one
                    // becomes hintElement and its scene is returned. An unreachable one clears
                    // hintElement and the search goes on.
                    foreach (var ahintItem in hintItem) {
                        if (ahintItem.itemscene.Value != "" && (XName)ahintItem.itemscene.Value == (ahintLevelMap as XElement).Name){
                            if (ahintItem.itemavailable.Value == "true" && ahintItem.itemused.Value == "false") {
                                bool exitHint = true;
                                foreach (GameObject hintItemInLevel in hintItems) {
                                    if ( hintItemInLevel.name == ahintItem.itemname.Value){
                                        if (hintItemInLevel.GetComponent<Item>().itemState == Item.State.Inventory){
                                            exitHint = false;
                                        }
                                    }
                                    // A hintElement naming any Item object in the current scene is
                                    // cleared while checking this candidate.
                                    if (hintElement == hintItemInLevel.name){
                                        hintElement = "";
                                    }
                                }
                                if (exitHint){
                                    if(CheckRoute(Application.loadedLevelName,ahintItem.itemscene.Value)){
                                        hintElement = ahintItem.itemname.Value;
                                        return ahintItem.itemscene.Value;
                                    }
                                    else{
                                        hintElement = "";
                                    }

                                }

                            }
                        }
                    }

                    // Next come actions in other scenes that are available, still locked and have
                    // no paired hotspot. A silhouette action counts unless a silzone for it is
                    // already in the scene. A paired-item action counts unless a hintable object
                    // with that item's name is present.
                    foreach (var ahintActi in hintActi) {
                        if (ahintActi.actscene.Value != "" && ahintActi.actscene.Value != sceneNow && (XName)ahintActi.actscene.Value == (ahintLevelMap as XElement).Name){
                            if (ahintActi.actavailable.Value == "true" && ahintActi.actunlock.Value == "false" && ahintActi.actpairhot.Value == "") {
                                if(ahintActi.actpairitem.Value == "" && ahintActi.actname.Value.IndexOf("silhouette_") >= 0 ){
                                    bool exitHint = true;
                                    foreach (GameObject hintSilZones in silZones) {
                                        if (hintSilZones.GetComponent<SilzoneHotspot>().siluetToCall ==  ahintActi.actname.Value){
                                            exitHint = false;
                                        }
                                    }
                                    if (exitHint){
                                        if(CheckRoute(Application.loadedLevelName,ahintActi.actscene.Value)){
                                            hintElement = ahintActi.actname.Value;
                                            return ahintActi.actscene.Value;
                                        }
                                        else{
                                            hintElement = "";
                                        }

                                    }
                                }
                                else if (ahintActi.actpairitem.Value != ""){

                                    bool exitHint = true;
                                    foreach (GameObject hintItemInLevel in hintHintables) {
                                        if ( hintItemInLevel.name == ahintActi.actpairitem.Value){
                                            exitHint = false;

                                        }
                                    }
                                    if (exitHint){
                                        if(CheckRoute(Application.loadedLevelName,ahintActi.actscene.Value)){
                                            hintElement = ahintActi.actpairitem.Value;
                                            return ahintActi.actscene.Value;
                                        }
                                        else{
                                            hintElement = "";
                                        }

                                    }
                                }
                            }

                        }
                    }
                }
            }
        }
        // Also reached when the region element exists but nothing in it qualifies.
        return "";
    }

    /// <summary>
    /// Always true when no zone is active. Otherwise true only for direct children of ZZoneActive.
    /// </summary>
    private bool isChildOf(string itemName){
        if(ZZoneActiveName == ""){
            return true;
        }
        foreach (Transform item in ZZoneActive.transform) {
            if (item.name == itemName){
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Removes one of each hint visual; GameObject.Find returns only the first clone of a name.
    /// Destroy takes effect at the end of the frame, so the bat objects are first moved to
    /// (10,10,15) and their iTween motion stopped. The particle object is only moved.
    /// </summary>
    public void DestroyHintAnim () {
        if (GameObject.Find("hint_circle_item(Clone)") != null) {
            Destroy (GameObject.Find("hint_circle_item(Clone)"));
        }
        if (GameObject.Find("hint_circle_hotspot(Clone)") != null) {
            Destroy (GameObject.Find("hint_circle_hotspot(Clone)"));
        }
        if (GameObject.Find("thebat_hint_particle(Clone)") != null) {
			GameObject.Find("thebat_hint_particle(Clone)").transform.position = new Vector3(10,10,15);
        }
        if (GameObject.Find("thebat_hint_anim(Clone)") != null) {
			GameObject.Find("thebat_hint_anim(Clone)").transform.position = new Vector3(10,10,15);
			iTween.Stop (GameObject.Find("thebat_hint_anim(Clone)"));
			Destroy (GameObject.Find("thebat_hint_anim(Clone)"));
        }
        if (GameObject.Find("BatPath(Clone)") != null) {
			GameObject.Find("BatPath(Clone)").transform.position = new Vector3(10,10,15);
			iTween.Stop (GameObject.Find("BatPath(Clone)"));
			Destroy (GameObject.Find("BatPath(Clone)"));
        }
    }

    /// <summary>
    /// Flies a bat sprite toward a target point and circles it there. BatPath is placed on the
    /// target, and its Point1–Point6 transforms form the loop.
    /// </summary>
    IEnumerator PlayBat(Vector3 target)
    {
        GameObject Bat = Instantiate(Resources.Load("Hint/thebat_hint_anim")) as GameObject;
        Bat.transform.position = new Vector3 (Bat.transform.position.x, Bat.transform.position.y, -3);
        GameObject BatPath = Instantiate (Resources.Load("GUI/BatPath")) as GameObject;
        BatPath.transform.position = new Vector3 (target.x, target.y, -3);

        // The path starts and ends at Point1, so the looping tween circles without a jump. These
        // names are looked up scene-wide with GameObject.Find.
        Transform[] pathPoints = new Transform[]{
        GameObject.Find("Point1").transform,
        GameObject.Find("Point2").transform,
        GameObject.Find("Point3").transform,
        GameObject.Find("Point4").transform,
        GameObject.Find("Point5").transform,
        GameObject.Find("Point6").transform,
        GameObject.Find("Point1").transform};
        if(Bat != null){
            // First leg: fly to Point1 over 1.5 s. After 1.4 s, the looping path tween below takes
            // over.
            iTween.MoveTo(Bat, iTween.Hash("position", GameObject.Find("Point1").transform.position, "time", 1.5f, "easetype", iTween.EaseType.linear, "islocal", true,"oncomplete","IncrementIndex"));
        }

        yield return new WaitForSeconds(1.4f);
        if(Bat != null){
            iTween.MoveTo(Bat, iTween.Hash("path", pathPoints, "time", 1.4f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.loop, "movetopath", false));
        }
        // After 1.9 s of circling the bat fades, and 1.5 s later both objects are destroyed, about
        // 4.8 s in all. The null checks cover objects removed earlier by DestroyHintAnim.
        yield return new WaitForSeconds(1.9f);
        if (GameObject.Find("thebat_hint_particle")!= null){
            GameObject.Find("thebat_hint_particle").GetComponent<ParticleSystem>().Stop(true);
        }
        if (Bat != null){
            Bat.GetComponent<SpriteMan>().HideTween(1, 0);
        }
        yield return new WaitForSeconds(1.5f);
		if (Bat != null) {
			Destroy (Bat);
		}
		if (BatPath != null) {
			Destroy (BatPath);
		}
    }

    /// <summary>
    /// Marks the first loose item in scope and, outside puzzle scenes, the first locked hintable.
    /// It returns true and sets hintCheckCounter to 0 when it marks one.
    /// </summary>
    private bool HintItems () {
        XDocument dx = TAMCXML.SaveGameXML();
        GameObject[] hintableItems = GameObject.FindGameObjectsWithTag("Item");
        foreach (GameObject hintItem in hintableItems) {
            if (isChildOf(hintItem.name)){
                // A state value of 0 marks a loose item; inventory items are handled by
                // HintHotspots.
                if (hintItem.GetComponent<Item>().itemState == Item.State.World ){
                        if (hintElement == hintItem.name || hintElement == "") {
                            // Any save value other than "false" counts as available. Single throws
                            // unless exactly one item entry has this name.
                            if (String.Compare(dx.Descendants("items").Elements("item").Single(x => x.Element("name").Value == hintItem.name).Element("available").Value.ToString(),"false") != 0) {
                                Transform hintPlace = isItemonZZone(hintItem.name, "");
                                if (hintPlace == null){
                                    hintCheckCounter = 0;
                                    (Instantiate(Resources.Load("Hint/hint_circle_item")) as GameObject).transform.position = hintItem.transform.position;
                                    StartCoroutine(PlayBat(hintItem.transform.position));
                                }
                                else{
                                    (Instantiate(Resources.Load("Hint/hint_circle_item")) as GameObject).transform.position = hintPlace.position;
                                    hintCheckCounter = 0;
                                    StartCoroutine(PlayBat(hintPlace.position));
                                }

                                return true;
                            }
                        }
                }
            }

        }

        // IndexOf > 0 means "_puzzle" appears after the first character. In such scenes only loose
        // items are hinted.
        if (Application.loadedLevelName.ToString().IndexOf("_puzzle") > 0){
            return false;
        }

        GameObject[] hintHintables = GameObject.FindGameObjectsWithTag("hintableobject");
        foreach (GameObject hintHintable in hintHintables) {
            if (isChildOf(hintHintable.name)){
                // Silzone objects bypass the hintElement filter and are always checked.
                if (hintElement == hintHintable.name || hintElement == "" || hintHintable.name.IndexOf("silzone_") >= 0) {
                    XElement hintAction;


                    // Silzone objects are looked up by the action named in siluetToCall, other
                    // hintables by the action whose pair_item is their own name.
                    if(hintHintable.name.IndexOf("silzone_") >= 0){
                        hintAction = dx.Descendants("actions").Elements("action").Single(x => x.Element("name").Value == hintHintable.GetComponent<SilzoneHotspot>().siluetToCall);
                    }
                    else{
                        hintAction = dx.Descendants("actions").Elements("action").Single(x => x.Element("pair_item").Value == hintHintable.name);
                    }

                    // The object qualifies when its action isn't "false" for available and is
                    // still "false" for unlocked.
                    if (String.Compare(hintAction.Element("available").Value.ToString(),"false") != 0 &&
                    String.Compare(hintAction.Element("unlocked").Value.ToString(),"false") == 0) {
                        Transform hintPlace = isItemonZZone(hintHintable.name, "");
                        if (hintPlace == null){
                            hintCheckCounter = 0;
                            (Instantiate(Resources.Load("Hint/hint_circle_item")) as GameObject).transform.position = hintHintable.transform.position;
                            StartCoroutine(PlayBat(hintHintable.transform.position));
                        }
                        else{
                            (Instantiate(Resources.Load("Hint/hint_circle_item")) as GameObject).transform.position = hintPlace.position;
                            hintCheckCounter = 0;
                            StartCoroutine(PlayBat(hintPlace.position));
                        }

                        return true;
                    }
                }
            }

        }
        return false;
    }


    /// <summary>
    /// First looks for an inventory item whose available action pairs with a hotspot in this scene
    /// and raises the HUD for HudPopedUp. Outside puzzle scenes it then tries routes toward the
    /// scenes where inventory items can be used.
    /// </summary>
    private bool HintHotspots(){
        GameObject[] hintableItems = GameObject.FindGameObjectsWithTag("Item");
        GameObject[] hintableHotspots = GameObject.FindGameObjectsWithTag("Hotspot");
        XDocument dx = TAMCXML.SaveGameXML();

        foreach (GameObject hintableHotspot in hintableHotspots){
            if (isChildOf(hintableHotspot.name) && hintableHotspot.GetComponent<Hotspot>() != null){
                foreach (GameObject hintItem in hintableItems) {
                    if (hintItem.GetComponent<Item>().itemState == Item.State.Inventory) {
                        var itemAction = dx.Descendants("actions").Elements("action").Single(x => x.Element("pair_item").Value == hintItem.name);
                        if (String.Compare(itemAction.Element("available").Value.ToString(),"true") == 0 && itemAction.Element("pair_hotspot").Value.ToString() == hintableHotspot.name) {
                            itemHint = hintItem.name;
                            hotspotHint = itemAction.Element("pair_hotspot").Value;
                            hintCheckCounter = 0;
                            GameObject.Find("HUD").GetComponent<HUD>().whenHudGoingDown=Time.time+8;
                            Messenger.Broadcast("hud up pop");

                            return true;
                        }
                    }
                }
            }
        }

        if (Application.loadedLevelName.ToString().IndexOf("_puzzle") > 0){
            return false;
        }

        // For each inventory item in scope, an unavailable action clears hintElement and skips
        // that item. The flag is reset at the end of every iteration, so it only affects that one
        // item.
        bool hintRouteFound = false;
//item to room check

        string myParent = WhoIsAParent("-"+Application.loadedLevelName);
        // myParent is the current scene's top-level region, compared with each action scene's
        // region below.
        foreach (GameObject hintItem in hintableItems) {
            if (isChildOf(hintItem.name) && hintItem.GetComponent<Item>().itemState == Item.State.Inventory){
                    var itemAction = dx.Descendants("actions").Elements("action").Single(x => x.Element("pair_item").Value == hintItem.name);
                    if (String.Compare(itemAction.Element("available").Value.ToString(),"true") != 0) {
                        hintElement = "";
                        hintRouteFound = true;
                    }
                    else if (hintRouteFound == false) {
                        hintElement = hintItem.name;
                        // Same region: try a route. When the paired hotspot is in this scene, the
                        // HUD is raised as in the first pass; otherwise success is reported with
                        // hintElement naming the item. A failed route clears hintElement and moves
                        // on to the next item.
                        if (myParent == WhoIsAParent("-"+itemAction.Element("scene").Value)) {
                            if(CheckRoute(Application.loadedLevelName,itemAction.Element("scene").Value) == true){
                                foreach (GameObject hintableHotspot in hintableHotspots) {
                                    if (hintableHotspot.GetComponent<Hotspot>() != null && hintableHotspot.GetComponent<Hotspot>().name == itemAction.Element("pair_hotspot").Value) {
                                        if (String.Compare(itemAction.Element("available").Value.ToString(),"false") != 0){
                                            itemHint = hintItem.name;
                                            hotspotHint = itemAction.Element("pair_hotspot").Value;
                                            GameObject.Find("HUD").GetComponent<HUD>().whenHudGoingDown=Time.time+8;
                                            Messenger.Broadcast("hud up pop");
                                            hintCheckCounter = 0;
                                            return true;
                                        }
                                    }
                                }
                                if (hintElement != "") {
                                    return true;
                                }
                                return false;
                            }
                            hintElement = "";
                        }
                        else {
                            // Different region: a found route counts as the hint, since CheckRoute
                            // has already queued it and broadcast the first step.
                            bool giveMeAnHint = CheckRoute(Application.loadedLevelName,itemAction.Element("scene").Value);
                            if(giveMeAnHint){
                                return giveMeAnHint;
                            }

                        }
                    }
                    hintRouteFound = false;
                }
            }
        return false;
    }

    /// <summary>
    /// Plans a walk from source to destination through the map tree: up to their deepest common
    /// ancestor, then down. It queues the levels in hintPath, broadcasts the first, and returns
    /// true. It returns false when any level on the way isn't accessible.
    /// </summary>
    private bool CheckRoute (string source, string destination) {
        // Equal names count as reachable without touching hintPath.
        if (source == destination){
            return true;
        }
        // Route hints are refused from inside puzzle scenes, with the nothing_to_do comment.
        // SceneManager must exist here, because this lookup has no null check.
        if (Application.loadedLevelName.ToString().IndexOf("_puzzle") > 0){
            GameObject.Find("SceneManager").GetComponent<CommentManager>().DisplayComment("nothing_to_do", 2);
            return false;
        }



        XDocument dx = TAMCXML.SaveGameXML();
        string destinationPath = "";
        string sourcePath = "";
        // Builds each endpoint's ancestry as a bar-separated path from the region down. Example:
        // shop under street under town_main gives town_main|street|shop|. An ancestor whose access
        // isn't "true" rejects the route at once.
        foreach(XElement mapr in dx.Descendants("map"))
             {
                 foreach (XElement mapChild in mapr.Descendants())
                 {
                            if (mapChild.Name.ToString() == source)
                            {
                                XElement mapChildParent = mapChild;
                                do{
                                    if (String.Compare(mapChildParent.Attribute("access").Value.ToString(),"true") != 0){
                                        return false;
                                    }
                                    sourcePath = mapChildParent.Name+"|"+sourcePath;
                                    mapChildParent =mapChildParent.Parent;
                                }
                                while (mapChildParent.Name != "map");
                            }
                            if (mapChild.Name.ToString() == destination)
                            {
                                XElement mapChildParent = mapChild;
                                do{
                                    if (String.Compare(mapChildParent.Attribute("access").Value.ToString(),"true") != 0){
                                        return false;
                                    }
                                    destinationPath = mapChildParent.Name+"|"+destinationPath;
                                    mapChildParent =mapChildParent.Parent;
                                }
                                while (mapChildParent.Name != "map");
                            }
                    }
             }

         //OUTSIDE LEVEL CHECK
         String outLevel = WhoIsAParent("-"+destination);
         // Top-level regions of both ends. The trailing bar is then cut off both paths; both
         // endpoints must appear in the map for these substrings to be valid.
         String outLevelMy = WhoIsAParent("-"+source);
         source = sourcePath.Substring(0,sourcePath.Length-1);
         destination = destinationPath.Substring(0,destinationPath.Length-1);

         // Between two different regions whose names both end in _main, the route isn't walked
         // level by level. The map is shown, the discover particle is moved to the teleport_
         // object whose mapLocation is the destination region, and true is returned with hintPath
         // unchanged.
         if(outLevelMy != outLevel){
             if (outLevelMy.Substring(outLevelMy.Length-5,5) == "_main"  && outLevel.Substring(outLevel.Length-5,5) == "_main"){
                 Messenger.Broadcast("show map");
                 GameObject[] MainMapLocations = FindObjectsOfType(typeof(GameObject)) as GameObject[];
                 String teleportName = "";
                 for (int i = 0; i < MainMapLocations.Length; i++)
                 {
                     if (MainMapLocations[i].name.Contains("teleport_") && MainMapLocations[i].GetComponent<MapLocationManager>().mapLocation == outLevel){
                         teleportName = MainMapLocations[i].name;
                         break;
                     }
                 }
                 GameObject.Find("map_discover_particle").transform.position = new Vector3(GameObject.Find(teleportName).transform.position.x, GameObject.Find(teleportName).transform.position.y, GameObject.Find("map_discover_particle").transform.position.z);
                 GameObject.Find("map_discover_particle").GetComponent<ParticleSystem>().Play();
                 return true;
             }
         }

        // stringsFrom and exitsFrom form a lookup of segment names. A path segment equal to an
        // entry is accepted when its exitsFrom flag is true and rejects the route when it is
        // false.
        string[] stringsFrom = new string[]{""};
        bool[] exitsFrom = new bool[]{false};
        int sourceLastBar = 0;
        int destinationLastBar = 0;
        List<string> routeLevels = new List<string>();
        List<string> destinationLevels = new List<string>();
        bool walkDone = false;
        // The loop walks both paths one segment at a time. sIndex and dIndex mark the end of the
        // current prefix, sourceLastBar and destinationLastBar remember the previous bar,
        // and a missing bar is replaced by the full length.
        int sIndex = GetDelimiterIndex(source, sourceLastBar);
        int dIndex = GetDelimiterIndex(destination, destinationLastBar);
        string levelMedj = "";
        string levelMedjSource = "";
        string levelMedjDestination = "";
        if (sIndex<0){
            sIndex = source.Length;
        }
        if (dIndex<0){
            dIndex = destination.Length;
        }
        int sIndCounter = 0;
        int dIndCounter = 0;
        // Equal prefixes extend the common ancestor levelMedj. Once the prefixes differ, deeper
        // source prefixes are inserted at the front of routeLevels (nearest first), and
        // destination prefixes are appended in order. Example: for A|B|C to A|B|D, both A and A|B
        // match, so levelMedj is A|B. The full paths differ, but both sides are at their last
        // segment, so nothing is added.
        do{
            if (sIndex != -1){
                levelMedjSource = source.Substring(0,sIndex);
            }
            else{
                levelMedjSource = source.Substring(0,source.Length);
            }
            if (dIndex  != -1){
                levelMedjDestination = destination.Substring(0,dIndex) ;
            }
            else{
                levelMedjDestination = destination.Substring(0,destination.Length) ;
            }
            if (levelMedjSource == levelMedjDestination){
                levelMedj = source.Substring(0, sIndex);
                sIndCounter = levelMedj.Length;
                dIndCounter = sIndCounter;
            }
            else{
//prvo check in loop

                if(sIndex != source.Length && source.Substring(0, sIndex) != destination){
                    bool skiped = false;
                    for (int i=0; i<stringsFrom.Length; i++){
                        if (source.Substring(sIndCounter+1, sIndex-sIndCounter-1) == stringsFrom[i]){
                            if(exitsFrom[i]){
                                skiped = true;
                                routeLevels.Insert(0, source.Substring(0, sIndex));
                                sIndCounter = sIndex;
                                break;
                            }
                            else{
                                return false;
                            }
                        }
                    }
                    if (skiped == false){
                        routeLevels.Insert(0, source.Substring(0, sIndex));
                    }
                }

                // destinationLastBar > 0 keeps the first destination segment out of the list
                // when the paths already differ at their root.
                if(dIndex != destination.Length && destinationLastBar > 0){
                    bool skiped = false;
                    for (int i=0; i<stringsFrom.Length; i++){
                        if (destination.Substring(dIndCounter+1, dIndex-dIndCounter-1) == stringsFrom[i]){
                            if(exitsFrom[i]){
                                skiped = true;
                                destinationLevels.Add(destination.Substring(0, dIndex));
                                dIndCounter = dIndex;
                                break;
                            }
                            else{
                                return false;
                            }
                        }
                    }
                    if (skiped == false){
                    destinationLevels.Add(destination.Substring(0, dIndex));
                    }
                }
            }

            if (sIndex > 0){
                if (sourceLastBar != source.Length){
                    sourceLastBar = sIndex;
                }
                sIndex = GetDelimiterIndex(source, sourceLastBar+1);
                if (sIndex<0){
                    sIndex = source.Length;
                }
            }
            if (dIndex > 0){
                if (destinationLastBar != destination.Length){
                    destinationLastBar = dIndex;
                }
                dIndex = GetDelimiterIndex(destination, destinationLastBar+1);
                if (dIndex<0){
                        dIndex = destination.Length;
                    }
                }
            // The loop ends only when both trackers equal their path lengths. A tracker stops
            // moving once it gets there, so the shorter path waits for the longer one.
            if (sourceLastBar == source.Length && destinationLastBar == destination.Length){
                walkDone=true;
            }
        }
        while(walkDone==false);
        // A common ancestor equal to one endpoint is dropped, since that level is already the
        // start or the goal.
        if (levelMedj != ""){
            if (levelMedj == destination || levelMedj == source){
                levelMedj = "";
            }
        }
        if (levelMedj != ""){
            routeLevels.Add(levelMedj);
        }
        if (destinationLevels.Count >0){
            foreach (var destinationLevel in destinationLevels) {
                routeLevels.Add(destinationLevel);
            }
        }


        // The destination itself is added last unless it is the common ancestor. Continuing the
        // example, routeLevels becomes A|B, A|B|D.
        if (routeLevels.Count > 0 ){
            if(destination != levelMedj){
                int lastSlashIndex = destination.LastIndexOf("|");
                bool skiped = false;
                for (int i=0; i<stringsFrom.Length; i++){
                    if (destination.Substring( lastSlashIndex+1, destination.Length-lastSlashIndex-1) == stringsFrom[i]){
                        if(exitsFrom[i]){
                            skiped = true;
                            routeLevels.Add(destination);
                            break;
                        }
                        else{
                            return false;
                        }
                    }
                }
                if (skiped == false){
                    routeLevels.Add(destination);
                }
            }
        }
        else{
            // When nothing was collected, the destination alone is queued, provided it differs
            // from the source.
            if (source != destination){
                int lastSlashIndex = destination.LastIndexOf("|");
                bool skiped = false;
                for (int i=0; i<stringsFrom.Length; i++){
                    if (destination.Substring( lastSlashIndex+1, destination.Length-lastSlashIndex-1) == stringsFrom[i]){
                        if(exitsFrom[i]){
                            skiped = true;
                            routeLevels.Add(destination);
                            break;
                        }
                        else{
                            return false;
                        }
                    }
                }
                if (skiped == false){
                    routeLevels.Add(destination);
                }
            }
        }

        // Only last segments are queued, so the example queues B then D. B is broadcast now and
        // stays in hintPath until the player arrives there or a later press removes it.
        if (routeLevels.Count>0){
            foreach (var myLvl in routeLevels ) {
                hintPath.Add(GetLastSegment(myLvl));
            }
            string lvlName = hintPath.First();
            Messenger<string>.Broadcast("show hint path", lvlName);
            return true;

        }

        return false;
    }

    /// <summary>
    /// Example: "A|B|C" gives "C". A string without a bar has LastIndexOf -1 and comes back whole.
    /// </summary>
    private string GetLastSegment(string levelPath){
        int lastSlashIN = levelPath.LastIndexOf("|");
        return levelPath.Substring(lastSlashIN+1);
    }

    /// <summary>
    /// Returns the next bar at or after startC, or -1 when startC is at or past the end. IndexOf
    /// would throw for a start beyond the length. Example: ("A|B|C", 2) gives 3; ("A|B", 3) gives
    /// -1.
    /// </summary>
    private static int GetDelimiterIndex(string stringC, int startC)
    {
        int result = -1;
        if(startC < stringC.Length){
            result = stringC.IndexOf("|", startC);
        }
        return result;
    }


    /// <summary>
    /// True when the map element with this name has access and a skippable attribute of "true".
    /// With absoluteSkippable false, the answer is true whatever the map says.
    /// </summary>
    private bool IsPuzzleSkippable(string puzzleName, bool absoluteSkippable){
        XDocument dx = TAMCXML.SaveGameXML();
        foreach (XElement mapr in dx.Descendants("map")) {
            foreach (XElement mapChild in mapr.Descendants()) {
                    if (mapChild.Name.ToString() == puzzleName){

                        // The skippable attribute is optional. access must exist and hold a value
                        // that Convert.ToBoolean accepts.
                        if (Convert.ToBoolean(mapChild.Attribute("access").Value)  && mapChild.Attribute("skippable") != null && mapChild.Attribute("skippable").Value == "true" && Convert.ToBoolean(mapChild.Attribute("skippable").Value)){
                            return true;
                        }
                    }
            }
        }
        if (absoluteSkippable == false){
            return true;
        }
        return false;
    }


    /// <summary>
    /// Hints the next available, locked puzzle action that has no paired item. The first qualifying
    /// candidate decides the result.
    /// </summary>
    private bool HintPuzzles(){
        if (Application.loadedLevelName.ToString().IndexOf("_puzzle") > 0){
            return false;
        }
        GameObject[] hintHotspotsOnScene = GameObject.FindGameObjectsWithTag("znavigate");
        GameObject[] hintZZones = GameObject.FindGameObjectsWithTag("zzone");
        XDocument dx = TAMCXML.SaveGameXML();
        string myParent = WhoIsAParent("-"+Application.loadedLevelName);
        // Candidates are actions whose name contains "puzzle", in save-file order.
        // Convert.ToBoolean needs unlocked and available to hold true or false.
        var puzzleActions = dx.Descendants("actions").Elements("action").Where(h => h.Element("name").Value.Contains("puzzle"));

        foreach (var puzzleAction in puzzleActions) {
            if(Convert.ToBoolean(puzzleAction.Element("unlocked").Value) == false &&
            puzzleAction.Element("pair_item").Value == "" &&
            puzzleAction.Element("scene").Value != "" &&
            Convert.ToBoolean(puzzleAction.Element("available").Value)) {
                if (IsPuzzleSkippable(puzzleAction.Element("scene").Value, true)){

                    // In the puzzle's own scene, the marker goes on the first znavigate object
                    // whose zoneName contains "_puzzle". If there is none, the next candidate is
                    // tried.
                    if (Application.loadedLevelName == puzzleAction.Element("scene").Value) {
                        foreach (GameObject hintHotspot in hintHotspotsOnScene) {
                            if (hintHotspot.GetComponent<ZoneNavigate>() != null && hintHotspot.GetComponent<ZoneNavigate>().zoneName.ToString().IndexOf("_puzzle") > 0){
                                (Instantiate(Resources.Load("Hint/hint_circle_hotspot")) as GameObject).transform.position = hintHotspot.transform.position;
                                hintCheckCounter = 0;
                                StartCoroutine(PlayBat(hintHotspot.transform.position));
                                return true;
                            }
                        }
                    }
                    else {
                        // In another scene, the route result is returned even when it is false, so
                        // later candidates are not tried.
                        bool giveMeAnHint = CheckRoute(Application.loadedLevelName, puzzleAction.Element("scene").Value);
                        if(giveMeAnHint){
                            hintCheckCounter = 0;
                        }
                            return giveMeAnHint;
                    }
                }
                else{
                    // For a puzzle that isn't marked skippable, in its own scene, the marker goes
                    // on the first zzone trigger whose myAction contains "puzzle".
                    if (Application.loadedLevelName == puzzleAction.Element("scene").Value) {
                        foreach (GameObject hintHotspot in hintZZones) {
                            if (hintHotspot.GetComponent<ZZoneCall>() != null && hintHotspot.GetComponent<ZZoneCall>().myAction.ToString().IndexOf("puzzle") >= 0){
                                (Instantiate(Resources.Load("Hint/hint_circle_hotspot")) as GameObject).transform.position = hintHotspot.transform.position;
                                hintCheckCounter = 0;
                                StartCoroutine(PlayBat(hintHotspot.transform.position));
                                return true;
                            }
                        }
                    }
                    else if(IsPuzzleSkippable(puzzleAction.Element("scene").Value, false)){
                        bool giveMeAnHint = CheckRoute(Application.loadedLevelName, puzzleAction.Element("scene").Value);
                        if(giveMeAnHint){
                            hintCheckCounter = 0;
                        }
                            return giveMeAnHint;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Hints the first unsolved HO scene: its hozone when the player is in its scene, otherwise a
    /// route to that scene.
    /// </summary>
    private bool HintHO()
    {
        if (Application.loadedLevelName.ToString().IndexOf("_puzzle") > 0){
            return false;
        }
        GameObject[] hintHotspotsOnScene = GameObject.FindGameObjectsWithTag("hozone");
        XDocument dx = TAMCXML.SaveGameXML();

        // The Contains filter guarantees names of at least three characters, so the suffix
        // Substring below is in range.
        var hintHOS = dx.Descendants("ho_scenes").Elements("ho_scene").Where(h => h.Attribute("name").Value.Contains("_ho"));
        foreach (var hintHO in hintHOS)
        {
            string hintHOC = hintHO.Attribute("name").Value;
            if (hintHOC.Substring(hintHOC.Length-3, 3) == "_ho"  &&
            Convert.ToBoolean(hintHO.Attribute("solved").Value) == false && hintHO.Attribute("scene").Value.Length > 0) {

                if (Application.loadedLevelName == hintHO.Attribute("scene").Value) {
                    foreach (GameObject hintHotspot in hintHotspotsOnScene) {
                        string hintZZoneName = hintHotspot.GetComponent<HOCall>().hoZoneName;
                            // Single requires exactly one ho_scene named by the hozone's
                            // hoZoneName. A map element with that name whose access is "false"
                            // ends the whole search with false instead of trying other zones.
                            if(String.Compare(dx.Descendants("ho_scenes").Elements("ho_scene").Single(x => x.Attribute("name").Value == hintZZoneName).Attribute("solved").Value.ToString(),"false") == 0 ) {
                                foreach(XElement mapGo in dx.Descendants("map"))
                                {
                                    foreach (XElement mapGoChild in mapGo.Descendants())
                                    {
                                            if (mapGoChild.Name.ToString() == hintZZoneName)
                                            {
                                                if (mapGoChild.Attribute("access").Value == "false"){
                                                    return false;
                                                }
                                            }
                                    }
                                }
                            (Instantiate(Resources.Load("Hint/hint_circle_hotspot")) as GameObject).transform.position = hintHotspot.transform.position;
                            hintCheckCounter = 0;
                            StartCoroutine(PlayBat(hintHotspot.transform.position));
                            return true;

                        }
                    }

                }
                else {
                    foreach(XElement mapr in dx.Descendants("map"))
                    {
                        foreach (XElement mapChild in mapr.Descendants())
                        {
                                // For an HO in another scene, a route is planned only when the map
                                // holds an accessible element with the HO's name. The first such
                                // match returns its route result.
                                if (mapChild.Name.ToString() == hintHO.Attribute("name").Value && mapChild.Attribute("access").Value == "true")
                                {
                                    bool giveMeAnHint = CheckRoute(Application.loadedLevelName,hintHO.Attribute("scene").Value);
                                    if(giveMeAnHint){
                                        hintCheckCounter = 0;
                                    }
                                    return giveMeAnHint;
                                }
                        }
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Hints the first available, locked action ending in _sho: its shozone when the player is in
    /// its scene, otherwise a route there.
    /// </summary>
    private bool HintSHO()
    {
        if (Application.loadedLevelName.ToString().IndexOf("_puzzle") > 0){
            return false;
        }
        GameObject[] hintHotspotsOnScene = GameObject.FindGameObjectsWithTag("shozone");
        XDocument dx = TAMCXML.SaveGameXML();
        string myParent = WhoIsAParent("-"+Application.loadedLevelName);
        var hintSHOS = dx.Descendants("actions").Elements("action").Where(h => h.Element("name").Value.Contains("_sho"));
        foreach (var hintSHO in hintSHOS)
        {

            string hintSHC = hintSHO.Element("name").Value;
            // The Contains filter guarantees names of at least four characters for the suffix
            // check.
            if (hintSHC.Substring(hintSHC.Length-4, 4) == "_sho"  &&
            Convert.ToBoolean(hintSHO.Element("unlocked").Value) == false &&
            hintSHO.Element("scene").Value != "" &&
            Convert.ToBoolean(hintSHO.Element("available").Value)) {
                //if sho first clue scene is this scene
                if (Application.loadedLevelName == hintSHO.Element("scene").Value) {
                    // find where is childzzone for that sho, if exist return hint to that zzone
                    foreach (GameObject hintHotspot in hintHotspotsOnScene) {
                            // Each shozone must carry ZoneNavigate, and its zoneName must name
                            // exactly one action. The first zone whose action is still locked is
                            // marked.
                            string hintZZoneName = hintHotspot.GetComponent<ZoneNavigate>().zoneName;
                            if(String.Compare( (dx.Descendants("actions").Elements("action").Single(x => x.Element("name").Value == hintZZoneName)).Element("unlocked").Value.ToString(),"false") == 0 ) {
                                (Instantiate(Resources.Load("Hint/hint_circle_hotspot")) as GameObject).transform.position = hintHotspot.transform.position;
                                StartCoroutine(PlayBat(hintHotspot.transform.position));
                                hintCheckCounter = 0;
                                return true;

                        }
                    }

                }
                else {
					// For an SHO in another scene, the first candidate's route result is returned.
					bool giveMeAnHint = CheckRoute(Application.loadedLevelName, hintSHO.Element("scene").Value);
					if(giveMeAnHint){
						hintCheckCounter = 0;
					}
					return giveMeAnHint;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// The last fallback in the hint chain. It marks a locked silhouette in this scene, otherwise
    /// it routes to any other scene holding an unused item or a locked action.
    /// </summary>
    private bool HintOther(){
        if (Application.loadedLevelName.ToString().IndexOf("_puzzle") > 0){
            return false;
        }

        GameObject[] silZones = GameObject.FindGameObjectsWithTag("silzone");
        XDocument dx = TAMCXML.SaveGameXML();

        // Each siluetToCall must name exactly one action. A qualifying silzone is marked at the
        // place isItemonZZone finds, or at the silzone itself when it is in no zone.
        foreach (GameObject silZone in silZones) {
            var siluetAction = dx.Descendants("actions").Elements("action").Single(x => x.Element("name").Value == silZone.GetComponent<SilzoneHotspot>().siluetToCall);
            if (siluetAction.Element("available").Value == "true" && siluetAction.Element("unlocked").Value == "false"
            ) {
                Transform hintPlace = isItemonZZone(silZone.GetComponent<SilzoneHotspot>().siluetToCall, "");
                if (hintPlace == null){
                    hintCheckCounter = 0;
                    (Instantiate(Resources.Load("Hint/hint_circle_hotspot")) as GameObject).transform.position = silZone.transform.position;
                    StartCoroutine(PlayBat(silZone.transform.position));
                }
                else{
                    (Instantiate(Resources.Load("Hint/hint_circle_hotspot")) as GameObject).transform.position = hintPlace.position;
                    StartCoroutine(PlayBat(hintPlace.position));
                }
                hintCheckCounter = 0;
                return true;
            }

        }

        //##item part start
        IEnumerable<XNode> mapNodes = from descN in dx.Descendants("map").Descendants()
        select descN;

        //item logic
        var hintItems = from chkItem in dx.Descendants("item")
        select new {
            itemname = chkItem.Element("name"),
            itemused = chkItem.Element("used"),
            itemavailable = chkItem.Element("available"),
            itemscene = chkItem.Element("scene")
        };

        //hotspotZone logic
        var hintActions = from chkHot in dx.Descendants("action")
        select new {
            actname = chkHot.Element("name"),
            actpairitem = chkHot.Element("pair_item"),
            actpairhot = chkHot.Element("pair_hotspot"),
            actscene = chkHot.Element("scene"),
            actavailable = chkHot.Element("available"),
            actunlock = chkHot.Element("unlocked")

        };
        // Targets in the current scene are excluded, leaving only route hints. The whole map is
        // scanned as one flat list of accessible elements, so the first match in document order
        // wins. On success, CheckRoute has already filled hintPath and broadcast the first step.
        string currentLevel = Application.loadedLevelName;
        //item search in map
        foreach (XNode mapNode in mapNodes)
        {
            if (mapNode is XElement){
                if(String.Compare((mapNode as XElement).Attribute("access").Value.ToString(),"true") == 0){
                    //items!
                    foreach (var hintItem in hintItems) {
                        if (hintItem.itemscene.Value != "" && hintItem.itemscene.Value != currentLevel && (XName)hintItem.itemscene.Value == (mapNode as XElement).Name){
                            if (hintItem.itemavailable.Value == "true" && hintItem.itemused.Value == "false") {
                                if(CheckRoute(Application.loadedLevelName,hintItem.itemscene.Value)){
                                    hintElement = hintItem.itemname.Value ;
                                    return true;
                                }
                                else{
                                    hintElement = "";
                                }

                            }
                        }
                    }

                    //hotspotzone in map

                    foreach (var hintActi in hintActions) {
                        if (hintActi.actscene.Value != "" && hintActi.actscene.Value != currentLevel && (XName)hintActi.actscene.Value == (mapNode as XElement).Name){
                            // Same rules as the action pass in WhoIsAParent, except that
                            // silhouettes or hintables already present in the scene aren't
                            // excluded.
                            if (hintActi.actavailable.Value == "true" && hintActi.actunlock.Value == "false" && hintActi.actpairhot.Value == "") {
                                if(hintActi.actpairitem.Value == "" && hintActi.actname.Value.IndexOf("silhouette_") >= 0 ){
                                    if(CheckRoute(Application.loadedLevelName,hintActi.actscene.Value)){
                                        hintElement = hintActi.actname.Value;
                                        return true;
                                    }
                                    else{
                                        hintElement = "";
                                    }
                                }
                                else if (hintActi.actpairitem.Value != ""){
                                    if(CheckRoute(Application.loadedLevelName,hintActi.actscene.Value)){
                                        hintElement = hintActi.actpairitem.Value;
                                        return true;
                                    }
                                    else{
                                        hintElement = "";
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        return false;
    }

}
