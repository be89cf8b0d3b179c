/*
 * Keeps one HUD alive across scene loads and switches among standard, HO and SHO inventory layouts
 * by the loaded scene's name suffix. Button clicks and Messenger events are routed to handlers,
 * and most handlers only rebroadcast a message for other managers. Difficulty decides whether hint
 * or skip can appear, and EnableHint and EnableSkip swap one button for the other. The inventory
 * panel scrolls in 0.2-unit steps, the same step that MoveAtPosition uses. Every subscription made
 * in OnEnable is removed again in OnDisable.
 */
using UnityEngine;
using System;
using System.Collections;

public class HUDManager : MonoBehaviour {

	public tk2dUIItem tabletButton;
	public tk2dUIItem mapButton;
	
	public tk2dUIItem hintButton;
	public tk2dUIItem skipButton;
	
	public tk2dUIItem hudMoveRight;
	public tk2dUIItem hudMoveLeft;
	
	public tk2dUIItem menuButton;

	public GameObject clippingCharge;

	public GameObject menuDialog;
	public GameObject tutorialDialog;
	
	public GameObject inventoryPanel;

	public static HUDManager current;
	
	/// <summary>
	/// Set true by ChangeHUD("HO") and set false by ChangeHUD("STANDARD") and by every OnEnable;
	/// being static, other scripts can read it without a reference.
	/// </summary>
	public static bool isHoMode = false; //CHANGED WITH HO-HIDDEN OBJECT GAMES
	public static bool isSHoMode = false; //CHANGED WITH HO-HIDDEN OBJECT GAMES
	public GameObject HUDInventory; //SWITCH HUD IN BASE TO SHOW
	public GameObject HOHUDInventory; //HUD FOR HO GAMES
	public GameObject SHOHUDInventory; //HUD FOR HO GAMES

	public GameObject siluetSkipDialog; //SILUET SKIP DIALOG

	public GameObject footstepButton;

	public int popNum;
	
	void Awake() {
		// A second HUD that arrives with a reloaded scene destroys itself and returns before it
		// becomes current or touches difficulty.
		if (current != null && current != this) {
			Destroy(gameObject);
			return;
		}
		DontDestroyOnLoad(gameObject);
		current = this;
		// Applies difficulty once at startup; if no HintManager object exists, Find returns null
		// and this throws.
		OnChangeDifficulty();
	}

	 void EnableHint()
	{
 		// Only difficulty 0 or 1 shows the hint button; skip is hidden at every difficulty.
 		if(GameManager.playerDifficulty < 2){ //HINTS IN
			hintButton.gameObject.SetActive(true);
		}
		skipButton.gameObject.SetActive(false);
	}
	
	 void EnableSkip()
	{
		if(GameManager.playerDifficulty < 2){    //SKIP IN
			skipButton.gameObject.SetActive(true);
			// The skip collider is left off here, so clicks on skip do nothing until it is enabled
			// again.
			clippingCharge.transform.localPosition = new Vector3(0f, -0.3f, -0.0125f);
			skipButton.GetComponent<Collider>().enabled = false;
			hintButton.gameObject.SetActive(false);
        }
	}

	 /// <summary>
	 /// Resets hint timers and announces the change, then always hides skip and also hides hint at
	 /// difficulty 2 or above; it never shows hint, which only EnableHint does.
	 /// </summary>
	 void OnChangeDifficulty()
	{
		GameObject.Find("HintManager").GetComponent<HintManager>().ResetHintTimers();
        Messenger.Broadcast("changed difficulty"); 
		
		//ADD HINT AND SKIP BY NORMAL MODE  
		if(GameManager.playerDifficulty < 2){ //EASY OR NORMAL ADD HINTS
			skipButton.gameObject.SetActive(false);
		} else {
			hintButton.gameObject.SetActive(false);
			skipButton.gameObject.SetActive(false);
		}
	}
	
