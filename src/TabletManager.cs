/*
 * Keeps an in-memory copy of the tablet's story logs, read from the save XML that TAMCXML
 * provides, and drives the tablet UI from it. PopulateTabletLogs fills the per-id arrays and the
 * current page, and DisplayTabletLog then draws that page. SetTabletLog marks a log unlocked in
 * the XML and then repopulates, so the XML stays the source and the arrays are always rebuilt from
 * it. Paging walks logs by unlock order, not by id, and choosing a tab only changes panel depths.
 * Outside requests arrive as Messenger events while the component is enabled.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Linq;

public class TabletManager : MonoBehaviour
{
		public GameObject tablet;
		public string filepath;
		public string playerName;
		public int tempID;
		/// <summary>
		/// Unlock position for each log id; SetTabletLog stores the running logCounter here, so
		/// paging follows the order logs were unlocked in, not their ids.
		/// </summary>
		public int[] tabletOrder;
		public bool tempLogged;
		public string tempCollection;
		public string tempSprite;
		public string tempText;

		public bool[] tabletLog;							// Logged bool
		public string[] tabletCollection;
		public string[] tabletSprite;						// Sprite name
		public string[] tabletText;							// Description
		public string[] tabletID;
		
		/// <summary>
		/// currentLog is a position in that unlock order, and currentLogID is the array slot of the
		/// log shown there; both are reloaded from the save on every populate.
		/// </summary>
		public int currentLog;
		public int currentLogID;
		public int currentTab;
		/// <summary>
		/// Count of unlocked logs; it is raised before it is written, so the first unlock gets
		/// order 1.
		/// </summary>
		public int logCounter;

		public tk2dSpriteCollectionData tempMyCollection;
		public tk2dSpriteCollectionData TabletLog1;
		public tk2dSpriteCollectionData TabletLog2;
		public tk2dSpriteCollectionData TabletLog3;
		public tk2dSpriteCollectionData TabletLog4;
		public tk2dSpriteCollectionData TabletLog5;
		public tk2dSpriteCollectionData TabletLog6;

		public GameObject tabletDisplayGlow;

		public GameObject tempLog;
		public GameObject tempLogText;
		
		/// <summary>
		/// Each listener added here is removed in OnDisable with the same delegate, so a disabled
		/// or destroyed tablet receives no broadcasts.
		/// </summary>
		void OnEnable()
		{
				Messenger.AddListener("show tablet", OnShowTablet);
				Messenger.AddListener("hide tablet", OnHideTablet);
				
				Messenger.AddListener("tablet button forward", OnTabletButtonForward);
				Messenger.AddListener("tablet button backward", OnTabletButtonBackward);

				Messenger.AddListener("tablet display glow", OnTabletDisplayGlow);
				
				Messenger<int>.AddListener("tablet set log", SetTabletLog);
		}

		void OnDisable()
		{
				Messenger.RemoveListener("show tablet", OnShowTablet);
				Messenger.RemoveListener("hide tablet", OnHideTablet);
				
				Messenger.RemoveListener("tablet button forward", OnTabletButtonForward);
				Messenger.RemoveListener("tablet button backward", OnTabletButtonBackward);

				Messenger.RemoveListener("tablet display glow", OnTabletDisplayGlow);

				Messenger<int>.RemoveListener("tablet set log", SetTabletLog);
		}
	
		/// <summary>
		/// Save ids index these arrays directly, so every id in the save must fall in 0 to 39 or
		/// PopulateTabletLogs throws.
		/// </summary>
		void Awake() 
		{
				tabletLog = new bool[40];
				tabletCollection = new string[40];
				tabletSprite = new string[40];
				tabletText = new string[40];
				tabletOrder = new int[40];
		}

		void Start()
		{
				PopulateTabletLogs();
				
				// The saved tab is restored before visibility is set, so the tablet reopens on the
				// tab the player last chose.
				currentTab = TAMCXML.GetCurrentTabletTab();
				DisplayTabletTab(currentTab);
				
				if(TAMCXML.CheckAction("tutorial1")) {

						GameObject.Find("tablet_sprite").GetComponent<Renderer>().enabled = true;
						GameObject.Find("tablet_button").transform.GetComponent<BoxCollider>().enabled = true;

				}
				// This check runs after the one above and overrides it: the tablet shows only once
				// tutorial1 is done and before chapter7_started.
				if(!TAMCXML.CheckAction("tutorial1") || TAMCXML.CheckAction("chapter7_started")) {

						GameObject.Find("tablet_sprite").GetComponent<Renderer>().enabled = false;
						GameObject.Find("tablet_button").transform.GetComponent<BoxCollider>().enabled = false;

				}
		}

		/// <summary>
		/// Rebuilds all arrays and the current page from the save; an entry lacking any of its six
		/// child elements yields a null and throws at Value.
		/// </summary>
		public void PopulateTabletLogs()
		{
				XDocument saveGameXML = TAMCXML.SaveGameXML();
				
				var tabletData = saveGameXML.Descendants("tabletlogs").Elements("tabletlog").Select(q => new {
						
						TabID = q.Element("id"), 
						TabOrder = q.Element("order"), 
						TabCollection = q.Element("collection"),
						TabSprite = q.Element("sprite"), 
						TabLogged = q.Element("logged"), 
						TabText = q.Element("text")
				});
				
				
				foreach(var item in tabletData) {
						
						tempID = Convert.ToInt32(item.TabID.Value);
						
						tabletLog[tempID] = Convert.ToBoolean(item.TabLogged.Value);
						tabletCollection[tempID] = Convert.ToString(item.TabCollection.Value);
						tabletSprite[tempID] = Convert.ToString(item.TabSprite.Value);
						tabletText[tempID] = Convert.ToString(item.TabText.Value);
						tabletOrder[tempID] = Convert.ToInt32(item.TabOrder.Value);
						tempLogged = false;
				}

				string myLog = saveGameXML.Root.Element("currenttabletlog").Value;
				string myLogID = saveGameXML.Root.Element("currenttabletlogid").Value;
				string logCount = saveGameXML.Root.Element("currenttabletcount").Value;

				currentLog = Convert.ToInt32(myLog);
				currentLogID = Convert.ToInt32(myLogID);
				logCounter = Convert.ToInt32(logCount);


				DisplayTabletLog();

		}

		/// <summary>
		/// Unlocks a log and makes it the newest page. With logCounter 5 and id 12, the counter
		/// becomes 6, entry 12 gets logged true and order 6, and TAMCXML receives 6 and 12 before
		/// the arrays reload. Single throws unless exactly one entry has that id. A repeat call for
		/// the same id gives it a new order and leaves its old order number held by no log.
		/// </summary>
		public void SetTabletLog(int itemTabletID)
		{
				logCounter++;

				XDocument saveGameXML = TAMCXML.SaveGameXML();
				XElement tabletEntry = saveGameXML.Descendants("tabletlogs").Elements("tabletlog").Single(x => x.Element("id").Value == itemTabletID.ToString());
				tabletEntry.Element("logged").SetValue(true);
				tabletEntry.Element("order").SetValue(logCounter.ToString());

				TAMCXML.SetCurrentTabletLog(logCounter, itemTabletID); 
				
				PopulateTabletLogs();
		
		}
	
		/// <summary>
		/// Compares the stored text to lowercase "true", the form XElement.SetValue writes for a
		/// bool in SetTabletLog, so any other spelling counts as not logged. Single throws if the
		/// id is missing or repeated.
		/// </summary>
		public bool CheckTabletLog(int logID)
		{
				XDocument saveGameXML = TAMCXML.SaveGameXML();
				string logText = saveGameXML.Descendants("tabletlogs").Elements("tabletlog").Single(x => x.Element("id").Value == logID.ToString()).Element("logged").Value; 

				if(logText == "true") {
						
						return true;
				}
				
				return false;
				
		}
		
		/// <summary>
		/// Picks the sprite collection whose field name matches the log's collection string; when
		/// none matches, the collection chosen for the previous page stays in use. The text comes
		/// from TAMCXML.GetLogText, not from tabletText.
		/// </summary>
		public void DisplayTabletLog()
		{
				
				if(tabletCollection[currentLogID] == "TabletLog1") {
						
						tempMyCollection = TabletLog1;
				}
				if(tabletCollection[currentLogID] == "TabletLog2") {
						
						tempMyCollection = TabletLog2;
				}
				if(tabletCollection[currentLogID] == "TabletLog3") {

						tempMyCollection = TabletLog3;
				}
				if(tabletCollection[currentLogID] == "TabletLog4") {

						tempMyCollection = TabletLog4;
				}
				if(tabletCollection[currentLogID] == "TabletLog5") {

						tempMyCollection = TabletLog5;
				}
				if(tabletCollection[currentLogID] == "TabletLog6") {

						tempMyCollection = TabletLog6;
				}
				
				tempLog.GetComponent<tk2dBaseSprite>().SetSprite(tempMyCollection, tabletSprite[currentLogID]);
				tempLogText.GetComponent<tk2dTextMesh>().text = TAMCXML.GetLogText(currentLogID);
				
		}
		
		/// <summary>
		/// Shows a tab by depth alone: its panel gets local z 0.05 and the other two get 0.5, and
		/// its button back gets z 0 while the others get 0.01 or 0.02. A value other than 1 to 3
		/// changes nothing. Every object is found by name, so all six must exist.
		/// </summary>
		private void DisplayTabletTab(int currentTab)
		{
				if(currentTab == 1) {
						
						GameObject.Find("log").transform.localPosition = new Vector3(GameObject.Find("log").transform.localPosition.x, GameObject.Find("log").transform.localPosition.y, 0.05f);
						GameObject.Find("crew").transform.localPosition = new Vector3(GameObject.Find("crew").transform.localPosition.x, GameObject.Find("crew").transform.localPosition.y, 0.5f);
						GameObject.Find("objectives").transform.localPosition = new Vector3(GameObject.Find("objectives").transform.localPosition.x, GameObject.Find("objectives").transform.localPosition.y, 0.5f);
						
						GameObject.Find("log_button_back").transform.localPosition = new Vector3(GameObject.Find("log_button_back").transform.localPosition.x, GameObject.Find("log_button_back").transform.localPosition.y, 0.0f);
						GameObject.Find("crew_button_back").transform.localPosition = new Vector3(GameObject.Find("crew_button_back").transform.localPosition.x, GameObject.Find("crew_button_back").transform.localPosition.y, 0.01f);
						GameObject.Find("objectives_button_back").transform.localPosition = new Vector3(GameObject.Find("objectives_button_back").transform.localPosition.x, GameObject.Find("objectives_button_back").transform.localPosition.y, 0.02f);
				}
				if(currentTab == 2) {
						
						GameObject.Find("log").transform.localPosition = new Vector3(GameObject.Find("log").transform.localPosition.x, GameObject.Find("log").transform.localPosition.y, 0.5f);
						GameObject.Find("crew").transform.localPosition = new Vector3(GameObject.Find("crew").transform.localPosition.x, GameObject.Find("crew").transform.localPosition.y, 0.05f);
						GameObject.Find("objectives").transform.localPosition = new Vector3(GameObject.Find("objectives").transform.localPosition.x, GameObject.Find("objectives").transform.localPosition.y, 0.5f);
						
						GameObject.Find("log_button_back").transform.localPosition = new Vector3(GameObject.Find("log_button_back").transform.localPosition.x, GameObject.Find("log_button_back").transform.localPosition.y, 0.01f);
						GameObject.Find("crew_button_back").transform.localPosition = new Vector3(GameObject.Find("crew_button_back").transform.localPosition.x, GameObject.Find("crew_button_back").transform.localPosition.y, 0.0f);
						GameObject.Find("objectives_button_back").transform.localPosition = new Vector3(GameObject.Find("objectives_button_back").transform.localPosition.x, GameObject.Find("objectives_button_back").transform.localPosition.y, 0.01f);
				}
				if(currentTab == 3) {
						
						GameObject.Find("log").transform.localPosition = new Vector3(GameObject.Find("log").transform.localPosition.x, GameObject.Find("log").transform.localPosition.y, 0.5f);
						GameObject.Find("crew").transform.localPosition = new Vector3(GameObject.Find("crew").transform.localPosition.x, GameObject.Find("crew").transform.localPosition.y, 0.5f);
						GameObject.Find("objectives").transform.localPosition = new Vector3(GameObject.Find("objectives").transform.localPosition.x, GameObject.Find("objectives").transform.localPosition.y, 0.05f);
						
						GameObject.Find("log_button_back").transform.localPosition = new Vector3(GameObject.Find("log_button_back").transform.localPosition.x, GameObject.Find("log_button_back").transform.localPosition.y, 0.02f);
						GameObject.Find("crew_button_back").transform.localPosition = new Vector3(GameObject.Find("crew_button_back").transform.localPosition.x, GameObject.Find("crew_button_back").transform.localPosition.y, 0.01f);
						GameObject.Find("objectives_button_back").transform.localPosition = new Vector3(GameObject.Find("objectives_button_back").transform.localPosition.x, GameObject.Find("objectives_button_back").transform.localPosition.y, 0.0f);
						
				}
		}

		/// <summary>
		/// Each tab handler sets the depths, saves the choice through TAMCXML and updates
		/// currentTab, and currentTab gates paging to tab 1.
		/// </summary>
		void DisplayTabLog()
		{
				Messenger.Broadcast("click sfx");
				
				DisplayTabletTab(1);
				TAMCXML.SetCurrentTabletTab(1);
				currentTab = 1;
		}
		void DisplayTabCrew()
		{
				Messenger.Broadcast("click sfx");
				
				DisplayTabletTab(2);
				TAMCXML.SetCurrentTabletTab(2);
				currentTab = 2;
		}
		void DisplayTabObjectives()
		{
				Messenger.Broadcast("click sfx");
				
				DisplayTabletTab(3);
				TAMCXML.SetCurrentTabletTab(3);
				currentTab = 3;
		}

		void OnShowTablet()
		{
				// Slides the tablet to y 0 over half a second and places a backdrop at z -4.5,
				// renamed so that OnHideTablet can find and hide it.
				iTween.MoveTo(this.gameObject, iTween.Hash("name", "tabletUp", "y", 0, "time", 0.5f, "easeType", "easeOutQuad"));
				GameObject zzoneBack = Instantiate(Resources.Load("zzone_back")) as GameObject;
				zzoneBack.gameObject.name = "zzone_back_tablet";
				zzoneBack.layer = LayerMask.NameToLayer("GUI");
				zzoneBack.transform.position = new Vector3 (0, 0, -4.5f);
		}

		void OnHideTablet()
		{
				// Every close broadcasts tutorial step 2 until the tutorial2 action exists.
				if(!TAMCXML.CheckAction("tutorial2")) {
						Messenger<int>.Broadcast("show tutorial", 2);
				}
				Messenger.Broadcast("click sfx");
				Messenger<string, int>.Broadcast("objective", "objectives_dialog_solved", 1);

				if(GameObject.Find("zzone_back_tablet") != null) {
						
						GameObject.Find("zzone_back_tablet").GetComponent<ZZoneBack>().OnZZoneBackHide();
						
				}
				
				iTween.MoveTo(this.gameObject, iTween.Hash("name", "tabletDown", "y", -3, "time", 0.5f, "easeType", "easeInQuad"));
				if(GameObject.Find("tutorialTablet") != null) {
						GameObject.Destroy(GameObject.Find("tutorialTablet"));
				}
		}
		
		/// <summary>
		/// Reloads the logs for the new scene, then applies the same visibility rule as Start,
		/// written as a single if/else.
		/// </summary>
		void OnLevelWasLoaded() 
		{
				PopulateTabletLogs();

				if(TAMCXML.CheckAction("tutorial1") && !TAMCXML.CheckAction("chapter7_started")) {

						GameObject.Find("tablet_sprite").GetComponent<Renderer>().enabled = true;
						GameObject.Find("tablet_button").transform.GetComponent<Collider>().enabled = true;
				} else {

						GameObject.Find("tablet_sprite").GetComponent<Renderer>().enabled = false;
						GameObject.Find("tablet_button").transform.GetComponent<Collider>().enabled = false;
				}


		}

		/// <summary>
		/// Pages forward on the log tab only, finding the unlocked log whose order is currentLog +
		/// 1. With currentLog 3 and the order-4 log in slot 12, currentLog becomes 4 and
		/// currentLogID becomes 12, and both go to TAMCXML. If no unlocked log has that order, only
		/// the click sound plays.
		/// </summary>
		void OnTabletButtonForward() 
		{
				if(currentTab == 1) {
						Messenger.Broadcast("click sfx");
						for(int x = 0; x < 40; x++){
								if(tabletOrder[x] == currentLog + 1){
										if(tabletLog[x]){
												currentLog++;
												currentLogID = x;
												DisplayTabletLog();
												TAMCXML.ChangeCurrentTabletLog(currentLog,currentLogID);
												return;
										}
								}
						}
				}
		}
		/// <summary>
		/// Mirror of forward paging: finds the unlocked log with order currentLog - 1, scanning
		/// slots from 39 down to 0.
		/// </summary>
		void OnTabletButtonBackward() 
		{
				if(currentTab == 1) {
						Messenger.Broadcast("click sfx");
						for(int x = 39; x >= 0; x--){
								if(tabletOrder[x] == currentLog - 1){
										if(tabletLog[x]){
												currentLog--;
												currentLogID = x;
												DisplayTabletLog();
												TAMCXML.ChangeCurrentTabletLog(currentLog, currentLogID);
												return;
										}
								}
						}
				}
		}

		/// <summary>
		/// Turns the glow on and starts a coroutine that turns it off 1.1 seconds later.
		/// </summary>
		void OnTabletDisplayGlow() 
		{
				tabletDisplayGlow.SetActive(true);
				StartCoroutine("TabletDisplayPause");
				Messenger.Broadcast("tablet vibrate sfx");
		}

		IEnumerator TabletDisplayPause() 
		{
				yield return new WaitForSeconds(1.1f);
				tabletDisplayGlow.SetActive(false);
				
		}
		
}
