/*
 * Stores the game's state in several XML documents held in static fields, and every reader and
 * writer edits those in-memory trees. Player preferences load first, through InitPPXML and
 * OnFileCopied. InitXML then uses the PlayerName preference to choose and load the player's save
 * file, and SaveGameXML loads it on demand. Localization and subtitle sheets load separately
 * through InitiateLocalizationFiles. Most save-game methods find a node by element name, an id
 * attribute or a name child, then read it or flip a "true"/"false" string.
 */
using System;
using UnityEngine;
using System.IO;
using System.Xml.Linq;
using System.Linq;

[Serializable]
public class TAMCXML : MonoBehaviour
{
    /// <summary>
    /// Compared against fixed strings in GetEditionPath to choose the data folder; any value that
    /// matches none of them selects the plain /Data/ folder.
    /// </summary>
    public static string gameEdition = "Steam Edition";
    /// <summary>
    /// Path of the current player's save file, rebuilt from the PlayerName preference by InitXML
    /// and SaveStatus.
    /// </summary>
    public static string filepath;
    public static string playerName;
    public static string filePlayerPreference;
    /// <summary>
    /// Must be loaded before GetPrefs, SetPrefs or HasKey are called, because all three read it
    /// without a null check; InitXML depends on it through GetPrefs.
    /// </summary>
    public static XDocument playerPreference;
    public static XDocument saveGame;
	
	//----- localization stuff
	public static XDocument localizationSheet;
	public static XDocument subtitleSheet;
    //----- localization stuff
	public bool changeAction;
	
	/// <summary>
	/// Gate checked by OnFileCopied, which loads the preference file only while this is true.
	/// </summary>
	public static bool fileCopied;
	public static string localizationFilepath;
	public static string subtitleFilepath;
	
	private void OnEnable()
	{
		// The handlers are static, so any enabled instance routes "set action" and "file copied"
		// messages to the shared state; OnDisable removes the same pair.
		Messenger<string>.AddListener("set action", SetAction);
		Messenger.AddListener("file copied", OnFileCopied);
	}
	
    private void OnDisable()
	{
		Messenger<string>.RemoveListener("set action", SetAction);
		Messenger.RemoveListener("file copied", OnFileCopied);
	}
   //----- localization stuff
    public static void InitiateLocalizationFiles()
    {
		// The localization sheet is read from savegame.xml in the edition folder, and GUI captions
		// are looked up in it by GetUILocalization.
		localizationFilepath = GetEditionPath() + "savegame.xml";
	    Debug.Log(localizationFilepath);
	    localizationSheet = FENBENEXUniIO.WSAXMLLoad(localizationFilepath);
	    subtitleFilepath = GetEditionPath() + "subtitles.xml";
	    subtitleSheet = FENBENEXUniIO.WSAXMLLoad(subtitleFilepath);
    }
	//----- localization stuff
	
    //---FOLDER PROCESSING FUNCTIONS
    public static string GetEditionPath()
    {
        // Each recognised edition string maps to its own subfolder under persistentDataPath, and
        // the trailing slash lets callers append a file name directly.
        if (gameEdition == "Survey Edition")
            return Application.persistentDataPath + "/Data/Survey/";
        else if (gameEdition == "Standard Edition")
            return Application.persistentDataPath + "/Data/SE/";
        else if (gameEdition == "Collectors Edition")
            return Application.persistentDataPath + "/Data/CE/";
        else if (gameEdition == "Windows 10 Edition")
            return Application.persistentDataPath + "/Data/UWP/";
		else if (gameEdition == "Android")
			return Application.persistentDataPath + "/Data/Google/";
		else if (gameEdition == "Steam")
			return Application.persistentDataPath + "/Data/Steam/";
        return Application.persistentDataPath + "/Data/";
    }
    //---FOLDER PROCESSING FUNCTIONS

    //---XML SAVES LOADING AND SAVING
    public static void InitXML()
    {
        // Needs playerPreference already loaded; an empty PlayerName gives the file name ".xml" in
        // the edition folder.
        playerName = GetPrefs("PlayerName");
        filepath = GetEditionPath() + playerName + ".xml";
  	  	saveGame = FENBENEXUniIO.WSAXMLLoad(filepath);
    }
	
