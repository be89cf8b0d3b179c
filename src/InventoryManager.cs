/*
 * Keeps the inventory as an array of item names indexed by slot number, with slots 1 to 20 in use,
 * and moves item GameObjects between the tagged Slot objects to match it. SortSlot empties one
 * slot and shifts later items down to close the gap. ReattachItem puts an item back in the first
 * free slot and rebuilds the HUD if a slot ends up with two children. The remaining methods mark
 * pairs and items in the save XML and destroy world items that are already held or used.
 */
using UnityEngine;
using System.Collections;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Linq;

public class InventoryManager : MonoBehaviour {
	public string[] slotContent;
	public GameObject[] worldItems;
	public string tmpItem;
	public string tmpHotspot;
	public string tmpName;
	public string tmpItemUName;
	public string tmpItemUUsed;
	public GameObject[] slots;
	public string filepath;
	public string playerName;
	public static InventoryManager current;
	public static int maxInventorySize = 20;
	
	private int _slotNumber;
	
	void Awake() {
		if (current != null && current != this) {
			Destroy(gameObject);
		} else {
			DontDestroyOnLoad(gameObject);
			current = this;
		}
		// With 22 entries, indexes 1 to 20 and SortSlot's i+1 look-ahead up to 21 stay in range;
		// index 0 is written only when ReattachItem finds no free slot.
		slotContent = new string[22];
	}

	void OnEnable()
	{
		Messenger<string>.AddListener("check item available", CheckItemAvailable);
	}
	
	void OnDisable()
	{
		Messenger<string>.RemoveListener("check item available", CheckItemAvailable);
	}

	void Start() {
		slots = GameObject.FindGameObjectsWithTag("Slot");
	}


	public void AddItem(string itemName, int slotNumber) {
		slotContent[slotNumber] = itemName;
	}
	
	public void RemoveItem(string itemName, int slotNumber) {
		// Clears the given slot number whatever it holds; itemName is not checked against it.
		slotContent[slotNumber] = "";
	}

	public void ReattachItem(GameObject itemReattach) {
		slots = GameObject.FindGameObjectsWithTag("Slot");
		// Finds the lowest empty slot from 1 to 20 that has a matching Slot object. If none
		// qualifies, the number stays 0 and the item is recorded at index 0.
		int _slotReattachNumber = 0;
		for (int i = 1; i < 21; i++) {
			foreach (GameObject slot in slots) {
				if (slotContent[i] == null || slotContent[i] == "") {
					if (slot.GetComponent<Slot>().slotNumber == i) {
						_slotReattachNumber = i;
					}
				}
				if (_slotReattachNumber > 0) {
					break; //for del for
				}
			}
			if (_slotReattachNumber > 0) {
				break; //for del for
			}
		}
		
		AddItem(itemReattach.name, _slotReattachNumber);
		foreach (GameObject slot in slots) {
			if (slot.GetComponent<Slot>().slotNumber == _slotReattachNumber) {
				// When the punch finishes, iTween calls OnItemReattachHudDown on the item.
				iTween.PunchScale(itemReattach, iTween.Hash("amount", new Vector3(0.3f,0.3f,0.3f), "time", 1.0f, "oncomplete", "OnItemReattachHudDown"));
				itemReattach.transform.position = slot.gameObject.transform.position;
				itemReattach.transform.parent = slot.gameObject.transform;
			}
		}
		GameObject.Find("HUD").GetComponent<HUD>().canMove = true;
		// A slot with more than one child means two items share it. The HUD is then rebuilt: the
		// names are cleared, the inventory items are destroyed, and GameManager.PopulateHud fills
		// the slots again.
		int _slotOccupied  = 0;
		foreach (GameObject slot in slots) {
			if(slot.GetComponent<Slot>().transform.childCount > 1)
			{
				_slotOccupied  = 1;
				break;
			}
		}
		
		if(_slotOccupied  == 1)
		{
			ClearInventory();
			foreach(GameObject destroyItem in GameObject.FindGameObjectsWithTag("Item"))
			{
				if(destroyItem.GetComponent<Item>().itemState == Item.State.Inventory)
				{
					Destroy(destroyItem);
				}
			}
			GameObject.Find ("GameManager").GetComponent<GameManager> ().PopulateHud ();
		}
		
		Messenger.Broadcast("save game");
	}
	
	
	/// <summary>
	/// Locks HUD movement and sets it to go down 2 s from now. Then it clears the slot and walks
	/// slots 1 to 20, moving the item in slot i+1 into any empty slot i. One upward pass carries
	/// the gap along, so A,_,B,C becomes A,B,C,_ in a single call.
	/// </summary>
	public void SortSlot(string itemName, int slotNumber) {
		_slotNumber = slotNumber;
		int _newSlotFree  = 0;
		GameObject.Find("HUD").GetComponent<HUD>().canMove = false;
		/*		disable slot boxcollider && wait and close hud */
		GameObject.Find("HUD").GetComponent<HUD>().whenHudGoingDown = Time.time + 2.0f;
		
		RemoveItem(itemName, _slotNumber);
		slots = GameObject.FindGameObjectsWithTag("Slot");
		for (int i = 1; i < 21; i++) {
			if (slotContent[i] == null || slotContent[i] == "") {
				if(slotContent[i+1] != null && slotContent[i+1] != "") {
					// Items are found in the scene by the name stored in the slot, so each item
					// name must be unique and present or this returns null.
					GameObject nextItem = GameObject.Find(slotContent[i+1]);
					foreach (GameObject slot in slots) {
						if (slot.GetComponent<Slot>().slotNumber == i) {
							nextItem.transform.parent = slot.transform;
							nextItem.transform.position = slot.transform.position;
							nextItem.GetComponent<Item>().itemInAir = true;
							nextItem.GetComponent<Item>().itemInSort = true;
							
							slotContent[i] = slotContent[i+1];
							slotContent[i+1] = "";
							_newSlotFree = i;
							
							nextItem.GetComponent<Item>().itemInAir = false;
							nextItem.GetComponent<Item>().itemInSort = false;
							break;
						}
					}
				}
			}
		}
		
		if(GameObject.Find("HUD") != null)
		{
			GameObject.Find("HUD").GetComponent<HUD>().OnHudDown();
		}
		
		_slotNumber = 0; //STATIC FROM XML NOT NEEDED
		// When the last item moved landed in slot 10 or lower, or when nothing moved, the panel
		// scrolls back to offset 0 after 0.4 s.
		if(_newSlotFree < 11) {
			StartCoroutine(WaitForHudMove());
		}
	}