	void OnEnable()
	{
		// Each line here has a matching removal in OnDisable; without it a disabled or destroyed
		// HUD would still be called, or a handler would be added twice after re-enabling.
		skipButton.OnClick += CallCheckSkip;
		hintButton.OnClick += CallCheckHints;
		hudMoveLeft.OnClick += OnHudMoveLeft;
		hudMoveRight.OnClick += OnHudMoveRight;
		tabletButton.OnClick += OpenTablet;
		mapButton.OnClick += OpenMap;
		menuButton.OnClick += MenuDialogOpen;
        isHoMode = false;
		Messenger.AddListener("remove hud", OnRemoveHUD);
		Messenger.AddListener("show back hud", OnShowBackHUD);
        Messenger.AddListener("show skip", EnableSkip);
		Messenger.AddListener("show hint", EnableHint);
		Messenger.AddListener("move hud right", OnHudMoveRight);
        Messenger.AddListener("move hud left", OnHudMoveLeft);
        Messenger<string>.AddListener("change hud", ChangeHUD);
		Messenger<string>.AddListener("move hud at position", MoveAtPosition);
		Messenger.AddListener("disable menu button", OnDisableMenuButton);
		Messenger.AddListener("enable menu button", OnEnableMenuButton);
		Messenger.AddListener ("show siluet skip dialog", OnSiluetSkipDialogShow);
		Messenger.AddListener ("hide siluet skip dialog", OnSiluetSkipDialogHide);
	}
	
	void OnDisable()
	{
		skipButton.OnClick -= CallCheckSkip;
		hintButton.OnClick -= CallCheckHints;
		hudMoveLeft.OnClick -= OnHudMoveLeft;
		hudMoveRight.OnClick -= OnHudMoveRight;
		tabletButton.OnClick -= OpenTablet;
		mapButton.OnClick -= OpenMap;
		menuButton.OnClick -= MenuDialogOpen;
		
		Messenger.RemoveListener("remove hud", OnRemoveHUD);
		Messenger.RemoveListener("show back hud", OnShowBackHUD);
		Messenger.RemoveListener("show skip", EnableSkip);
		Messenger.RemoveListener("show hint", EnableHint);
		Messenger.RemoveListener("move hud right", OnHudMoveRight);
		Messenger.RemoveListener("move hud left", OnHudMoveLeft);
		Messenger<string>.RemoveListener("change hud", ChangeHUD);
		Messenger<string>.RemoveListener("move hud at position", MoveAtPosition);
		Messenger.RemoveListener("disable menu button", OnDisableMenuButton);
		Messenger.RemoveListener("enable menu button", OnEnableMenuButton);
		Messenger.RemoveListener ("show siluet skip dialog", OnSiluetSkipDialogShow);
		Messenger.RemoveListener ("hide siluet skip dialog", OnSiluetSkipDialogHide);
	}

	
	void Start()
	{
		DontDestroyOnLoad(transform.gameObject);

		//IF INITIALIZED IN HIDDEN OBJECT SCENE SWITCH HUD //IN HIDDEN OBJECT IS NOT POSSIBLE TO GO TO RECOVER MAIN SCENE GAME BY MENU SO, NO NEED TO CHANGE HUD BACK TO NORMAL
		if(Application.loadedLevelName.Substring(Application.loadedLevelName.Length - 3) == "_ho"){
		   // Picks the layout from the scene name's end: "_ho" gives HO, "_sho" gives SHO, and
		   // anything else except main_menu gives STANDARD. For example, "castle_sho" fails the
		   // 3-character test ("sho") and matches the 4-character one. A name shorter than four
		   // characters can make Substring throw.
		   ChangeHUD("HO");
		} else if (Application.loadedLevelName.Substring(Application.loadedLevelName.Length - 4) == "_sho"){ //IF NEW ZONE PLAYED
		   ChangeHUD("SHO");
		} else if(Application.loadedLevelName != "main_menu") { //HUD NORMAL
		   ChangeHUD("STANDARD");
		}
	}

	public void OnSiluetSkipDialogShow() {
		//NEED GAMEOBJECT DISPLAY
		siluetSkipDialog.SetActive (true);
	}
	
	public void OnSiluetSkipDialogHide() {
		siluetSkipDialog.SetActive (false);
	}

	public void OnSiluetSkipDialogYes() {
		siluetSkipDialog.SetActive (false);
	    GameObject.Find("SilhouetteManager").GetComponent<SilhouetteManager>().CallCheckSkip();
	}

	public void OnSiluetSkipDialogNo() {
		siluetSkipDialog.SetActive (false);
	}
	
	
	void CallCheckHints()
	{ 
		Messenger.Broadcast("check hints");
	}
	