    public static void InitPPXML()
    {
        filePlayerPreference = GetEditionPath() + "PlayerPreferences.xml";
        // When the preference file is missing, the three data files are only requested here and
        // nothing is loaded; the document is loaded later, when "file copied" reaches OnFileCopied
        // with fileCopied set.
        if (!File.Exists(filePlayerPreference))
        {
            // On Android the copy is requested by broadcast, and every other platform copies
            // directly through FENBENEXCopy.
            if (Application.platform == RuntimePlatform.Android)            
            {
                Messenger<string, string>.Broadcast("android copy", "PlayerPreferences.xml", "PlayerPreferences.xml");
				Messenger<string, string>.Broadcast("android copy", "savegame.xml", "savegame.xml");
                Messenger<string, string>.Broadcast("android copy", "subtitles.xml", "subtitles.xml");
            } else
            {
                FENBENEXUniIO.FENBENEXCopy("PlayerPreferences.xml", "PlayerPreferences.xml");
				FENBENEXUniIO.FENBENEXCopy("savegame.xml", "savegame.xml");
                FENBENEXUniIO.FENBENEXCopy("subtitles.xml", "subtitles.xml");
            }
        } else
        {
            // The file already exists, so the flag is set and the handler is called directly to
            // load it at once.
            fileCopied = true;
            OnFileCopied();
        }
    }
	
	public static void OnFileCopied()
	{
		// A "file copied" message that arrives while the flag is still false only logs and leaves
		// playerPreference unchanged.
		if (fileCopied) {
			Debug.Log("fajl uspesno kopiran");
			playerPreference = FENBENEXUniIO.WSAXMLLoad (filePlayerPreference); // loading playerPreference
		}
		else
			Debug.Log ("nije jos kopirao fajl");
	}
	
    public static XDocument PlayerPreferenceXML()
    {
        return playerPreference;
    }

    public static XDocument SaveGameXML()
    {
        // Lazy load: the first call, or the first call after ResetSE clears saveGame, reads the
        // file named by the current PlayerName preference.
        if (saveGame == null)
            InitXML();
        return saveGame;
    }

    public static void SaveStatus()
    {
        playerName = GetPrefs("PlayerName");
        filepath = GetEditionPath() + playerName + ".xml";
  	  	// Copies the player's save to a per-level snapshot, so player "p1" in level "Forest" gets
  	  	// "p1Forest.xml" in the same folder.
  	  	FENBENEXUniIO.FENBENEXCopy(filepath, GetEditionPath() + playerName + Application.loadedLevelName + ".xml");
    }

    public static void ResetSE(string plName)
    {
        // The achievements, extras and popcorns nodes are captured from the current save before it
        // is dropped, so that progress survives the reset.
        var existingAchivments = TAMCXML.SaveGameXML()
           .Descendants("achievements").FirstOrDefault();
        var existingExtras = TAMCXML.SaveGameXML()
           .Descendants("extras").FirstOrDefault();
        var existingPopcorns = TAMCXML.SaveGameXML()
            .Descendants("popcorns").FirstOrDefault();
        // Clearing saveGame makes the later SaveGameXML call reload from disk; that reload uses
        // the PlayerName preference, so plName has to name the same player for the restored nodes
        // to land in the right file.
        saveGame = null;
        
        //take savegame template and put it into the player's save file
        string originalSaveFile = Application.streamingAssetsPath + "/savegame.xml";
        string path = GetEditionPath() + plName + ".xml";
        if (File.Exists(path))
        {
            saveGame = null;
            File.Delete(path);
        }
        FENBENEXUniIO.FENBENEXCopy(originalSaveFile, path);

        var doc = TAMCXML.SaveGameXML();
        var achivmentsNode = doc.Descendants("achievements").FirstOrDefault();
        var extrasNode = doc.Descendants("extras").FirstOrDefault();
        var popcornsNode = doc.Descendants("popcorns").FirstOrDefault();
        // The template's nodes are swapped for the captured ones; if either the template or the
        // old save lacks one of these nodes, the matching ReplaceWith call fails.
        achivmentsNode.ReplaceWith(existingAchivments);
        extrasNode.ReplaceWith(existingExtras);
        popcornsNode.ReplaceWith(existingPopcorns);
    }
    //---XML SAVES LOADING AND SAVING

    //---SG DATA MODIFIING RETURNING FUNCTIONS
    public static void SetAction(string ActionName)
    {
        // Single throws if no action or more than one action has this name, so every action name
        // must be unique in the save.
        saveGame.Descendants("actions").Elements("action")
            .Single(x => x.Element("name").Value == ActionName)
            .Element("unlocked")
            .SetValue(true);
		Messenger<string>.Broadcast("action changed", ActionName, MessengerMode.DONT_REQUIRE_LISTENER);
    }

