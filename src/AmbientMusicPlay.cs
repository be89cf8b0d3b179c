/*
 * Plays an ambient clip chosen by scene name and keeps its volume tied to the saved GameSFXVolume
 * preference. Start reads or creates that preference and begins playback. ChooseMusic maps the
 * loaded scene's name onto one of the clip fields. OnLevelWasLoaded repeats that mapping after
 * each scene change and restarts playback only when the clip actually differs. An "update set sfx
 * volume" event re-reads the preference at any time.
 */
using UnityEngine;

public class AmbientMusicPlay : MonoBehaviour 
{
	/// <summary>
	/// Clips are assigned in the Inspector, and several scene groups share one clip: the gas
	/// station, bridge, shed and university_main scenes all use ambientGasStationOutside.
	/// </summary>
	public AudioClip ambientAirstream;
	public AudioClip ambientDrivein;
	public AudioClip ambientAirstreamComputer;

	public AudioClip ambientGasStationOutside;
	public AudioClip ambientGasStationInside;

	public AudioClip ambientUniversity;
	public AudioClip ambientUniversityGenerators;
	public AudioClip ambientUniversityServers;

	public AudioClip ambientHousesInside;
	public AudioClip ambientHousesOutside;

	public AudioClip ambientSwampOutside;
	public AudioClip ambientSwampInside;

	public AudioClip ambientHatchInside;
	public AudioClip ambientMansionOutside;
	public AudioClip ambientMansionInside;

	/// <summary>
	/// Assigned at volume 0 to menu, video and driving-action scenes, so the next normal scene
	/// always sees a different clip and restarts playback.
	/// </summary>
	public AudioClip ambientSilence;

	/// <summary>
	/// Holds the clip that was playing before the latest scene load, for comparison in
	/// OnLevelWasLoaded.
	/// </summary>
	public AudioClip tempClip;
	int randomMusic;


	/// <summary>
	/// Lets a settings change apply at once rather than on the next scene load.
	/// </summary>
	void OnEnable()
	{
		Messenger.AddListener("update set sfx volume", OnAmbientSFXVolumeUpdate);
	}

	void OnDisable()
	{
		Messenger.RemoveListener("update set sfx volume", OnAmbientSFXVolumeUpdate);
	}


	void Start()
	{
		// On first run this stores "1.00", full volume, so float.Parse below has a value to read.
		if (!TAMCXML.HasKey("GameSFXVolume"))
		{
			TAMCXML.SetPrefs("GameSFXVolume","1.00");
		}
		GetComponent<AudioSource>().volume = float.Parse(TAMCXML.GetPrefs("GameSFXVolume"));

		// ChooseMusic runs before Play so the first clip played already matches the starting
		// scene.
		ChooseMusic();
		
		GetComponent<AudioSource>().Play();
	}