	void CallCheckSkip()
	{ 
		Messenger.Broadcast("check skip");
	}

	void OpenTablet()
	{ 
		Messenger.Broadcast("show tablet");
	}
	
	void OpenMap()
	{ 
		Messenger.Broadcast("show map");
	}
	
	void MenuDialogOpen()
	{ 
		menuDialog.SetActive (true);

		//dynamic blocker
		GameObject ZZoneBackPrefs = (GameObject)Instantiate(Resources.Load("zzone_back"));
		// Renamed so that MenuDialogHide can find this blocker again by exact name.
		ZZoneBackPrefs.gameObject.name = "zzone_back_menu";
		ZZoneBackPrefs.layer = LayerMask.NameToLayer("GUI");
		ZZoneBackPrefs.transform.position = new Vector3 (0f, 0f, -4.5f);
	}

	public void MenuDialogHide()
	{
		menuDialog.SetActive (false);
		// If the blocker is missing, Find returns null and this throws.
		GameObject.Find ("zzone_back_menu").GetComponent<ZZoneBack> ().OnZZoneBackHide();
	}

	public void TutorialDialogOpen()
	{ 
		tutorialDialog.SetActive (true);
	}
	
	public void TutorialDialogHide()
	{
		tutorialDialog.SetActive (false);
	}
	
	public void OnBackToMainMenu()
	{
		// DONT_REQUIRE_LISTENER lets the save message go out even when nothing is listening; the
		// player position is saved before the scene changes.
		Messenger.Broadcast("puzzle save", MessengerMode.DONT_REQUIRE_LISTENER);
		GameManager.current.SavePosition();
		menuDialog.SetActive (false);

		StartCoroutine(LoadMainMenu());
	}

	IEnumerator LoadMainMenu()
	{
		yield return new WaitForSeconds(0.7F);
		Destroy(GameObject.Find("HUD_root"));
		Application.LoadLevel("main_menu");
	}
	
	/// <summary>
	/// Moves the HUD down to y = -4 and keeps z; OnShowBackHUD brings it back to y = -1.1 and
	/// resets its scale to 1.
	/// </summary>
	public void OnRemoveHUD()
	{
		// Remove HUD. Used to show static viewpoints.
		gameObject.transform.position = new Vector3(0, -4f, transform.position.z);
	}
	
	public void OnShowBackHUD()
	{
		// Show back HUD
		gameObject.transform.localScale = new Vector3(1f,1f,1f);
		gameObject.transform.position = new Vector3(0, -1.1f, transform.position.z);
	}

	void MoveAtPosition(string position)
	{
		// The offset arrives as text: "0" puts the panel at x = 0 and "-3" at x = -0.6. Text that
		// is not a number makes Convert throw.
		int steps = Convert.ToInt16 (position);
		float newPosition = 0.2f * steps;
		inventoryPanel.transform.position = new Vector3(newPosition, inventoryPanel.transform.position.y, inventoryPanel.transform.position.z);
	}
	
	void OnHudMoveLeft()
	{
		// Scrolls one step only while the panel is left of -0.1, so at x = 0 nothing happens.
		if(inventoryPanel.transform.position.x < -0.1) {
			iTween.MoveBy(inventoryPanel, iTween.Hash("amount", new Vector3(0.2f, 0f, 0f), "speed", 1.75f, "easetype", iTween.EaseType.easeInSine));
		}
    }
	
	/// <summary>
	/// Counts slots that have any child, then scrolls one step left only when more than 9 slots are
	/// used, more than 10 items lie past the current offset, and the panel is still right of -1.8.
	/// For 13 items at x = -0.4 the offset is 2 and 13 - 2 = 11, so the panel moves; at x = -0.6,
	/// 13 - 3 = 10 and it stops.
	/// </summary>
	void OnHudMoveRight()
	{
		//FIND NUMBER OF USED SLOTS
		GameObject[] items = GameObject.FindGameObjectsWithTag("Slot");
		int items_total = 0;
		foreach (GameObject chkItem in items)
		{
			if (chkItem.GetComponent<Slot>().transform.childCount != 0)
			{
				items_total = items_total + 1;
			}
		}
        if (items_total > 9)
		{
			// Convert rounds instead of truncating, so a float result such as -1.9999 still counts
			// as 2 positions.
			int mvPositions = Math.Abs (Convert.ToInt16 (inventoryPanel.transform.position.x / 0.2f));
			if((items_total - mvPositions) > 10 && inventoryPanel.transform.position.x > -1.8f) {
				iTween.MoveBy(inventoryPanel, iTween.Hash("amount", new Vector3(-0.2f, 0f, 0f), "speed", 1.75f, "easetype", iTween.EaseType.easeOutSine));
            }
		}
	}