    public static void SetSkippable(string PlaceName)
    {
        // The inner break stops at the first matching descendant within each map element, so every
        // map element containing PlaceName gets one node marked.
        foreach (XElement e in saveGame.Descendants("map"))
        {
            foreach (XElement o in e.Descendants())
            {
                if (o.Name.ToString() == PlaceName)
                {
                    o.SetAttributeValue("skippable", "true");
                    break;
                }
            }
        }
    }

    public static void SetAvailable(string ActionName)
    {
        saveGame.Descendants("actions").Elements("action")
            .Single(x => x.Element("name").Value == ActionName)
            .Element("available")
            .SetValue(true);
    }

    public static void SetItemAvailable(string ItemName)
    {
        saveGame.Descendants("items").Elements("item")
            .Single(x => x.Element("name").Value == ItemName)
            .Element("available")
            .SetValue(true);
    }

    public static void SetSceneAvailable(string SceneName)
    {
        // Descendants().Elements() visits every element except the root once, in document order,
        // so only the first element named SceneName anywhere in the save is changed.
        foreach (XElement e in saveGame.Descendants().Select(e => e).Elements())
        {
            if (e.Name.ToString() == SceneName)
            {
                e.SetAttributeValue("access", "true");
                break;
            }
        }
    }

    public static void SetSceneUnAvailable(string SceneName)
    {
        foreach (XElement e in saveGame.Descendants().Select(e => e).Elements())
        {
            if (e.Name.ToString() == SceneName)
            {
                e.SetAttributeValue("access", "false");
                break;
            }
        }
    }

    public static void SetActionFalse(string ActionName)
    {
        saveGame.Descendants("actions").Elements("action")
            .Single(x => x.Element("name").Value == ActionName)
            .Element("unlocked")
            .SetValue(false);
		Messenger<string>.Broadcast("action changed", ActionName);
    }

    /// <summary>
    /// An action named recAction whose unlocked value is not "true" does not end the search, so
    /// with duplicate names any unlocked copy returns true; an action without a name or unlocked
    /// child throws.
    /// </summary>
    public static bool CheckAction(string recAction)
    {
        foreach (var f in
            (from q in saveGame.Descendants("action")
             let Name = q.Element("name")
               let UN = q.Element("unlocked")
             select new { name = Name, unlocked = UN }))
        {
            if (f.name.Value==recAction)
            {
                if (f.unlocked.Value == "true")
                    return true;
            }
        }

        return false;
    }

    public static bool CheckHO(string recHO)
    {
        // Reads name and solved attributes, not child elements; a ho_scene missing either
        // attribute throws when it is compared.
        foreach (var f in
            (from q in saveGame.Descendants("ho_scene")
             let Name = q.Attribute("name")
               let SO = q.Attribute("solved")
             select new { name = Name, solved = SO }))
        {
            if (f.name.Value==recHO)
            {
                if (f.solved.Value == "true")
                    return true;
            }
        }

        return false;
    }

    public static string GetActionScene(string scnObject)
    {
        return saveGame.Descendants("actions").Elements("action")
            .Single(x => x.Element("name").Value == scnObject)
            .Element("scene")
            .Value;
    }

    public static string GetItemTooltip(string itemObject)
    {
        return saveGame.Descendants("items").Elements("item")
            .Single(x => x.Element("name").Value == itemObject)
            .Element("caption")
            .Value;
    }

    public static string GetZoneNavigateTooltip(string zoneNavigateObject)
    {
        string znameTooltip = "";
        // Stops at the first element with this name even when it has no caption attribute, so the
        // result stays "" in that case as well as when nothing matches.
        foreach (XElement e in saveGame.Descendants().Select(e => e).Elements())
        {
            if (e.Name.ToString() == zoneNavigateObject)
            {
                if (e.Attribute ("caption") != null)
                    znameTooltip = e.Attribute ("caption").Value;
                break;
            }
        }
        return znameTooltip;
    }

    public static string GetLocationState(string locationName)
    {
        string locState = "";
        foreach (XElement e in saveGame.Descendants().Select(e => e).Elements())
        {
            if (e.Name.ToString() == locationName)
            {
                if (e.Attribute ("state") != null)
                    locState = e.Attribute ("state").Value;
                break;
            }
        }
        return locState;
    }