	IEnumerator WaitForHudMove() {
		yield return new WaitForSeconds(0.4F);
		Messenger<string>.Broadcast("move hud at position", "0");
	}
	
	/// <summary>
	/// Single throws unless exactly one action has this pair_item. A matching pair_hotspot unlocks
	/// the action, destroys the item, runs the hotspot, saves and announces the action; a mismatch
	/// shows the not_working comment.
	/// </summary>
	public bool CheckPair(string itemName, string hotspotName) 
	{
		XElement action = (from x in TAMCXML.SaveGameXML().Descendants("actions").Elements("action")
		                   where x.Element("pair_item").Value == itemName
		                   select x).Single();
		
		if(action.Element("pair_hotspot").Value == hotspotName)  {
			action.Element("unlocked").SetValue(true);
			GameObject.Find(itemName).GetComponent<Item>().ItemDestroy();
			GameObject.Find(hotspotName).GetComponent<Hotspot>().OnDoAction();
			Messenger.Broadcast("save game");
			Messenger<string>.Broadcast("action changed", action.Element("name").Value);
			return true;
		} else {
			GameObject.Find("SceneManager").GetComponent<CommentManager>().DisplayComment("not_working",1);
			return false;
		}
	}

	/// <summary>
	/// Only items still in the world are checked. One is destroyed if its name already sits in
	/// slots 1 to 20 or if its save entry has used set to "true". Each world item needs exactly one
	/// items/item entry with its name, or Single throws.
	/// </summary>
	public void CheckItemAvailable(string callerAction) {
		worldItems = GameObject.FindGameObjectsWithTag("Item");
		XDocument doc = TAMCXML.SaveGameXML();
		foreach (GameObject chkWorldItem in worldItems) {
			bool _destroyItem = false;
			if (chkWorldItem.GetComponent<Item>().itemState == Item.State.World) { // ITEM IN WORLD
				for (int i = 1; i < 21; i++) { // COMPROVACIÓ SLOT BUGGY
					if (slotContent[i] == chkWorldItem.gameObject.name) { // IF ITEM IN SLOT
						_destroyItem = true;
					}
				}
				if((from x in doc.Descendants("items").Elements("item")
				    where x.Element("name").Value == chkWorldItem.gameObject.name
				    select x).Single().Element("used").Value == "true") { // IF ITEM USED IN XML
					_destroyItem = true;
				}
			}
			
			if (_destroyItem) { // ITEM IN ILEGAL CONDITIONS -> DESTROY
				Destroy (chkWorldItem);
			}
		}
	}

	/// <summary>
	/// SetValue(true) stores the text "true", which is the exact value CheckItemAvailable compares
	/// against.
	/// </summary>
	public void SetItemUsedXML(string ItemName) {
		(from x in TAMCXML.SaveGameXML().Descendants("items").Elements("item")
		 where x.Element("name").Value == ItemName
		 select x).Single().Element("used").SetValue(true);
		Messenger<string>.Broadcast("action changed", "");
	}

	public void ClearInventory() {
		// Replaces the whole array, so all 22 entries become null; the slot checks treat null the
		// same as empty.
		slotContent = new string[22];  // Fer fora de HUD, ja que apareix buida encara que conte items
	}
}
