/*
 * Reacts to game events for the current scene and keeps a record of the route through visited
 * scenes. Listeners added in OnEnable and removed in OnDisable send each event to a handler.
 * Handlers record progress as named actions through TAMCXML, change objects found by name, and run
 * timed coroutines that block and then release the menu button. OnLevelWasLoaded runs after every
 * scene load: it saves the position, refreshes objectives through CheckObjectives and sets
 * revisited scenes to match the actions already recorded. The static drivepath and lastpath keep
 * the route across scene loads, and only UpdateDrivePath and WhereAmI use them.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class SceneManager : MonoBehaviour
{
	/// <summary>
	/// Static, so every SceneManager shares it; Awake sets it to false each time an instance wakes.
	/// </summary>
	public static bool inTheGame;
	/// <summary>
	/// The route as scene names, each ending in '|', for example "drivein_main|drivein_woods|"; it
	/// stays null until UpdateDrivePath first runs.
	/// </summary>
	public static string drivepath;
	/// <summary>
	/// The route one step shorter than drivepath, in the same '|'-ended form, so going back can
	/// restore it.
	/// </summary>
	public static string lastpath;

	/// <summary>
	/// Returns the route without its final '|': "a|b|c|" gives "a|b|c". UpdateDrivePath must have
	/// run first, or drivepath is null and this throws.
	/// </summary>
	public static string WhereAmI()
	{
		return drivepath.Remove(drivepath.Length - 1);
	}

	/// <summary>
	/// Runs on every instance of this component, so each scene that holds one resets the shared
	/// flag.
	/// </summary>
	void Awake()
	{
		inTheGame = false;
	}

	/// <summary>
	/// Called once per scene load to extend or shorten the route. A new scene is appended; a scene
	/// already in the route counts as going back one step.
	/// </summary>
	public static void UpdateDrivePath()
	{
		// First call: lastpath takes the old value, which is null, and the route starts with only
		// the current scene.
		if(drivepath == null)
		{
			lastpath = drivepath;
			drivepath = (Application.loadedLevelName + "|");
		}
		else
		{
			// The search includes the '|' so the match covers the whole stored entry, not just the
			// start of a longer name.
			if(!drivepath.Contains(Application.loadedLevelName + "|"))
			{
				// Keep the old route before appending, so one step back can restore it.
				lastpath = drivepath;
				drivepath = drivepath + (Application.loadedLevelName + "|");
			}
			else
			{
				// Going back: drivepath becomes lastpath, and lastpath loses its last entry.
				// Example: drivepath "a|b|c|", lastpath "a|b|", loading b gives drivepath "a|b|".
				// lastpath is trimmed to "a|b", the last '|' is at 1, and lastpath becomes "a|".
				if(lastpath != null && lastpath.Length > 0)
				{
					drivepath = lastpath;
					//last path remove last char
					lastpath = lastpath.Substring(0, lastpath.Length-1);
					// If no '|' is left, index is -1 and Substring(0, 0) gives an empty string.
					// For example, "a|" becomes "a" and then "". Later back steps then fail the
					// Length > 0 test and leave drivepath as it is.
					int index = lastpath.LastIndexOf("|");
					lastpath = lastpath.Substring(0, index+1);
				}
			}
		}
	}

	/// <summary>
	/// Each event name must match what the broadcasters send exactly. The two parameterised events
	/// use Messenger&lt;string&gt;, so a broadcast with another signature will not reach them.
	/// </summary>
	void OnEnable()
	{
		Messenger<string>.AddListener("siluet solved", new Callback<string>(OnSiluetSolved));
		Messenger.AddListener("puzzle solved", new Callback(OnPuzzleSolved));
		Messenger.AddListener("paper show", new Callback(OnShowPaper));
		Messenger<string>.AddListener("load cut sequence", new Callback<string>(LoadCutSequence));
		Messenger.AddListener("show chapter name", new Callback(OnShowChapter));
		Messenger.AddListener("ride elevator", new Callback(OnRideElevator));
		Messenger.AddListener("blank zone back", new Callback(OnBlankZoneBack));
		Messenger.AddListener("start jackhammer", new Callback(OnJackhammerStart));
		Messenger.AddListener("get rope", new Callback(OnGetRope));
	}

	/// <summary>
	/// Mirrors OnEnable one for one, so that a disabled or destroyed manager gets no more events;
	/// any listener added above must also be removed here.
	/// </summary>
	void OnDisable()
	{
		Messenger<string>.RemoveListener("siluet solved", new Callback<string>(OnSiluetSolved));
		Messenger.RemoveListener("puzzle solved", new Callback(OnPuzzleSolved));
		Messenger.RemoveListener("paper show", new Callback(OnShowPaper));
		Messenger<string>.RemoveListener("load cut sequence", new Callback<string>(LoadCutSequence));
		Messenger.RemoveListener("show chapter name", new Callback(OnShowChapter));
		Messenger.RemoveListener("ride elevator", new Callback(OnRideElevator));
		Messenger.RemoveListener("blank zone back", new Callback(OnBlankZoneBack));
		Messenger.RemoveListener("start jackhammer", new Callback(OnJackhammerStart));
		Messenger.RemoveListener("get rope", new Callback(OnGetRope));
	}

	/// <summary>
	/// Creates a copy of the zzone_back prefab with its ZZoneBack script and its renderer turned
	/// off, so it does nothing through that script and is not drawn. It sits on the GUI layer at z
	/// -4.5.
	/// </summary>
	void OnBlankZoneBack()
	{
		GameObject blank = Instantiate(Resources.Load("zzone_back")) as GameObject;
		blank.GetComponent<ZZoneBack>().enabled = false;
		blank.GetComponent<Renderer>().enabled = false;
		blank.name = "zzone_back_blank";
		blank.layer = LayerMask.NameToLayer("GUI");
		blank.transform.position = new Vector3(0,0,-4.5f);
	}

	/// <summary>
	/// Looks up "paper" in the open scene; the handler expects that object to exist wherever "paper
	/// show" is broadcast.
	/// </summary>
	void OnShowPaper()
	{
		GameObject.Find("paper").GetComponent<Renderer>().enabled = true;
		GameObject.Find("paper").GetComponent<Collider>().enabled = true;
	}

	/// <summary>
	/// Handles an item that was dropped onto its matching silhouette. The detector is turned off, a
	/// bounce animation plays, the silhouette name is recorded as an action, and then the name's
	/// own follow-up runs.
	/// </summary>
	public void OnSiluetSolved(string siluetName)
	{
		GameObject obj = GameObject.Find("obj");
		// Turning the detector's collider off prevents a second drop from solving the same
		// silhouette again.
		GameObject.Find("siluet_detector").GetComponent<Collider>().enabled = false;

		//animation on sucess
		iTween.ScaleTo(obj, iTween.Hash("scale", new Vector3(0.8f,0.8f,0.8f), "time", 0.5f, "easetype", iTween.EaseType.easeOutBounce));
		// The three ScaleTo calls start at 0, 0.5 and 1 s. The object shrinks to 0.8, grows to 1.2
		// and settles back at 1, about 1.5 s in all.
		iTween.ScaleTo(obj, iTween.Hash("scale", new Vector3(1.2f,1.2f,1.2f), "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.easeOutBounce));
		iTween.ScaleTo(obj, iTween.Hash("scale", new Vector3(1f,1f,1f), "time", 0.5, "delay", 1, "easetype", iTween.EaseType.easeOutBounce));

		// The name is recorded before the follow-ups run. Other code can then test it later, as
		// OnLevelWasLoaded does with "silhouette_winch".
		TAMCXML.SetAction(siluetName);

		// gather hatchet
		if (siluetName == ("silhouette_hatchet"))
		{
			GameObject.Find("ActionManager").GetComponent<Actions>().OnHatchet();
		}

		// The pike has no ActionManager follow-up; it only plays a sound. Any name not listed gets
		// just the animation and the recorded action.
		if (siluetName == ("silhouette_pike"))
		{
			Messenger.Broadcast("airstream ladder sfx");

		}
		//controlbox key 1
		if (siluetName == ("silhouette_controlbox_key01"))
		{
			
			GameObject.Find("ActionManager").GetComponent<Actions>().OnControlBoxKey1();

		}
		//controlbox key 2
		if (siluetName == ("silhouette_controlbox_key02"))
		{
			
			GameObject.Find("ActionManager").GetComponent<Actions>().OnControlBoxKey2();
			
		}
		//controlbox key 3
		if (siluetName == ("silhouette_controlbox_key03"))
		{
			
			GameObject.Find("ActionManager").GetComponent<Actions>().OnControlBoxKey3();
			
		}
		//controlbox key 4
		if (siluetName == ("silhouette_controlbox_key04"))
		{
			
			GameObject.Find("ActionManager").GetComponent<Actions>().OnControlBoxKey4();
		}
		//solve paperclip
		if (siluetName == ("silhouette_paperclip"))
		{
			
			GameObject.Find("ActionManager").GetComponent<Actions>().OnOpenLibrary();
			
		}
		if (siluetName == ("silhouette_winch"))
		{
			GameObject.Find("ActionManager").GetComponent<Actions>().OnSetWinch();
		}
		if (siluetName == ("silhouette_punchcard"))
		{
			GameObject.Find("ActionManager").GetComponent<Actions>().OnSetPunchcard();
		}
		// Dagger, pistol and golden cup all lead to the same OnOpenBunkerDoor call.
		if (siluetName == ("silhouette_dagger"))
		{
			GameObject.Find("ActionManager").GetComponent<Actions>().OnOpenBunkerDoor();
		}
		if (siluetName == ("silhouette_pistol"))
		{
			GameObject.Find("ActionManager").GetComponent<Actions>().OnOpenBunkerDoor();
		}
		if (siluetName == ("silhouette_golden_cup"))
		{
			GameObject.Find("ActionManager").GetComponent<Actions>().OnOpenBunkerDoor();
		}
	}

	/// <summary>
	/// The tractor can only be pushed after all four actions are recorded. Without them a
	/// "jackhammer" comment is shown and nothing else changes.
	/// </summary>
	void OnJackhammerStart()
	{
		if(TAMCXML.CheckAction("get_tire_cut") && TAMCXML.CheckAction("put_rope") && TAMCXML.CheckAction("get_smola") && TAMCXML.CheckAction("put_jackhammer"))
		{
			// The hotspot is switched off and the actions are recorded at once, so a second click
			// cannot start the sequence again while the coroutine runs.
			GameObject.Find("hotspot_jackhammer_use").GetComponent<Collider>().enabled = false;
			TAMCXML.SetAction("tractor_pushed");
			TAMCXML.SetAction("hotspot_jackhammer");
			GameObject.Find("traktor_balvan_anim").GetComponent<Renderer>().enabled = true;

			// Paired with the "enable menu button" at the end of OnPutJackHammerAfter, so the menu
			// stays blocked for the whole sequence.
			Messenger.Broadcast("disable menu button");

			StartCoroutine(OnPutJackHammerAfter());

		}
		else
			GameObject.Find("SceneManager").GetComponent<CommentManager>().DisplayComment("jackhammer", 4);
	}

	/// <summary>
	/// Plays the jackhammer and tractor sequence. Timing: 0.3 s to start the jackhammer, then 1 s
	/// to swap the sprites and drop the tractor. With the tire fixed, add a 4 s map reveal. The
	/// last 3 s lead to cleanup, so the total is 4.3 s, or 8.3 s with the reveal.
	/// </summary>
	IEnumerator OnPutJackHammerAfter()
	{
		// An empty object tagged "cantgo" exists while the sequence runs and is destroyed, found
		// by its name, at the end. The name and the Find call must stay the same.
		GameObject cantgo = new GameObject();
		cantgo.name = "cantgoTractor";
		cantgo.tag = "cantgo";
		Messenger<string, int>.Broadcast("objective", "objectives_dialog_solved", 8);
		yield return new WaitForSeconds(0.3f);
		GameObject.Find("jackhammer_anim").GetComponent<tk2dSpriteAnimator>().Play("jackhammer");
		Messenger.Broadcast("jackhammer start sfx");
		yield return new WaitForSeconds(1f);
		GameObject.Find("sprite_block_normal").GetComponent<Renderer>().enabled = false;
		GameObject.Find("sprite_block_broken").GetComponent<Renderer>().enabled = true;
		GameObject.Find("sprite_rope").GetComponent<Renderer>().enabled = false;
		GameObject.Find("traktor").GetComponent<Renderer>().enabled = false;
		GameObject.Find("traktor_balvan_anim").GetComponent<tk2dSpriteAnimator>().Play("traktor_balvan");
		Messenger.Broadcast("tractor fall sfx");
		// The reveal happens only if "put_tire_fixed" is recorded. It unlocks two map locations,
		// moves the particle to the university teleport's x and y while keeping its own z, and
		// opens the map after 4 s.
		if(TAMCXML.CheckAction("put_tire_fixed"))
		{
			Messenger<string>.Broadcast("unlock location", "university_main");
			Messenger<string>.Broadcast("unlock location", "drivein_main");
			GameObject.Find("map_discover_particle").transform.position = new Vector3(GameObject.Find("teleport_university").transform.position.x, GameObject.Find("teleport_university").transform.position.y, GameObject.Find("map_discover_particle").transform.position.z);
			GameObject.Find("map_discover_particle").GetComponent<ParticleSystem>().Play();
			yield return new WaitForSeconds(4f);
			Messenger.Broadcast("show map");
		}
		yield return new WaitForSeconds(3f);
		GameObject.Find("jackhammer_anim").GetComponent<tk2dSpriteAnimator>().Stop();

		Messenger.Broadcast("enable menu button");

		Destroy(GameObject.Find("cantgoTractor"));
	}

	void OnGetRope()
	{
		TAMCXML.SetAction("get_rope");
	}

	/// <summary>
	/// Runs the chapter title for the scene that is loaded now; scenes not listed get nothing. Only
	/// drivein_main blocks the menu and starts the follow-up coroutine.
	/// </summary>
	public void OnShowChapter()
	{
		if(Application.loadedLevelName == "drivein_main")
		{
			Messenger.Broadcast("disable menu button", MessengerMode.DONT_REQUIRE_LISTENER);
			GameObject chapterName = Instantiate(Resources.Load("drivein_chapter_name")) as GameObject;
			chapterName.name = "drivein_chapter_name";
			// The coroutine is started by its name as a string, so renaming OnPostShowChapter
			// would break this with no compile error.
			StartCoroutine("OnPostShowChapter");
		}
		if(Application.loadedLevelName == "gas_station_main")
		{
			GameObject chapterName = Instantiate(Resources.Load("gasstation_chapter_name")) as GameObject;
			chapterName.name = "gasstation_chapter_name";
		}
		if(Application.loadedLevelName == "university_main")
		{
			GameObject chapterName = Instantiate(Resources.Load("university_chapter_name")) as GameObject;
			chapterName.name = "university_chapter_name";
		}
		if(Application.loadedLevelName == "houses_main")
		{
			GameObject chapterName = Instantiate(Resources.Load("houses_chapter_name")) as GameObject;
			chapterName.name = "houses_chapter_name";
		}
		if(Application.loadedLevelName == "swamp_main")
		{
			GameObject chapterName = Instantiate(Resources.Load("swamp_chapter_name")) as GameObject;
			chapterName.name = "swamp_chapter_name";
		}
		if(Application.loadedLevelName == "hatch_main")
		{
			GameObject chapterName = Instantiate(Resources.Load("hatch_chapter_name")) as GameObject;
			chapterName.name = "hatch_chapter_name";
		}
		// This chapter also marks its own scene as available on the map.
		if(Application.loadedLevelName == "houses_basement_ce")
		{
			GameObject chapterName = Instantiate(Resources.Load("ce_chapter_name")) as GameObject;
			chapterName.name = "ce_chapter_name";
			TAMCXML.SetSceneAvailable("houses_basement_ce");
		}
	}

	/// <summary>
	/// Waits 4 s for the title, then either opens the tutorial or, at any difficulty other than 0,
	/// skips it. In both cases it then shows the glowing tablet, adds objective 1 and releases the
	/// menu blocked in OnShowChapter.
	/// </summary>
	IEnumerator OnPostShowChapter()
	{
		yield return new WaitForSeconds(4f);
		if(GameManager.playerDifficulty == 0)
			GameObject.Find("HUD_root").GetComponentInChildren<HUDManager>().TutorialDialogOpen();
		else
		{
			// Records tutorial1 through tutorial13, which is 13 actions. OnLevelWasLoaded then
			// sees "tutorial1" on later visits and quiets the tablet.
			for(int i = 1; i <= 13; i++)
			{
				TAMCXML.SetAction("tutorial" + i);
			}
			GameObject.Find("tutorial_blocker").GetComponent<Collider>().enabled = false;
		}
		GameObject.Find("tablet_glow").GetComponent<Renderer>().enabled = true;
		GameObject.Find("tablet_glow").GetComponent<Collider>().enabled = true;
		GameObject.Find("tablet_glow").GetComponent<AudioSource>().Play();
		GameObject.Find("DialogManager").GetComponent<Collider>().enabled = false;

		Messenger<string, int>.Broadcast("objective", "objectives_dialog_add", 1);

		Messenger.Broadcast("enable menu button");
	}

	/// <summary>
	/// Loads the named scene after a 2 s wait, started by name through "Pause". The string must
	/// match a scene in the build.
	/// </summary>
	public void LoadCutSequence(string cutSequence)
	{
		StartCoroutine("Pause", cutSequence);
	}

	public void OnPuzzleSolved()
	{
		Messenger.Broadcast("solved sfx");
	}
	IEnumerator Pause(string cutSequence)
	{
		yield return new WaitForSeconds(2f);
		Application.LoadLevel(cutSequence);
	}

	/// <summary>
	/// Unity calls this after each scene load. The order is: save the position, add objectives for
	/// gameplay scenes, run the per-scene objectives, restore scene state from recorded actions,
	/// then fade in.
	/// </summary>
	void OnLevelWasLoaded()
	{
		Messenger.Broadcast("save position");

		// Menu-type scenes are left out, so objectives are only filled in for gameplay scenes.
		if(Application.loadedLevelName != "splash" && Application.loadedLevelName != "main_menu" && Application.loadedLevelName != "credits" && Application.loadedLevelName != "extras")
		{
			Messenger.Broadcast("objective populate");
		}
		CheckObjectives();

		// Each block below tests the scene name together with recorded actions, so a revisited
		// scene shows what was already done. These run on every load, not only the first.
		if(Application.loadedLevelName == "drivein_main" && TAMCXML.CheckAction("tutorial1"))
		{
			GameObject.Find("tablet_glow").transform.GetComponent<Collider>().enabled = false;
			GameObject.Find("tablet_glow").GetComponent<AudioSource>().Stop();
		}

		if(Application.loadedLevelName == "gas_station_main" && TAMCXML.CheckAction("cut_cables"))
		{
			GameObject.Find("semafor").SetActive(false);
		}

		//show the fell tractor
		if(Application.loadedLevelName == "gas_station_bridge" && TAMCXML.CheckAction("tractor_pushed"))
		{
			GameObject.Find("traktor").SetActive(false);
			GameObject.Find("traktor_fell").GetComponent<Renderer>().enabled = true;
		}

		// Only between using the winding key and solving the gesture does circle_screen1 carry the
		// tag "hintableobject".
		if(Application.loadedLevelName == "university_main" && TAMCXML.CheckAction("use_winding_key") && !TAMCXML.CheckAction("solve_gesture"))
		{
			GameObject.Find("circle_screen1").tag = "hintableobject";
		}
		//after leaving brushes room the door start humming
		if(Application.loadedLevelName == "university_inside_generator_room" && TAMCXML.CheckAction("put_brushes"))
		{
			GameObject.Find("turbine_door_open").GetComponent<SFXObject>().enabled = true;
		}

		// On every entry to the cellar, objective 20 is marked solved. Objective 27 is added once
		// the video action is recorded.
		if(Application.loadedLevelName == "mansion_cellar_main")
		{
			if(TAMCXML.CheckAction("solve_wine_puzzle") && GameObject.Find("secret_door_opened_sprite") != null)
			{
				GameObject.Find("secret_door_opened_sprite").GetComponent<Renderer>().enabled = true;
			}
			if(TAMCXML.CheckAction("video_gab_captured_seen"))
			{
				Messenger<string, int>.Broadcast("objective", "objectives_dialog_add", 27);
			}
			Messenger<string, int>.Broadcast("objective", "objectives_dialog_solved", 20);

			// The ear-protection sequence plays on each entry until "give_gab_corks" is recorded.
			if(!TAMCXML.CheckAction("give_gab_corks"))
			{
				StartCoroutine(ProtectEars());
			}

		}


		if(Application.loadedLevelName == "swamp_shore" && TAMCXML.CheckAction("silhouette_winch"))
		{
			GameObject.Find("raft_close_winch").GetComponent<Renderer>().enabled = true;
			Destroy(GameObject.Find("raft_anim"));
		}

		if(Application.loadedLevelName == "houses_main" && TAMCXML.CheckAction("open_basement") && GameObject.Find("basement_door_anim") != null)
		{
			Destroy(GameObject.Find("basement_door_anim"));
		}

		if(Application.loadedLevelName == "houses_living_room" && TAMCXML.CheckAction("eat_wooden_door") && GameObject.Find("door_holder") != null)
		{
			Destroy(GameObject.Find("door_holder"));
		}
		if(Application.loadedLevelName == "houses_bunker_entrance")
		{
			if(TAMCXML.CheckAction("open_bunker_lid") && GameObject.Find("gate01_holder") != null)
			{
				Destroy(GameObject.Find("gate01_holder"));
			}
			
			if(TAMCXML.CheckAction("open_bunker_door") && GameObject.Find("gate02_holder") != null)
			{
				Destroy(GameObject.Find("gate02_holder"));
			}
		}

		// Tutorial 11 is shown again on each visit until "tutorial11" is recorded.
		if(Application.loadedLevelName == "drivein_airstream_boxes_sho" && !(TAMCXML.CheckAction("tutorial11")))
		{
			Messenger<int>.Broadcast("show tutorial", 11);
		}


		// The fade object is created at z -5, in front of the scene, and fades in after every load
		// except the main menu.
		if(Application.loadedLevelName != "main_menu")
		{
			Messenger.Broadcast("footsteps sfx");
			GameObject fade = Instantiate(Resources.Load("GUI/fade_in_black"), new Vector3(0,0,-5), Quaternion.identity) as GameObject;
			fade.name = "fade_in_black";
			fade.GetComponent<CrossFade>().FadeIn();
		}
	}

	/// <summary>
	/// Timed dialogue at 0, 1, 3.5 and 5.5 s. It plays sounds, shows two comments and switches the
	/// talk animation back to idle, then adds objective 26 at the end.
	/// </summary>
	IEnumerator ProtectEars()
	{
		Messenger.Broadcast("speaker sound sfx");
		yield return new WaitForSeconds(1f);
		Messenger.Broadcast("gab sound stronger sfx");
		GameObject.Find("SceneManager").GetComponent<CommentManager>().DisplayComment("sound_stronger", 2);
		GameObject.Find("gabriella_large_talk").GetComponent<tk2dSpriteAnimator>().Play("gab_talk_01");
		yield return new WaitForSeconds(2.5f);
		GameObject.Find("gabriella_large_talk").GetComponent<tk2dSpriteAnimator>().Play("gab_talk_idle");
		Messenger.Broadcast("nate protect ears sfx");
		GameObject.Find("SceneManager").GetComponent<CommentManager>().DisplayComment("protect_ears", 2);
		yield return new WaitForSeconds(2f);
		Messenger<string, int>.Broadcast("objective", "objectives_dialog_add", 26);
	}

	/// <summary>
	/// The menu button is blocked before the check. In the first-ride branch StartElevator releases
	/// it just before loading the next scene, and the comment branch releases it at once.
	/// </summary>
	void OnRideElevator()
	{
		Messenger.Broadcast("disable menu button");
		if(!TAMCXML.CheckAction("elevator_started"))
		{
			GameObject.Find("lift_button").GetComponent<Collider>().enabled = false;
			GameObject.Find("lift_button_sprite").GetComponent<Renderer>().enabled = true;
			GameObject.Find("lift_button_sprite").GetComponent<Renderer>().enabled = true;
			Messenger.Broadcast("elevator button sfx");
			this.StartCoroutine(StartElevator());
		}
		else
		{
			GameObject.Find("SceneManager").GetComponent<CommentManager>().DisplayComment("elevator", 2);
			Messenger.Broadcast("enable menu button");
		}
	}

	/// <summary>
	/// "elevator_started" is recorded at the very start, so a second press during the 1.5 s wait
	/// takes the comment branch in OnRideElevator.
	/// </summary>
	IEnumerator StartElevator()
	{
		TAMCXML.SetAction("elevator_started");
		GameObject.Find("lift_button").tag = "Untagged";

		yield return new WaitForSeconds(1.5f);

		Messenger<string>.Broadcast("unlock location", "mansion_cellar_main");

		// After the ride, every other main location is locked and mansion_cellar_main is current.
		// Location state and scene availability are both changed, and then the xml and map updates
		// are broadcast.
		TAMCXML.SaveLocationState("hatch_main", "locked");
		TAMCXML.SaveLocationState("mansion_cellar_main", "current");
		TAMCXML.SaveLocationState("swamp_main", "locked");
		TAMCXML.SaveLocationState("drivein_main", "locked");
		TAMCXML.SaveLocationState("gas_station_main", "locked");
		TAMCXML.SaveLocationState("university_main", "locked");
		TAMCXML.SaveLocationState("houses_main", "locked");
		TAMCXML.SaveLocationState("pathway_main", "locked");


		TAMCXML.SetSceneUnAvailable("hatch_main");
		TAMCXML.SetSceneAvailable("mansion_cellar_main");
		TAMCXML.SetSceneUnAvailable("swamp_main");
		TAMCXML.SetSceneUnAvailable("drivein_main");
		TAMCXML.SetSceneUnAvailable("gas_station_main");
		TAMCXML.SetSceneUnAvailable("university_main");
		TAMCXML.SetSceneUnAvailable("houses_main");
		TAMCXML.SetSceneUnAvailable("pathway_main");
		
		Messenger<string>.Broadcast("update xml states", "");
		Messenger<string>.Broadcast("update map", "");
		
		Messenger.Broadcast("enable menu button");
		
		Application.LoadLevel("video_mansion_intro");
	}

	/// <summary>
	/// Adds or solves objectives by id for the scene just loaded, and some of these depend on
	/// recorded actions. They fire on every visit, and several can fire for the same scene in the
	/// order written.
	/// </summary>
	void CheckObjectives()
	{
		if(Application.loadedLevelName == "drivein_woods")
		{
			Messenger<string, int>.Broadcast("objective", "objectives_dialog_add", 31);
		}
		if(Application.loadedLevelName == "gas_station_bridge")
		{
			Messenger<string, int>.Broadcast("objective", "objectives_dialog_add", 8);
		}
		if(Application.loadedLevelName == "gas_station_repair_machine_puzzle")
		{
			Messenger<string, int>.Broadcast("objective", "objectives_dialog_add", 9);
		}
		// Exactly one of these two phonebooth branches runs, chosen by "video_zoey_seen": with the
		// video seen, objective 5 is solved; without it, 5 is added.
		if(Application.loadedLevelName == "drivein_phonebooth" && (TAMCXML.CheckAction("video_zoey_seen")))
		{
			Messenger<string, int>.Broadcast("objective", "objectives_dialog_solved", 5);
		}
		if(Application.loadedLevelName == "drivein_phonebooth" && !(TAMCXML.CheckAction("video_zoey_seen")))
		{
			Messenger<string, int>.Broadcast("objective", "objectives_dialog_add", 5);
		}
		if(Application.loadedLevelName == "drivein_airstream_roof" )
		{
			Messenger<string, int>.Broadcast("objective", "objectives_dialog_add", 2);
		}
		if(Application.loadedLevelName == "university_inside_main_hall")
		{
			Messenger<string, int>.Broadcast("objective", "objectives_dialog_add", 11);
		}
		// In the right wing, objective 11 may be solved here and objective 13 is always added just
		// below.
		if(Application.loadedLevelName == "university_inside_right_wing" && (TAMCXML.CheckAction("video_zachary_seen")))
		{
			Messenger<string, int>.Broadcast("objective", "objectives_dialog_solved", 11);
		}
		if(Application.loadedLevelName == "university_inside_reading_room")
		{
			Messenger<string, int>.Broadcast("objective", "objectives_dialog_add", 12);
		}
		if(Application.loadedLevelName == "university_inside_right_wing")
		{
			Messenger<string, int>.Broadcast("objective", "objectives_dialog_add", 13);
		}
		if(Application.loadedLevelName == "houses_main")
		{
			Messenger<string, int>.Broadcast("objective", "objectives_dialog_add", 17);
		}
		// houses_gate can send up to three messages in order: solve 17 if "video_stacy_seen", add
		// 16, then add 21 if "tape_window" is recorded.
		if(Application.loadedLevelName == "houses_gate" && (TAMCXML.CheckAction("video_stacy_seen")))
		{
			Messenger<string, int>.Broadcast("objective", "objectives_dialog_solved", 17);
		}
		if(Application.loadedLevelName == "houses_gate" || Application.loadedLevelName == "houses_living_room")
		{
			Messenger<string, int>.Broadcast("objective", "objectives_dialog_add", 16);	
		}
		if(Application.loadedLevelName == "houses_gate" && (TAMCXML.CheckAction("tape_window")))
		{
			Messenger<string, int>.Broadcast("objective", "objectives_dialog_add", 21);
		}
		if(Application.loadedLevelName == "houses_basement_jukebox_puzzle")
		{
			Messenger<string, int>.Broadcast("objective", "objectives_dialog_add", 18);
		}
		if(Application.loadedLevelName == "pathway_main")
		{
			Messenger<string, int>.Broadcast("objective", "objectives_dialog_add", 19);
		}
		if(Application.loadedLevelName == "pathway_entrance" && (TAMCXML.CheckAction("video_jerry_seen")))
		{
			Messenger<string, int>.Broadcast("objective", "objectives_dialog_solved", 19);
		}
		if(Application.loadedLevelName == "pathway_arch")
		{
			Messenger<string, int>.Broadcast("objective", "objectives_dialog_add", 20);
		}
		if(Application.loadedLevelName == "swamp_cabin")
		{
			Messenger<string, int>.Broadcast("objective", "objectives_dialog_add", 22);
		}
		if(Application.loadedLevelName == "swamp_cabin_inside")
		{
			Messenger<string, int>.Broadcast("objective", "objectives_dialog_solved", 22);
		}
		if(Application.loadedLevelName == "swamp_ivy_wall")
		{
			Messenger<string, int>.Broadcast("objective", "objectives_dialog_add", 23);
		}
		// Entering mansion_hall always solves objective 27, the one the cellar adds; 28 is added
		// only once "video_lab_seen" is recorded.
		if(Application.loadedLevelName == "mansion_hall")
		{
			Messenger<string, int>.Broadcast("objective", "objectives_dialog_solved", 27);
			if(TAMCXML.CheckAction("video_lab_seen"))
			{
				Messenger<string, int>.Broadcast("objective", "objectives_dialog_add", 28);
			}
		}
		if(Application.loadedLevelName == "mansion_lab")
		{
			Messenger<string, int>.Broadcast("objective", "objectives_dialog_add", 29);
		}
		if(Application.loadedLevelName == "mansion_tower")
		{
			Messenger<string, int>.Broadcast("objective", "objectives_dialog_add", 30);
		}
	}
}