    public static void SaveLocationState(string locationName, string locationStateToSet)
    {
        foreach (XElement e in saveGame.Descendants().Select(e => e).Elements())
        {
            if (e.Name.ToString() == locationName)
            {
                // "unlocked" and "locked" also set the access attribute through a second search,
                // which reaches this same first match; other values change only state.
                if (locationStateToSet == "unlocked") TAMCXML.SetSceneAvailable(locationName);
                if (locationStateToSet == "locked") TAMCXML.SetSceneUnAvailable(locationName);
                // State is only overwritten, never created, so an element without a state
                // attribute keeps none.
                if (e.Attribute ("state") != null)
                    e.SetAttributeValue("state", locationStateToSet);
                break;
            }
        }
    }

    /// <summary>
    /// Both the log and the count element receive curTabletLog; ChangeCurrentTabletLog updates only
    /// the log and id.
    /// </summary>
    public static void SetCurrentTabletLog(int curTabletLog, int curTabletLogID)
    {
        saveGame.Root.Element("currenttabletlog").Value = curTabletLog.ToString();
        saveGame.Root.Element("currenttabletcount").Value = curTabletLog.ToString();
        saveGame.Root.Element("currenttabletlogid").Value = curTabletLogID.ToString();    }

    public static void SetAchievement(string filedElement)
    {
        foreach (XElement e in saveGame.Descendants("achievements").Select(e => e).Elements())
        {
            // Only a still-locked entry is changed; an entry that is already unlocked is passed
            // over and the search continues through the remaining achievements.
            if ((e.Attribute("id").Value == filedElement) && (e.Element("unlocked").Value == "false"))
            {
                e.Element("unlocked").SetValue("true");
                break;
            }
        }
    }

    public static bool CheckAchievement(string filedElement)
    {
        foreach (XElement e in saveGame.Descendants("achievements").Select(e => e).Elements())
        {
            // The first entry with this id decides the result: only the exact value "false" reads
            // as locked, and a missing id returns false.
            if (e.Attribute("id").Value == filedElement)
            {
                if (e.Element("unlocked").Value == "false")
                    return false;
                return true;
            }
        }
        return false;
    }

    public static bool CheckExtra(string filedElement)
    {
        foreach (XElement e in saveGame.Descendants("extras").Select(e => e).Elements())
        {
            if (e.Attribute("id").Value == filedElement)
            {
                if (e.Element("unlocked").Value == "false")
                    return false;
                return true;
            }
        }
        return false;
    }

    public static string GetAchievementDescription(string filedElement)
    {
        foreach (XElement e in saveGame.Descendants("achievements").Select(e => e).Elements())
        {
            if (e.Attribute("id").Value == filedElement)
            {
                // Returns the description of the first entry whose id matches, or "" when no id
                // matches.
                return e.Element("ach_description").Value;
            }
        }
        return "";
    }

    public static int SetGetShoTimers(string filedElement, string fieldValue) 
    {
        int res = 0;
        foreach (XElement e in saveGame.Descendants("sho_timers").Select(e => e).Elements())
        {
            if (e.Name.ToString() == filedElement)
            {
                // Both the added amount and the stored total pass through Convert.ToInt16, which
                // throws FormatException on non-numeric text and OverflowException outside
                // -32768..32767; stored "30" plus fieldValue "15" is saved and returned as 45.
                int fval = Convert.ToInt16(fieldValue);
                if(e.Value != "")
                {
                    fval = fval + Convert.ToInt16(e.Value);
                }
                e.SetValue(fval.ToString());
                res = Convert.ToInt16(e.Value);
                break;
            }
        }
        // Stays 0 when no sho_timers child has this name.
        return res;
    }

