/*
 * Reacts to game events by changing the current scene and the saved progress kept by TAMCXML.
 * Events arrive three ways: Messenger broadcasts subscribed in OnEnable, a method name passed to
 * OnHotspotClick or OnDoResultAction and started as a coroutine, and a few public methods called
 * directly. A typical handler finds sprites, colliders and animators by GameObject name and
 * changes them. It records actions, items or scenes as available and broadcasts sound and UI
 * messages, and most handlers end by broadcasting "enable menu button". Timed steps run as
 * coroutines on the one persistent instance. Because every lookup goes through GameObject.Find, a
 * handler only works while the scene holding its named objects is loaded.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One instance survives scene loads (see Awake), so coroutines started here keep running across
/// Application.LoadLevel. That is why several of them check GameObject.Find for null after a wait
/// before touching scene objects.
/// </summary>
public class Actions : MonoBehaviour {

    /// <summary>
    /// Set by the first Awake; later copies destroy themselves, so this stays the instance that
    /// owns the Messenger subscriptions and the running coroutines.
    /// </summary>
    public static Actions current;

	/// <summary>
	/// Each AddListener here needs a RemoveListener in OnDisable with the same name and delegate;
	/// otherwise the Messenger keeps a delegate to a disabled or destroyed component. Handlers not
	/// listed here are reached by name through OnHotspotClick, OnDoResultAction or Pause, or are
	/// called directly.
	/// </summary>
	void OnEnable() {
		Messenger.AddListener("airstream open", OnOpenAirstream);
		Messenger.AddListener("car ignition", OnCarStart);
		Messenger.AddListener("pull pump handle", OnPumpHandlePull);
        Messenger.AddListener("touch letter", OnTouchLetter);
        Messenger.AddListener("gesture solved", OnGestureSolved);
        Messenger.AddListener("generator open", OnGeneratorOpen);
        Messenger.AddListener("firstaid open", OnFirstAidOpen);
        Messenger.AddListener("chair move", OnChairMoved);
        Messenger.AddListener("open safe", OnOpenSafe);
        Messenger.AddListener("move kitchen drawer", OnMoveKitchenDrawer);
        Messenger.AddListener("move window", OnMoveWindow);
        Messenger.AddListener("remove raft cover", OnRemoveRaftCover);
        Messenger.AddListener("cut ivy wall 1", OnCutIvyWall1);
        Messenger.AddListener("cut ivy wall 2", OnCutIvyWall2);
        Messenger.AddListener("cut ivy wall 3", OnCutIvyWall3);
        Messenger.AddListener("cut ivy wall 4", OnCutIvyWall4);
        // The only typed subscription: the string carried by "hotspot click" is a method name, and
        // OnHotspotClick starts that method on this instance.
        Messenger<string>.AddListener("hotspot click",OnHotspotClick);
        Messenger.AddListener("remove plate 1",OnRemovePlate1);
        Messenger.AddListener("remove plate 2",OnRemovePlate2);
        Messenger.AddListener("play bunny",OnPlayBunny);
        Messenger.AddListener("pick invisible ink hint",OnPickInvisibleInkHint);
        Messenger.AddListener("start boat",OnBoatStart);
        Messenger.AddListener("pick wine hint",OnPickWineHint);
        Messenger.AddListener("pick bomb hint",OnPickBombHint);
        Messenger.AddListener("peel chocolate",OnPeelChocolate);
        Messenger.AddListener("open bunker lid",OnOpenBunkerLid);
        Messenger.AddListener("open bunker door",OnOpenBunkerDoor);
        Messenger.AddListener("piranhas jump",PiranhasJump);
	}
	
	/// <summary>
	/// Mirrors OnEnable entry for entry; when a broadcast handler is added or removed, both lists
	/// must change together.
	/// </summary>
	void OnDisable() {
		Messenger.RemoveListener("airstream open", OnOpenAirstream);
        Messenger.RemoveListener("car ignition", OnCarStart);
        Messenger.RemoveListener("pull pump handle", OnPumpHandlePull);
        Messenger.RemoveListener("touch letter", OnTouchLetter);
        Messenger.RemoveListener("gesture solved", OnGestureSolved);
        Messenger.RemoveListener("generator open", OnGeneratorOpen);
        Messenger.RemoveListener("firstaid open", OnFirstAidOpen);
        Messenger.RemoveListener("chair move", OnChairMoved);
        Messenger.RemoveListener("open safe", OnOpenSafe);
        Messenger.RemoveListener("move kitchen drawer", OnMoveKitchenDrawer);
        Messenger.RemoveListener("move window", OnMoveWindow);
        Messenger.RemoveListener("remove raft cover", OnRemoveRaftCover);
        Messenger.RemoveListener("cut ivy wall 1", OnCutIvyWall1);
        Messenger.RemoveListener("cut ivy wall 2", OnCutIvyWall2);
        Messenger.RemoveListener("cut ivy wall 3", OnCutIvyWall3);
        Messenger.RemoveListener("cut ivy wall 4", OnCutIvyWall4);
        Messenger<string>.RemoveListener("hotspot click",OnHotspotClick);
        Messenger.RemoveListener("remove plate 1",OnRemovePlate1);
        Messenger.RemoveListener("remove plate 2",OnRemovePlate2);
        Messenger.RemoveListener("play bunny",OnPlayBunny);
        Messenger.RemoveListener("pick invisible ink hint",OnPickInvisibleInkHint);
        Messenger.RemoveListener("start boat",OnBoatStart);
        Messenger.RemoveListener("pick wine hint",OnPickWineHint);
        Messenger.RemoveListener("pick bomb hint",OnPickBombHint);
        Messenger.RemoveListener("peel chocolate",OnPeelChocolate);
        Messenger.RemoveListener("open bunker lid",OnOpenBunkerLid);
        Messenger.RemoveListener("open bunker door",OnOpenBunkerDoor);
        Messenger.RemoveListener("piranhas jump",PiranhasJump);
	}

    /// <summary>
    /// Singleton guard. If a loaded scene brings a second copy, that copy sees current already set
    /// to another instance and destroys its own GameObject, so the original keeps its subscriptions
    /// and coroutines. The first instance is marked DontDestroyOnLoad and published as current.
    /// </summary>
    private void Awake() {
        if (Actions.current != null && Actions.current != this) {
            Destroy(gameObject);
            return;
        } else {
            DontDestroyOnLoad(gameObject);
            Actions.current = this;
        }
    }
    /// <summary>
    /// Unlocks the car. It shows the key animation and the open-door sprite, then after 1 s creates
    /// the ignition-key item from Resources and renames it, because Instantiate appends "(Clone)".
    /// It fades the item in and, 0.1 s later, sends it OnMouseDown as if the player had clicked it.
    /// The car interior scene becomes available only after that simulated pickup, and the menu
    /// button returns one second later.
    /// </summary>
    IEnumerator OnCarUnlock() {
        GameObject.Find("car_unlock_anim").GetComponent<Renderer>().enabled = true;
        GameObject.Find("car_unlock_anim").GetComponent<tk2dSpriteAnimator>().Play("carkeys");
        GameObject.Find("door_car_open").GetComponent<Renderer>().enabled = true;
        Messenger.Broadcast("car open sfx");
        yield return new WaitForSeconds(1.0f);
        GameObject carkeysIgnition = Instantiate(Resources.Load("Items/item_car_keys_ignition")) as GameObject;
        carkeysIgnition.gameObject.name = "item_car_keys_ignition";
        SpriteShow(carkeysIgnition.name);
        yield return new WaitForSeconds(0.1f);
        carkeysIgnition.SendMessage("OnMouseDown");
        TAMCXML.SetSceneAvailable("drivein_carinside");
        yield return new WaitForSeconds(1.0f);
        Messenger.Broadcast("enable menu button");
    }
	/// <summary>
	/// Puts the bottle into the tank. The full-bottle hotspot is shown and made clickable, and the
	/// open-tank collider is switched off so the same use cannot happen twice. cut_bottle becomes
	/// the next available action.
	/// </summary>
	private void OnBottlePut () {
        GameObject.Find("hotspot_bottle_full").GetComponent<Renderer>().enabled = true;
        GameObject.Find("hotspot_bottle_full").transform.GetComponent<Collider>().enabled = true;
        GameObject.Find("hotspot_tank_open").GetComponent<Collider>().enabled = false;
        Messenger.Broadcast("bottle put sfx");
        TAMCXML.SetAvailable("cut_bottle");
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Swaps the full bottle for the half bottle and switches off the full bottle's collider.
    /// fill_canister becomes available, which continues the bottle, cut and canister chain.
    /// </summary>
    private void OnCutBottle() {
        GameObject.Find("hotspot_bottle_half").GetComponent<Renderer>().enabled = true;
        GameObject.Find("hotspot_bottle_full").GetComponent<Renderer>().enabled = false;
        GameObject.Find("hotspot_bottle_full").transform.GetComponent<Collider>().enabled = false;
        Messenger.Broadcast("bottle cut sfx");
        TAMCXML.SetAvailable("fill_canister");
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Fills the tank. car_ignition becomes available only if discover_university, cables_puzzle
    /// and silhouette_controlbox_key01 are already recorded. OnControlBoxKey1 makes the matching
    /// check with fill_canister in place of the key, so whichever of the two steps comes last opens
    /// the ignition.
    /// </summary>
    private void OnFilledCanister() {
        GameObject.Find("sprite_fuel_gas").GetComponent<Renderer>().enabled = true;
        GameObject.Find("fuel_anim").GetComponent<Renderer>().enabled = true;
        GameObject.Find("fuel_anim").GetComponent<tk2dSpriteAnimator>().Play("fuel_anim");
        Messenger.Broadcast("fuel tank");
        if (TAMCXML.CheckAction("discover_university") && TAMCXML.CheckAction("cables_puzzle") && TAMCXML.CheckAction("silhouette_controlbox_key01")) {
            TAMCXML.SetAvailable("car_ignition");
        }
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Turning the key always shows and plays the ignition animation; only all four actions
    /// together start the car. Example: fill_canister, cables_puzzle and discover_university are
    /// recorded but silhouette_controlbox_key01 is not. That selects the third comment key, then
    /// the short sound plays and the collider pauses. If fill_canister or cables_puzzle is missing,
    /// the car_broke comment is shown instead, whatever the other two flags hold.
    /// </summary>
    private void OnCarStart() {
        Messenger.Broadcast("enable menu button");
        GameObject.Find("car_ignition").GetComponent<Renderer>().enabled = true;
        GameObject.Find("car_ignition").transform.GetComponent<Collider>().enabled = true;
        GameObject.Find("car_ignition").GetComponent<tk2dSpriteAnimator>().Play("ignition_lock");
        if (TAMCXML.CheckAction("fill_canister") && TAMCXML.CheckAction("cables_puzzle")) {
            if (TAMCXML.CheckAction("discover_university") && TAMCXML.CheckAction("silhouette_controlbox_key01")) {
                // Success path. The collider is turned off, and PauseSound turns it back on after
                // 4 s. The university location is saved as unlocked, and "update xml states" is
                // broadcast after that save. car_ignition is recorded before the chapter-end
                // sequence starts, and the return skips the failure tail below.
                GameObject.Find("car_ignition").transform.GetComponent<Collider>().enabled = false;
                StartCoroutine(PauseSound());
                Messenger.Broadcast("car ignition full sfx");
                TAMCXML.SaveLocationState("university_main", "unlocked");
                Messenger<string>.Broadcast("update xml states","");
                TAMCXML.SetAction("car_ignition");
                StartCoroutine(FinishChapterOne());
                Messenger.Broadcast("enable menu button");
                return;
            } else {
                // Only three of the four combinations of these two flags can get here, because
                // both true took the branch above. Each combination picks the comment key for what
                // is still missing.
                if (!TAMCXML.CheckAction("discover_university") && !TAMCXML.CheckAction("silhouette_controlbox_key01")) {
                    GameObject.Find("SceneManager").GetComponent<CommentManager>().DisplayComment("no_mic_no_zoey",2);
                } else if (!TAMCXML.CheckAction("discover_university") && TAMCXML.CheckAction("silhouette_controlbox_key01")) {
                    GameObject.Find("SceneManager").GetComponent<CommentManager>().DisplayComment("no_mic_yes_zoey",2);
                } else if (TAMCXML.CheckAction("discover_university") && !TAMCXML.CheckAction("silhouette_controlbox_key01")) {
                    GameObject.Find("SceneManager").GetComponent<CommentManager>().DisplayComment("yes_mic_no_zoey",2);
                }
            }
        } else {
            GameObject.Find("SceneManager").GetComponent<CommentManager>().DisplayComment("car_broke",2);
        }
        // Shared tail for every failed start: the short ignition sound, then the collider stays
        // off until PauseSound turns it back on 4 s later, so repeated clicks cannot stack the
        // sound.
        Messenger.Broadcast("car ignition short sfx");
        GameObject.Find("car_ignition").transform.GetComponent<Collider>().enabled = false;
        StartCoroutine(PauseSound());
    }
    /// <summary>
    /// Decides from swamp_main's saved state ("unlocked", "locked" or "invisible") and whether all
    /// three video-seen actions are recorded. With all three seen, an unlocked swamp goes straight
    /// to FinishChapterFour. A locked swamp with all three seen is first saved as unlocked and an
    /// XML refresh is broadcast. An invisible swamp shows one comment when videos are missing and
    /// another when all are seen. A locked swamp with videos missing shows a third comment. An
    /// unlocked swamp with videos missing gets only the collider pause.
    /// </summary>
    private void OnBoatStart() {
        // The boat's collider is off for 2 s on every use; PauseBoat turns it back on and
        // re-enables the menu button.
        GameObject.Find("boat").transform.GetComponent<Collider>().enabled = false;
        StartCoroutine(PauseBoat());
        if (TAMCXML.GetLocationState("swamp_main") == "unlocked" && TAMCXML.CheckAction("video_zachary_seen") && TAMCXML.CheckAction("video_stacy_seen") && TAMCXML.CheckAction("video_jerry_seen")) {
            StartCoroutine(FinishChapterFour());
        } else if (TAMCXML.GetLocationState("swamp_main") == "locked" && TAMCXML.CheckAction("video_zachary_seen") && TAMCXML.CheckAction("video_stacy_seen") && TAMCXML.CheckAction("video_jerry_seen")) {
            TAMCXML.SaveLocationState("swamp_main", "unlocked");
            Messenger<string>.Broadcast("update xml states","");
            StartCoroutine(FinishChapterFour());
        } else if (TAMCXML.GetLocationState("swamp_main") == "invisible" && (!TAMCXML.CheckAction("video_zachary_seen") || !TAMCXML.CheckAction("video_stacy_seen") || !TAMCXML.CheckAction("video_jerry_seen"))) {
            GameObject.Find("SceneManager").GetComponent<CommentManager>().DisplayComment("boat_no_swamp_no_crew",2);
        } else if (TAMCXML.GetLocationState("swamp_main") == "invisible" && TAMCXML.CheckAction("video_zachary_seen") && TAMCXML.CheckAction("video_stacy_seen") && TAMCXML.CheckAction("video_jerry_seen")) {
            GameObject.Find("SceneManager").GetComponent<CommentManager>().DisplayComment("boat_no_swamp_yes_crew",2);
        } else if (TAMCXML.GetLocationState("swamp_main") == "locked" && (!TAMCXML.CheckAction("video_zachary_seen") || !TAMCXML.CheckAction("video_stacy_seen") || !TAMCXML.CheckAction("video_jerry_seen"))) {
            GameObject.Find("SceneManager").GetComponent<CommentManager>().DisplayComment("boat_yes_swamp_no_crew",2);
        }
    }
    IEnumerator PauseBoat() {
        yield return new WaitForSeconds(2.0f);
        // The boat can be gone if the scene changed during the wait; this instance survives loads,
        // so Find may return null here.
        if (GameObject.Find("boat") != null) {
            GameObject.Find("boat").transform.GetComponent<Collider>().enabled = true;
        }
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Ends the first chapter. The objective broadcast fires at once and the map is shown after 2
    /// s. The discovery particle takes the university teleport's x and y but keeps its own z, so it
    /// is drawn at its usual depth.
    /// </summary>
    IEnumerator FinishChapterOne() {
        Messenger<string,int>.Broadcast("objective","objectives_dialog_solved",4);
        yield return new WaitForSeconds(2.0f);
        Messenger.Broadcast("show map");
        GameObject.Find("map_discover_particle").transform.position = new Vector3(GameObject.Find("teleport_university").transform.position.x,GameObject.Find("teleport_university").transform.position.y,GameObject.Find("map_discover_particle").transform.position.z);
        GameObject.Find("map_discover_particle").GetComponent<ParticleSystem>().Play();
    }
    /// <summary>
    /// Same map reveal as FinishChapterOne, but on the swamp teleport after 0.5 s, with no
    /// objective broadcast and with the menu button re-enabled at the end.
    /// </summary>
    IEnumerator FinishChapterFour() {
        yield return new WaitForSeconds(0.5f);
        Messenger.Broadcast("show map");
        GameObject.Find("map_discover_particle").transform.position = new Vector3(GameObject.Find("teleport_swamp").transform.position.x,GameObject.Find("teleport_swamp").transform.position.y,GameObject.Find("map_discover_particle").transform.position.z);
        GameObject.Find("map_discover_particle").GetComponent<ParticleSystem>().Play();
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Re-enables the menu immediately, then restores the ignition collider 4 s later if the object
    /// still exists. It serves both ignition outcomes in OnCarStart.
    /// </summary>
    IEnumerator PauseSound() {
        Messenger.Broadcast("enable menu button");
        yield return new WaitForSeconds(4.0f);
        if (GameObject.Find("car_ignition") != null) {
            GameObject.Find("car_ignition").transform.GetComponent<Collider>().enabled = true;
        }
    }
    /// <summary>
    /// Laying the bricks shows them, plays the mud particle and makes the phone-booth puzzle scene
    /// available.
    /// </summary>
    private void OnLayBricks () {
        GameObject.Find("laid_bricks").GetComponent<Renderer>().enabled = true;
        GameObject.Find("water_mud").GetComponent<ParticleSystem>().Play();
        Messenger.Broadcast("bricks mud sfx");
        TAMCXML.SetSceneAvailable("drivein_phonebooth_puzzle");
        Messenger.Broadcast("enable menu button");
    }

    /// <summary>
    /// Creates an empty GameObject named cantgoJar, tagged "cantgo", that lives for about 2.1 s of
    /// the pickup and is destroyed by name just before the magnet item is clicked. Meanwhile the
    /// jar opens, the closed-jar hotspot loses its collider after 1 s, and the magnet animation
    /// plays for a second. Then item_magnet04 is created at this object's position.
    /// </summary>
    IEnumerator OnJarOpen() {
        GameObject cantgoJar = new GameObject();
        cantgoJar.gameObject.name = "cantgoJar";
        cantgoJar.gameObject.tag = "cantgo";
        GameObject.Find("sprite_jar_open_anim").GetComponent<Renderer>().enabled = true;
        GameObject.Find("sprite_jar_open_anim").GetComponent<tk2dSpriteAnimator>().Play("tegla_open");
        Messenger.Broadcast("jar open sfx");
        SpriteShow("sprite_jar_open");
        yield return new WaitForSeconds(1.0f);
        GameObject.Find("hotspot_jar_close").GetComponent<Collider>().enabled = false;
        GameObject.Find("magnet04_woods").GetComponent<tk2dSpriteAnimator>().Play("magnet04_woods");
        yield return new WaitForSeconds(1.0f);
        GameObject.Find("magnet04_woods").GetComponent<Renderer>().enabled = false;
        GameObject magnet04Item = Instantiate(Resources.Load("Items/item_magnet04")) as GameObject;
        magnet04Item.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
        magnet04Item.gameObject.name = "item_magnet04";
        SpriteShow(magnet04Item.name);
        yield return new WaitForSeconds(0.1f);
        // The marker is removed before the simulated click. Because it is found by name, two
        // overlapping sequences with the same marker name would remove whichever one Find returns
        // first.
        Destroy(GameObject.Find("cantgoJar"));
        magnet04Item.SendMessage("OnMouseDown");
        yield return new WaitForSeconds(1.0f);
        Messenger.Broadcast("enable menu button");
    }

    /// <summary>
    /// Lowers the car. put_whole_car_down is recorded at the start, before the 2 s wrench
    /// animation. Only if tractor_pushed is also recorded does it unlock the university and
    /// drive-in locations, mark the university on the map and add objective 10, then show the map 4
    /// s later. Objective 7 is marked solved in either case.
    /// </summary>
    IEnumerator OnCarLugWrench() {
        SpriteShow("sprite_tirefix_down");
        GameObject.Find("lug_wrench_anim").GetComponent<Renderer>().enabled = true;
        GameObject.Find("lug_wrench_anim").GetComponent<tk2dSpriteAnimator>().Play("lug wrench");
        Messenger.Broadcast("car lug wrench sfx");
        TAMCXML.SetAction("put_whole_car_down");
        GameObject.Find("dizalica").GetComponent<Renderer>().enabled = false;
        yield return new WaitForSeconds(2.0f);
        GameObject.Find("lug_wrench_anim").GetComponent<Renderer>().enabled = false;
        if (TAMCXML.CheckAction("tractor_pushed")) {
            Messenger<string>.Broadcast("unlock location","university_main");
            Messenger<string>.Broadcast("unlock location","drivein_main");
            GameObject.Find("map_discover_particle").transform.position = new Vector3(GameObject.Find("teleport_university").transform.position.x,GameObject.Find("teleport_university").transform.position.y,GameObject.Find("map_discover_particle").transform.position.z);
            GameObject.Find("map_discover_particle").GetComponent<ParticleSystem>().Play();
            Messenger<string,int>.Broadcast("objective","objectives_dialog_add",10);
            yield return new WaitForSeconds(4.0f);
            Messenger.Broadcast("show map");
        }
        Messenger<string,int>.Broadcast("objective","objectives_dialog_solved",7);
        yield return new WaitForSeconds(1.0f);
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// The handle's collider is switched off on every pull, but the reveal runs only once. The
    /// hotspot_pump_handle flag guards it and is set inside the branch, together with hotspot_pump.
    /// In that branch cash_register_puzzle opens, tablet log 7 is written, and ClosePumps reports
    /// the pump zone finished 2 s later.
    /// </summary>
    private void OnPumpHandlePull () {
        GameObject.Find("hotspot_pump_handle").GetComponent<Collider>().enabled = false;
        if (!TAMCXML.CheckAction("hotspot_pump_handle")) {
            GameObject.Find("numbers").GetComponent<tk2dSpriteAnimator>().Play("tank_numbers");
            Messenger<int>.Broadcast("tablet set log",7);
            Messenger.Broadcast("tablet display glow");
            Messenger.Broadcast("pump handle sfx");
            TAMCXML.SetAvailable("cash_register_puzzle");
            TAMCXML.SetAction("hotspot_pump_handle");
            TAMCXML.SetAction("hotspot_pump");
            StartCoroutine(ClosePumps());
        }
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Reports zzone_tank finished after the number animation has had 2 s to play.
    /// </summary>
    IEnumerator ClosePumps() {
        yield return new WaitForSeconds(2.0f);
        Messenger<string>.Broadcast("zzone check finished","zzone_tank");
    }
    /// <summary>
    /// Hands over to the pen puzzle and disables the frequency hotspot's collider so the puzzle
    /// cannot be started twice.
    /// </summary>
    private void OnPenDraw() {
        Messenger.Broadcast("start pen puzzle");
        GameObject.Find("hotspot_freq").transform.GetComponent<Collider>().enabled = false;
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Restores the tenth button and the handle. The skip button is offered only while
    /// cash_register_puzzle is not recorded and put_cashregister_button is.
    /// </summary>
    private void OnCashregisterButton() {
        GameObject.Find("sprite_button_10").GetComponent<Renderer>().enabled = true;
        GameObject.Find("sprite_button_10").GetComponent<Collider>().enabled = true;
        GameObject.Find("hotspot_handle").GetComponent<Collider>().enabled = true;
        if (!TAMCXML.CheckAction("cash_register_puzzle") && TAMCXML.CheckAction("put_cashregister_button")) {
            Messenger.Broadcast("show skip");
        }
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// One of two antenna repairs; OnAntennaFix is the other, and each checks the other's flag.
    /// When fix_antena is also recorded, objective 2 is marked solved. If puzzle_magnets is
    /// recorded as well, the laptop puzzle becomes skippable and available, along with
    /// computer_fix_puzzle. The single &amp; evaluates both sides, so both CheckAction calls always
    /// run.
    /// </summary>
    private void OnAntennaCableFix () {
        bool antennaDone = TAMCXML.CheckAction("fix_antena");
        if (antennaDone){
            Messenger<string,int>.Broadcast("objective","objectives_dialog_solved",2);
        }
        GameObject.Find("hotspot_antena_cable_thorn").GetComponent<Renderer>().enabled = false;
        if (TAMCXML.CheckAction("puzzle_magnets") & antennaDone) {
            TAMCXML.SetSkippable("drivein_airstream_laptop_puzzle");
            TAMCXML.SetAvailable("computer_fix_puzzle");
            TAMCXML.SetAvailable("drivein_airstream_laptop_puzzle");
        }
        Messenger.Broadcast("antena cable sfx");
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Mirror of OnAntennaCableFix that checks fix_antena_cable, so whichever repair comes second
    /// unlocks the laptop puzzle and solves objective 2. The rust animation's renderer is enabled
    /// and faded out in the same call. The rallanex40 animation and spray then play until DestroyRALLANEX40
    /// deactivates the object 3 s later.
    /// </summary>
    private void OnAntennaFix () {
        bool cableDone = TAMCXML.CheckAction("fix_antena_cable");
        if (TAMCXML.CheckAction("puzzle_magnets") & cableDone){
            TAMCXML.SetSkippable("drivein_airstream_laptop_puzzle");
            TAMCXML.SetAvailable("computer_fix_puzzle");
            TAMCXML.SetAvailable("drivein_airstream_laptop_puzzle");
        }
        if (cableDone){
            Messenger<string,int>.Broadcast("objective","objectives_dialog_solved",2);
        }
        GameObject.Find("antena_rust_anim").GetComponent<Renderer>().enabled = true;
        SpriteHide("antena_rust_anim");
        GameObject.Find("rallanex40").GetComponent<Renderer>().enabled = true;
        GameObject.Find("rallanex40").GetComponent<Animation>().Play();
        GameObject.Find("spray").GetComponent<ParticleSystem>().Play();
        StartCoroutine(DestroyRALLANEX40());
        Messenger.Broadcast("antena rallanex40 sfx");
        Messenger.Broadcast("enable menu button");
	}
    /// <summary>
    /// Deactivates rather than destroys, so the object stays in the scene but inactive. The null
    /// check covers a scene change during the 3 s wait.
    /// </summary>
    IEnumerator DestroyRALLANEX40() {
        yield return new WaitForSeconds(3.0f);
        if (GameObject.Find("rallanex40") != null) {
            GameObject.Find("rallanex40").SetActive(false);
        }
    }
    /// <summary>
    /// Public, and guarded by silhouette_hatchet: without that action only the menu button is
    /// re-enabled. With it the chop plays, the rallanex40 hotspot is deactivated and item_rallanex40 is
    /// recorded as available.
    /// </summary>
    public void OnHatchet() {
        if (TAMCXML.CheckAction("silhouette_hatchet")) {
            GameObject.Find("hatchet").GetComponent<Renderer>().enabled = true;
            GameObject.Find("hatchet_anim").GetComponent<Animation>().Play();
            GameObject.Find("wood_chop_particle").GetComponent<ParticleSystem>().Play();
            StartCoroutine(DestroyHatchet());
            Messenger.Broadcast("hachet chop");
            GameObject.Find("hotspot_rallanex40").SetActive(false);
            TAMCXML.SetItemAvailable("item_rallanex40");
        }
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Same null-checked 3 s deactivation as DestroyRALLANEX40, applied to the hatchet animation.
    /// </summary>
    IEnumerator DestroyHatchet() {
        yield return new WaitForSeconds(3.0f);
        if (GameObject.Find("hatchet_anim") != null) {
            GameObject.Find("hatchet_anim").SetActive(false);
        }
    }
    /// <summary>
    /// Shows the hatchet outline. It does not record silhouette_hatchet, the action that OnHatchet
    /// checks.
    /// </summary>
    private void OnHatchetSilhouette () {
		Messenger<string>.Broadcast("siluet show", "silhouette_hatchet");  
        Messenger.Broadcast("enable menu button");
	}
    /// <summary>
    /// Starts the move to the cable puzzle. Any fade_black overlay is destroyed so only the new
    /// fade-out overlay, spawned at z -5, is drawn. cables_puzzle is recorded as available before
    /// EnterCablesPuzzle loads the level 1 s later, which gives the fade time to run.
    /// </summary>
    private void OnCablesFixed () {
        if (GameObject.Find("fade_black")) {
            Destroy(GameObject.Find("fade_black"));
        }
        GameObject fadeOutBlack = Instantiate(Resources.Load("GUI/fade_out_black"), new Vector3(0, 0, -5), Quaternion.identity) as GameObject;
        fadeOutBlack.name = "fade_out_black";
        fadeOutBlack.GetComponent<CrossFade>().FadeOut();
        TAMCXML.SetAvailable("cables_puzzle");
        StartCoroutine(EnterCablesPuzzle());
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Loads the puzzle scene after the fade has had one second.
    /// </summary>
    IEnumerator EnterCablesPuzzle() {
        yield return new WaitForSeconds(1.0f);
        Application.LoadLevel("drivein_puzzle_cables");
    }
    /// <summary>
    /// Wets the rag: its renderer appears, the hotspot's collider goes off so the water cannot be
    /// used twice, and item_wet_rag is recorded.
    /// </summary>
    private void OnWetRag () {
        GameObject.Find("item_wet_rag").GetComponent<Renderer>().enabled = true;
        GameObject.Find("hotspot_wetrag").GetComponent<Collider>().enabled = false;
        Messenger.Broadcast("wet rag sfx");
        GameObject.Find("water_splash").GetComponent<ParticleSystem>().Play();
        TAMCXML.SetItemAvailable("item_wet_rag");
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Puts out the fire by deactivating the particle object, after which Find no longer returns
    /// it, and records the bricks item.
    /// </summary>
    private void OnPutFire () {
        GameObject.Find("fire_particle").SetActive(false);
        GameObject.Find("woods_rag_bricks").GetComponent<Renderer>().enabled = true;
        GameObject.Find("smoke").GetComponent<ParticleSystem>().Play();
        GameObject.Find("hotspot_fire").GetComponent<Collider>().enabled = false;
        Messenger.Broadcast("fire put sfx");
        TAMCXML.SetItemAvailable("item_woods_bricks");
        Messenger.Broadcast("enable menu button");
	}
    /// <summary>
    /// Only enables navigation into the airstream; it records nothing and does not touch the menu
    /// button.
    /// </summary>
    private void OnOpenAirstream () {
        GameObject.Find("zone_navigate_airstream").GetComponent<Collider>().enabled = true;
    }
    /// <summary>
    /// Starts PauseZZoneClose by its string name, so the zone closes 2.2 s after the silhouette is
    /// requested.
    /// </summary>
    private void OnPikeSilhouette () {
        StartCoroutine("PauseZZoneClose");
		Messenger<string>.Broadcast("siluet show", "silhouette_pike"); 
        Messenger.Broadcast("enable menu button");
	}
    /// <summary>
    /// The three magnet handlers do the same thing; each leaves the check to whatever listens for
    /// "check magnet".
    /// </summary>
    private void OnMagnetT () {
        Messenger.Broadcast("fridge magnet place sfx");
        Messenger.Broadcast("check magnet");
        Messenger.Broadcast("enable menu button");
    }
    private void OnMagnetN () {
        Messenger.Broadcast("fridge magnet place sfx");
        Messenger.Broadcast("check magnet"); 
        Messenger.Broadcast("enable menu button");
    }
    private void OnMagnetE () {
        Messenger.Broadcast("fridge magnet place sfx");
        Messenger.Broadcast("check magnet"); 
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Gives the ash cup. It creates the item, renames it to drop the "(Clone)" suffix, waits 0.1 s
    /// so the new object has run through at least one frame, and simulates the click. The menu
    /// comes back 1 s later, and the item keeps its prefab position.
    /// </summary>
    IEnumerator OnGetAsh () {
        GameObject ashItem = Instantiate(Resources.Load("Items/item_cup_with_ashes")) as GameObject;
        ashItem.gameObject.name = "item_cup_with_ashes";
        yield return new WaitForSeconds(0.1f);
        ashItem.SendMessage("OnMouseDown");
        Messenger.Broadcast("get ash sfx");
        yield return new WaitForSeconds(1.0f);
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Same pickup pattern as OnGetAsh for the paper cup, without a sound.
    /// </summary>
    IEnumerator OnGetPaper () {
        GameObject paperItem = Instantiate(Resources.Load("Items/item_cup_with_paper")) as GameObject;
        paperItem.gameObject.name = "item_cup_with_paper";
        yield return new WaitForSeconds(0.1f);
        paperItem.SendMessage("OnMouseDown");
        yield return new WaitForSeconds(1.0f);
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// First of a fixed chain on the hotplate: skillet, smola, ash, paper, then scoop. Each step
    /// shows its sprite and makes only the next action available, so the steps must happen in that
    /// order.
    /// </summary>
    private void OnPutIronSkillet () {
        SpriteShow("sprite_iron_skilet");
        TAMCXML.SetAvailable("put_smola");
        Messenger.Broadcast("put skillet sfx");
        Messenger.Broadcast("enable menu button");
    }  
    private void OnPutSmola () { 
        SpriteShow("sprite_smola");
        TAMCXML.SetAvailable("put_ash");
        Messenger.Broadcast("put smola sfx");
        Messenger.Broadcast("enable menu button");
    }
    private void OnPutAsh () {
        SpriteShow("sprite_ashes");
        TAMCXML.SetAvailable("put_paper");
        Messenger.Broadcast("put smola sfx");
        Messenger.Broadcast("enable menu button");
    }
    private void OnPutPaper () {
        SpriteShow("sprite_paper");
        TAMCXML.SetAvailable("use_scoop");
        Messenger.Broadcast("put smola sfx");
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Last link of the chain. It hides the three ingredient sprites and calls
    /// PuzzleHotplate.OnPuzzleSolved on the PuzzleManager object, which must be present in the
    /// scene.
    /// </summary>
    private void OnUseScoop () {
        Messenger.Broadcast("blank zone back");
        SpriteShow("scoop");
        GameObject.Find("mixing_scoop").GetComponent<Animation>().Play("mixing_scoop");
        Messenger.Broadcast("use scoop sfx");
        SpriteHide("sprite_smola");
        SpriteHide("sprite_ashes");
        SpriteHide("sprite_paper");
        GameObject.Find("PuzzleManager").GetComponent<PuzzleHotplate>().OnPuzzleSolved();
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Hides the keg hotspot, drops a cantgo marker and creates the keg-with-tap item with its
    /// collider off, so it cannot be clicked during the 1 s wait. fill_keg is recorded before the
    /// wait. The collider is turned back on, the click is simulated 0.1 s later, and only then is
    /// the marker destroyed.
    /// </summary>
    IEnumerator OnPutKeg () {
        GameObject.Find("hotspot_keg").GetComponent<Collider>().enabled = false;
        GameObject.Find("hotspot_keg").GetComponent<Renderer>().enabled = false;
        GameObject cantgoKeg = new GameObject();
        cantgoKeg.gameObject.name = "cantgoKeg";
        cantgoKeg.gameObject.tag = "cantgo";
        GameObject kegItem = Instantiate(Resources.Load("Items/item_keg_with_tap")) as GameObject;
        kegItem.gameObject.name = "item_keg_with_tap";
        kegItem.GetComponent<Collider>().enabled = false;
        TAMCXML.SetAvailable("fill_keg");
        yield return new WaitForSeconds(1.0f);
        kegItem.GetComponent<Collider>().enabled = true;
        yield return new WaitForSeconds(0.1f);
        kegItem.SendMessage("OnMouseDown");
        Destroy(GameObject.Find("cantgoKeg"));
        Messenger.Broadcast("default sfx");
        yield return new WaitForSeconds(1.0f);
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Shows the keg on the compressor; GetFilledKeg re-enables the menu when it ends, about 3.1 s
    /// later.
    /// </summary>
    private void OnFillKeg () {
        GameObject.Find("sprite_keg_with_tap").GetComponent<Renderer>().enabled = true;
        Messenger.Broadcast("compressed air sfx");
        StartCoroutine(GetFilledKeg());
    }
    /// <summary>
    /// After 2 s the keg sprite is hidden and the full-keg item is created at this object's
    /// position and picked up.
    /// </summary>
    IEnumerator GetFilledKeg () {
        yield return new WaitForSeconds(2.0f);
        GameObject.Find("sprite_keg_with_tap").GetComponent<Renderer>().enabled = false;
        GameObject kegItemFull = Instantiate(Resources.Load("Items/item_keg_with_tap_full")) as GameObject;
        kegItemFull.gameObject.name = "item_keg_with_tap_full";
        kegItemFull.transform.position = new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y, this.gameObject.transform.position.z);
        yield return new WaitForSeconds(0.1f);
        kegItemFull.SendMessage("OnMouseDown");
        yield return new WaitForSeconds(1.0f);
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Records pecaljka_puzzle as available before StartPecaljkaPuzzle changes the scene.
    /// </summary>
    private void OnPutFliesGlue () {
        GameObject.Find("sprite_flies_glue_tape").GetComponent<Renderer>().enabled = true;
        TAMCXML.SetAvailable("pecaljka_puzzle");
        Messenger.Broadcast("default sfx");
        StartCoroutine(StartPecaljkaPuzzle());
    }
    /// <summary>
    /// One second to show the tape, one second of fade, then the level loads. The menu button is
    /// re-enabled just before LoadLevel.
    /// </summary>
    IEnumerator StartPecaljkaPuzzle() {
        yield return new WaitForSeconds(1.0f);
        if (GameObject.Find("fade_black")) {
            Destroy(GameObject.Find("fade_black"));
        }
        GameObject fadeOutBlack = Instantiate(Resources.Load("GUI/fade_out_black"), new Vector3(0, 0, -5), Quaternion.identity) as GameObject;
        fadeOutBlack.name = "fade_out_black";
        fadeOutBlack.GetComponent<CrossFade>().FadeOut();
        yield return new WaitForSeconds(1.0f);
        Messenger.Broadcast("enable menu button");
        Application.LoadLevel("gas_station_bridge_pecaljka_puzzle");
    }
    /// <summary>
    /// Shows the knife and the patch layer and plays the cut; CutTireUtilityKnife hands over the
    /// patch item after 1.2 s.
    /// </summary>
    private void OnGetTireCut () {
        GameObject.Find("utility_knife").GetComponent<Renderer>().enabled = true;
        GameObject.Find("patch_layer").GetComponent<Renderer>().enabled = true;
        SpriteShow("utility_knife");
        SpriteShow("patch_layer");
        GameObject.Find("utility_knife_anim").GetComponent<Animation>().Play();
        StartCoroutine(CutTireUtilityKnife());
    }
    /// <summary>
    /// Creates the patch at this object's position; the cut sound plays after the simulated click.
    /// </summary>
    IEnumerator CutTireUtilityKnife () {
        yield return new WaitForSeconds(1.2f);
        GameObject _item = Instantiate(Resources.Load("Items/item_tire_patch")) as GameObject;
        _item.gameObject.name = "item_tire_patch";
        _item.transform.position = new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y, this.gameObject.transform.position.z);
        yield return new WaitForSeconds(0.1f);
        _item.SendMessage("OnMouseDown");
        Messenger.Broadcast("cut patch sfx");
        yield return new WaitForSeconds(1.0f);
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Records tractor_pushed and hotspot_jackhammer as available, then calls
    /// GameManager.CheckHintable after both, so that check runs with both already recorded.
    /// </summary>
    private void OnPutJackhammer () {
        GameObject.Find("jackhammer_anim").GetComponent<Renderer>().enabled = true;
        GameObject.Find("hotspot_jackhammer_use").transform.GetComponent<Collider>().enabled = true;
        TAMCXML.SetAvailable("tractor_pushed");
        TAMCXML.SetAvailable("hotspot_jackhammer");
        GameManager.CheckHintable();
        Messenger.Broadcast("default sfx");
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Shows the rope, then creates the cellar rope item and records it before the simulated click.
    /// </summary>
    IEnumerator OnPutRope () {
        GameObject.Find("sprite_rope").GetComponent<Renderer>().enabled = true;
        GameObject _item = Instantiate(Resources.Load("Items/item_rope_cellar")) as GameObject;
        _item.gameObject.name = "item_rope_cellar";
        _item.transform.position = new Vector3( this.gameObject.transform.position.x, this.gameObject.transform.position.y, this.gameObject.transform.position.z);
        TAMCXML.SetItemAvailable("item_rope_cellar");
        yield return new WaitForSeconds(0.1f);
        _item.SendMessage("OnMouseDown");
        Messenger.Broadcast("default sfx");
        yield return new WaitForSeconds(1.0f);
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Same pickup pattern for item_smola, positioned at this object.
    /// </summary>
    IEnumerator OnGetSmola () {
        GameObject _item = Instantiate(Resources.Load("Items/item_smola")) as GameObject;
        _item.gameObject.name = "item_smola";
        _item.transform.position = new Vector3( this.gameObject.transform.position.x, this.gameObject.transform.position.y, this.gameObject.transform.position.z);
        yield return new WaitForSeconds(0.1f);
        _item.SendMessage("OnMouseDown");
        Messenger.Broadcast("get smola sfx");
        yield return new WaitForSeconds(1.0f);
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Opens the manhole: item_fanglaspakla is recorded and cut_cables becomes available.
    /// </summary>
    private void OnOpenManhole () {
        SpriteHide("poklopac");
        GameObject.Find("poklopac_open").GetComponent<Renderer>().enabled = true;
        TAMCXML.SetItemAvailable("item_fanglaspakla");
        TAMCXML.SetAvailable("cut_cables");
        Messenger.Broadcast("open manhole sfx");
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Cutting the wires records item_rope and deactivates semafor, after which Find no longer
    /// returns it.
    /// </summary>
    private void OnCutWires () {
        GameObject.Find("cable_cut").GetComponent<Renderer>().enabled = true;
        TAMCXML.SetItemAvailable("item_rope");
        Messenger.Broadcast("cut wires sfx");
        GameObject.Find("semafor").gameObject.SetActive(false);
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// iTween turns the gauge pointer back to zero rotation over 3 s with ease-in-out. The tire
    /// puzzle check is broadcast at once, not after the tween ends.
    /// </summary>
    private void OnFillAir () {
        iTween.RotateTo(GameObject.Find("sprite_gauge_pointer"), iTween.Hash("rotation", new Vector3(0f,0f,0f), "time", 3, "easetype", iTween.EaseType.easeInOutQuad));
        SpriteShow("beerkeg");
        Messenger.Broadcast("tire puzzle check");
        Messenger.Broadcast("compressed air sfx");
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Every tire-repair step broadcasts "tire puzzle check" after its own placement; this one also
    /// opens put_tire_patch.
    /// </summary>
    private void OnPutTireRepair () {
        GameObject.Find("tire_broken").GetComponent<Renderer>().enabled = true;
        SpriteShow("tire_broken");
        TAMCXML.SetAvailable("put_tire_patch");
        Messenger.Broadcast("tire puzzle check");
        Messenger.Broadcast("put tire repair sfx");
        Messenger.Broadcast("enable menu button");
    }
    private void OnPutTirePatch () {
        GameObject.Find("tire_patch").GetComponent<Renderer>().enabled = true;
        SpriteShow("tire_patch");
        Messenger.Broadcast("tire puzzle check");
        Messenger.Broadcast("default sfx");
        Messenger.Broadcast("enable menu button");
    }
    private void OnPutGlue () {
        Messenger.Broadcast("tire puzzle check");
        Messenger.Broadcast("put glue sfx");
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Shows the fixed car in place of the wheel-less one and makes the lug-wrench hotspot
    /// available, which leads on to OnCarLugWrench.
    /// </summary>
    private void OnPutTireFixed () {
        SpriteShow("sprite_tirefix_up");
        GameObject.Find("phantom_car_sprite_fixed").GetComponent<Renderer>().enabled = true;
        GameObject.Find("phantom_car_sprite_no_tire").GetComponent<Renderer>().enabled = false;
        TAMCXML.SetAvailable("hotspot_tireblow_lugwrench");
        Messenger.Broadcast("put tire repair sfx");
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Plays the magnet animation; GetCoinWithMagnet hides the coin sprite after 2 s and hands over
    /// item_coin.
    /// </summary>
    private void OnGetCoin () {
        GameObject.Find("magnet").GetComponent<Renderer>().enabled = true;
        SpriteShow("magnet");
        GameObject.Find("magnet").GetComponent<Animation>().Play();
        StartCoroutine(GetCoinWithMagnet());
    }
    IEnumerator GetCoinWithMagnet () {
        yield return new WaitForSeconds(2.0f);
        GameObject.Find("sprite_coin").GetComponent<Renderer>().enabled = false;
        GameObject item = Instantiate(Resources.Load("Items/item_coin")) as GameObject;
        SpriteHide("magnet");
        item.gameObject.name = "item_coin";
        item.transform.position = new Vector3( this.gameObject.transform.position.x, this.gameObject.transform.position.y, this.gameObject.transform.position.z);
        yield return new WaitForSeconds(0.1f);
        item.SendMessage("OnMouseDown");
        Messenger.Broadcast("get coin sfx");
        yield return new WaitForSeconds(1.0f);
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Disables the menu, plays the mailbox and key animations and records both actions. It also
    /// sets the hotspot's tag to Untagged, so it no longer carries its old tag. Pause starts
    /// OnTouchLetterAfter by name 1 s later, which gives the winding key and restores the menu.
    /// </summary>
    void OnTouchLetter () {
        Messenger.Broadcast("disable menu button");
        GameObject.Find("mailbox_anim").GetComponent<Renderer>().enabled = true;
        GameObject.Find("mailbox_anim").GetComponent<tk2dSpriteAnimator>().Play("mailbox");
        GameObject.Find("winding_key_anim").GetComponent<Renderer>().enabled = true;
        GameObject.Find("winding_key_anim").GetComponent<tk2dSpriteAnimator>().Play("winding_key");
        TAMCXML.SetAction("touch_letter");
        TAMCXML.SetAction("hotspot_touch");
        GameObject.Find("hotspot_touch_letter").tag = "Untagged";
        StartCoroutine(Pause(1.0f,"OnTouchLetterAfter"));
        Messenger.Broadcast("touch letter sfx");
    }
    /// <summary>
    /// Records the winding key before the simulated click; the menu returns 1 s after the click.
    /// </summary>
    IEnumerator OnTouchLetterAfter () {
        GameObject.Find("winding_key_anim").GetComponent<Renderer>().enabled = false;
        GameObject item = Instantiate(Resources.Load("Items/item_winding_key")) as GameObject;
        item.gameObject.name = "item_winding_key";
        TAMCXML.SetItemAvailable("item_winding_key");
        item.transform.position = new Vector3 (item.transform.position.x, item.transform.position.y, item.transform.position.z);
        yield return new WaitForSeconds(0.1f);
        item.SendMessage("OnMouseDown");
        yield return new WaitForSeconds(1.0f);
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Plays the marionette, writes tablet log 9 and makes solve_gesture available, which
    /// OnGestureSolved follows.
    /// </summary>
    void OnWindingKey () {
        GameObject.Find("sprite_marionetta").GetComponent<tk2dSpriteAnimator>().Play("marioneta_anim");
        Messenger<int>.Broadcast("tablet set log",9);
        Messenger.Broadcast("tablet display glow");
        Messenger.Broadcast("winding key sfx");
        TAMCXML.SetAvailable("solve_gesture");
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Opens the door, marks objective 10 solved and reports zzone_gesture finished.
    /// </summary>
    void OnGestureSolved () {
        SpriteShow("open_door");
        Messenger.Broadcast("door creak sfx");
        Messenger.Broadcast("default sfx");
        Messenger<string,int>.Broadcast("objective","objectives_dialog_solved",10);
        Messenger<string>.Broadcast("zzone check finished","zzone_gesture");
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Opens the generator door and turns off the closed door's collider so it cannot be clicked
    /// again.
    /// </summary>
    void OnGeneratorOpen () {
        SpriteShow("turbine_door_open");
        SpriteHide("turbine_door_close");
        GameObject.Find("turbine_door_close").GetComponent<Collider>().enabled = false;
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Debounce. BunnyPlayer.bunnyCanPlay is cleared before the sound and set back by ResetBunny 2
    /// s later, so further broadcasts within that window are ignored. An object named bunny with a
    /// BunnyPlayer must be in the scene.
    /// </summary>
    void OnPlayBunny () {
        if (GameObject.Find("bunny").GetComponent<BunnyPlayer>().bunnyCanPlay) {
            GameObject.Find("bunny").GetComponent<BunnyPlayer>().bunnyCanPlay = false;
            Messenger.Broadcast("bunny sfx");
            StartCoroutine(ResetBunny());
        }
    }
    IEnumerator ResetBunny() {
        yield return new WaitForSeconds(2.0f);
        GameObject.Find("bunny").GetComponent<BunnyPlayer>().bunnyCanPlay = true;
    }
    /// <summary>
    /// Same open-and-disable pattern as OnGeneratorOpen, but this one does not re-enable the menu
    /// button.
    /// </summary>
    void OnFirstAidOpen () {
        SpriteShow("locker_door_open");
        SpriteHide("locker_door_close");
        GameObject.Find("locker_door_close").GetComponent<Collider>().enabled = false;
        Messenger.Broadcast("default sfx");
    }
    /// <summary>
    /// Moves the chair and turns off its collider. It makes the shelf scene available both as a
    /// scene and as an action, and records chair_moved.
    /// </summary>
    void OnChairMoved () {
        SpriteHide("chair");
        GameObject.Find("chair").GetComponent<Collider>().enabled = false;
        SpriteShow("chair_moved");
        TAMCXML.SetSceneAvailable("university_inside_deans_shelf_sho");
        TAMCXML.SetAvailable("university_inside_deans_shelf_sho");
        TAMCXML.SetAction("chair_moved");
        Messenger.Broadcast("chair move sfx");
    }
    /// <summary>
    /// Does nothing unless safe_opened is recorded. Otherwise the handle and knob fade, the safe
    /// shows open, the tuning fork becomes visible and clickable, and item_tuning_fork and
    /// safe_handle are recorded. handle_down is shown and then hidden in the same call.
    /// </summary>
    void OnOpenSafe() {
        if (TAMCXML.CheckAction("safe_opened")) {
            SpriteShow("handle_down");
            SpriteHide("handle");
            GameObject.Find("handle").GetComponent<Collider>().enabled = false;
            SpriteShow("safe_open");
            SpriteHide("handle_down");
            SpriteHide("knob_safe");
            TAMCXML.SetItemAvailable("item_tuning_fork");
            GameObject.Find("item_tuning_fork").GetComponent<Collider>().enabled = true;
            GameObject.Find("item_tuning_fork").GetComponent<Renderer>().enabled = true;
            Messenger.Broadcast("open safe sfx");
            GameObject.Find("handle").tag = "Untagged";
            TAMCXML.SetAction("safe_handle");
        }
    }
    /// <summary>
    /// Shows and hides bunny_flip in the same call, fades in the cut bunny, and makes the battery
    /// item visible, clickable and recorded.
    /// </summary>
    void OnCutBunny() {
        SpriteHide("bunny");
        SpriteShow("bunny_flip");
        SpriteHide("bunny_flip");
        SpriteShow("bunny_cut");
        GameObject.Find("item_battery").GetComponent<Collider>().enabled = true;
        GameObject.Find("item_battery").GetComponent<Renderer>().enabled = true;
        TAMCXML.SetItemAvailable("item_battery");
        Messenger.Broadcast("cut bunny sfx");
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Fits the brushes. Two lighting actions become available, the open generator door's SFXObject
    /// is enabled and objective 13 is marked solved.
    /// </summary>
    void OnPutBrushes() {
        GameObject.Find("generator_nobrushes").GetComponent<Renderer>().enabled = true;
        SpriteShow("generator_nobrushes");
        GameObject.Find("brushes").GetComponent<Renderer>().enabled = true;
        SpriteShow("brushes");
        TAMCXML.SetAvailable("right_wing_light_on");
        TAMCXML.SetAvailable("hotspot_right_wing_sw");
        Messenger.Broadcast("default sfx");
        GameObject.Find("turbine_door_open").GetComponent<SFXObject>().enabled = true;
        Messenger<string,int>.Broadcast("objective","objectives_dialog_solved",13);
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Without put_brushes, only a comment and the default sound play. With it, the dark sprites
    /// fade, two rooms open, the switch is untagged, both actions are recorded and the werewolf
    /// video level loads.
    /// </summary>
    void OnRightWingSwitch() {
        if (TAMCXML.CheckAction("put_brushes")) {
            SpriteHide("sprite_switch_dark");
            SpriteHide("background_dark");
            TAMCXML.SetSceneAvailable("university_inside_university_arts_room");
            TAMCXML.SetSceneAvailable("university_inside_library_hall");
            GameObject.Find("hotspot_right_wing_switch").tag = "Untagged";
            TAMCXML.SetAction("hotspot_right_wing_sw");
            TAMCXML.SetAction("right_wing_light_on");
            Application.LoadLevel("video_apparition_werewolf");
        } else {
            GameObject.Find("SceneManager").GetComponent<CommentManager>().DisplayComment("hotspot_right_wing_switch",2);
            Messenger.Broadcast("default sfx");
        }
    }
    /// <summary>
    /// Plays the floor number once: its collider goes off first, touch_floor_number is recorded,
    /// tablet log 13 is written and zzone_floor_number is finished.
    /// </summary>
    void OnTouchFloorNumber () {
        GameObject.Find("floor_number").GetComponent<Collider>().enabled = false;
        GameObject.Find("floor_number").GetComponent<tk2dSpriteAnimator>().Play("floor_number");
        TAMCXML.SetAction("touch_floor_number");
        Messenger<int>.Broadcast("tablet set log",13);
        Messenger.Broadcast("tablet display glow");
        Messenger.Broadcast("touch floor number sfx");
        Messenger<string>.Broadcast("zzone check finished", "zzone_floor_number");
    }
    /// <summary>
    /// Records the hint pickup and finishes zzone_small_table at once; it does not re-enable the
    /// menu.
    /// </summary>
    void OnPickInvisibleInkHint() {
        TAMCXML.SetAction("pick_invisible_ink_hint");
        Messenger<string>.Broadcast("zzone check finished", "zzone_small_table");
    }
    /// <summary>
    /// Swaps the handle sprites, hides the cup sprite and makes the cup-with-water item, already in
    /// the scene, visible and clickable.
    /// </summary>
    void OnWaterHandleDown () {
        SpriteHide("handle");
        SpriteShow("handle_down");
        SpriteHide("plastic_cup");
        GameObject.Find("item_plastic_cup_with_water").GetComponent<Collider>().enabled = true;
        GameObject.Find("item_plastic_cup_with_water").GetComponent<Renderer>().enabled = true;
    }

    /// <summary>
    /// Shows the cup and, after 1.5 s, creates a cup-with-water item from Resources, records it and
    /// picks it up; the cup sprite fades only after that click.
    /// </summary>
    IEnumerator OnPutPlasticCup () {
        Messenger.Broadcast("put plastic cup sfx");
        SpriteShow("plastic_cup");
        Messenger.Broadcast("uncover invisible ink sfx");
        yield return new WaitForSeconds(1.5f);
        GameObject item = Instantiate(Resources.Load("Items/item_plastic_cup_with_water")) as GameObject;
        item.gameObject.name = "item_plastic_cup_with_water";
        item.transform.position = new Vector3(item.transform.position.x, item.transform.position.y, item.transform.position.z);
        TAMCXML.SetItemAvailable("item_plastic_cup_with_water");
        yield return new WaitForSeconds(0.1f);
        item.SendMessage("OnMouseDown");
        SpriteHide("plastic_cup");
        yield return new WaitForSeconds(1.0f);
        Messenger.Broadcast("enable menu button");
    }

    /// <summary>
    /// Reveals the safe number, makes hotspot_safe available and writes tablet log 16.
    /// </summary>
    void OnUncoverInvisibleInk () {
        SpriteShow("safe_number");
        TAMCXML.SetAvailable("hotspot_safe");
        Messenger<int>.Broadcast("tablet set log",16);
        Messenger.Broadcast("tablet display glow");
        Messenger.Broadcast("uncover invisible ink sfx");
        Messenger.Broadcast("enable menu button");
    }
    
    /// <summary>
    /// Creates the handkerchief item, records it and picks it up 0.1 s later.
    /// </summary>
    IEnumerator OnPutHandker () {
        GameObject item = Instantiate(Resources.Load("Items/item_handkerchief_with_alcohol")) as GameObject;
        item.gameObject.name = "item_handkerchief_with_alcohol";
        item.transform.position = new Vector3(item.transform.position.x, item.transform.position.y, item.transform.position.z);
        TAMCXML.SetItemAvailable("item_handkerchief_with_alcohol");
        yield return new WaitForSeconds(0.1f);
        item.SendMessage("OnMouseDown");
        Messenger.Broadcast("put handkerchief sfx");
        yield return new WaitForSeconds(1.0f);
        Messenger.Broadcast("enable menu button");
    }

    /// <summary>
    /// Fades the marker and writes tablet log 12.
    /// </summary>
    void OnClearMarker () {
        SpriteHide("sprite_marker");
        Messenger.Broadcast("clear marker sfx");
        Messenger<int>.Broadcast("tablet set log",12);
        Messenger.Broadcast("tablet display glow");
        Messenger.Broadcast("enable menu button");
    }
    
    /// <summary>
    /// Three office parts, each checking the other two, so deans_puzzle becomes available on
    /// whichever placement comes last. Example: with parts 2 and 3 recorded, this placement of part
    /// 1 opens it. Each part shows its own sprite and broadcasts "check deans start" either way.
    /// </summary>
    void OnPutDofficeOne () {
        if (TAMCXML.CheckAction("put_doffice_part3") && TAMCXML.CheckAction("put_doffice_part2")) {
            TAMCXML.SetAvailable("deans_puzzle");
        }
        SpriteShow("symbol");
        Messenger.Broadcast("check deans start");
        Messenger.Broadcast("default sfx");
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Mirror for part two; it needs parts one and three recorded.
    /// </summary>
    void OnPutDofficeTwo () {
        if (TAMCXML.CheckAction("put_doffice_part1") && TAMCXML.CheckAction("put_doffice_part3")) {
            TAMCXML.SetAvailable("deans_puzzle");
        }
        SpriteShow("pointer03_sprite");
        Messenger.Broadcast("check deans start");
        Messenger.Broadcast("default sfx");
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Mirror for part three; it needs parts one and two recorded.
    /// </summary>
    void OnPutDofficeThree () {
        if (TAMCXML.CheckAction("put_doffice_part1") && TAMCXML.CheckAction("put_doffice_part2")) {
            TAMCXML.SetAvailable("deans_puzzle");
        }
        SpriteShow("door_knob");        
        Messenger.Broadcast("check deans start");
        Messenger.Broadcast("default sfx");
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Pulls the knob and leaves the outcome to whatever listens for "check knob"; no menu
    /// re-enable.
    /// </summary>
    void OnKnobPull () {
        SpriteHide("door_knob");
        SpriteShow("door_knob_down");        
        Messenger.Broadcast("check knob");
        Messenger.Broadcast("default sfx");
    }
    /// <summary>
    /// Inserts the lens: the globe becomes visible and clickable, the globe puzzle is made
    /// skippable and available, and the skip button is offered.
    /// </summary>
    void OnPutLens () {
        GameObject.Find("globe_lowpoly_lens").GetComponent<Collider>().enabled = true;
        GameObject.Find("globe_lowpoly_lens").GetComponent<Renderer>().enabled = true;
        TAMCXML.SetSkippable("university_inside_deans_office_globe_puzzle");
        TAMCXML.SetAvailable("globe_puzzle_solved");
        Messenger.Broadcast("show skip");
        Messenger.Broadcast("default sfx");
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Shows the paperclip in the lock and requests the paperclip silhouette.
    /// </summary>
    void OnPutPaperclip () {
        SpriteShow("sprite_paperclip_lock");
        Messenger.Broadcast("put paperclip sfx");
        Messenger<string>.Broadcast("siluet show","silhouette_paperclip");
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Public; makes the library scene available and plays the unlock sound, without re-enabling
    /// the menu.
    /// </summary>
    public void OnOpenLibrary () {
        TAMCXML.SetSceneAvailable("university_inside_library");
        Messenger.Broadcast("unlock library sfx");
    }
    /// <summary>
    /// Places the fork and makes the theremin puzzle scene and its solved action available.
    /// </summary>
    void OnPutFork () {
        SpriteShow("tuning_fork");
        TAMCXML.SetSceneAvailable("university_inside_university_arts_room_puzzle");
        TAMCXML.SetAvailable("theremin_solved_puzzle");
        Messenger.Broadcast("default sfx");
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Records item_book_sn first and plays the serial number. Pause then starts OnShowSerialNumber
    /// by name 2 s later, which creates and picks up the item.
    /// </summary>
    void OnPutBook () {
        SpriteShow("sprite_book");
        TAMCXML.SetItemAvailable("item_book_sn");
        GameObject.Find("sprite_serial_number").GetComponent<tk2dSpriteAnimator>().Play("serial_number");
        StartCoroutine(Pause(2.0f,"OnShowSerialNumber"));
        Messenger.Broadcast("put book sfx");
    }
    IEnumerator OnShowSerialNumber() {
        GameObject item = Instantiate(Resources.Load("Items/item_book_sn")) as GameObject;
        item.gameObject.name = "item_book_sn";
        item.transform.position = new Vector3(item.transform.position.x, item.transform.position.y, item.transform.position.z);
        yield return new WaitForSeconds(0.1f);
        item.SendMessage("OnMouseDown");
        SpriteHide("sprite_serial_number");
        yield return new WaitForSeconds(1.0f);
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Creates item_touch_pencil, records it, clicks it 0.1 s later and fades its sprite.
    /// </summary>
    IEnumerator OnPutBattery () {
        GameObject item = Instantiate(Resources.Load("Items/item_touch_pencil")) as GameObject;
        item.gameObject.name = "item_touch_pencil";
        item.transform.position = new Vector3(item.transform.position.x, item.transform.position.y, item.transform.position.z);
        TAMCXML.SetItemAvailable("item_touch_pencil");
        yield return new WaitForSeconds(0.1f);
        item.SendMessage("OnMouseDown");
        SpriteHide("sprite_touch_pencil");
        Messenger.Broadcast("default sfx");
        yield return new WaitForSeconds(1.0f);
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Makes both computer inputs available; OnInsertSN and OnInsertID each check the other before
    /// opening find_article_puzzle.
    /// </summary>
    void OnActivateComputer() {
        TAMCXML.SetAvailable("insert_id");
        TAMCXML.SetAvailable("insert_sn");
        Messenger.Broadcast("activate computer sfx");
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Opens find_article_puzzle only if insert_id is already recorded; the book fall plays either
    /// way.
    /// </summary>
    void OnInsertSN () {
        if (TAMCXML.CheckAction("insert_id")) {
            TAMCXML.SetAvailable("find_article_puzzle");
        }
        SpriteShow("book_serial");
        GameObject.Find("book_fall_anim").GetComponent<Renderer>().enabled = true;
        GameObject.Find("book_fall_anim").GetComponent<tk2dSpriteAnimator>().Play("book_fall");
        SpriteShow("book_fall");
        Messenger.Broadcast("default sfx");
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Mirror of OnInsertSN: it needs insert_sn recorded.
    /// </summary>
    void OnInsertID () {
        if (TAMCXML.CheckAction("insert_sn")) {
            TAMCXML.SetAvailable("find_article_puzzle");
        }
        SpriteShow("id_card");
        Messenger.Broadcast("default sfx");
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Makes the scrabble puzzle scene skippable and available and requests the pi-key silhouette.
    /// </summary>
    void OnPutPiKey () {
        TAMCXML.SetSkippable("university_inside_scrabble_puzzle");
        TAMCXML.SetSceneAvailable("university_inside_scrabble_puzzle");
        Messenger.Broadcast("default sfx");
        Messenger<string>.Broadcast("siluet show","silhouette_pi_key");
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Loads the puzzle level directly, with no fade overlay.
    /// </summary>
    void OnShowScrabblePuzzle () {
        Application.LoadLevel("university_inside_scrabble_puzzle");
    }
    /// <summary>
    /// Opens the mailbox and records the ID card item.
    /// </summary>
    void OnUnlockMailbox() {
        SpriteShow("mailbox_door_open");
        SpriteHide("mailbox_door_close");
        TAMCXML.SetItemAvailable("item_id_card");
        Messenger.Broadcast("unlock mailbox sfx");
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Starts the toolbox sequence. The fallen toolbox's alpha is forced to 0 here and again in
    /// ToolboxFall, so it stays invisible until the fall animation ends. Hammer and wrench are
    /// recorded at once, before any animation.
    /// </summary>
    void OnHitToolbox () {
        GameObject.Find("toolbox_anim").GetComponent<Renderer>().enabled = true;
        GameObject.Find("toolbox_falled").GetComponent<SpriteMan>().color.a = 0f;
        TAMCXML.SetItemAvailable("item_hammer");
        TAMCXML.SetItemAvailable("item_wrench");
        GameObject.Find("ball_hit").GetComponent<Renderer>().enabled = true;
        GameObject.Find("ball_hit").GetComponent<tk2dSpriteAnimator>().Play("ball_throw");
        GameObject.Find("toolbox_falled").GetComponent<SpriteMan>().color.a = 0f;
        StartCoroutine(ToolboxFall());
    }
    /// <summary>
    /// Timeline: 0.66 s of ball throw, then the sound and the toolbox animation. At 1.79 s the
    /// fallen sprite is made fully opaque and the animation hidden. The menu returns at 2.79 s.
    /// </summary>
    IEnumerator ToolboxFall () {
        GameObject.Find("toolbox_falled").GetComponent<SpriteMan>().color.a = 0f;
        yield return new WaitForSeconds(0.66f);
        Messenger.Broadcast("hit toolbox sfx");
        GameObject.Find("ball_hit").GetComponent<Renderer>().enabled = false;
        GameObject.Find("toolbox_anim").GetComponent<tk2dSpriteAnimator>().Play("toolbox_anim");
        yield return new WaitForSeconds(1.13f);
        GameObject.Find("toolbox_falled").GetComponent<SpriteMan>().color.a = 1f;
        GameObject.Find("toolbox_anim").GetComponent<Renderer>().enabled = false;
        yield return new WaitForSeconds(1.0f);
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Swings the hammer, removes the door animation object if it exists and makes the basement
    /// scene available. HideHammer swaps the padlock sprites at 1 s and hides the hammer at 2 s.
    /// </summary>
    void OnOpenBasement () {
        GameObject.Find("hammer").GetComponent<Renderer>().enabled = true;
        GameObject.Find("hammer").GetComponent<Animation>().Play();
        if (GameObject.Find("basement_door_anim") != null) {
            Destroy(GameObject.Find("basement_door_anim"));
        }
        StartCoroutine(HideHammer());
        TAMCXML.SetSceneAvailable("houses_basement");
        Messenger.Broadcast("open basement sfx");
        Messenger.Broadcast("enable menu button");
    }
    IEnumerator HideHammer() {
        yield return new WaitForSeconds(1.0f);
        SpriteShow("door_padlock_open");
        SpriteHide("door_padlock");
        yield return new WaitForSeconds(1.0f);
        GameObject.Find("hammer").GetComponent<Renderer>().enabled = false;
    }
    /// <summary>
    /// One of three placements (shoe, hat, kerchief). Objective 16 is marked solved by whichever
    /// comes last, judged by the other two actions. A particle is spawned at the record's position
    /// under the fixed name found_record_particle.
    /// </summary>
    void OnPutBoyShoe () {
        TAMCXML.SetItemAvailable("item_record_2");
        SpriteShow("shoe");
        SpriteShow("item_record_2");
        Messenger.Broadcast("default sfx");
        GameObject particle = Instantiate(Resources.Load("found_ho_item_particle")) as GameObject;
        particle.gameObject.name = "found_record_particle";
        particle.transform.position = GameObject.Find("item_record_2").transform.position;
        if (TAMCXML.CheckAction("put_mother_kerchief") && TAMCXML.CheckAction("put_father_hat")) {
            Messenger<string,int>.Broadcast("objective","objectives_dialog_solved",16);
        }
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Mirror for the hat; it needs the kerchief and shoe actions.
    /// </summary>
    void OnPutFatherHat () {
        TAMCXML.SetItemAvailable("item_record_3");
        SpriteShow("hat");
        SpriteShow("item_record_3");
        Messenger.Broadcast("default sfx");
        GameObject particle = Instantiate(Resources.Load("found_ho_item_particle")) as GameObject;
        particle.gameObject.name = "found_record_particle";
        particle.transform.position = GameObject.Find("item_record_3").transform.position;
        if (TAMCXML.CheckAction("put_mother_kerchief") && TAMCXML.CheckAction("put_boy_shoe")) {
            Messenger<string,int>.Broadcast("objective","objectives_dialog_solved",16);
        }
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Fades the ashes and records the third gate key; the menu returns after 2 s.
    /// </summary>
    IEnumerator OnWipeAsh () {
        GameObject.Find("ashes_fade").GetComponent<Renderer>().enabled = true;
        SpriteShow("ashes_fade");
        TAMCXML.SetItemAvailable("item_gate_key_3");
        Messenger.Broadcast("wipe ash sfx");
        yield return new WaitForSeconds(1.0f);
        GameObject.Find("ashes_fade").GetComponent<Renderer>().enabled = false;
        yield return new WaitForSeconds(1.0f);
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Makes the TV puzzle skippable and available, both as an action and as a scene, then starts
    /// StartTVPuzzle. The menu is re-enabled right away, before the 2 s pause and fade.
    /// </summary>
    void OnPutTvAntenna () {
        TAMCXML.SetSkippable("houses_living_room_tv_puzzle");
        TAMCXML.SetAvailable("tv_puzzle");
        TAMCXML.SetSceneAvailable("houses_living_room_tv_puzzle");
        StartCoroutine(StartTVPuzzle());
        SpriteShow("antenna");
        Messenger.Broadcast("default sfx");
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// One second pause, fade-out overlay with any old fade_black removed, one second more, then
    /// the TV puzzle level loads.
    /// </summary>
    IEnumerator StartTVPuzzle() {
        yield return new WaitForSeconds(1.0f);
        if (GameObject.Find("fade_black")) {
            Destroy(GameObject.Find("fade_black"));
        }
        GameObject fadeOutBlack = Instantiate(Resources.Load("GUI/fade_out_black"), new Vector3(0, 0, -5), Quaternion.identity) as GameObject;
        fadeOutBlack.name = "fade_out_black";
        fadeOutBlack.GetComponent<CrossFade>().FadeOut();
        yield return new WaitForSeconds(1.0f);
        Application.LoadLevel("houses_living_room_tv_puzzle");
    }
    /// <summary>
    /// Makes the sink hidden-object scene available and, like the shoe and hat, marks objective 16
    /// solved when the other two are recorded.
    /// </summary>
    void OnPutMotherKerchief () {
        TAMCXML.SetSceneAvailable("houses_kitchen_sink_ho");
        SpriteShow("kerchief");
        SpriteShow("record_1");
        Messenger.Broadcast("default sfx");
        if (TAMCXML.CheckAction("put_father_hat") && TAMCXML.CheckAction("put_boy_shoe")) {
            Messenger<string,int>.Broadcast("objective","objectives_dialog_solved",16);
        }
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Broadcast handler that only records move_kitchen_drawer and plays the default sound.
    /// </summary>
    void OnMoveKitchenDrawer () {
        TAMCXML.SetAction("move_kitchen_drawer");
        Messenger.Broadcast("default sfx");
    }
    /// <summary>
    /// Gate key trio: open_gate becomes available on the last key placed, each handler checking the
    /// other two keys.
    /// </summary>
    void OnPutGateKey1 () {
        if (TAMCXML.CheckAction("put_gate_key_3") && TAMCXML.CheckAction("put_gate_key_2")) {
            TAMCXML.SetAvailable("open_gate");
        }
        Messenger.Broadcast("default sfx");
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Mirror for key two; it needs keys one and three.
    /// </summary>
    void OnPutGateKey2 () {
        if (TAMCXML.CheckAction("put_gate_key_3") && TAMCXML.CheckAction("put_gate_key_1")) {
            TAMCXML.SetAvailable("open_gate");
        }
        Messenger.Broadcast("default sfx");
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Mirror for key three; it needs keys one and two.
    /// </summary>
    void OnPutGateKey3 () {
        if (TAMCXML.CheckAction("put_gate_key_1") && TAMCXML.CheckAction("put_gate_key_2")) {
            TAMCXML.SetAvailable("open_gate");
        }
        Messenger.Broadcast("default sfx");
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Drops the coin into the jukebox and calls PuzzleJukeboxManager.CheckCoin on the
    /// PuzzleManager object.
    /// </summary>
    void OnInsertJukeboxCoin () {
        GameObject.Find("coin_jukebox").GetComponent<Renderer>().enabled = true;
        GameObject.Find("coin_jukebox").GetComponent<tk2dSpriteAnimator>().Play("coin_jukebox");
        GameObject.Find("PuzzleManager").GetComponent<PuzzleJukeboxManager>().CheckCoin();
        Messenger.Broadcast("insert jukebox coin sfx");
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// The three record handlers are identical; each calls CheckRecordsPlacement after its
    /// placement.
    /// </summary>
    void OnPutRecord1 () {
        GameObject.Find("PuzzleManager").GetComponent<PuzzleJukeboxManager>().CheckRecordsPlacement();
        Messenger.Broadcast("default sfx");
        Messenger.Broadcast("enable menu button");
    }
    void OnPutRecord2 () {
        GameObject.Find("PuzzleManager").GetComponent<PuzzleJukeboxManager>().CheckRecordsPlacement();
        Messenger.Broadcast("default sfx");
        Messenger.Broadcast("enable menu button");
    }
    void OnPutRecord3 () {
        GameObject.Find("PuzzleManager").GetComponent<PuzzleJukeboxManager>().CheckRecordsPlacement();
        Messenger.Broadcast("default sfx");
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Creates the doll arm at this object's position, records it and picks it up.
    /// </summary>
    IEnumerator OnTakeDollArm () {
        GameObject item = Instantiate(Resources.Load("Items/item_doll_arm")) as GameObject;
        item.gameObject.name = "item_doll_arm";
        item.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
        TAMCXML.SetItemAvailable("item_doll_arm");
        yield return new WaitForSeconds(0.1f);
        item.SendMessage("OnMouseDown");
        yield return new WaitForSeconds(1.0f);
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Starts StartGirlVideo, which re-enables the menu after 1 s, fades for 1 s and loads
    /// video_ghost_girl.
    /// </summary>
    void OnPutDollArm () {
        StartCoroutine(StartGirlVideo());
        Messenger.Broadcast("default sfx");
    }
    IEnumerator StartGirlVideo() {
        yield return new WaitForSeconds(1.0f);
        Messenger.Broadcast("enable menu button");
        if (GameObject.Find("fade_black")) {
            Destroy(GameObject.Find("fade_black"));
        }
        GameObject fadeOutBlack = Instantiate(Resources.Load("GUI/fade_out_black"), new Vector3(0, 0, -5), Quaternion.identity) as GameObject;
        fadeOutBlack.name = "fade_out_black";
        fadeOutBlack.GetComponent<CrossFade>().FadeOut();
        yield return new WaitForSeconds(1.0f);
        Application.LoadLevel("video_ghost_girl");
    }
    /// <summary>
    /// Sprays the roaches. remove_cardboard opens and the packing tape is recorded, and each bug's
    /// renderer is enabled and then faded out. The menu is enabled here and again at the end of
    /// SprayBugs, 3 s later.
    /// </summary>
    void OnRemoveRoaches () {
        TAMCXML.SetAvailable("remove_cardboard");
        TAMCXML.SetItemAvailable("item_packing_tape");
        StartCoroutine(SprayBugs());
        Messenger.Broadcast("remove roaches sfx");
        GameObject.Find("bug_anim").GetComponent<Renderer>().enabled = true;
        SpriteHide("bug_anim");
        GameObject.Find("bug2_anim").GetComponent<Renderer>().enabled = true;
        SpriteHide("bug2_anim");
        GameObject.Find("bug3_anim").GetComponent<Renderer>().enabled = true;
        SpriteHide("bug3_anim");
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Two seconds of spray, then the can is hidden and the particle stopped.
    /// </summary>
    IEnumerator SprayBugs () {
        GameObject.Find("bugspray").GetComponent<Renderer>().enabled = true;
        GameObject.Find("spray").GetComponent<ParticleSystem>().Play();
        yield return new WaitForSeconds(2.0f);
        GameObject.Find("bugspray").GetComponent<Renderer>().enabled = false;
        GameObject.Find("spray").GetComponent<ParticleSystem>().Stop();
        yield return new WaitForSeconds(1.0f);
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Makes tape_window available; HideCardboard turns off the cardboard renderer after 1 s and
    /// restores the menu 1 s after that.
    /// </summary>
    void OnRemoveCardboard () {
        TAMCXML.SetAvailable("tape_window");
        Messenger.Broadcast("remove cardboard sfx");
        GameObject.Find("cardboard_anim").GetComponent<Renderer>().enabled = true;
        SpriteHide("cardboard_anim");
        StartCoroutine(HideCardboard());
    }
    IEnumerator HideCardboard () {
        yield return new WaitForSeconds(1.0f);
        GameObject.Find("cardboard_anim").GetComponent<Renderer>().enabled = false;
        yield return new WaitForSeconds(1.0f);
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Tapes the window and records the propeller part. RemoveTruckWindow fades the window and tape
    /// after 1 s, then calls PuzzleTruckManager.OnPuzzleSolved 0.5 s later.
    /// </summary>
    void OnTapeWindow () {
        GameObject.Find("tapes").GetComponent<Renderer>().enabled = true;
        GameObject.Find("window").GetComponent<Renderer>().enabled = true;
        TAMCXML.SetItemAvailable("item_propeller_part");
        Messenger.Broadcast("tape window sfx");
        SpriteShow("tapes");
        Messenger.Broadcast("tape window sfx");
        StartCoroutine(RemoveTruckWindow());
    }
    IEnumerator RemoveTruckWindow() {
        yield return new WaitForSeconds(1.0f);
        SpriteHide("window");
        SpriteHide("tapes");
        yield return new WaitForSeconds(0.5f);
        Messenger.Broadcast("enable menu button");
        GameObject.Find("PuzzleManager").GetComponent<PuzzleTruckManager>().OnPuzzleSolved();
    }
    /// <summary>
    /// Broadcast handler: records move_window and plays the floor-number sound.
    /// </summary>
    void OnMoveWindow () {
        TAMCXML.SetAction("move_window");
        Messenger.Broadcast("touch floor number sfx");
    }
    /// <summary>
    /// Records move_truck_bricks only.
    /// </summary>
    void OnMoveTruckBricks () {
        TAMCXML.SetAction("move_truck_bricks");
    }
    /// <summary>
    /// Each plate handler records its removal, enables the plate's animation renderer so the fade
    /// is drawn, and fades it out.
    /// </summary>
    void OnRemovePlate1 () {
        TAMCXML.SetAction("remove_plate_1");
        GameObject.Find("tanjir1_anim").GetComponent<Renderer>().enabled = true;
        SpriteHide("tanjir1_anim");
        Messenger.Broadcast("plates slide sfx");
    }
    void OnRemovePlate2 () {
        TAMCXML.SetAction("remove_plate_2");
        GameObject.Find("tanjir2_anim").GetComponent<Renderer>().enabled = true;
        SpriteHide("tanjir2_anim");
        Messenger.Broadcast("plates slide sfx");
    }
    /// <summary>
    /// Places the propeller and makes fasten_propeller available.
    /// </summary>
    void OnPutPropeller () {
        SpriteShow("propeller");
        TAMCXML.SetAvailable("fasten_propeller");
        Messenger.Broadcast("default sfx");
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Fastens the propeller and marks objective 21 solved. After 2 s it unlocks the swamp on the
    /// map only if swamp_hatch_discovered, fasten_propeller and all four release-video actions are
    /// recorded. In that case intro_swamp_seen is also made available and the particle is placed on
    /// the swamp teleport.
    /// </summary>
    IEnumerator OnFastenPropeller () {
        GameObject.Find("sprite_wrench").GetComponent<Renderer>().enabled = true;
        SpriteShow("sprite_wrench");
        GameObject.Find("sprite_wrench").GetComponent<tk2dSpriteAnimator>().Play("wrench_proppeler");
        Messenger.Broadcast("car lug wrench sfx");
        Messenger<string,int>.Broadcast("objective","objectives_dialog_solved",21);
        yield return new WaitForSeconds(2.0f);
        Messenger.Broadcast("enable menu button");
        SpriteHide("sprite_wrench");
        if (TAMCXML.CheckAction("swamp_hatch_discovered") && TAMCXML.CheckAction("fasten_propeller") && TAMCXML.CheckAction("video_zachary_seen") && TAMCXML.CheckAction("video_stacy_seen") && TAMCXML.CheckAction("video_jerry_seen") && TAMCXML.CheckAction("video_zoey_seen")) {
            TAMCXML.SetAvailable("intro_swamp_seen");
            Messenger<string>.Broadcast("unlock location","swamp_main");
            GameObject.Find("map_discover_particle").transform.position = new Vector3(GameObject.Find("teleport_swamp").transform.position.x,GameObject.Find("teleport_swamp").transform.position.y,GameObject.Find("map_discover_particle").transform.position.z);
            GameObject.Find("map_discover_particle").GetComponent<ParticleSystem>().Play();
            Messenger.Broadcast("show map");
        }
    }
    /// <summary>
    /// Opens the arch gate: records the fourth control box key and makes pathway_entrance
    /// available. PlayArchKey re-enables the menu after two 1 s waits.
    /// </summary>
    void OnOpenArchGate () {
        TAMCXML.SetItemAvailable("item_control_box_key_4");
        StartCoroutine(PlayArchKey());
        TAMCXML.SetSceneAvailable("pathway_entrance");
        Messenger.Broadcast("unlock library sfx");
        SpriteShow("door_open");
    }   
    IEnumerator PlayArchKey () {
        GameObject.Find("pathway_door_key").GetComponent<Renderer>().enabled = true;
        GameObject.Find("pathway_door_key").GetComponent<tk2dSpriteAnimator>().Play("pathway_key");
        yield return new WaitForSeconds(1f);
        yield return new WaitForSeconds(1f);
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Records the winch at once; the hex key animation is hidden after 2 s and the menu returns 1
    /// s later.
    /// </summary>
    IEnumerator OnReleaseWinch () {
        Messenger.Broadcast("car lug wrench sfx");
        TAMCXML.SetItemAvailable("item_winch");
        GameObject.Find("hex_key_anim").GetComponent<Renderer>().enabled = true;
        GameObject.Find("hex_key_anim").GetComponent<tk2dSpriteAnimator>().Play("hex_key");
        yield return new WaitForSeconds(2.0f);
        GameObject.Find("hex_key_anim").GetComponent<Renderer>().enabled = false;
        yield return new WaitForSeconds(1.0f);
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Broadcast handler: records the raft cover removal and turns off the cloth's collider so it
    /// cannot be removed twice.
    /// </summary>
    void OnRemoveRaftCover () {
        TAMCXML.SetAction("remove_raft_cover");
        GameObject.Find("cloth_on_anim").GetComponent<Renderer>().enabled = true;
        GameObject.Find("cloth_on").GetComponent<Collider>().enabled = false;
        SpriteHide("cloth_on_anim");
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Public entry for the winch: the menu stays disabled until AnimateWinch ends, about 6 s
    /// later.
    /// </summary>
    public void OnSetWinch () {
        Messenger.Broadcast("disable menu button");
        StartCoroutine(AnimateWinch());
    }
    /// <summary>
    /// The action and both items are recorded before any wait. The raft and winch animations then
    /// run for 3 s before the winch animator is stopped.
    /// </summary>
    IEnumerator AnimateWinch () {
        TAMCXML.SetAvailable("remove_raft_cover");
        TAMCXML.SetItemAvailable("item_machette");
        TAMCXML.SetItemAvailable("item_go_black");
        yield return new WaitForSeconds(3.0f);
        Messenger.Broadcast("winch sfx");
        GameObject.Find("raft_anim").GetComponent<Animation>().Play("swamp_shore_raft");
        SpriteShow("winch_anim");
        GameObject.Find("winch_anim").GetComponent<tk2dSpriteAnimator>().Play("winch_shore");
        yield return new WaitForSeconds(3.0f);
        GameObject.Find("winch_anim").GetComponent<tk2dSpriteAnimator>().Stop();
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Makes the winch silhouette available and asks for it to be shown.
    /// </summary>
    void OnPutWinch () {
        TAMCXML.SetAvailable("silhouette_winch");
        Messenger<string>.Broadcast("siluet show","silhouette_winch");
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Digs: the dirt pile fades, the shovel is shown and animated with ground particles.
    /// HideShovel records the fish hook at 1.5 s and cleans up at 2 s.
    /// </summary>
    void OnDigFishHook () {
        GameObject.Find("dirt_pile_anim").GetComponent<Renderer>().enabled = true;
        SpriteHide("dirt_pile_anim");
        GameObject.Find("shovel").GetComponent<Renderer>().enabled = true;
        SpriteShow("shovel");
        GameObject.Find("shovel_dig_anim").GetComponent<Animation>().Play("shovel_dig_anim");
        GameObject.Find("ground_particle").GetComponent<ParticleSystem>().Play();
        Messenger.Broadcast("dig fish hook sfx");
        StartCoroutine(HideShovel());
    }
    IEnumerator HideShovel() {
        yield return new WaitForSeconds(1.5f);
        SpriteHide("shovel");
        TAMCXML.SetItemAvailable("item_fish_hook");
        yield return new WaitForSeconds(0.5f);
        GameObject.Find("shovel").GetComponent<Renderer>().enabled = false;
        GameObject.Find("ground_particle").GetComponent<ParticleSystem>().Stop();
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Shows the machete slash and makes cut_ivy_wall_1 and cut_ivy_wall_4 available.
    /// </summary>
    void OnCutIvyWall () {
        SpriteShow("machette_slash");
        TAMCXML.SetAvailable("cut_ivy_wall_1");
        TAMCXML.SetAvailable("cut_ivy_wall_4");
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Ivy cuts form a chain reached by broadcast. Each cut records its own action, plays the
    /// slash, fades one hedge and makes the next cut available. The menu is disabled here and
    /// restored by IvyParticle 0.8 s later.
    /// </summary>
    void OnCutIvyWall1 () {
        Messenger.Broadcast("disable menu button");
        TAMCXML.SetAction("cut_ivy_wall_1");
        GameObject.Find("machette_slash").GetComponent<tk2dSpriteAnimator>().Play("machette_slash");
        GameObject.Find("hedge01_anim").GetComponent<Renderer>().enabled = true;
        SpriteHide("hedge01_anim");
        StartCoroutine(IvyParticle());
        TAMCXML.SetAvailable("cut_ivy_wall_2");
    }
    /// <summary>
    /// Second link: records cut two and opens cut three.
    /// </summary>
    void OnCutIvyWall2 () {
        Messenger.Broadcast("disable menu button");
        TAMCXML.SetAction("cut_ivy_wall_2");
        GameObject.Find("machette_slash").GetComponent<tk2dSpriteAnimator>().Play("machette_slash");
        GameObject.Find("hedge02_anim").GetComponent<Renderer>().enabled = true;
        SpriteHide("hedge02_anim");
        StartCoroutine(IvyParticle());
        TAMCXML.SetAvailable("cut_ivy_wall_3");
    }
    /// <summary>
    /// Third link: records cut three and opens cut four.
    /// </summary>
    void OnCutIvyWall3 () {
        Messenger.Broadcast("disable menu button");
        TAMCXML.SetAction("cut_ivy_wall_3");
        GameObject.Find("machette_slash").GetComponent<tk2dSpriteAnimator>().Play("machette_slash");
        GameObject.Find("hedge03_anim").GetComponent<Renderer>().enabled = true;
        SpriteHide("hedge03_anim");
        StartCoroutine(IvyParticle());
        TAMCXML.SetAvailable("cut_ivy_wall_4");
    }
    /// <summary>
    /// Last cut, with no menu disable and no IvyParticle. It untags the wall, marks objective 23
    /// solved, unlocks hatch_main, shows the map and places the discovery particle on the hatch
    /// teleport.
    /// </summary>
    void OnCutIvyWall4 () {
        TAMCXML.SetAction("cut_ivy_wall_4");
        GameObject.Find("hotspot_ivy_wall").tag = "Untagged";
        Messenger<string,int>.Broadcast("objective","objectives_dialog_solved",23);
        GameObject.Find("machette_slash").GetComponent<tk2dSpriteAnimator>().Play("machette_slash");
        GameObject.Find("hedge04_anim").GetComponent<Renderer>().enabled = true;
        SpriteHide("hedge04_anim");
        Messenger<string>.Broadcast("unlock location","hatch_main");
        Messenger.Broadcast("show map");
        GameObject.Find("map_discover_particle").transform.position = new Vector3(GameObject.Find("teleport_hatch").transform.position.x,GameObject.Find("teleport_hatch").transform.position.y,GameObject.Find("map_discover_particle").transform.position.z);
        GameObject.Find("map_discover_particle").GetComponent<ParticleSystem>().Play();
        SpriteShow("clip_machette");
    }
    /// <summary>
    /// Turns on the screen_blocker collider, if one exists, for 0.8 s. The sound and leaf particle
    /// start at the 0.4 s midpoint, and the menu is re-enabled at the end.
    /// </summary>
    IEnumerator IvyParticle () {
        if (GameObject.Find("screen_blocker") != null) {
            GameObject.Find("screen_blocker").GetComponent<Collider>().enabled = true;
        }
        yield return new WaitForSeconds(0.4f);
        Messenger.Broadcast("cut ivy wall sfx");
        if (GameObject.Find("hedge_listovi_particle") != null) {
            GameObject.Find("hedge_listovi_particle").GetComponent<ParticleSystem>().Play();
        }
        yield return new WaitForSeconds(0.4f);
        if (GameObject.Find("screen_blocker") != null) {
            GameObject.Find("screen_blocker").GetComponent<Collider>().enabled = false;
        }
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Records and picks up the slingshot at the hotspot's x and y with this object's z. Pause
    /// starts SlingshotPlankFall by name 3 s later to hide the falling plank.
    /// </summary>
    IEnumerator OnMakeSlingshot () {
        TAMCXML.SetItemAvailable("item_slingshot");
        GameObject.Find("spite_slingshot").GetComponent<Renderer>().enabled = false;
        GameObject item = Instantiate(Resources.Load("Items/item_slingshot")) as GameObject;
        item.gameObject.name = "item_slingshot";
        item.transform.position = new Vector3(GameObject.Find("hotspot_slingshot").transform.position.x, GameObject.Find("hotspot_slingshot").transform.position.y, transform.position.z);
        yield return new WaitForSeconds(0.1f);
        item.SendMessage("OnMouseDown");
        GameObject.Find("daska_slingshot_anim").GetComponent<Renderer>().enabled = true;
        GameObject.Find("daska_slingshot_anim").GetComponent<tk2dSpriteAnimator>().Play("daska_fall");
        StartCoroutine(Pause(3.0f,"SlingshotPlankFall"));
        yield return new WaitForSeconds(0.5f);
        Messenger.Broadcast("make slingshot sfx");
        yield return new WaitForSeconds(1.0f);
        Messenger.Broadcast("enable menu button");
    }

    /// <summary>
    /// Reached by name through Pause; it only hides the plank renderer.
    /// </summary>
    void SlingshotPlankFall () {
        GameObject.Find("daska_slingshot_anim").GetComponent<Renderer>().enabled = false;
    }
    
    /// <summary>
    /// Breaks the fence, making swamp_shore available, and fades the iron out after 2 s.
    /// </summary>
    IEnumerator OnBreakFence () {
        TAMCXML.SetSceneAvailable("swamp_shore");
        GameObject.Find("daska_fade").GetComponent<Renderer>().enabled = true;
        SpriteHide("daska_fade");
        SpriteShow("iron");
        SpriteShow("daska_broken");
        GameObject.Find("iron").GetComponent<Animation>().Play();
        Messenger.Broadcast("break fence sfx");
        yield return new WaitForSeconds(2.0f);
        SpriteHide("iron");
        Messenger.Broadcast("enable menu button");
    }

    /// <summary>
    /// The white piece already exists in the scene: its collider is enabled, it is recorded, and it
    /// is clicked 0.1 s later.
    /// </summary>
    IEnumerator OnPickWhiteGo () {
        GameObject.Find("item_go_white").GetComponent<Collider>().enabled = true;
        TAMCXML.SetItemAvailable("item_go_white");
        yield return new WaitForSeconds(0.1f);
        GameObject.Find("item_go_white").SendMessage("OnMouseDown");
        yield return new WaitForSeconds(1.0f);
        Messenger.Broadcast("enable menu button");
    }

    /// <summary>
    /// Records item_shovel as available and plays the assembly sound.
    /// </summary>
    void OnAssembleShovel () {
        TAMCXML.SetItemAvailable("item_shovel");
        Messenger.Broadcast("assemble shovel sfx");
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Mounts the handle, makes sharpen_machette available and shows the stone.
    /// </summary>
    void OnPutSharpenerHandle () {
        TAMCXML.SetAvailable("sharpen_machette");
        Messenger.Broadcast("default sfx");
        SpriteShow("sharpening_stone");
        Messenger.Broadcast("enable menu button");
    }

    /// <summary>
    /// Plays sparks and the sharpening animation for 2 s and stops both. It then creates the sharp
    /// machete at hotspot_sharpener_complete's x and y with this object's z, records it and picks
    /// it up.
    /// </summary>
    IEnumerator OnSharpenMachette () {
        Messenger.Broadcast("sharpen machette sfx");
        GameObject.Find("sharpening_stone").GetComponent<tk2dSpriteAnimator>().Play("sharpening_stone");
        GameObject.Find("machette_sharpening").GetComponent<Renderer>().enabled = true;
        GameObject.Find("machette_sharpening").GetComponent<Animation>().Play("swamp_cabin_inside_machette");
        GameObject.Find("varnice").GetComponent<ParticleSystem>().Play();
        yield return new WaitForSeconds(2.0f);
        GameObject.Find("varnice").GetComponent<ParticleSystem>().Stop();
        GameObject.Find("machette_sharpening").GetComponent<Animation>().Stop("swamp_cabin_inside_machette");
        GameObject.Find("machette_sharpening").GetComponent<Renderer>().enabled = false;
        GameObject item = Instantiate(Resources.Load("Items/item_machette_sharp")) as GameObject;
        item.gameObject.name = "item_machette_sharp";
        item.transform.position = new Vector3(GameObject.Find("hotspot_sharpener_complete").transform.position.x, GameObject.Find("hotspot_sharpener_complete").transform.position.y, transform.position.z);
        TAMCXML.SetItemAvailable("item_machette_sharp");
        yield return new WaitForSeconds(0.1f);
        item.SendMessage("OnMouseDown");
        yield return new WaitForSeconds(1.0f);
        Messenger.Broadcast("enable menu button");
    }

    /// <summary>
    /// Makes load_slingshot available; OnLoadSlingshot then makes the slingshot puzzle solvable and
    /// skippable.
    /// </summary>
    void OnSetSlingshot () {
        TAMCXML.SetAvailable("load_slingshot");
        Messenger.Broadcast("enable menu button");
    }

    void OnLoadSlingshot () {
        TAMCXML.SetAvailable("slingshot_puzzle_solved");
        TAMCXML.SetSkippable("swamp_slingshot_puzzle");
        Messenger.Broadcast("show skip");
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// White and black buttons check each other. The second one placed makes the go puzzle
    /// skippable and available, offers the skip and broadcasts "init go puzzle".
    /// </summary>
    void OnSetWhiteButtons () {
        if (TAMCXML.CheckAction("set_black_buttons")){
            TAMCXML.SetSkippable("swamp_go_puzzle");
            TAMCXML.SetAvailable("go_puzzle_solved");
            Messenger.Broadcast("show skip");
            Messenger.Broadcast("init go puzzle");
        }
        Messenger.Broadcast("enable menu button");
    }

    /// <summary>
    /// Mirror of OnSetWhiteButtons; it needs set_white_buttons recorded.
    /// </summary>
    void OnSetBlackButtons () {
        if (TAMCXML.CheckAction("set_white_buttons")){
            TAMCXML.SetSkippable("swamp_go_puzzle");
            TAMCXML.SetAvailable("go_puzzle_solved");
            Messenger.Broadcast("show skip");
            Messenger.Broadcast("init go puzzle");
        }
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// The first eye placed only shows its sprite; the second, seeing the other eye's action, calls
    /// OnGiveToken.
    /// </summary>
    void OnPutRobotEye1 () {
        SpriteShow("robot_left_eye");
        Messenger.Broadcast("default sfx");
        if (TAMCXML.CheckAction("put_robot_eye_2")) {
            OnGiveToken();
        }
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Makes the fish puzzle skippable and available and offers the skip.
    /// </summary>
    void OnActivateFishPuzzle () {
        Messenger.Broadcast("default sfx");
        TAMCXML.SetSkippable("swamp_cabin_fish_puzzle");
        TAMCXML.SetAvailable("solve_fish_puzzle");
        Messenger.Broadcast("show skip");
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Shows the ring and laser, calls PuzzleHatchDoorManager.StartPuzzle, and makes the puzzle
    /// skippable and available.
    /// </summary>
    void OnActivateHatchDoorPuzzle () {
        SpriteShow("ring");
        SpriteShow("laser_color");
        GameObject.Find("PuzzleManager").GetComponent<PuzzleHatchDoorManager>().StartPuzzle();
        TAMCXML.SetSkippable("hatch_door_puzzle");
        TAMCXML.SetAvailable("solve_hatch_door_puzzle");
        Messenger.Broadcast("show skip");
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Pairs with OnSetPunchcard. activate_uv_lamps opens only once silhouette_punchcard is
    /// recorded, and only this side also tags the stairs switch as hintableobject.
    /// </summary>
    void OnPutSwitchButton () {
        if (TAMCXML.CheckAction("silhouette_punchcard")) {
            TAMCXML.SetAvailable("activate_uv_lamps");
            GameObject.Find("hotspot_stairs_switch").tag = "hintableobject";
        }
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Cuts the drill cable under a cantgo marker that HideBoltCutter destroys about 2.55 s later.
    /// </summary>
    void OnCutDrillCable () {
        GameObject cantgoDrill = new GameObject();
        cantgoDrill.gameObject.name = "cantgoDrill";
        cantgoDrill.gameObject.tag = "cantgo";
        GameObject.Find("bolt_cutter_anim").GetComponent<Renderer>().enabled = true;
        SpriteShow("bolt_cutter_anim");
        GameObject.Find("bolt_cutter_anim").GetComponent<Animation>().Play("hatch_dome_lift_bolt_cutter");
        GameObject.Find("bolt_cutter_anim").GetComponent<tk2dSpriteAnimator>().Play("bolt_cutter");
        Messenger.Broadcast("cut drill cable sfx");
        StartCoroutine(HideBoltCutter());
    }
    /// <summary>
    /// At 2.5 s the cord's collider is enabled. At 2.55 s the cord is recorded and the marker
    /// destroyed, at 2.6 s it is clicked, and the cutter hides 0.5 s after that.
    /// </summary>
    IEnumerator HideBoltCutter () {
        yield return new WaitForSeconds(2.5f);
        SpriteHide("bolt_cutter_anim");
        GameObject.Find("item_power_cord").GetComponent<Collider>().enabled = true;
        yield return new WaitForSeconds(0.05f);
        TAMCXML.SetItemAvailable("item_power_cord");
        Destroy(GameObject.Find("cantgoDrill"));
        yield return new WaitForSeconds(0.05f);
        GameObject.Find("item_power_cord").SendMessage("OnMouseDown");
        yield return new WaitForSeconds(0.5f);
        GameObject.Find("bolt_cutter_anim").GetComponent<Renderer>().enabled = false;
        yield return new WaitForSeconds(1.0f);
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Mirror of OnPutRobotEye1; it needs put_robot_eye_1 recorded.
    /// </summary>
    void OnPutRobotEye2 () {
        SpriteShow("robot_right_eye");
        Messenger.Broadcast("default sfx");
        if (TAMCXML.CheckAction("put_robot_eye_1")) {
            OnGiveToken();
        }
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// iTween moves robot_hand down to y -0.5 over 1 s in a straight line, keeping x and z, and on
    /// completion sends GetToken to this object.
    /// </summary>
    void OnGiveToken () {
        Messenger.Broadcast("robot sfx");
        GameObject robotHand = GameObject.Find("robot_hand");
        iTween.MoveTo(robotHand, iTween.Hash("position",new Vector3(robotHand.transform.position.x,-0.5f,robotHand.transform.position.z),"time",1,"oncompletetarget",this.gameObject,"oncomplete","GetToken","easetype","linear"));
    }
    /// <summary>
    /// Disables the menu, enables the token's collider, records the token after 0.1 s and clicks
    /// it.
    /// </summary>
    IEnumerator GetToken() {
        Messenger.Broadcast("disable menu button");
        GameObject.Find("item_arcade_token").GetComponent<Collider>().enabled = true;
        yield return new WaitForSeconds(0.1f);
        TAMCXML.SetItemAvailable("item_arcade_token");
        GameObject.Find("item_arcade_token").SendMessage("OnMouseDown");
        yield return new WaitForSeconds(1.0f);
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Starts EnterArcade, which records the puzzle scene and action before the 2 s coin animation
    /// and then loads the level with no fade.
    /// </summary>
    void OnActivateArcade () {
        StartCoroutine(EnterArcade());
    }
    IEnumerator EnterArcade() {
        Messenger.Broadcast("coin drop sfx");
        TAMCXML.SetSceneAvailable("hatch_arcade_puzzle");
        TAMCXML.SetAvailable("solve_arcade_puzzle");
        SpriteShow("coin_arcade");
        GameObject.Find("coin_arcade").GetComponent<tk2dSpriteAnimator>().Play("coin_arcade");
        yield return new WaitForSeconds(2.0f);
        Messenger.Broadcast("enable menu button");
        Application.LoadLevel("hatch_arcade_puzzle");
    }
    /// <summary>
    /// Starts the record player; GetPunchcard waits out the animation before handing over the card.
    /// </summary>
    void OnActivateRecordPlayer () {
        GameObject.Find("gramophone_record_anim").GetComponent<tk2dSpriteAnimator>().Play("gramophone_record");
        GameObject.Find("gramophone_record_anim").GetComponent<Animation>().Play("hatch_dome_living_room_punchcard");
        Messenger.Broadcast("activate record player sfx");
        StartCoroutine(GetPunchcard());
    }
    /// <summary>
    /// The wait is the Animation's default clip length plus 0.1 s, so retiming that clip retimes
    /// this step. The card is clicked 0.1 s after being recorded, and the zone is finished 2 s
    /// later.
    /// </summary>
    IEnumerator GetPunchcard() {
        yield return new WaitForSeconds(GameObject.Find("gramophone_record_anim").GetComponent<Animation>().clip.length+0.1f);
        GameObject.Find("item_uv_punchcard").GetComponent<Collider>().enabled = true;
        TAMCXML.SetItemAvailable("item_uv_punchcard");
        yield return new WaitForSeconds(0.1f);
        GameObject.Find("item_uv_punchcard").SendMessage("OnMouseDown");
        yield return new WaitForSeconds(2.0f);
        Messenger<string>.Broadcast("zzone check finished","zzone_gramophone");
        yield return new WaitForSeconds(1.0f);
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Requests the punchcard silhouette only; it records nothing.
    /// </summary>
    void OnSetUVLamps () {
        Messenger<string>.Broadcast("siluet show","silhouette_punchcard");
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Mirror of OnPutSwitchButton that checks put_switch_button, but does not change the stairs
    /// switch tag.
    /// </summary>
    public void OnSetPunchcard () {
        if (TAMCXML.CheckAction("put_switch_button")){
            TAMCXML.SetAvailable("activate_uv_lamps");
        }
        SpriteShow("light_pos01_final");
        SpriteShow("light_pos02_final");
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Bomb chain: the barrel opens put_plank, the plank opens put_mechanism, the mechanism opens
    /// assemble_bomb, and assembly opens activate_potassium_bomb.
    /// </summary>
    void OnPutBarrel () {
        TAMCXML.SetAvailable("put_plank");
        Messenger.Broadcast("default sfx");
        Messenger.Broadcast("enable menu button");
    }
    void OnPutMechanism () {
        TAMCXML.SetAvailable("assemble_bomb");
        Messenger.Broadcast("default sfx");
        SpriteShow("rc_car");
        Messenger.Broadcast("enable menu button");
    }
    void OnPutPlank () {
        TAMCXML.SetAvailable("put_mechanism");
        Messenger.Broadcast("put plank sfx");
        SpriteShow("wood_plank");
        Messenger.Broadcast("enable menu button");
    }
    void OnAssembleBomb () {
        TAMCXML.SetAvailable("activate_potassium_bomb");
        SpriteShow("potassium");
        Messenger.Broadcast("default sfx");
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Tags video_call as hintableobject only while video_gab_captured_seen is not recorded. It
    /// shows the comment and talk animation, enables seven fade sprites and fades each out, and
    /// marks objective 26 solved.
    /// </summary>
    void OnGiveGabCorks () {
        if (!TAMCXML.CheckAction("video_gab_captured_seen")) {
            GameObject.Find("video_call").tag = "hintableobject";
        }
        Messenger.Broadcast("gab just fine sfx");
        GameObject.Find("SceneManager").GetComponent<CommentManager>().DisplayComment("just_fine",2);
        GameObject.Find("gabriella_large_talk_fade").GetComponent<tk2dSpriteAnimator>().Play("gab_talk_01");
        GameObject.Find("gabriella_large_talk_fade").GetComponent<Renderer>().enabled = true;
        GameObject.Find("gabriella_talk_fade").GetComponent<Renderer>().enabled = true;
        GameObject.Find("gabriella_talk_larm_fade").GetComponent<Renderer>().enabled = true;
        GameObject.Find("gabriella_talk_rarm_fade").GetComponent<Renderer>().enabled = true;
        GameObject.Find("gabriella_talk_lleg_fade").GetComponent<Renderer>().enabled = true;
        GameObject.Find("gabriella_talk_rleg_fade").GetComponent<Renderer>().enabled = true;
        GameObject.Find("shadow_fade").GetComponent<Renderer>().enabled = true;
        SpriteHide("gabriella_large_talk_fade");
        SpriteHide("gabriella_talk_fade");
        SpriteHide("gabriella_talk_larm_fade");
        SpriteHide("gabriella_talk_rarm_fade");
        SpriteHide("gabriella_talk_lleg_fade");
        SpriteHide("gabriella_talk_rleg_fade");
        SpriteHide("shadow_fade");
        Messenger<string,int>.Broadcast("objective","objectives_dialog_solved",26);
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Lifts the stone, records both the shank and the lockpick, and picks up only the shank.
    /// </summary>
    IEnumerator OnLiftStone () {
        GameObject.Find("stone_anim").GetComponent<Renderer>().enabled = true;
        SpriteHide("stone_anim");
        Messenger.Broadcast("lift stone sfx");
        GameObject item = Instantiate(Resources.Load("Items/item_shank_2")) as GameObject;
        item.gameObject.name = "item_shank_2";
        item.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
        TAMCXML.SetItemAvailable("item_shank_2");
        TAMCXML.SetItemAvailable("item_lockpick");
        yield return new WaitForSeconds(0.1f);
        item.SendMessage("OnMouseDown");
        yield return new WaitForSeconds(1.0f);
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Makes mansion_hall available and plays the lockpick animation; HideLockpickAnim fades and
    /// hides it after 2 s.
    /// </summary>
    void OnUnlockCellarDoor () {
        TAMCXML.SetSceneAvailable("mansion_hall");
        GameObject.Find("lockpick").GetComponent<Renderer>().enabled = true;
        SpriteShow("lockpick");
        GameObject.Find("lockpick").GetComponent<Animation>().Play("wine_cellar_lockpick");
        Messenger.Broadcast("unlock library sfx");
        StartCoroutine(HideLockpickAnim());
    }
    IEnumerator HideLockpickAnim () {
        yield return new WaitForSeconds(2.0f);
        SpriteHide("lockpick");
        GameObject.Find("lockpick").GetComponent<Renderer>().enabled = false;
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Shows the wet flag for 1 s, then creates the chloroform sheet, records it and picks it up.
    /// </summary>
    IEnumerator OnMakeChloroformSheet () {
        Messenger.Broadcast("uncover invisible ink sfx");
        GameObject.Find("flag_wet").GetComponent<Renderer>().enabled = true;
        yield return new WaitForSeconds(1.0f);
        GameObject item = Instantiate(Resources.Load("Items/item_chloroform_sheet")) as GameObject;
        item.gameObject.name = "item_chloroform_sheet";
        item.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
        yield return new WaitForSeconds(0.1f);
        TAMCXML.SetItemAvailable("item_chloroform_sheet");
        item.SendMessage("OnMouseDown");
        GameObject.Find("flag_wet").GetComponent<Renderer>().enabled = false;
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// The ventilator needs both set_chloroform_ventilator and activate_passage. This side and
    /// OnActivatePassage each check the other and skip when activate_ventilator is already
    /// recorded.
    /// </summary>
    void OnSetChloroformVentilator () {
        if (TAMCXML.CheckAction("activate_passage") && !TAMCXML.CheckAction("activate_ventilator")) {
            TAMCXML.SetAvailable("activate_ventilator");
        }
        SpriteShow("flag_vent");
        Messenger.Broadcast("default sfx");
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Places the bottle and makes solve_wine_puzzle available.
    /// </summary>
    void OnPutWineBottle () {
        TAMCXML.SetAvailable("solve_wine_puzzle");
        SpriteShow("wine_bottle5_a");
        Messenger.Broadcast("put wine bottle sfx");
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Saves the hatch and swamp locations as unlocked and makes three scenes available. "update
    /// xml states" is broadcast after all these changes.
    /// </summary>
    void OnActivatePassage () {
        SpriteShow("rope");
        TAMCXML.SaveLocationState("hatch_main","unlocked");
        TAMCXML.SaveLocationState("swamp_main","unlocked");
        TAMCXML.SetSceneAvailable("hatch_main");
        TAMCXML.SetSceneAvailable("mansion_cellar_main");
        TAMCXML.SetSceneAvailable("swamp_main");
        if (TAMCXML.CheckAction("set_chloroform_ventilator") && !TAMCXML.CheckAction("activate_ventilator")) {
            TAMCXML.SetAvailable("activate_ventilator");
        }
        Messenger<string>.Broadcast("update xml states","");
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Cuts the ropes and makes give_gab_ticket available.
    /// </summary>
    void OnUntieGab () {
        SpriteShow("rope_cut");
        SpriteShow("rope02_cut");
        TAMCXML.SetAvailable("give_gab_ticket");
        Messenger.Broadcast("untie gab sfx");
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Makes the machine puzzle available and skippable and offers the skip.
    /// </summary>
    void OnEnableMindhuntingMachine () {
        TAMCXML.SetAvailable("solve_mindhunting_machine_puzzle");
        TAMCXML.SetSkippable("mansion_mindhunting_puzzle");
        Messenger.Broadcast("show skip");
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Shows the ticket and makes send_gab_message available.
    /// </summary>
    void OnGiveGabTicket () {
        TAMCXML.SetAvailable("send_gab_message");
        GameObject.Find("ticket").GetComponent<Renderer>().enabled = true;
        SpriteShow("ticket");
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// run_mindhunting_machine opens only when the machine puzzle is recorded, while ticket_written
    /// is recorded either way. The writing animation plays, objective 30 is marked solved, and
    /// HideTicket finishes zzone_gabtied after 3 s.
    /// </summary>
    void OnSendGabMessage () {
        if (TAMCXML.CheckAction("solve_mindhunting_machine_puzzle")) { 
            TAMCXML.SetAvailable("run_mindhunting_machine");
        }
        TAMCXML.SetAction("ticket_written");
        GameObject.Find("note").GetComponent<Renderer>().enabled = true;
        SpriteShow("note");
        GameObject.Find("ticket_write").GetComponent<Renderer>().enabled = true;
        GameObject.Find("pencil").GetComponent<Renderer>().enabled = true;
        SpriteShow("ticket_write");
        SpriteShow("pencil");
        GameObject.Find("ticket_write").GetComponent<Animation>().Play("tower_pencil");
        GameObject.Find("ticket_write").GetComponent<tk2dSpriteAnimator>().Play("ticket_note_write");
        Messenger.Broadcast("send gab sfx");
        Messenger<string,int>.Broadcast("objective","objectives_dialog_solved",30);
        StartCoroutine(HideTicket());
    }
    IEnumerator HideTicket () {
        yield return new WaitForSeconds(3.0f);
        Messenger<string>.Broadcast("zzone check finished","zzone_gabtied");
        SpriteHide("ticket_write");
        SpriteHide("pencil");
        yield return new WaitForSeconds(1.0f);
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Makes the space puzzle action and scene available and shows the hologram and sphere.
    /// </summary>
    void OnActivateBlackSphere () {
        TAMCXML.SetAvailable("solve_space_puzzle");
        TAMCXML.SetSceneAvailable("drivein_space_puzzle");
        Messenger.Broadcast("hologram sfx");
        SpriteShow("hologram");
        SpriteShow("small_black_sphere");
        Messenger.Broadcast("activate black sphere sfx");
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Requests the first control box key silhouette.
    /// </summary>
    void OnReleaseZoey () {
        Messenger<string>.Broadcast("siluet show","silhouette_controlbox_key01");
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Public. It repeats the car_ignition check from OnFilledCanister, with fill_canister in place
    /// of this key. It makes intro_swamp_seen available when the hatch, propeller and the other
    /// three video actions are recorded. Then it starts the matching release video: 3 s pause, 1 s
    /// fade, LoadLevel.
    /// </summary>
    public void OnControlBoxKey1 () {
        if (TAMCXML.CheckAction("discover_university") && TAMCXML.CheckAction("cables_puzzle") && TAMCXML.CheckAction("fill_canister")) {
            TAMCXML.SetAvailable("car_ignition");
        }
        if (TAMCXML.CheckAction("swamp_hatch_discovered") && TAMCXML.CheckAction("fasten_propeller") && TAMCXML.CheckAction("video_zachary_seen") && TAMCXML.CheckAction("video_stacy_seen") && TAMCXML.CheckAction("video_jerry_seen")) {
            TAMCXML.SetAvailable("intro_swamp_seen");
        }
        Messenger.Broadcast("enable menu button");
        StartCoroutine(PlayZoeyMorphVideo());
    }
    /// <summary>
    /// Same pattern for the second key: its swamp check omits its own video action and loads
    /// video_release_zachary.
    /// </summary>
    public void OnControlBoxKey2 () {
        if (TAMCXML.CheckAction("swamp_hatch_discovered") && TAMCXML.CheckAction("fasten_propeller") && TAMCXML.CheckAction("video_stacy_seen") && TAMCXML.CheckAction("video_jerry_seen") && TAMCXML.CheckAction("video_zoey_seen")) {
            TAMCXML.SetAvailable("intro_swamp_seen");
        }
        Messenger.Broadcast("enable menu button");
        StartCoroutine(PlayZacharyMorphVideo());
    }
    /// <summary>
    /// Same pattern for the third key, loading video_release_stacy.
    /// </summary>
    public void OnControlBoxKey3 () {
        if (TAMCXML.CheckAction("swamp_hatch_discovered") && TAMCXML.CheckAction("fasten_propeller") && TAMCXML.CheckAction("video_zachary_seen") && TAMCXML.CheckAction("video_jerry_seen") && TAMCXML.CheckAction("video_zoey_seen")) {
            TAMCXML.SetAvailable("intro_swamp_seen");
        }
        Messenger.Broadcast("enable menu button");
        StartCoroutine(PlayStacyMorphVideo());
    }    
    /// <summary>
    /// Same pattern for the fourth key, loading video_release_jerry.
    /// </summary>
    public void OnControlBoxKey4 () {
        if (TAMCXML.CheckAction("swamp_hatch_discovered") && TAMCXML.CheckAction("fasten_propeller") && TAMCXML.CheckAction("video_zachary_seen") && TAMCXML.CheckAction("video_stacy_seen") && TAMCXML.CheckAction("video_zoey_seen")) {
            TAMCXML.SetAvailable("intro_swamp_seen");
        }
        Messenger.Broadcast("enable menu button");
        StartCoroutine(PlayJerryMorphVideo());
    }    
    /// <summary>
    /// The four video loaders share one shape: wait 3 s, replace any fade_black with a fade-out
    /// overlay at z -5, wait 1 s, load the level.
    /// </summary>
    IEnumerator PlayZoeyMorphVideo() {
        yield return new WaitForSeconds(3.0f);
        if (GameObject.Find("fade_black")) {
            Destroy(GameObject.Find("fade_black"));
        }
        GameObject fadeOutBlack = Instantiate(Resources.Load("GUI/fade_out_black"), new Vector3(0, 0, -5), Quaternion.identity) as GameObject;
        fadeOutBlack.name = "fade_out_black";
        fadeOutBlack.GetComponent<CrossFade>().FadeOut();
        yield return new WaitForSeconds(1.0f);
        Application.LoadLevel("video_release_zoey");
    }
    IEnumerator PlayZacharyMorphVideo() {
        yield return new WaitForSeconds(3.0f);
        if (GameObject.Find("fade_black")) {
            Destroy(GameObject.Find("fade_black"));
        }
        GameObject fadeOutBlack = Instantiate(Resources.Load("GUI/fade_out_black"), new Vector3(0, 0, -5), Quaternion.identity) as GameObject;
        fadeOutBlack.name = "fade_out_black";
        fadeOutBlack.GetComponent<CrossFade>().FadeOut();
        yield return new WaitForSeconds(1.0f);
        Application.LoadLevel("video_release_zachary");
    }
    IEnumerator PlayStacyMorphVideo() {
        yield return new WaitForSeconds(3.0f);
        if (GameObject.Find("fade_black")) {
            Destroy(GameObject.Find("fade_black"));
        }
        GameObject fadeOutBlack = Instantiate(Resources.Load("GUI/fade_out_black"), new Vector3(0, 0, -5), Quaternion.identity) as GameObject;
        fadeOutBlack.name = "fade_out_black";
        fadeOutBlack.GetComponent<CrossFade>().FadeOut();
        yield return new WaitForSeconds(1.0f);
        Application.LoadLevel("video_release_stacy");
    }
    IEnumerator PlayJerryMorphVideo() {
        yield return new WaitForSeconds(3.0f);
        if (GameObject.Find("fade_black")) {
            Destroy(GameObject.Find("fade_black"));
        }
        GameObject fadeOutBlack = Instantiate(Resources.Load("GUI/fade_out_black"), new Vector3(0, 0, -5), Quaternion.identity) as GameObject;
        fadeOutBlack.name = "fade_out_black";
        fadeOutBlack.GetComponent<CrossFade>().FadeOut();
        yield return new WaitForSeconds(1.0f);
        Application.LoadLevel("video_release_jerry");
    }
    /// <summary>
    /// Requests the second key silhouette; the other two release handlers below do the same for
    /// keys three and four.
    /// </summary>
    void OnReleaseZachary () {
        Messenger<string>.Broadcast("siluet show","silhouette_controlbox_key02");
        Messenger.Broadcast("enable menu button");
    }
    void OnReleaseStacy () {
        Messenger<string>.Broadcast("siluet show","silhouette_controlbox_key03");
        Messenger.Broadcast("enable menu button");
    }
    void OnReleaseJerry () {
        Messenger<string>.Broadcast("siluet show","silhouette_controlbox_key04");
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Records the hint and closes the zone 2.2 s later through PauseZZoneClose.
    /// </summary>
    void OnPickWineHint () {
        TAMCXML.SetAction("pick_wine_hint");
        StartCoroutine(PauseZZoneClose());
    }
    /// <summary>
    /// Always records pick_bomb_hint. Only when chloroform_picked is also recorded does it set
    /// hatch_fridge_done and finish zzone_fridge 0.2 s later.
    /// </summary>
    void OnPickBombHint () {
        TAMCXML.SetAction("pick_bomb_hint");
        if (TAMCXML.CheckAction("chloroform_picked"))
        {
           TAMCXML.SetAction("hatch_fridge_done");
           StartCoroutine(PauseZZoneCheck());
        }
    }
    /// <summary>
    /// Records peel_chocolate and shows the chocolate comment for 3 s.
    /// </summary>
    void OnPeelChocolate () {
        TAMCXML.SetAction("peel_chocolate");
        Messenger.Broadcast("peel chocolate sfx");
        GameObject.Find("SceneManager").GetComponent<CommentManager>().DisplayComment("chocolate",3);
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Makes light_dynamite available.
    /// </summary>
    void OnPutDynamite () {
        Messenger.Broadcast("default sfx");
        Messenger.Broadcast("enable menu button");
        TAMCXML.SetAvailable("light_dynamite");
    }
    /// <summary>
    /// Lights the fuse and loads the blast video after 3 s. Application.LoadLevel switches at the
    /// end of the frame, so the scene and item records and the menu broadcast after it still run.
    /// </summary>
    IEnumerator OnLightDynamite () {
        GameObject.Find("sprite_dynamite").GetComponent<Animation>().Play("dynamite_sparckle");
        Messenger.Broadcast("light dynamite sfx");
        yield return new WaitForSeconds(3.0f);
        Application.LoadLevel("video_basement_blow");
        TAMCXML.SetSceneAvailable("houses_main");
        TAMCXML.SetSceneAvailable("houses_bunker_entrance");
        Messenger.Broadcast("enable menu button");
        TAMCXML.SetItemAvailable("item_charger_cable");
        TAMCXML.SetAvailable("mount_chain");
    }
    /// <summary>
    /// Shows the chains, makes bunker_lid available and tags the valve as hintableobject.
    /// </summary>
    void OnMountChain () {
        SpriteShow("chains_anim");
        Messenger.Broadcast("enable menu button");
        TAMCXML.SetAvailable("bunker_lid");
        GameObject.Find("bunker_valve").tag = "hintableobject";
    }
    /// <summary>
    /// The pistol, cup and dagger handlers each request a silhouette and record its action as
    /// available; OnOpenBunkerDoor needs all three.
    /// </summary>
    void OnMountPistol () {
        Messenger<string>.Broadcast("siluet show","silhouette_pistol");
        Messenger.Broadcast("enable menu button");
        TAMCXML.SetAvailable("silhouette_pistol");
    }
    void OnMountGoldenCup () {
        Messenger<string>.Broadcast("siluet show","silhouette_golden_cup");
        Messenger.Broadcast("enable menu button");
        TAMCXML.SetAvailable("silhouette_golden_cup");
    }
    void OnMountDagger () {
        Messenger<string>.Broadcast("siluet show","silhouette_dagger");
        Messenger.Broadcast("enable menu button");
        TAMCXML.SetAvailable("silhouette_dagger");
    }
    /// <summary>
    /// Untags the valve first, on both paths. With mount_chain recorded it records the lid actions,
    /// saves three locations as unlocked and opens eleven scenes and three mount actions. It then
    /// broadcasts one XML refresh after all of them, plays the gate animations and starts
    /// DisplayStashComment. Without mount_chain only a comment is shown.
    /// </summary>
    public void OnOpenBunkerLid () {
        GameObject.Find("bunker_valve").tag = "Untagged";
        Messenger.Broadcast("disable menu button");
        if (TAMCXML.CheckAction("mount_chain")) {
            TAMCXML.SetAction("open_bunker_lid");
            TAMCXML.SetAction("bunker_lid");
            TAMCXML.SaveLocationState("drivein_main","unlocked");
            TAMCXML.SaveLocationState("hatch_main","unlocked");
            TAMCXML.SaveLocationState("mansion_cellar_main","unlocked");
            TAMCXML.SetSceneAvailable("drivein_main");
            TAMCXML.SetSceneAvailable("hatch_main");
            TAMCXML.SetSceneAvailable("mansion_cellar_main");
            TAMCXML.SetSceneAvailable("mansion_hall");
            TAMCXML.SetSceneAvailable("mansion_lab");
            TAMCXML.SetSceneAvailable("hatch_stairs");
            TAMCXML.SetSceneAvailable("houses_kitchen_sink_ce_ho");
            TAMCXML.SetSceneAvailable("drivein_trashcan_ce_ho");
            TAMCXML.SetSceneAvailable("mansion_casket_ce_ho");
            TAMCXML.SetSceneAvailable("drivein_airstream_ce");
            TAMCXML.SetSceneAvailable("hatch_control_room_ce");
            TAMCXML.SetAvailable("mount_golden_cup");
            TAMCXML.SetAvailable("mount_dagger");
            TAMCXML.SetAvailable("mount_pistol");
            Messenger<string>.Broadcast("update xml states","");
            Messenger.Broadcast("open bunker lid sfx");
            GameObject.Find("valve_anim").GetComponent<tk2dSpriteAnimator>().Play("houses_ce_valve");
            GameObject.Find("chains_anim").GetComponent<tk2dSpriteAnimator>().Play("houses_ce_chains");
            GameObject.Find("gate01_holder").GetComponent<Animation>().Play("gate01");
            StartCoroutine(DisplayStashComment());
        } else {
            GameObject.Find("SceneManager").GetComponent<CommentManager>().DisplayComment("hotspot_bunker_mechanism",3);
        }        
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Every step checks that houses_bunker_entrance is still the loaded level, since the player
    /// may leave during the 4 s waits. The map shows three discovery particles for 5 s, is hidden,
    /// and the particles stop 0.5 s later.
    /// </summary>
    IEnumerator DisplayStashComment () {
        yield return new WaitForSeconds(4.0f);
        if (Application.loadedLevelName == "houses_bunker_entrance") {
            GameObject.Find("SceneManager").GetComponent<CommentManager>().DisplayComment("hotspot_pistol_place",3);
        }
        yield return new WaitForSeconds(4.0f);
        if (Application.loadedLevelName == "houses_bunker_entrance") {
            Messenger.Broadcast("show map");
            GameObject.Find("map_discover_particle_drivein").GetComponent<ParticleSystem>().Play();
            GameObject.Find("map_discover_particle_drivein").transform.position = GameObject.Find("teleport_drive_in").transform.position;
            GameObject.Find("map_discover_particle_hatch").GetComponent<ParticleSystem>().Play();
            GameObject.Find("map_discover_particle_hatch").transform.position = GameObject.Find("teleport_hatch").transform.position;
            GameObject.Find("map_discover_particle_mansion").GetComponent<ParticleSystem>().Play();
            GameObject.Find("map_discover_particle_mansion").transform.position = GameObject.Find("teleport_mansion").transform.position;
            yield return new WaitForSeconds(5.0f);
            Messenger.Broadcast("hide map");
            yield return new WaitForSeconds(0.5f);
            GameObject.Find("map_discover_particle_drivein").GetComponent<ParticleSystem>().Stop();
            GameObject.Find("map_discover_particle_hatch").GetComponent<ParticleSystem>().Stop();
            GameObject.Find("map_discover_particle_mansion").GetComponent<ParticleSystem>().Stop();
        }
    }
    /// <summary>
    /// Needs all three mount silhouettes recorded. Then it opens the bunker inside, records tongs
    /// and UV glass, and makes two actions available before OpenBunkerDoor runs.
    /// </summary>
    public void OnOpenBunkerDoor () {
        Messenger.Broadcast("disable menu button");
        if (TAMCXML.CheckAction("silhouette_dagger") && TAMCXML.CheckAction("silhouette_pistol") && TAMCXML.CheckAction("silhouette_golden_cup")) {
            TAMCXML.SetSceneAvailable("houses_bunker_inside");
            TAMCXML.SetItemAvailable("item_tongs");
            TAMCXML.SetItemAvailable("item_uv_glass");
            TAMCXML.SetAvailable("charge_keychain_laser");
            TAMCXML.SetAvailable("dissolve_uv_glass");
            StartCoroutine(OpenBunkerDoor());
        }
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// open_bunker_door is recorded only after the 3 s wait, together with the gate animation.
    /// </summary>
    IEnumerator OpenBunkerDoor () {
        yield return new WaitForSeconds(3.0f);
        TAMCXML.SetAction("open_bunker_door");
        GameObject.Find("gate02_holder").GetComponent<Animation>().Play("gate02");
        Messenger.Broadcast("open bunker lid sfx");
    }
    /// <summary>
    /// Charges the laser: the keychain becomes visible and clickable, it is recorded, and
    /// open_compartment becomes available.
    /// </summary>
    void OnChargeKeychainLaser () {
        SpriteShow("sprite_battery_cord");
        GameObject.Find("item_keychain_laser").GetComponent<BoxCollider>().enabled = true;
        GameObject.Find("item_keychain_laser").GetComponent<Renderer>().enabled = true;
        TAMCXML.SetItemAvailable("item_keychain_laser");
        TAMCXML.SetAvailable("open_compartment");
        GameObject.Find("battery_lights").GetComponent<Animation>().Play("battery_lights");
        Messenger.Broadcast("charge laser sfx");
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Records both compartment items and the picture puzzle action first, then cuts for 3 s with
    /// smoke. The front fades and is disabled 0.5 s later.
    /// </summary>
    IEnumerator OnOpenCompartment() {
        Messenger.Broadcast("open compartment sfx");
        TAMCXML.SetItemAvailable("item_decompression_hose");
        TAMCXML.SetItemAvailable("item_fridge_picture_part");
        TAMCXML.SetAvailable("enable_picture_puzzle");
        GameObject.Find("compartment_front").GetComponent<Renderer>().enabled = true;
        GameObject.Find("compartment_front").GetComponent<BoxCollider>().enabled = true;
        GameObject.Find("sprite_laser").GetComponent<Renderer>().enabled = true;
        SpriteShow("sprite_laser");
        GameObject.Find("particle_smoke_laser").GetComponent<ParticleSystem>().Play();
        yield return new WaitForSeconds(3.0f);
        SpriteHide("sprite_laser");
        GameObject.Find("particle_smoke_laser").GetComponent<ParticleSystem>().Stop();
        SpriteHide("compartment_front");
        yield return new WaitForSeconds(0.5f);
        GameObject.Find("compartment_front").GetComponent<Renderer>().enabled = false;
        GameObject.Find("compartment_front").GetComponent<BoxCollider>().enabled = false;
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Makes puzzle_arrow available.
    /// </summary>
    void OnEnablePicturePuzzle () {
        TAMCXML.SetAvailable("puzzle_arrow");
        Messenger.Broadcast("default sfx");
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Makes take_piranhas available, then creates the meat at this object's position, records it
    /// and picks it up.
    /// </summary>
    IEnumerator OnTakeMeat () {
        TAMCXML.SetAvailable("take_piranhas");
        Messenger.Broadcast("take meat sfx");
        GameObject item = Instantiate(Resources.Load("Items/item_rotten_meat")) as GameObject;
        item.gameObject.name = "item_rotten_meat";
        item.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
        yield return new WaitForSeconds(0.1f);
        TAMCXML.SetItemAvailable("item_rotten_meat");
        item.SendMessage("OnMouseDown");
        yield return new WaitForSeconds(2.0f);
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Records the bowl at once and shows the tongs under a cantgo marker. The jump plays at 0.5 s,
    /// and the marker and tongs go at 1.5 s. The piranhas item is created at the tongs' x and y and
    /// recorded just before its click.
    /// </summary>
    IEnumerator OnTakePiranhas () {
        TAMCXML.SetItemAvailable("item_glass_bowl");
        GameObject.Find("piranhas_anim_jump").GetComponent<Renderer>().enabled = true;
        Messenger.Broadcast("take piranhas sfx");
        GameObject tong = GameObject.Find("tong_meat");
        tong.GetComponent<Renderer>().enabled = true;
        SpriteShow(tong.name);
        GameObject cantgoPiranha = new GameObject();
        cantgoPiranha.gameObject.name = "cantgoPiranha";
        cantgoPiranha.gameObject.tag = "cantgo";
        yield return new WaitForSeconds(0.5f);
        GameObject.Find("piranhas_anim_jump").GetComponent<tk2dSpriteAnimator>().Play("piranhas_jump");
        yield return new WaitForSeconds(1f);
        Destroy(GameObject.Find("cantgoPiranha"));
        tong.GetComponent<Renderer>().enabled = false;
        GameObject item = Instantiate(Resources.Load("Items/item_piranhas")) as GameObject;
        item.gameObject.name = "item_piranhas";
        item.transform.position = new Vector3(tong.transform.position.x, tong.transform.position.y, transform.position.z);
        yield return new WaitForSeconds(0.1f);
        TAMCXML.SetItemAvailable("item_piranhas");
        item.SendMessage("OnMouseDown");
        GameObject.Find("piranhas_anim_jump").GetComponent<Renderer>().enabled = false;
        yield return new WaitForSeconds(2.0f);
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// The hotspot's collider is off for 2 s while PiranhasSwimAgain plays the jump sounds, then
    /// the swim animation resumes and the collider comes back.
    /// </summary>
    void PiranhasJump () {
        GameObject.Find("piranhas_anim").GetComponent<tk2dSpriteAnimator>().Play("piranhas_jump");
        GameObject.Find("hotspot_piranha").GetComponent<BoxCollider>().enabled = false;
        StartCoroutine(PiranhasSwimAgain());
    }
    IEnumerator PiranhasSwimAgain () {
        yield return new WaitForSeconds(1f);
        Messenger.Broadcast("take piranhas sfx");
        yield return new WaitForSeconds(0.6f);
        Messenger.Broadcast("water splash sfx");
        yield return new WaitForSeconds(0.4f);
        GameObject.Find("piranhas_anim").GetComponent<tk2dSpriteAnimator>().Play("piranhas_move");
        GameObject.Find("hotspot_piranha").GetComponent<BoxCollider>().enabled = true;
    }
    /// <summary>
    /// Makes the door puzzle action and scene available and plays the eating animation.
    /// </summary>
    IEnumerator OnEatWoodenDoor () {
        TAMCXML.SetAvailable("solve_houses_door_puzzle");
        TAMCXML.SetSceneAvailable("houses_door_puzzle");
        Messenger.Broadcast("eat wooden door sfx");
        GameObject.Find("door_holder").GetComponent<Animation>().Play("piranha_eat_door");
        yield return new WaitForSeconds(0.5f);
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Only re-enables the menu button.
    /// </summary>
    void OnPutHouseDoorPart() {
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Shows the acid, fades the melting glasses with bubbles, and makes collect_dissolved_uv_glass
    /// available.
    /// </summary>
    void OnDissolveUVGlass() {
        SpriteShow("acid_final");
        GameObject.Find("glasses_melt").GetComponent<Renderer>().enabled = true;
        GameObject.Find("bubbles_particle").GetComponent<ParticleSystem>().Play();
        SpriteHide("glasses_melt");
        TAMCXML.SetAvailable("collect_dissolved_uv_glass");
        Messenger.Broadcast("enable menu button");
        Messenger.Broadcast("dissolve glass sfx");
    }
    /// <summary>
    /// Creates the sprinkler item at this object's position, records it after 0.1 s and picks it
    /// up.
    /// </summary>
    IEnumerator OnCollectDissolvedUVGlass() {
        Messenger.Broadcast("collect dissolved glass sfx");
        GameObject item = Instantiate(Resources.Load("Items/item_uv_glass_sprinkler")) as GameObject;
        item.gameObject.name = "item_uv_glass_sprinkler";
        item.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
        yield return new WaitForSeconds(0.1f);
        TAMCXML.SetItemAvailable("item_uv_glass_sprinkler");
        item.SendMessage("OnMouseDown");
        yield return new WaitForSeconds(2.0f);
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Makes complete_space_suit available.
    /// </summary>
    void OnMountHelmetGlass() {
        Messenger.Broadcast("default sfx");
        Messenger.Broadcast("enable menu button");
        TAMCXML.SetAvailable("complete_space_suit");
    }
    /// <summary>
    /// Holds a cantgo marker for 2.5 s while the sprinkler fixes the helmet. "check rocket launch"
    /// is broadcast with MessengerMode.DONT_REQUIRE_LISTENER, unlike most broadcasts here.
    /// </summary>
    IEnumerator OnCompleteSpaceSuit() {
        GameObject cantgoSpacesuit = new GameObject();
        cantgoSpacesuit.gameObject.name = "cantgoSpacesuit";
        cantgoSpacesuit.gameObject.tag = "cantgo";
        GameObject.Find("cosmonaut_head_fix_temp").GetComponent<Renderer>().enabled = true;
        GameObject.Find("sprinkler_animation").GetComponent<Animation>().Play();
        Messenger.Broadcast("antena rallanex40 sfx");
        yield return new WaitForSeconds(2.0f);
        SpriteHide("cosmonaut_head_fix_temp");
        Messenger.Broadcast("check rocket launch",MessengerMode.DONT_REQUIRE_LISTENER);
        yield return new WaitForSeconds(0.5f);
        GameObject.Find("sprinkler_animation").GetComponent<Animation>().Stop();
        Destroy(GameObject.Find("cantgoSpacesuit"));
        Messenger.Broadcast("enable menu button");
    }
    /// <summary>
    /// Like OnInsertLaunchKey and OnCompleteSpaceSuit, it ends by broadcasting "check rocket
    /// launch" with MessengerMode.DONT_REQUIRE_LISTENER.
    /// </summary>
    void OnMountDecompressionHose () {
        Messenger.Broadcast("default sfx");
        Messenger.Broadcast("enable menu button");
        Messenger.Broadcast("check rocket launch",MessengerMode.DONT_REQUIRE_LISTENER);
    }
    void OnInsertLaunchKey() {
        Messenger.Broadcast("default sfx");
        Messenger.Broadcast("enable menu button");
        Messenger.Broadcast("check rocket launch",MessengerMode.DONT_REQUIRE_LISTENER);
    }
    /// <summary>
    /// Starts the named method on this instance, so the string must match a method declared in this
    /// class exactly; renaming a handler breaks every string that names it.
    /// </summary>
    public void OnHotspotClick(string resultMethod) {
        StartCoroutine(resultMethod);
    }
    /// <summary>
    /// Waits the given seconds, then starts the named method the same way OnHotspotClick does.
    /// </summary>
    IEnumerator Pause(float _timeInterval, string afterPauseMethod) {
		yield return new WaitForSeconds(_timeInterval);
		StartCoroutine(afterPauseMethod);
	}
	/// <summary>
	/// Fades the named object's SpriteMan from alpha 1 to 0. The object must be active in the
	/// loaded scene and carry a SpriteMan, because Find skips inactive objects.
	/// </summary>
	public void SpriteHide(string spriteObj) {
		GameObject.Find(spriteObj).GetComponent<SpriteMan>().HideTween(1f,0f);
	}
	/// <summary>
	/// Fades the named object's SpriteMan from alpha 0 to 1, with the same requirements as
	/// SpriteHide.
	/// </summary>
	public void SpriteShow(string spriteObj) {
		GameObject.Find(spriteObj).GetComponent<SpriteMan>().ShowTween(0f,1f);
	}
    /// <summary>
    /// Same name-based start as OnHotspotClick, for callers that pass a result action.
    /// </summary>
    public void OnDoResultAction(string resultAction) {
        StartCoroutine(resultAction);
    }
    /// <summary>
    /// Broadcasts "zzone close" 2.2 s after it starts.
    /// </summary>
    IEnumerator PauseZZoneClose () {
        yield return new WaitForSeconds(2.2f);
        Messenger.Broadcast("zzone close");
    }
    /// <summary>
    /// Finishes zzone_fridge 0.2 s after it starts.
    /// </summary>
    IEnumerator PauseZZoneCheck () {
        yield return new WaitForSeconds(0.2f);
        Messenger<string>.Broadcast("zzone check finished","zzone_fridge");
    }
}
