/*
 * Acts as the one persistent controller that survives scene loads and reacts both to Messenger
 * events and to Unity callbacks. Each level load runs a fixed sequence: recount achievements from
 * saved action state, build the inventory bar from the save document's hud entries, and disable
 * finished zones. It then starts any first-visit chapter intro, tags hint targets and records the
 * level name. Saving goes through TAMCXML.SaveGameXML, with the file written by
 * FENBENEXUniIO.WSAXMLSave inside SavePosition. Quitting is cancelled at least once so the game can
 * save and decide whether leaving is allowed.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Linq;
public class GameManager : MonoBehaviour {
 /// <summary>
 /// Singleton handle set in Awake; OnLevelWasLoaded calls PopulateHud through it.
 /// </summary>
 public static GameManager current;

 public string filepath;
 public string playerName;
 public string tmpPosition;
 public GameObject tmpHUD;
 public GameObject[] slots;
 public string tmpName, tmpUnlocked;

 /// <summary>
 /// Static flag read on drivein_main load; it is cleared there the first time the intro runs, which
 /// also lets UpdateDrivePath run on later loads.
 /// </summary>
 public static bool firstTimePlay;
 /// <summary>
 /// Loaded from the save's difficulty element by ChangeDifficulty; a value of 2 is required for the
 /// achievement reported at the CE ending.
 /// </summary>
 public static int playerDifficulty;
 public enum difficulty { KID }

	/// <summary>
	/// Starts as "splash" and is overwritten at the very end of OnLevelWasLoaded, so inside that
	/// method it still names the previous level.
	/// </summary>
	public string lastLevelName;
	public string ceGameEdition;
 
	public bool gamePaused = false;

 /// <summary>
 /// Quit gate state: quitCondition decides whether the next OnApplicationQuit lets the game close,
 /// quitCounter counts quit attempts, and menuButtonEnabled caches the menu button's collider
 /// state.
 /// </summary>
 public bool quitCondition, menuButtonEnabled;
 public int quitCounter;

 public static bool noSoundShown;

	/// <summary>
	/// gamePaused stores the focus flag exactly as passed in. On non-mobile platforms a false flag
	/// (focus lost) creates a single pause screen and turns the custom cursor off, while a true
	/// flag removes the screen if one exists and takes the CustomCursor preference again.
	/// </summary>
	void OnApplicationFocus(bool focusStatus)
	{
  gamePaused = focusStatus;
  if (!Application.isMobilePlatform)
  {
   if (gamePaused == false && GameObject.Find("pause_screen")==null)
   {
    // The clone is renamed so the GameObject.Find("pause_screen") checks here find it; without the
    // rename they would miss the "(Clone)" name and stack duplicates.
    GameObject pauseCanvas = (GameObject)Instantiate(Resources.Load("pause_screen"));
    pauseCanvas.name = "pause_screen";
    CustomPointer.customCursorOn = false;
   }
  
   if (gamePaused == true && GameObject.Find("pause_screen")!=null)
   {
    Destroy(GameObject.Find("pause_screen"));
    CustomPointer.customCursorOn = System.Convert.ToBoolean(TAMCXML.GetPrefs("CustomCursor"));
   }
  }
	}
 
 /// <summary>
 /// OnEnable runs right after Awake even on a duplicate that Awake has queued for destruction,
 /// because Destroy takes effect at frame end. That duplicate's listeners are removed again by
 /// OnDisable.
 /// </summary>
 void OnEnable()
 {
  Messenger.AddListener("save game", SaveGame);
  Messenger.AddListener("changed difficulty", ChangeDifficulty);
  Messenger.AddListener("load mmenu", OnLoadMMenu);
  Messenger.AddListener("save position", SavePosition);
 }

 /// <summary>
 /// Must mirror OnEnable exactly so Messenger never calls into a destroyed instance.
 /// </summary>
 void OnDisable()
 {
  Messenger.RemoveListener("save game", SaveGame);
  Messenger.RemoveListener("changed difficulty", ChangeDifficulty);
  Messenger.RemoveListener("load mmenu", OnLoadMMenu);
  Messenger.RemoveListener("save position", SavePosition);
 }

 /// <summary>
 /// Recounts progress from the saved state on every call rather than tracking increments, so it can
 /// be called repeatedly; both parameters are ignored. Each tier fires only on an exact count. With
 /// 10 puzzles counted, only achievement "2" is set, and a count of 4 sets no puzzle tier at all.
 /// </summary>
 public void Achievements(string achName, int achValu)
 {
  int shoCount = 0;

  // shoCount counts the six sho scenes whose ach_ key returns "|||" from SetGetAchSHP and whose matching
  // action is recorded.
  if (TAMCXML.SetGetAchSHP("ach_drivein_airstream_boxes_sho", "", "") == "|||" && TAMCXML.CheckAction("drivein_airstream_boxes_sho")) shoCount++;
  if (TAMCXML.SetGetAchSHP("ach_gas_station_shed_sho", "", "") == "|||" && TAMCXML.CheckAction("gas_station_shed_sho")) shoCount++;
  if (TAMCXML.SetGetAchSHP("ach_university_inside_deans_shelf_sho", "", "") == "|||" && TAMCXML.CheckAction("university_inside_deans_shelf_sho")) shoCount++;
  if (TAMCXML.SetGetAchSHP("ach_pathway_gate_sho", "", "") == "|||" && TAMCXML.CheckAction("pathway_gate_sho")) shoCount++;
  if (TAMCXML.SetGetAchSHP("ach_swamp_cabin_rockingchair_sho", "", "") == "|||" && TAMCXML.CheckAction("swamp_cabin_rockingchair_sho")) shoCount++;
  if (TAMCXML.SetGetAchSHP("ach_hatch_fridge_sho", "", "") == "|||" && TAMCXML.CheckAction("hatch_fridge_sho")) shoCount++;

  int hoCount = 0;

  // hoCount counts the three ho scenes by the same "|||" test, paired with the pickup action of each
  // scene's item.
  if (TAMCXML.SetGetAchSHP("ach_drivein_trashcan_ho", "", "") == "|||" && TAMCXML.CheckAction("bottle_picked")) hoCount++;
  if (TAMCXML.SetGetAchSHP("ach_houses_kitchen_sink_ho", "", "") == "|||" && TAMCXML.CheckAction("record1_picked")) hoCount++;
  if (TAMCXML.SetGetAchSHP("ach_mansion_casket_ho", "", "") == "|||" && TAMCXML.CheckAction("wine_bottle_picked")) hoCount++;

  int puzzleCount = 0;

  // puzzleCount counts twenty puzzles; an entry counts only when both the ach_ key check and the solve
  // action are true.
  if (TAMCXML.SetGetAchSHP("ach_drivein_airstream_laptop_puzzle", "", "") == "|||" && TAMCXML.CheckAction("computer_fix_puzzle")) puzzleCount++;
  if (TAMCXML.SetGetAchSHP("ach_drivein_puzzle_cables", "", "") == "|||" && TAMCXML.CheckAction("cables_puzzle")) puzzleCount++;
  if (TAMCXML.SetGetAchSHP("ach_drivein_phonebooth_puzzle", "", "") == "|||" && TAMCXML.CheckAction("phonebooth_puzzle")) puzzleCount++;
  if (TAMCXML.SetGetAchSHP("ach_drivein_space_puzzle", "", "") == "|||" && TAMCXML.CheckAction("solve_space_puzzle")) puzzleCount++;
  if (TAMCXML.SetGetAchSHP("ach_gas_station_inside_hotplate_puzzle", "", "") == "|||" && TAMCXML.CheckAction("use_scoop")) puzzleCount++;
  if (TAMCXML.SetGetAchSHP("ach_gas_station_repair_machine_puzzle", "", "") == "|||" && TAMCXML.CheckAction("tire_repair_puzzle")) puzzleCount++;
  if (TAMCXML.SetGetAchSHP("ach_gas_station_bridge_pecaljka_puzzle", "", "") == "|||" && TAMCXML.CheckAction("pecaljka_puzzle")) puzzleCount++;
  if (TAMCXML.SetGetAchSHP("ach_university_inside_scrabble_puzzle", "", "") == "|||" && TAMCXML.CheckAction("scrabble_puzzle")) puzzleCount++;
  if (TAMCXML.SetGetAchSHP("ach_university_inside_deans_office_door_puzzle", "", "") == "|||" && TAMCXML.CheckAction("deans_puzzle")) puzzleCount++;
  if (TAMCXML.SetGetAchSHP("ach_university_inside_deans_office_globe_puzzle", "", "") == "|||" && TAMCXML.CheckAction("globe_puzzle_solved")) puzzleCount++;
  if (TAMCXML.SetGetAchSHP("ach_university_inside_reading_room_computer_puzzle", "", "") == "|||" && TAMCXML.CheckAction("find_article_puzzle")) puzzleCount++;
  if (TAMCXML.SetGetAchSHP("ach_university_inside_university_arts_room_puzzle", "", "") == "|||" && TAMCXML.CheckAction("theremin_solved_puzzle")) puzzleCount++;
  if (TAMCXML.SetGetAchSHP("ach_houses_living_room_tv_puzzle", "", "") == "|||" && TAMCXML.CheckAction("tv_puzzle")) puzzleCount++;
  if (TAMCXML.SetGetAchSHP("ach_houses_basement_jukebox_puzzle", "", "") == "|||" && TAMCXML.CheckAction("jukebox_puzzle")) puzzleCount++;
  if (TAMCXML.SetGetAchSHP("ach_swamp_cabin_fish_puzzle", "", "") == "|||" && TAMCXML.CheckAction("solve_fish_puzzle")) puzzleCount++;
  if (TAMCXML.SetGetAchSHP("ach_swamp_go_puzzle", "", "") == "|||" && TAMCXML.CheckAction("go_puzzle_solved")) puzzleCount++;
  if (TAMCXML.SetGetAchSHP("ach_swamp_slingshot_puzzle", "", "") == "|||" && TAMCXML.CheckAction("slingshot_puzzle_solved")) puzzleCount++;
  if (TAMCXML.SetGetAchSHP("ach_hatch_door_puzzle", "", "") == "|||" && TAMCXML.CheckAction("solve_hatch_door_puzzle")) puzzleCount++;
  if (TAMCXML.SetGetAchSHP("ach_hatch_arcade_puzzle", "", "") == "|||" && TAMCXML.CheckAction("solve_arcade_puzzle")) puzzleCount++;
  if (TAMCXML.SetGetAchSHP("ach_mansion_mindhunting_puzzle", "", "") == "|||" && TAMCXML.CheckAction("solve_mindhunting_machine_puzzle")) puzzleCount++;

  // Edition checks only choose the platform report. Only the iOS edition string reports through
  // Social, and TAMCXML.SetAchievement runs for every edition.
  if (puzzleCount == 20)
	 {
	 	 if (TAMCXML.gameEdition == "Steam Edition")
	 	 {}
	 	 else if (TAMCXML.gameEdition == "Amazon Edition")
	 	 {}
	 	 else if (TAMCXML.gameEdition == "iOS Edition")
	 	 {
    // Unity's Social.ReportProgress takes percent progress, so 100 marks the achievement complete;
    // the result goes to AchievementUnlocked.
    Social.ReportProgress("ACH_PROFESSIONAL_PUZZLORD", 100, AchievementUnlocked);
	 	 }
    
   TAMCXML.SetAchievement("3");
  }
    
  if (puzzleCount == 10)
  {
   
   if (TAMCXML.gameEdition == "Steam Edition")
   {}
   else if (TAMCXML.gameEdition == "Amazon Edition")
   {}
   else if (TAMCXML.gameEdition == "iOS Edition")
   {
    Social.ReportProgress("ACH_ADVANCED_PUZZLORD", 100, AchievementUnlocked);
   }
    
   TAMCXML.SetAchievement("2");
   
  }


  if (puzzleCount == 3)
  {
   
   if (TAMCXML.gameEdition == "Steam Edition")
   {}
   else if (TAMCXML.gameEdition == "Amazon Edition")
   {}
   else if (TAMCXML.gameEdition == "iOS Edition")
   {
    Social.ReportProgress("ACH_BEGINNER_PUZZLORD", 100, AchievementUnlocked);
   }
    
   TAMCXML.SetAchievement("1");
   
  }

  if (hoCount == 3)
  {
   if (TAMCXML.gameEdition == "Steam Edition")
   {}
   else if (TAMCXML.gameEdition == "Amazon Edition")
   {}
   else if (TAMCXML.gameEdition == "iOS Edition")
   {
    Social.ReportProgress("ACH_SENIOR_SPECTACULUS", 100, AchievementUnlocked);
   }
    
   TAMCXML.SetAchievement("5");
  }

  if (hoCount == 1)
  {
   if (TAMCXML.gameEdition == "Steam Edition")
   {}
   else if (TAMCXML.gameEdition == "Amazon Edition")
   {}
   else if (TAMCXML.gameEdition == "iOS Edition")
   {
    Social.ReportProgress("ACH_JUNIOR_SPECTACULUS", 100, AchievementUnlocked);
   }
    
   TAMCXML.SetAchievement("4");
    
  }

		if (shoCount == 6)
		{
   
   if (TAMCXML.gameEdition == "Steam Edition")
   {}
			else if (TAMCXML.gameEdition == "Amazon Edition")
			{}
			else if (TAMCXML.gameEdition == "iOS Edition")
			{
     Social.ReportProgress("ACH_PROFESSIONAL_SHAPESTEIN", 100, AchievementUnlocked);
    }
    
   TAMCXML.SetAchievement("8");
    

		}
		
		if (shoCount == 3)
		{
   if (TAMCXML.gameEdition == "Steam Edition")
   {}
			else if (TAMCXML.gameEdition == "Amazon Edition")
			{}
			else if (TAMCXML.gameEdition == "iOS Edition")
			{
				Social.ReportProgress ("ACH_ADVANCED_SHAPESTEIN", 100, AchievementUnlocked);  
			} 
    
   TAMCXML.SetAchievement("7");
    
		}
			
		if (shoCount == 1)
		{
   
   if (TAMCXML.gameEdition == "Steam Edition")
   {}
   else if (TAMCXML.gameEdition == "Amazon Edition")
			{}
   else if (TAMCXML.gameEdition == "iOS Edition")
   {
    Social.ReportProgress("ACH_BEGINNER_SHAPESTEIN", 100, AchievementUnlocked);
				}
     
    TAMCXML.SetAchievement("6");
		}
   
   int fastShoCount = 0;
   
   // fastShoCount counts the same six sho scenes, this time requiring the value SetGetShoTimers returns for
   // the key to be below 60 along with the completed action. A scene returning 75 does not count
   // even when finished.
   if (TAMCXML.SetGetShoTimers ("ach_drivein_airstream_boxes_sho", "0")<60 && TAMCXML.CheckAction ("drivein_airstream_boxes_sho")) fastShoCount++;
   if (TAMCXML.SetGetShoTimers ("ach_gas_station_shed_sho", "0")<60 && TAMCXML.CheckAction ("gas_station_shed_sho")) fastShoCount++;
   if (TAMCXML.SetGetShoTimers ("ach_university_inside_deans_shelf_sho", "0")<60 && TAMCXML.CheckAction ("university_inside_deans_shelf_sho")) fastShoCount++;
   if (TAMCXML.SetGetShoTimers ("ach_pathway_gate_sho", "0")<60 && TAMCXML.CheckAction ("pathway_gate_sho")) fastShoCount++;
   if (TAMCXML.SetGetShoTimers ("ach_swamp_cabin_rockingchair_sho", "0")<60 && TAMCXML.CheckAction ("swamp_cabin_rockingchair_sho")) fastShoCount++;
   if (TAMCXML.SetGetShoTimers ("ach_hatch_fridge_sho", "0")<60 && TAMCXML.CheckAction ("hatch_fridge_sho")) fastShoCount++;
   
   if (fastShoCount == 6)
   {
		 if (TAMCXML.gameEdition == "Steam Edition")
		 {}
			else if (TAMCXML.gameEdition == "Amazon Edition")
			{}
			else if (TAMCXML.gameEdition == "iOS Edition")
			{
     Social.ReportProgress ("ACH_SHAPE_VAMPIRE", 100, AchievementUnlocked);  
				} 
    
    TAMCXML.SetAchievement("11"); 
    

   }
   
   if (fastShoCount == 3)
   {
    
    if (TAMCXML.gameEdition == "Steam Edition")
				{}
				else if (TAMCXML.gameEdition == "Amazon Edition")
				{}
				else if (TAMCXML.gameEdition == "iOS Edition")
				{
     Social.ReportProgress ("ACH_SHAPE_DEMON", 100, AchievementUnlocked);  
				} 
    
    TAMCXML.SetAchievement("10");  
    

   }

   if (fastShoCount == 1)
   {
    
    if (TAMCXML.gameEdition == "Steam Edition")
				{}
				else if (TAMCXML.gameEdition == "Amazon Edition")
				{		}
				else if (TAMCXML.gameEdition == "iOS Edition")
				{
     Social.ReportProgress ("ACH_SHAPE_GHOST", 100, AchievementUnlocked);  
				} 
    
    TAMCXML.SetAchievement("9"); 
    

   }



		// Depends on both the static difficulty and the current level, so it can only fire when
		// Achievements runs during the video_ce_ending load.
		if (playerDifficulty == 2 && Application.loadedLevelName == "video_ce_ending")
		{
   
   if (TAMCXML.gameEdition == "Steam Edition")
   {}
			else if (TAMCXML.gameEdition == "Amazon Edition")
			{}
			else if (TAMCXML.gameEdition == "iOS Edition")
			{
     Social.ReportProgress("ACH_MASTER_MINDHUNTER", 100, AchievementUnlocked);
			}
    
   TAMCXML.SetAchievement("12");

		}		
 }
 
 /// <summary>
 /// Callback for every ReportProgress call here; it logs one fixed message whatever the success
 /// flag holds.
 /// </summary>
 public void AchievementUnlocked(bool success)
 {
  Debug.Log("Achievement uspeo");
 }

 /// <summary>
 /// Re-reads difficulty from the save document rather than receiving it in the event, then
 /// broadcasts so listeners read the updated static.
 /// </summary>
 void ChangeDifficulty()
 {
  XDocument playerInfo = TAMCXML.SaveGameXML();
  // Convert.ToInt16 throws FormatException if the element text is not a number, and then the
  // follow-up broadcast never happens.
  playerDifficulty = System.Convert.ToInt16(playerInfo.Root.Element("difficulty").Value);
  Messenger.Broadcast("changed player difficulty");
 }

 /// <summary>
 /// The edition is copied before the singleton check, so even a duplicate that is about to be
 /// destroyed sets its fields.
 /// </summary>
 void Awake()
 {
		ceGameEdition = TAMCXML.gameEdition;
		lastLevelName = "splash";
		
  // Keeps the first instance across scene loads and destroys any later copy, for example one
  // placed in a scene that is loaded again.
  if(current !=null && current != this)
  {
   Destroy(gameObject);
  }
  else
  {
   DontDestroyOnLoad(gameObject);
   current = this;
  }
  
  quitCondition = false;
  quitCounter = 0;
 }

	void Start()
	{
	 // Applies the saved fullscreen preference once at startup; any value other than "1",
	 // including a missing one, gives windowed mode.
	 if (TAMCXML.GetPrefs("FullscreenOn")=="1")
	 {
	 	Screen.fullScreen = true;
	 }else{
	 	Screen.fullScreen = false;
	 }
	}
	 
 /// <summary>
 /// Writes the current level into location/position and then writes the whole save document to
 /// TAMCXML.filepath. This is the only file write in the class.
 /// </summary>
 public void SavePosition()
 {
  // Menu, credits, extras and nag screens are never stored, so loading a save resumes in a
  // playable scene.
  if (Application.loadedLevelName != "main_menu" && Application.loadedLevelName != "credits" && Application.loadedLevelName != "extras" && Application.loadedLevelName !="nag_screen")
  {
   XDocument playerInfo = TAMCXML.SaveGameXML();
   playerInfo.Root.Element("location").Element("position").Value = Application.loadedLevelName;
   FENBENEXUniIO.WSAXMLSave(playerInfo, TAMCXML.filepath);
  }
 }
 
 /// <summary>
 /// Copies InventoryManager slots 1 to 20 into hud/pos1 to pos20 of the document returned by
 /// SaveGameXML. Index 0 is never read. A null slot leaves the existing posN text unchanged. An
 /// InventoryManager object must be in the scene, or Find returns null and the call throws.
 /// </summary>
 public void SaveGame()
 {
  XDocument playerInfo = TAMCXML.SaveGameXML();
if (GameObject.Find ("InventoryManager").GetComponent<InventoryManager> ().slotContent [1] != null) {
			playerInfo.Root.Element ("hud").Element ("pos1").Value = GameObject.Find ("InventoryManager").GetComponent<InventoryManager> ().slotContent [1];
		}
		if (GameObject.Find ("InventoryManager").GetComponent<InventoryManager> ().slotContent [2] != null) {
			playerInfo.Root.Element ("hud").Element ("pos2").Value = GameObject.Find ("InventoryManager").GetComponent<InventoryManager> ().slotContent [2];
		}
		if (GameObject.Find("InventoryManager").GetComponent<InventoryManager>().slotContent[3] != null)
		{
		playerInfo.Root.Element("hud").Element("pos3").Value=GameObject.Find("InventoryManager").GetComponent<InventoryManager>().slotContent[3];
		}
      if (GameObject.Find("InventoryManager").GetComponent<InventoryManager>().slotContent[4] != null)
		{ 
		playerInfo.Root.Element("hud").Element("pos4").Value=GameObject.Find("InventoryManager").GetComponent<InventoryManager>().slotContent[4];
		}
		if (GameObject.Find("InventoryManager").GetComponent<InventoryManager>().slotContent[5] != null)
		{
		playerInfo.Root.Element("hud").Element("pos5").Value=GameObject.Find("InventoryManager").GetComponent<InventoryManager>().slotContent[5];
		}
		if (GameObject.Find("InventoryManager").GetComponent<InventoryManager>().slotContent[6] != null)
		{
		playerInfo.Root.Element("hud").Element("pos6").Value=GameObject.Find("InventoryManager").GetComponent<InventoryManager>().slotContent[6];
		}
		if (GameObject.Find("InventoryManager").GetComponent<InventoryManager>().slotContent[7] != null)
		{
		playerInfo.Root.Element("hud").Element("pos7").Value=GameObject.Find("InventoryManager").GetComponent<InventoryManager>().slotContent[7];
		}
		if (GameObject.Find("InventoryManager").GetComponent<InventoryManager>().slotContent[8] != null)
		{
		playerInfo.Root.Element("hud").Element("pos8").Value=GameObject.Find("InventoryManager").GetComponent<InventoryManager>().slotContent[8];
		}
		if (GameObject.Find("InventoryManager").GetComponent<InventoryManager>().slotContent[9] != null)
		{
		playerInfo.Root.Element("hud").Element("pos9").Value=GameObject.Find("InventoryManager").GetComponent<InventoryManager>().slotContent[9];
		}
		if (GameObject.Find("InventoryManager").GetComponent<InventoryManager>().slotContent[10] != null)
		{
		playerInfo.Root.Element("hud").Element("pos10").Value=GameObject.Find("InventoryManager").GetComponent<InventoryManager>().slotContent[10];
		}
		if (GameObject.Find("InventoryManager").GetComponent<InventoryManager>().slotContent[11] != null)
		{
		playerInfo.Root.Element("hud").Element("pos11").Value=GameObject.Find("InventoryManager").GetComponent<InventoryManager>().slotContent[11];
		}
		if (GameObject.Find("InventoryManager").GetComponent<InventoryManager>().slotContent[12] != null)
		{
		playerInfo.Root.Element("hud").Element("pos12").Value=GameObject.Find("InventoryManager").GetComponent<InventoryManager>().slotContent[12];
		}
		if (GameObject.Find("InventoryManager").GetComponent<InventoryManager>().slotContent[13] != null)
		{
		playerInfo.Root.Element("hud").Element("pos13").Value=GameObject.Find("InventoryManager").GetComponent<InventoryManager>().slotContent[13];
		}
		if (GameObject.Find("InventoryManager").GetComponent<InventoryManager>().slotContent[14] != null)
		{
		playerInfo.Root.Element("hud").Element("pos14").Value=GameObject.Find("InventoryManager").GetComponent<InventoryManager>().slotContent[14];
		}
		if (GameObject.Find("InventoryManager").GetComponent<InventoryManager>().slotContent[15] != null)
		{
		playerInfo.Root.Element("hud").Element("pos15").Value=GameObject.Find("InventoryManager").GetComponent<InventoryManager>().slotContent[15];
		}
		if (GameObject.Find("InventoryManager").GetComponent<InventoryManager>().slotContent[16] != null)
		{
		playerInfo.Root.Element("hud").Element("pos16").Value=GameObject.Find("InventoryManager").GetComponent<InventoryManager>().slotContent[16];
		}
		if (GameObject.Find("InventoryManager").GetComponent<InventoryManager>().slotContent[17] != null)
		{
		playerInfo.Root.Element("hud").Element("pos17").Value=GameObject.Find("InventoryManager").GetComponent<InventoryManager>().slotContent[17];
		}
		if (GameObject.Find("InventoryManager").GetComponent<InventoryManager>().slotContent[18] != null)
		{
		playerInfo.Root.Element("hud").Element("pos18").Value=GameObject.Find("InventoryManager").GetComponent<InventoryManager>().slotContent[18];
		}
		if (GameObject.Find("InventoryManager").GetComponent<InventoryManager>().slotContent[19] != null)
		{
		playerInfo.Root.Element("hud").Element("pos19").Value=GameObject.Find("InventoryManager").GetComponent<InventoryManager>().slotContent[19];
		}
		if (GameObject.Find("InventoryManager").GetComponent<InventoryManager>().slotContent[20] != null)
		{
		playerInfo.Root.Element("hud").Element("pos20").Value=GameObject.Find("InventoryManager").GetComponent<InventoryManager>().slotContent[20];
		}
		
		// The file is written inside SavePosition, which fetches the document from SaveGameXML
		// again after these hud edits.
		SavePosition();
 }

 /// <summary>
 /// Rebuilds the inventory bar from the save: hud child position i maps to the slot whose
 /// slotNumber is i + 1. The element names are collected but the mapping uses only document order.
 /// </summary>
 public void PopulateHud()
 {
  // Cached in the slots field; the search only finds Slot-tagged objects already in the scene, so
  // HUD_root must be instantiated first.
  slots = GameObject.FindGameObjectsWithTag("Slot");
  var inventoryStuff = TAMCXML.SaveGameXML().Descendants("hud").Select(e => e);
  List<string> attributeName = new List<string>();
  List<string> attributeValue = new List<string>();
  foreach (XElement elems in inventoryStuff.Elements())
  {
   attributeName.Add(elems.Name.ToString());
   attributeValue.Add(elems.Value.ToString());
  }

  // Assumes at least 20 hud children. With fewer, indexing attributeValue throws
  // ArgumentOutOfRangeException.
  for (int i = 0; i < 20; i++)
  {
   // An empty posN means an empty slot, and no prefab is loaded for it.
   if (attributeValue[i].ToString() != "")
   {
    // The saved text must match a prefab under Resources/Items; for example "item_shank" loads
    // Items/item_shank.
    GameObject loadedItem = (GameObject)Instantiate(Resources.Load("Items/" + attributeValue[i].ToString()), transform.position, transform.rotation);
    foreach (GameObject slot in slots)
    {
     // Every matching slot gets the same object reparented, so with unique slot numbers the item
     // ends in exactly one slot.
     if (slot.GetComponent<Slot>().slotNumber == i + 1)
     {
      loadedItem.GetComponent<BoxCollider>().size = new Vector3(0.35f, 0.35f, 0.1f);
      loadedItem.GetComponent<BoxCollider>().center = new Vector3(0, 0, 0);
      loadedItem.transform.parent = slot.transform;
      loadedItem.transform.position = slot.transform.position;
      loadedItem.GetComponent<Item>().itemState = Item.State.Inventory;
      loadedItem.gameObject.name = attributeValue[i].ToString();
      loadedItem.gameObject.layer = 8;
      // The object name and the slot number passed to AddItem both come from the saved value, so
      // the name used here is the same text SaveGame reads back.
      GameObject.Find("InventoryManager").GetComponent<InventoryManager>().AddItem(attributeValue[i].ToString(), i + 1);
     }
    }
   }
   // Runs once per position, 20 times per rebuild, whether or not an item was placed.
   GameObject.Find("InventoryManager").GetComponent<InventoryManager>().CheckItemAvailable("");
  }
 }

	public void OnLoadMMenu()
	{
		Application.LoadLevel("main_menu");
	}

 /// <summary>
 /// The clone is named "Audio" so GameObject.Find("Audio") in OnLevelWasLoaded can locate and
 /// destroy it.
 /// </summary>
 void CreateAudioManager()
 {
  GameObject audioManager = (GameObject)Instantiate (Resources.Load ("Audio"));
  audioManager.name = "Audio";
 }

	/// <summary>
	/// Disables the collider of each hozone whose HOCall zone is finished, so it can no longer be
	/// clicked; the zzone array is fetched but not used.
	/// </summary>
	void CheckZZandHoCall()
	{
		GameObject[] zzones = GameObject.FindGameObjectsWithTag("zzone");
		GameObject[] hozones = GameObject.FindGameObjectsWithTag("hozone");

		foreach (GameObject hozone in hozones)
		{
			 string hoZoneName = "";
			 bool hoFinished = false;
			 hoZoneName = hozone.GetComponent<HOCall>().hoZoneName;
			
			 // An empty zone name is treated as finished and disables the collider without asking
			 // TAMCXML.CheckHO.
			 if (hoZoneName == "")
			 {
				hoFinished = true;
			 }else{
				hoFinished = TAMCXML.CheckHO(hoZoneName);
			 }
		
			 if (hoFinished)
			 hozone.transform.GetComponent<Collider>().enabled = false;
		}
	}

 /// <summary>
 /// Unity calls this after each scene load. The order matters: HUD first, then first-visit setup,
 /// then hint tags, with lastLevelName written last.
 /// </summary>
 void OnLevelWasLoaded()
 {
  // Skips splash, menu, credits and nag screens; extras is not excluded here, unlike in
  // SavePosition.
  if(Application.loadedLevelName != "splash" && Application.loadedLevelName != "main_menu" && Application.loadedLevelName != "credits" && Application.loadedLevelName !="nag_screen")
  {
   Achievements("w", 2);
   // Created before PopulateHud so the Slot-tagged objects it searches for exist.
   GameObject hudRoot = (GameObject)Instantiate (Resources.Load ("HUD_root"));
   hudRoot.name = "HUD_root";
   current.PopulateHud();
   CheckZZandHoCall();
  }
		// First play on drivein_main: blocks the scene with the tutorial blocker and shows the
		// chapter title after 3 seconds. The flag is then cleared both in memory and, through
		// SetActionFalse("firsttime"), in the saved state.
		if (Application.loadedLevelName == "drivein_main" && firstTimePlay == true)
		{
   Messenger.Broadcast("disable menu button", MessengerMode.DONT_REQUIRE_LISTENER);
   GameObject.Find("tutorial_blocker").GetComponent<Collider>().enabled = true;
			StartCoroutine(ChapterTitle(3));
			firstTimePlay = false;
   TAMCXML.SetActionFalse("firsttime");
		}
		// Because firstTimePlay has just been cleared, this check can also pass in the same load,
		// which turns the screen_blocker off when dialog01_seen is set and tutorial1 is not.
		if (Application.loadedLevelName=="drivein_main" && firstTimePlay==false && TAMCXML.CheckAction("tutorial1")==false && TAMCXML.CheckAction("dialog01_seen")==true)
		{
		 GameObject.Find("screen_blocker").GetComponent<Collider>().enabled = false;
		}


  // Only the first matching branch of this else-if chain runs. Each chapter branch records its
  // chapterN_started action, so the intro plays on the first visit only; a later gas_station_main
  // load takes the car-sprite branch instead.
  if (Application.loadedLevelName=="gas_station_main" && TAMCXML.CheckAction("chapter2_started")==true)
  {
   if (TAMCXML.CheckAction("put_tire_fixed")==false)
   {
    GameObject.Find("phantom_car_sprite_no_tire").GetComponent<Renderer>().enabled = true;
    GameObject.Find("phantom_car").GetComponent<Renderer>().enabled = false;
    GameObject.Find("dizalica").GetComponent<Renderer>().enabled = true;
   }

   // After put_tire_fixed, the fixed car sprite replaces the phantom car; before it, the sprites
   // EnterGasStation leaves are restored.
   if (TAMCXML.CheckAction("put_tire_fixed")==true)
   {
    GameObject.Find("phantom_car").GetComponent<Renderer>().enabled = false;
    GameObject.Find("phantom_car_sprite_fixed").GetComponent<Renderer>().enabled = true;
   }
  }else if (Application.loadedLevelName=="gas_station_main" && TAMCXML.CheckAction("chapter2_started")==false)
  {
   Messenger.Broadcast("disable menu button", MessengerMode.DONT_REQUIRE_LISTENER);
   StartCoroutine(ChapterTitle(3));
   StartCoroutine(BlockScreen(7));
   TAMCXML.SetAction("chapter2_started");
   GameObject.Find("phantom_car").GetComponent<Renderer>().enabled = true;
   GameObject.Find("phantom_car").GetComponent<Animation>().Play();
   StartCoroutine(EnterGasStation());
  }else if (Application.loadedLevelName=="university_main" && TAMCXML.CheckAction("chapter3_started")==false)
  {
   Messenger.Broadcast("disable menu button", MessengerMode.DONT_REQUIRE_LISTENER);
   StartCoroutine(ChapterTitle(2));
   StartCoroutine(BlockScreen(6));
   TAMCXML.SetAction("chapter3_started");
  }else if (Application.loadedLevelName=="houses_main" && TAMCXML.CheckAction("chapter4_started")==false)
  {
   Messenger.Broadcast("disable menu button", MessengerMode.DONT_REQUIRE_LISTENER);
   StartCoroutine(ChapterTitle(1));
   StartCoroutine(BlockScreen(6));
   TAMCXML.SetAction("chapter4_started");
  }else if (Application.loadedLevelName=="swamp_main" && TAMCXML.CheckAction("chapter5_started")==false)
  {
   Messenger.Broadcast("disable menu button", MessengerMode.DONT_REQUIRE_LISTENER);
   StartCoroutine(ChapterTitle(1));
   StartCoroutine(BlockScreen(6));
   TAMCXML.SetAction("chapter5_started");
  }else if (Application.loadedLevelName=="hatch_main" && TAMCXML.CheckAction("chapter6_started")==false)
  {
   Messenger.Broadcast("disable menu button", MessengerMode.DONT_REQUIRE_LISTENER);
   StartCoroutine(ChapterTitle(1));
   TAMCXML.SetAction("chapter6_started");
  }else if (Application.loadedLevelName=="mansion_cellar_main" && TAMCXML.CheckAction("give_gab_corks")==false)
  {
   // This branch sets no action, so the 6-second block repeats on every load until give_gab_corks
   // is recorded.
   Messenger.Broadcast("disable menu button", MessengerMode.DONT_REQUIRE_LISTENER);
   StartCoroutine(BlockScreen(6));
  }else if (Application.loadedLevelName=="houses_basement_ce" && TAMCXML.CheckAction("chapter7_started")==false)
  {
   Messenger.Broadcast("disable menu button", MessengerMode.DONT_REQUIRE_LISTENER);
   StartCoroutine(ChapterTitle(3));
   StartCoroutine(BlockScreen(6));
   TAMCXML.SetAction("chapter7_started");
   // Hides the tablet and disables its button collider on the first CE basement visit.
   GameObject.Find("tablet_sprite").GetComponent<Renderer>().enabled = false;
   GameObject.Find("tablet_button").transform.GetComponent<BoxCollider>().enabled = false;
  }


  // Runs on every load, including menus, where none of its level names match.
  CheckHintable();


  // Removes any leftover inventory bar when returning to the main menu.
  if(Application.loadedLevelName == "main_menu" && GameObject.Find("HUD_root")!=null)
  {
   Destroy(GameObject.Find("HUD_root"));
  }

  // Skipped for splash, the main menu, the tire-blow drive scene and while firstTimePlay is still
  // set.
  if(Application.loadedLevelName != "splash" && Application.loadedLevelName != "main_menu" && Application.loadedLevelName !="actionscene_blow_tire_drive" && firstTimePlay == false)
  {
   SceneManager.UpdateDrivePath();
  }
  
  // Removes the object named "Audio" when entering this cutscene.
  if(Application.loadedLevelName == "cutscene_tireblow")
  {
   Destroy(GameObject.Find("Audio"));
  }
  
  lastLevelName = Application.loadedLevelName;
 }
 
  /// <summary>
  /// Enables screen_blocker after 0.2 seconds and disables it after timeBlocker more, so
  /// BlockScreen(6) blocks input from 0.2 s to 6.2 s; a ChapterTitle(3) started alongside fires
  /// within that window.
  /// </summary>
  IEnumerator BlockScreen(float timeBlocker)
 {
		yield return new WaitForSeconds(0.2f);
		if (GameObject.Find("screen_blocker") != null)
		{
			GameObject.Find("screen_blocker").GetComponent<Collider>().enabled = true; 
		}
		yield return new WaitForSeconds(timeBlocker);
		if (GameObject.Find("screen_blocker") != null)
		{
   GameObject.Find("screen_blocker").GetComponent<Collider>().enabled = false;
		}
   // Sent even if no screen_blocker was found, which re-enables the menu button that the caller
   // disabled.
   Messenger.Broadcast("enable menu button");
 }

 /// <summary>
 /// Tags the next useful object in the current scene as "hintableobject" when the saved actions
 /// show its prerequisites are done and its own step is not. GameObject.Find returns null if the
 /// named object is missing, and the tag assignment then throws.
 /// </summary>
 public static void CheckHintable()
 {
  if (Application.loadedLevelName == "drivein_carinside" && TAMCXML.CheckAction("chapter3_started")==false && TAMCXML.CheckAction("fill_canister")==true && TAMCXML.CheckAction("discover_university")==true && TAMCXML.CheckAction("cables_puzzle")==true && TAMCXML.CheckAction("silhouette_controlbox_key01")==true)
  {
   // Example: in drivein_carinside, with the canister filled, the university discovered, the
   // cables puzzle solved and the key silhouette done, but chapter 3 not started, the ignition
   // becomes the hint target.
   GameObject.Find("car_ignition").tag = "hintableobject";
  }
  if (Application.loadedLevelName == "gas_station_pumps" && TAMCXML.CheckAction("hotspot_pump_handle")==false)
  {
   GameObject.Find("hotspot_pump_handle").tag = "hintableobject";
  }
  if (Application.loadedLevelName == "gas_station_bridge" && TAMCXML.CheckAction("tractor_pushed")==false && TAMCXML.CheckAction("get_tire_cut")==true && TAMCXML.CheckAction("put_rope")==true  && TAMCXML.CheckAction("get_smola")==true && TAMCXML.CheckAction("put_jackhammer")==true)
  {
   GameObject.Find("hotspot_jackhammer_use").tag = "hintableobject";
  }
  if (Application.loadedLevelName == "university_inside_deans_office")
  {
   if (TAMCXML.CheckAction("uncover_invisible_ink")==true && TAMCXML.CheckAction("safe_handle")==false && TAMCXML.CheckAction("safe_opened")==false)
    GameObject.Find("knob_safe").tag = "hintableobject";

   if (TAMCXML.CheckAction("safe_opened")==true && TAMCXML.CheckAction("safe_handle")==false)
    GameObject.Find("handle").tag = "hintableobject";

   if (TAMCXML.CheckAction("chair_moved")==false)
    GameObject.Find("chair").tag = "hintableobject";
  }
  if (Application.loadedLevelName == "university_main" && TAMCXML.CheckAction("hotspot_touch")==false)
  {
   GameObject.Find("hotspot_touch_letter").tag = "hintableobject";
  }
  if (Application.loadedLevelName == "university_inside_right_wing" && TAMCXML.CheckAction("right_wing_light_on")==false)
  {
   GameObject.Find("hotspot_right_wing_switch").tag = "hintableobject";
  }
  if (Application.loadedLevelName == "pathway_entrance" && TAMCXML.CheckAction("swamp_hatch_discovered")==false)
  {
   GameObject.Find("hatch_location").tag = "hintableobject";
  }
  if (Application.loadedLevelName == "drivein_woods" && TAMCXML.CheckAction("swamp_hatch_discovered")==true && TAMCXML.CheckAction("fasten_propeller")==true && TAMCXML.CheckAction("video_zachary_seen")==true && TAMCXML.CheckAction("video_stacy_seen")==true && TAMCXML.CheckAction("video_jerry_seen")==true && TAMCXML.CheckAction("video_zoey_seen")==true && TAMCXML.CheckAction("intro_swamp_seen")==false)
  {
   GameObject.Find("boat").tag = "hintableobject";
  }
  if (Application.loadedLevelName == "drivein_airstream_desk" && TAMCXML.CheckAction("discover_university")==false && TAMCXML.CheckAction("computer_fix_puzzle")==true && TAMCXML.CheckAction("frequency_find")==true)
  {
   GameObject.Find("microphone").tag = "hintableobject";
  }
  if (Application.loadedLevelName == "houses_gate" && TAMCXML.CheckAction("open_gate")==false && TAMCXML.CheckAction("put_gate_key_1")==true && TAMCXML.CheckAction("put_gate_key_2")==true && TAMCXML.CheckAction("put_gate_key_3")==true)
  {
   GameObject.Find("gate_key_2").tag = "hintableobject";
  }
  // Here, and in hatch_stairs, the method also changes saved availability through TAMCXML rather
  // than only tagging objects.
  if (Application.loadedLevelName == "mansion_cellar_main" && TAMCXML.CheckAction("video_gab_captured_seen")==true && TAMCXML.CheckAction("shank_picked")==false)
  {
   TAMCXML.SetItemAvailable("item_shank");
  }
  if (Application.loadedLevelName == "mansion_lab" && TAMCXML.CheckAction("send_gab_message")==true && TAMCXML.CheckAction("solve_mindhunting_machine_puzzle")==true && TAMCXML.CheckAction("video_wornoff_defeated_seen")==false)
  {
   GameObject.Find("big_button").tag = "hintableobject";
  }
  if (Application.loadedLevelName == "hatch_elevator" && TAMCXML.CheckAction("elevator_started")==false && TAMCXML.CheckAction("activate_potassium_bomb")==true)
  {
   GameObject.Find("lift_button").tag = "hintableobject";
  }
  if (Application.loadedLevelName == "hatch_stairs" && TAMCXML.CheckAction("put_switch_button")==true && TAMCXML.CheckAction("silhouette_punchcard")==true && TAMCXML.CheckAction("activate_uv_lamps")==false)
  {
   TAMCXML.SetAvailable("activate_uv_lamps");
   GameObject.Find("hotspot_stairs_switch").tag = "hintableobject";
  }
  if (Application.loadedLevelName == "hatch_control_room")
  {
   if (TAMCXML.CheckAction("assemble_bomb")==true && TAMCXML.CheckAction("activate_potassium_bomb")==false)
    GameObject.Find("rc_handle").tag = "hintableobject";

   if (TAMCXML.CheckAction("activate_uv_lamps")==true && TAMCXML.CheckAction("fridge_lock_numbers")==false)
    GameObject.Find("fridge_door_close").tag = "hintableobject";
  }
  if (Application.loadedLevelName == "hatch_monitors" && TAMCXML.CheckAction("set_chloroform_ventilator")==true && TAMCXML.CheckAction("activate_passage")==true && TAMCXML.CheckAction("activate_ventilator")==false)
  {
   GameObject.Find("number06").tag = "hintableobject";
  }
  if (Application.loadedLevelName == "hatch_elevator" && TAMCXML.CheckAction("activate_potassium_bomb")==true && TAMCXML.CheckAction("elevator_started")==false)
  {
   GameObject.Find("lift_button").tag = "hintableobject";
  }
  if (Application.loadedLevelName == "swamp_ivy_wall" && TAMCXML.CheckAction("cut_ivy_wall")==true && TAMCXML.CheckAction("cut_ivy_wall_4")==false)
  {
   GameObject.Find("hotspot_ivy_wall").tag = "hintableobject";
  }
  if (Application.loadedLevelName == "mansion_cellar_main" && TAMCXML.CheckAction("give_gab_corks")==true && TAMCXML.CheckAction("video_gab_captured_seen")==false)
  {
   GameObject.Find("video_call").tag = "hintableobject";
  }
  if (Application.loadedLevelName == "houses_bunker_entrance" && TAMCXML.CheckAction("mount_chain")==true && TAMCXML.CheckAction("open_bunker_lid")==false)
  {
   GameObject.Find("bunker_valve").tag = "hintableobject";
  }
 }
 
 /// <summary>
 /// Timed gas-station arrival: screech at 1 s, then at 6 s a sound broadcast and a car-fixing
 /// comment, then at 8 s the objective is added and the car swaps to the no-tire sprite. That end
 /// state matches what the load path restores when put_tire_fixed is not yet set.
 /// </summary>
 IEnumerator EnterGasStation()
 {
  yield return new WaitForSeconds(1);
  Messenger.Broadcast("screech sfx");
  yield return new WaitForSeconds(5);
  Messenger.Broadcast("car fixing skills sfx");
  GameObject.Find("SceneManager").GetComponent<CommentManager>().DisplayComment("car_fixing_gas_station", 3);
  yield return new WaitForSeconds(2);
  Messenger<string, int>.Broadcast("objective", "objectives_dialog_add", 7);
  GameObject.Find("phantom_car").GetComponent<Renderer>().enabled = false;
  GameObject.Find("phantom_car_sprite_no_tire").GetComponent<Renderer>().enabled = true;
  GameObject.Find("dizalica").GetComponent<Renderer>().enabled = true;
 }
 /// <summary>
 /// Broadcasts "show chapter name" after the delay; callers pair it with BlockScreen so the title
 /// appears while input is blocked.
 /// </summary>
 IEnumerator ChapterTitle(float delayTime)
 {
  yield return new WaitForSeconds(delayTime);
  Messenger.Broadcast("show chapter name");
  
 }
	
	/// <summary>
	/// Opens the URL returned by TAMCXML.GetSurveyURL in the system browser.
	/// </summary>
	void LaunchSurveySite()
	{
		Application.OpenURL(TAMCXML.GetSurveyURL());
	}

  /// <summary>
  /// Quit handshake. While quitCondition is false, the quit is cancelled, the gate is re-evaluated,
  /// the game is saved and Application.Quit is called again after a second, which enters this
  /// handler once more. In a normal scene the second entry takes the else branch and quits. With an
  /// "arc" or "cantgo" object present, each call cancels again until the counter reaches 11, and
  /// the twelfth entry exits.
  /// </summary>
  IEnumerator OnApplicationQuit()
  {

   quitCounter++;

   if (quitCondition == false)
   {
    // Application.CancelQuit stops this exit attempt so the save below can run before the next
    // one.
    Application.CancelQuit();

    // A missing menu_button counts as enabled, so scenes without one never block quitting on that
    // ground.
    if(GameObject.Find("menu_button")!=null)
    {
     if (GameObject.Find("menu_button").GetComponent<BoxCollider>().enabled==true)
     {
      menuButtonEnabled=true;
     }else{
      menuButtonEnabled=false;
     }
    }else{
     menuButtonEnabled=true;
    }

    if (GameObject.FindGameObjectWithTag("arc") == null && GameObject.FindGameObjectWithTag("cantgo") == null && menuButtonEnabled==true)
    {
     quitCondition = true;
    }else{
     quitCondition = false;
    }

    // More than 10 attempts forces the gate open, so an exit is never refused forever.
    if (quitCounter>10)
    {
     quitCondition = true;
    }

    // Saves on the cancelled pass, so both the allowed and the refused path write inventory and
    // position before the retry.
    SaveGame();
    yield return new WaitForSeconds(1);
    Application.Quit();

   }else{
 
    // Second pass, reached only when quitCondition was set earlier: it may open the survey for the
    // survey edition and mark tutorial1 before exiting.
    if (ceGameEdition == "Survey Edition")
    {
     LaunchSurveySite();
    }
    
    // Records tutorial1 on exit for a named player who started chapter 1 but never reached that
    // action.
    if (TAMCXML.GetPrefs("PlayerName").Length > 0 && TAMCXML.CheckAction("chapter1_started")==true && TAMCXML.CheckAction ("tutorial1")==false)
    {
     TAMCXML.SetAction ("tutorial1");
    }
    yield return new WaitForSeconds(1);
    Application.Quit();

   }

  }
  
 }