    public static string SetGetAchSHP(string filedElement, string skip, string hint)
    {
        // This one puzzle gets a fixed answer in a different format and leaves the save untouched.
        if(filedElement == "houses_gate_truck_puzzle")
        {
            return "0 - 0";
        }

        string res = "";
        string field = "";
        // Chooses the timer group from the name: "kitchen_ho" ends in "_ho", "kitchen_sho" ends in
        // "sho", and "gate_puzzle" has "_puzzle" after the first character; names shorter than
        // three characters make Substring throw.
        if (filedElement.Substring(filedElement.Length - 3, 3) == "_ho") field = "ho_timers";
        else if (filedElement.Substring(filedElement.Length - 3, 3) == "sho") field = "sho_timers";
        else if (filedElement.IndexOf("_puzzle") > 0) field = "puzzle_timers";
        if (field != "")
        {
            foreach (XElement e in saveGame.Descendants(field).Select(e => e).Elements())
            {
                if (e.Name.ToString() == filedElement)
                {
                    // A non-empty skip or hint argument marks the attribute "1", and nothing here
                    // ever clears it.
                    if (skip != "")
                    {
                        e.SetAttributeValue("skip", "1");
                    }
                    if (hint != "")
                    {
                        e.SetAttributeValue("hint", "1");
                    }
                    if (field == "sho_timers")
                    {
                        // The empty slot stands for a field this group does not track; a scene
                        // with skip "1" and hint "0" gives "|1|0|", a ho scene gives "||0|", a
                        // puzzle "|1||".
                        res = "|" + e.Attribute("skip").Value + "|" + e.Attribute("hint").Value + "|";
                    }
                    if (field == "ho_timers")
                    {
                        res = "||" + e.Attribute("hint").Value + "|";
                    }
                    if (field == "puzzle_timers")
                    {
                        res = "|" + e.Attribute("skip").Value + "||";
                    }
                    break;
                }
            }
        }
        return res;
    }

    public static void ChangeCurrentTabletLog(int curTabletLog, int curTabletLogID)
    {
        saveGame.Root.Element("currenttabletlog").Value = curTabletLog.ToString();
        saveGame.Root.Element("currenttabletlogid").Value = curTabletLogID.ToString();
    }

    public static void SetCurrentTabletTab(int curTabletTab)
    {
        saveGame.Root.Element("currenttablettab").Value = curTabletTab.ToString();
    }
    public static int GetCurrentTabletTab()
    {
        // Convert.ToInt32 throws FormatException if the stored tab is not an integer.
        return Convert.ToInt32(saveGame.Root.Element("currenttablettab").Value);
    }

    public static string GetLogText(int curTabletLog)
    {
        foreach (var f in
            (from q in saveGame.Descendants("tabletlog")
             let TEXT = q.Element("text")
             let ID = q.Element("id")
             select new { text = TEXT, id = ID }))
        {
            // Matches the id text exactly against the number's decimal form, so an id stored as
            // "05" never matches 5.
            if (f.id.Value == curTabletLog.ToString())
            {
                return f.text.Value;
            }
        }
        return "";
    }

    public static string GetObjectiveTitle(int objectiveID)
    {
        foreach (var f in
            (from q in saveGame.Descendants("objective")
             let ID = q.Attribute("id")
             let TITLE = q.Value
             select new { id = ID, text = TITLE }))
        {
            if (f.id.Value == objectiveID.ToString())
            {
                return f.text;
            }
        }
        return "";
    }

    public static string[] MakeObjectivesList()
    {
        // Eight fixed slots, and the counter rises before each write, so slot 0 always stays ""
        // and active objectives fill slots 1 to 7, the seven lines the tablet shows; later active
        // objectives are left out.
        string[] returnString = {"", "", "", "", "", "", "", ""};
        int br = 0;
        foreach (var f in
            (from q in saveGame.Descendants("objective")
             let ID = q.Attribute("ID")
             let STARTED = q.Attribute("started")
             let FINISHED = q.Attribute("finished")
             let TITLE = q.Value
             select new { id = ID, started = STARTED, finished = FINISHED, text = TITLE }))
        {
            // An objective counts as active only when started is exactly "true" and finished
            // exactly "false"; an objective missing either attribute throws.
            if (f.started.Value == "true" && f.finished.Value == "false" && br < 7)
            {
                br++;
                returnString[br] = f.text;
            }
        }
        return returnString;
    }

    public static void SetObjectiveStart(int objectiveID)
    {
        foreach (var f in
            (from q in saveGame.Descendants("objective")
             let id = q.Attribute("id")
             let started = q.Attribute("started")
             select new { id = id, started = started }))
        {
            // There is no break, so every objective carrying this id is marked started.
            if (f.id.Value == objectiveID.ToString())
            {
                f.started.SetValue("true");
            }
        }
    }

    public static void SetObjectiveFinish(int objectiveID)
    {
        foreach (var f in
            (from q in saveGame.Descendants("objective")
             let id = q.Attribute("id")
             let finished = q.Attribute("finished")
             select new { id = id, finished = finished }))
        {
            if (f.id.Value == objectiveID.ToString())
            {
                f.finished.SetValue("true");
            }
        }
    }