	/// <summary>
	/// Every block is an independent if with no else. When a scene matches several blocks the last
	/// assignment wins, and a scene that matches none keeps the previous clip.
	/// </summary>
	void ChooseMusic()
	{
		// Volume is reapplied from the preference on every call, which undoes the volume 0 set for
		// silent scenes once the player reaches a normal scene.
		OnAmbientSFXVolumeUpdate();

		//AIRSTREAM LOCATION//
		if (Application.loadedLevelName == "drivein_carinside" || 
			Application.loadedLevelName == "drivein_main" || 
			Application.loadedLevelName == "drivein_trashcan_ho" || 
			Application.loadedLevelName == "drivein_airstream_roof" || 
			Application.loadedLevelName == "drivein_puzzle_cables")
		{
			// drivein_trashcan_ho is matched again by a later block that assigns the same clip, so
			// its result does not change.
			GetComponent<AudioSource>().clip = ambientDrivein;
		}	

		//AIRSTREAM COMPUTER//
		if (Application.loadedLevelName == "drivein_airstream_laptop_puzzle")
		{
			GetComponent<AudioSource>().clip = ambientAirstreamComputer;
		}	

		//AIRSTREAM INSIDE//
		if (Application.loadedLevelName == "drivein_airstream" || 
			Application.loadedLevelName == "drivein_airstream_desk" || 
			Application.loadedLevelName == "drivein_airstream_boxes_sho")
		{
			GetComponent<AudioSource>().clip = ambientAirstream;
		}

		//AIRSTREAM NATURE LOCATION//
		if (Application.loadedLevelName == "drivein_woods" || 
			Application.loadedLevelName == "drivein_space_puzzle" || 
			Application.loadedLevelName == "drivein_woods_tent")
		{
			// The woods and phone booth scenes reuse the drive-in clip rather than one of their
			// own.
			GetComponent<AudioSource>().clip = ambientDrivein;
		}	

		//AIRSTREAM PHONEBOOTH LOCATION//
		if (Application.loadedLevelName == "drivein_phonebooth" || 
			Application.loadedLevelName == "drivein_phonebooth_inside" || 
			Application.loadedLevelName == "drivein_phonebooth_puzzle")
		{
			GetComponent<AudioSource>().clip = ambientDrivein;
		}	
		
		
		//GAS STATION OUTSIDE CLIP//
		if (Application.loadedLevelName == "gas_station_main")
		{
			GetComponent<AudioSource>().clip = ambientGasStationOutside;
		}	
		
		//GAS PUMPS CLIP//
		if (Application.loadedLevelName == "gas_station_pumps")
		{
			GetComponent<AudioSource>().clip = ambientGasStationOutside;
		}	
		
		//GAS INSIDE CLIP//		
		if (Application.loadedLevelName == "gas_station_inside" || 
			Application.loadedLevelName == "gas_station_inside_cashregister" || 
			Application.loadedLevelName == "gas_station_inside_hotplate_puzzle")
		{
			GetComponent<AudioSource>().clip = ambientGasStationInside;
		}		
		
		//BRIDGE LOCATION//		
		if (Application.loadedLevelName == "gas_station_bridge" || 
			Application.loadedLevelName == "gas_station_bridge_pecaljka_puzzle")
		{
			GetComponent<AudioSource>().clip = ambientGasStationOutside;
		}		
		
		//SHED LOCATION//		
		if (Application.loadedLevelName == "gas_station_shed" || 
			Application.loadedLevelName == "gas_station_shed_sho" || 
			Application.loadedLevelName == "gas_station_repair_machine_puzzle")
		{
			GetComponent<AudioSource>().clip = ambientGasStationOutside;
		}		

		//UNIVERSITY OUTSIDE//		
		if (Application.loadedLevelName == "university_main")
		{
			// university_main uses the gas station outside clip. Only the interior university
			// scenes use the university clips.
			GetComponent<AudioSource>().clip = ambientGasStationOutside;
		}		

		//UNIVERSITY INSIDE MAIN HALL//
		if (Application.loadedLevelName == "university_inside_main_hall" || Application.loadedLevelName == "university_inside_scrabble_puzzle")
		{
			GetComponent<AudioSource>().clip = ambientUniversity;
		}

		//UNIVERSITY INSIDE LEFT WING//
		if (Application.loadedLevelName == "university_inside_left_wing" || 
			Application.loadedLevelName == "university_inside_deans_office_door_puzzle" || 
			Application.loadedLevelName == "university_inside_deans_office" || 
			Application.loadedLevelName == "university_inside_deans_shelf_sho" || 
			Application.loadedLevelName == "university_inside_deans_office_globe_puzzle")
		{
			GetComponent<AudioSource>().clip = ambientUniversity;
		}

		//UNIVERSITY INSIDE RIGHT WING//
		if (Application.loadedLevelName == "university_inside_right_wing" || 
			Application.loadedLevelName == "university_inside_university_arts_room" || 
			Application.loadedLevelName == "university_inside_university_arts_room_puzzle")
		{
			GetComponent<AudioSource>().clip = ambientUniversity;
		}

		//UNIVERSITY INSIDE LIBRARY HALL//
		if (Application.loadedLevelName == "university_inside_library_hall" || 
			Application.loadedLevelName == "university_inside_library")
		{
			GetComponent<AudioSource>().clip = ambientUniversity;
		}

		//UNIVERSITY INSIDE GENERAOR ROOM//
		if (Application.loadedLevelName == "university_inside_generator_room")
		{
			// The generator room and reading rooms override the general university clip with their
			// own.
			GetComponent<AudioSource>().clip = ambientUniversityGenerators;
		}
		
		//UNIVERSITY INSIDE READING ROOM//
		if (Application.loadedLevelName == "university_inside_reading_room" || Application.loadedLevelName == "university_inside_reading_room_computer_puzzle")
		{
			GetComponent<AudioSource>().clip = ambientUniversityServers;
		}
		
		//HOUSES MAIN GATE SECOND ACTION//
		if (Application.loadedLevelName == "houses_main" || 
			Application.loadedLevelName == "houses_gate" || 
			Application.loadedLevelName == "houses_gate_truck_puzzle")
		{
			GetComponent<AudioSource>().clip = ambientHousesOutside;
		}

	
		//HOUSES BASEMENT SECOND ACTION//
		if (Application.loadedLevelName == "houses_basement" || 
			Application.loadedLevelName == "houses_basement_jukebox_puzzle")
		{
			GetComponent<AudioSource>().clip = ambientHousesInside;
		}

		//HOUSES LIVING ROOM SECOND ACTION//
		if (Application.loadedLevelName == "houses_living_room" || 
			Application.loadedLevelName == "houses_living_room_tv_puzzle" || 
			Application.loadedLevelName == "houses_kitchen" || 
			Application.loadedLevelName == "houses_kitchen_sink_ho")
		{
			GetComponent<AudioSource>().clip = ambientHousesInside;
		}


		//HOUSES OUTSIDE SECOND ACTION//
		if (Application.loadedLevelName == "pathway_main" || Application.loadedLevelName == "pathway_arch" || Application.loadedLevelName == "pathway_gate_sho" || Application.loadedLevelName == "pathway_entrance")
		{
			// The pathway scenes are the only ones that use ambientMansionOutside.
			GetComponent<AudioSource>().clip = ambientMansionOutside;
		}

		
	
		//SWAMP OUTSIDE SECOND ACTION//
		if (Application.loadedLevelName == "swamp_main" || Application.loadedLevelName == "swamp_split_trail" || Application.loadedLevelName == "swamp_shore")
		{
			GetComponent<AudioSource>().clip = ambientSwampOutside;
		}

		//SWAMP OUTSIDE 2 SECOND ACTION//
		if (Application.loadedLevelName == "swamp_cabin" || Application.loadedLevelName == "swamp_slingshot_puzzle")
		{
			GetComponent<AudioSource>().clip = ambientSwampOutside;
		}

		//SWAMP OUTSIDE IVY SECOND ACTION//
		if (Application.loadedLevelName == "swamp_ivy_wall")
		{
			GetComponent<AudioSource>().clip = ambientSwampOutside;
		}

		//SWAMP INSIDE SECOND ACTION//
		if (Application.loadedLevelName == "swamp_cabin_inside" || 
			Application.loadedLevelName == "swamp_go_puzzle" || 
			Application.loadedLevelName == "swamp_cabin_fish_puzzle" || 
			Application.loadedLevelName == "swamp_cabin_rockingchair_sho")
		{
			GetComponent<AudioSource>().clip = ambientSwampInside;
		}

		
		//HATCH OUTSIDE SECOND ACTION//
		if (Application.loadedLevelName == "hatch_main" || Application.loadedLevelName == "hatch_door_puzzle")
		{
			// The hatch exterior shares the swamp outside clip.
			GetComponent<AudioSource>().clip = ambientSwampOutside;
		}

		//HATCH INSIDE SECOND ACTION//
		if (Application.loadedLevelName == "hatch_stairs" || 
			Application.loadedLevelName == "hatch_tunnel" || 
			Application.loadedLevelName == "hatch_control_room" || 
			Application.loadedLevelName == "hatch_fridge_sho")
		{
			// Hatch interiors, and also houses_bunker_inside, use ambientHatchInside.
			GetComponent<AudioSource>().clip = ambientHatchInside;
		}
		
		//HATCH INSIDE 2 SECOND ACTION//
		if (Application.loadedLevelName == "hatch_living_room" || Application.loadedLevelName == "hatch_arcade_puzzle")
		{
			GetComponent<AudioSource>().clip = ambientHatchInside;
		}

		//HATCH INSIDE 3 SECOND ACTION//
		if (Application.loadedLevelName =="hatch_elevator" || Application.loadedLevelName =="hatch_monitors")
		{
			GetComponent<AudioSource>().clip = ambientHatchInside;
		}

		
		//MANSION INSIDE SECOND ACTION//
		if (Application.loadedLevelName == "mansion_cellar_main" || 
			Application.loadedLevelName == "mansion_hall" || 
			Application.loadedLevelName == "mansion_lab" || 
			Application.loadedLevelName == "mansion_tower" || 
			Application.loadedLevelName == "mansion_casket_ho" || 
			Application.loadedLevelName == "mansion_mindhuntiing_puzzle")
		
		{
			GetComponent<AudioSource>().clip = ambientMansionInside;
		}



		//*******ENDING LOCATIONS********//
		//AIRSTREAM ENDING LOCATION//
		if (Application.loadedLevelName == "drivein_airstream_ce")
		{
			// Each scene name ending in _ce gets the same clip as the matching scene without that
			// suffix.
			GetComponent<AudioSource>().clip = ambientAirstream;
		}
		
		//HOUSES ENDING LOCATION//
		if (Application.loadedLevelName == "houses_basement_ce")
		{
			GetComponent<AudioSource>().clip = ambientHousesInside;
		}

		//HATCH ENDING LOCATION//
		if (Application.loadedLevelName == "hatch_control_room_ce")
		{
			GetComponent<AudioSource>().clip = ambientHatchInside;
		}
		
		//MANSION ENDING LOCATION//
		if (Application.loadedLevelName == "mansion_casket_ho_ce")
		{
			GetComponent<AudioSource>().clip = ambientMansionInside;
		}

		//HOMESINK ENDING LOCATION//
		if (Application.loadedLevelName == "houses_kitchen_sink_ho_ce")
		{
			GetComponent<AudioSource>().clip = ambientHousesInside;
		}	
		
		//TRASKCAN ENDING LOCATION//
		if (Application.loadedLevelName == "drivein_trashcan_ho")
		{
			GetComponent<AudioSource>().clip = ambientDrivein;
		}	

		//BUNKER OUTSIDE ENDING LOCATION//
		if (Application.loadedLevelName == "houses_bunker_entrance")
		{
			GetComponent<AudioSource>().clip = ambientHousesOutside;
		}		

		//BUNKER DOOR ENDING LOCATION//
		if (Application.loadedLevelName == "houses_door_puzzle")
		{
			GetComponent<AudioSource>().clip = ambientHousesInside;
		}	

		///BUNKER INSIDE ENDING LOCATION//
		if (Application.loadedLevelName == "houses_bunker_inside")
		{
			GetComponent<AudioSource>().clip = ambientHatchInside;
		}	
		
	

		
		//SILENT SCENES//
		if (Application.loadedLevelName == "main_menu" || 
			Application.loadedLevelName == "credits" || 
			Application.loadedLevelName == "extras" || 
			Application.loadedLevelName == "splash_survey" || 
			Application.loadedLevelName.Contains("video_") || 
			Application.loadedLevelName == "actionscene_blow_tire_drive")
		{
			// This block comes last, so it overrides any earlier match. Contains silences every
			// scene whose name includes video_. Setting volume 0 after the preference read at the
			// top keeps these scenes quiet until the next ChooseMusic call.
			GetComponent<AudioSource>().volume = 0;
			GetComponent<AudioSource>().clip = ambientSilence;
		}

	}
	
	
	/// <summary>
	/// Unity calls this after each scene load while this object exists. Comparing the new clip with
	/// the saved one lets one area's ambience continue across its scenes without restarting. A
	/// change, such as gas_station_main to gas_station_inside, restarts playback with the new clip.
	/// </summary>
	void OnLevelWasLoaded()
	{
		// A null clip is never saved, so tempClip keeps the last clip that was set.
		if (GetComponent<AudioSource>().clip != null)
		{
			tempClip = GetComponent<AudioSource>().clip;
		}
		
		ChooseMusic();
		
		if (GetComponent<AudioSource>().clip != null)
		{
			if (GetComponent<AudioSource>().clip != tempClip)
			{
				GetComponent<AudioSource>().Play();
			}
		}
		

		// Menus, credits and extras stop playback outright, even though ChooseMusic has already
		// given them the silent clip at volume 0.
		if (Application.loadedLevelName == "main_menu" || Application.loadedLevelName == "credits" || Application.loadedLevelName == "extras")
		{
			GetComponent<AudioSource>().Stop();
		}
	}
	
	/// <summary>
	/// Also called at the top of ChooseMusic. It relies on the GameSFXVolume preference that Start
	/// creates when it is missing.
	/// </summary>
	void OnAmbientSFXVolumeUpdate()
	{
		gameObject.GetComponent<AudioSource>().volume = float.Parse(TAMCXML.GetPrefs("GameSFXVolume"));
	}
}