	public void OnEnableMenuButton() {
		//ENABLE MENU INTERACCION
		if(GameObject.Find ("menu_button") != null) {
			GameObject.Find ("menu_button").GetComponent<BoxCollider>().enabled = true;
			GameObject.Find ("map_button").GetComponent<BoxCollider>().enabled = true;
        }
	}

	public void OnDisableMenuButton() {
		//DISABLE MENU INTERACCION
		if(GameObject.Find ("menu_button") != null) {
			GameObject.Find ("menu_button").GetComponent<BoxCollider>().enabled = false;
			GameObject.Find ("map_button").GetComponent<BoxCollider>().enabled = false;
		}
	}

    /// <summary>
    /// Runs after every scene load on this persistent object and uses the same suffix rules as
    /// Start; loading main_menu leaves the current layout as it is.
    /// </summary>
    void OnLevelWasLoaded() //IN HIDDEN OBJECT SCENE SWITCH HUD //IN HIDDEN OBJECT IS NOT POSSIBLE TO GO TO RECOVER MAIN SCENE GAME BY MENU SO, NO NEED TO CHANGE HUD BACK TO NORMAL
    {
	   if(Application.loadedLevelName.Substring(Application.loadedLevelName.Length - 3) == "_ho"){
	      ChangeHUD("HO");
	   } else if (Application.loadedLevelName.Substring(Application.loadedLevelName.Length - 4) == "_sho"){ //IF NEW ZONE PLAYED
	      ChangeHUD("SHO");
		} else if(Application.loadedLevelName != "main_menu") { //HUD NORMAL
		   ChangeHUD("STANDARD");
		}
    }

	/// <summary>
	/// Each layout turns on its own inventory and turns off the standard one. HO and SHO do not
	/// turn each other off, so only STANDARD clears both. Any other string changes nothing.
	/// </summary>
	void ChangeHUD(string HUDType)
	{
		if(HUDType == "HO") {
			HOHUDInventory.SetActive(true);
			HUDInventory.SetActive(false);
			hudMoveLeft.gameObject.SetActive(false);
			hudMoveRight.gameObject.SetActive(false);
			isHoMode = true;
            Messenger.Broadcast("hud up pop");
        }
        if (HUDType == "SHO")
        {
            SHOHUDInventory.SetActive(true);
            HUDInventory.SetActive(false);
            hudMoveLeft.gameObject.SetActive(false);
            hudMoveRight.gameObject.SetActive(false);
            isSHoMode = true; //FOR SCALING CLIPPING CHARGER
            Messenger.Broadcast("hud up pop");
        }

        if (HUDType == "STANDARD")
		{
			Messenger.Broadcast("hud down");
			HOHUDInventory.SetActive(false);
            SHOHUDInventory.SetActive(false);
			HUDInventory.SetActive(true);
			hudMoveLeft.gameObject.SetActive(true);
			hudMoveRight.gameObject.SetActive(true);
			isHoMode = false;
            isSHoMode = false; //FOR SCALING CLIPPING CHARGER
		}
	}

	public void PlayClickSound() 
	{
		Messenger.Broadcast("click sfx");
	}

	public void OnFindFootsteps()
	{
		Messenger.Broadcast("show footsteps");
		// The coroutine turns off the footstep collider for 2.05 s, so clicks during that time are
		// ignored.
		StartCoroutine(DisableFootstepsButton());
	}

	public IEnumerator DisableFootstepsButton()
	{
		footstepButton.GetComponent<BoxCollider>().enabled = false;
		yield return new WaitForSeconds(2.05F);
		footstepButton.GetComponent<BoxCollider>().enabled = true;
	}
}