    public static bool GetObjectiveStart(int objectiveID)
    {
        foreach (var f in
            (from q in saveGame.Descendants("objective")
             let id = q.Attribute("id")
             let started = q.Attribute("started")
             select new { id = id, started = started }))
        {
            if (f.id.Value == objectiveID.ToString())
            {
                // Values other than "true" or "false" skip this match and the search continues; no
                // match returns false.
                if (f.started.Value == "false")
                    return false;
                if (f.started.Value == "true")
                    return true;
            }
        }
        return false;
    }

    public static bool GetObjectiveFinish(int objectiveID)
    {
        foreach (var f in
            (from q in saveGame.Descendants("objective")
             let id = q.Attribute("id")
             let finished = q.Attribute("finished")
             select new { id = id, finished = finished }))
        {
            if (f.id.Value == objectiveID.ToString())
            {
                if (f.finished.Value == "false")
                    return false;
                if (f.finished.Value == "true")
                    return true;
            }
        }
        return false;
    }

    public static string GetUILocalization(string localObject)
    {
        // Needs InitiateLocalizationFiles to have run; Single throws when the GUI name is missing
        // or appears twice.
        return localizationSheet.Descendants("GUIElements").Elements("GUIElement")
            .Single(x => x.Element("GUIname").Value == localObject)
            .Element("GUIcaption")
            .Value;
    }

    public static int GetPopcornNumber()
    {
        int popCount = 0;
		// Counts popcorn1 to popcorn50 by name; if any of the fifty elements is missing the lookup
		// throws, and with popcorn3 and popcorn17 set to "true" the result is 2.
		for (int i = 1; i <= 50; i++)
		{
	        if (saveGame.Root.Element("popcorns").Element("popcorn"+i.ToString()).Value == "true")
	            popCount++;
		}
		return popCount;
    }

    public static void SetPopcorn(string popcornName)
    {
	    // Only changes an existing child; a name not already present under popcorns throws instead
	    // of creating it.
	    saveGame.Root.Element("popcorns").Element(popcornName).Value = "true";
    }

    public static bool CheckPopcorn(string popcornName)
    {
        if (saveGame.Root.Element("popcorns").Element(popcornName).Value == "true")
            return true;
		return false;
    }

    public static string GetSurveyURL()
    {
        // Reads the streaming-assets file again on every call and returns the text of the root's
        // link child.
        XDocument surveyDoc = FENBENEXUniIO.WSAXMLLoad(Application.streamingAssetsPath + "/survey_url.xml");
        return surveyDoc.Root.Element("link").Value;
    }
    //---SG DATA MODIFIING RETURNING FUNCTIONS

    //---PLAYERPREFERENCES DATA FUNCTIONS
    public static string GetPrefs(string key)
    {
        // HasKey matches an element at any depth, but the read takes only a direct child of the
        // root, so the key must sit directly under the root.
        if (TAMCXML.HasKey(key))
            return TAMCXML.playerPreference.Root.Element(key).Value;
        return "";
    }
	
    public static void SetPrefs(string key, string value)
    {
        if (!TAMCXML.HasKey(key))
        {
            // A missing key is appended as a new child of the root, which keeps later GetPrefs
            // reads working.
            TAMCXML.playerPreference.Root.Add(new XElement(key, value));
        }
        else
            TAMCXML.playerPreference.Root.Element(key).Value = value;
        //write back to file
        FENBENEXUniIO.WSAXMLSave(TAMCXML.playerPreference, filePlayerPreference); 
    }

    public static bool HasKey(string key)
    {
        // Walks every descendant and compares the XName against the string key, so matching is by
        // exact, case-sensitive local name with no namespace.
        foreach (XElement el in TAMCXML.playerPreference.Descendants ())
        {
            if (el.Name == key)
                return true;
        }
        return false;
    }
	//---PLAYERPREFERENCES DATA FUNCTIONS

    public static bool CheckFootstepsScene(string sceneName)
    {
        foreach (XElement e in saveGame.Descendants("map"))
        {
            foreach (XElement o in e.Descendants())
            {
                // Each map element is checked up to its first node named sceneName: access "true"
                // returns at once, any other value moves on to the next map, and a missing access
                // attribute throws.
                if (o.Name.ToString() == sceneName)
                {
                    if (o.Attribute("access").Value == "true")
                    {
                        return true;
                    }
                    break;
                }
            }
        }
        return false;
    }
}
