/*
 * Runs scripted conversations read from the save XML. Each click on this object's collider
 * broadcasts "show dialog" with dialogCounter, and ShowDialog finds the entry with that id, has it
 * spoken, shows it through CommentManager and plays its animation. DialogHide then waits out
 * talkingPause, returns the speaker to idle and advances dialogCounter. OnLevelWasLoaded picks the
 * speaker and starting id for each scene and starts the first line after a pause through
 * SetupDialog. Ids 9 and 11 record story actions, swap sprites and hand out a quest item, and
 * after ids 7, 9 and 11 the collider stays disabled.
 */
using UnityEngine;
using System.Collections;
using System.Xml.Linq;
using System.Linq;

public class DialogManager : MonoBehaviour {
	public string filepath;
	public string playerName;
	private GameObject dialogText, dialogBack;
	
	public string tempID, tempSentence, tempAnimation, tempSound;
	/// <summary>
	/// Id of the next line to show. It is only advanced in DialogHide, so during OnMouseDown it
	/// still holds the id just broadcast.
	/// </summary>
	public int dialogCounter;
	public bool isDialogShowed;
	/// <summary>
	/// Seconds a line stays up. It is passed to CommentManager and, plus 0.35 s, used as the wait
	/// in DialogHide.
	/// </summary>
	public float talkingPause;
	public int dialogPause;
	public string currentAnimationObject, idleAnimation;
	
	void OnEnable() {
		Messenger<int>.AddListener("show dialog", ShowDialog);
		Messenger.AddListener("enable dialog collider", EnableDialogCollider);
		Messenger<string, string>.AddListener("setup dialog", SetupDialog);
	}
	
	void OnDisable() {
		Messenger<int>.RemoveListener("show dialog", ShowDialog);
		Messenger.RemoveListener("enable dialog collider", EnableDialogCollider);
		Messenger<string, string>.RemoveListener("setup dialog", SetupDialog);
	}
	
	public void SetupDialog(string dialogObject, string dialogIdleAnimation) {
		if (Application.loadedLevelName == "hatch_main" && !TAMCXML.CheckAction("chapter6_started")) {
			dialogPause = 6;
		}
		// Started by name, so it can also be stopped by that name; dialogPause is in whole
		// seconds.
		StartCoroutine ("FirstDialogPause", dialogPause);
	}
	
	IEnumerator FirstDialogPause(int timeDialogPause) {
		yield return new WaitForSeconds(timeDialogPause); 
		// The scene is checked after the wait, so if another scene loaded meanwhile, no line is
		// shown. The map and tablet buttons stay disabled until OnMouseDown reaches id 9 or 11.
		if (Application.loadedLevelName == "houses_main" || Application.loadedLevelName == "hatch_main") {
			Messenger<int>.Broadcast("show dialog", dialogCounter);
			GameObject.Find("map_button").GetComponent<BoxCollider> ().enabled = false;
			GameObject.Find("tablet_button").GetComponent<BoxCollider> ().enabled = false;
		}
	}	

	public void ShowDialog(int startID) {
		if (!gameObject.GetComponent<Collider>().enabled) {
			GetComponent<Collider>().enabled = true;
		}
		dialogText = GameObject.Find("comment_text");
		dialogBack = GameObject.Find("comment_message_box");
		// Every dialog element in the save XML is projected here. Element(...).Value throws if any
		// of the four children is missing, even in entries that are never shown.
		var dialogListDesc = from q in TAMCXML.SaveGameXML().Descendants("dialog")
			select new {
			dialogID = q.Element("id").Value,
			dialogSentence = q.Element("sentence").Value,
			dialogSound = q.Element("sound").Value,
			dialogAnimation = q.Element("animation").Value
		};
		foreach (var dialog in dialogListDesc) {
			// Ids are compared as strings, so "8" matches startID 8. Because isDialogShowed is set
			// on the first match, only one line is shown, and a broadcast while a line is up is
			// ignored.
			if (dialog.dialogID == startID.ToString() && !isDialogShowed) {
				Messenger<string>.Broadcast("speak dialog", dialog.dialogSound.ToString());
				GameObject.Find("SceneManager").GetComponent<CommentManager>().DisplayDialogComment(dialog.dialogSentence.ToString(), talkingPause);
				isDialogShowed = true;
				GameObject.Find(currentAnimationObject).GetComponent<tk2dSpriteAnimator>().Play(dialog.dialogAnimation.ToString());
				DialogShow();
			}
		}
	}
	
	public void DialogShow() {	
		if (isDialogShowed == true) {
			// The collider of the object named DialogManager is turned off, so clicks cannot skip
			// a line while it plays.
			GameObject.Find("DialogManager").GetComponent<Collider>().enabled = false;
			StartCoroutine("DialogHide");
		}
	}
	
	public IEnumerator DialogHide() {	
		yield return new WaitForSeconds(talkingPause + 0.35f);
		isDialogShowed = false;
		// Before the increment, dialogCounter holds the id just shown. After 7, 9 or 11 the
		// collider stays off, so further clicks do nothing until ShowDialog or
		// EnableDialogCollider turns it back on.
		if (dialogCounter != 7 && dialogCounter != 9 && dialogCounter != 11 && Application.loadedLevelName != "main_menu") {
			GameObject.Find("DialogManager").GetComponent<Collider>().enabled = true;
		}
		if (GameObject.Find(currentAnimationObject) != null) {
			GameObject.Find(currentAnimationObject).GetComponent<tk2dSpriteAnimator>().Play(idleAnimation);
		}
		// The click-to-continue prompt appears only until the scene's conversation has been
		// recorded as seen.
		if (!TAMCXML.CheckAction("dialog04_seen") && Application.loadedLevelName == "houses_main") {
			if (GameObject.Find("click_continue") != null) {
				GameObject.Find("click_continue").GetComponent<Renderer>().enabled = true;
			}
			if (GameObject.Find("click_continue_text") != null) {
				GameObject.Find("click_continue_text").GetComponent<Renderer>().enabled = true;
			}
		}
		if (!TAMCXML.CheckAction("dialog06_seen") && Application.loadedLevelName == "hatch_main") {
			if (GameObject.Find("click_continue") != null) {
				GameObject.Find("click_continue").GetComponent<Renderer>().enabled = true;
			}
			if (GameObject.Find("click_continue_text") != null) {
				GameObject.Find("click_continue_text").GetComponent<Renderer>().enabled = true;
			}
		}
		dialogCounter++;
	}	
	
	void OnMouseDown() {
		if (GameObject.Find("click_continue") != null) {
			GameObject.Find("click_continue").GetComponent<Renderer>().enabled = false;
		}
		if (GameObject.Find("click_continue_text") != null) {
			GameObject.Find("click_continue_text").GetComponent<Renderer>().enabled = false;
		}
		// Trace in houses_main: the scene starts the counter at 8, DialogHide moves it to 9, and
		// this click shows id 9 and then takes the dialogCounter == 9 branch below.
		Messenger<int>.Broadcast("show dialog", dialogCounter);
		if (dialogCounter == 3) {
			Messenger<string, int>.Broadcast("objective", "objectives_dialog_add", 3);
		}
		if (dialogCounter == 5) {
			Messenger<string, int>.Broadcast("objective", "objectives_dialog_add", 4);
		}
		if (dialogCounter == 7) {
			TAMCXML.SetAction("dialog01_seen");
		}
		// Ends the ghost family conversation. It records the action, raises the doll arm, starts
		// the item hand-out and re-enables the HUD buttons that FirstDialogPause disabled.
		if (dialogCounter == 9) {
			TAMCXML.SetAction("dialog04_seen");
			SpriteShow("ghost_girl_right_arm_up");
			SpriteHide("ghost_girl_right_arm_down");
			StartCoroutine(HideGhostFamily());
			GameObject.Find("map_button").GetComponent<BoxCollider> ().enabled = true;
			GameObject.Find("tablet_button").GetComponent<BoxCollider> ().enabled = true;
			GameObject.Find("menu_button").GetComponent<BoxCollider> ().enabled = true;
			GameObject.Find("click_continue").GetComponent<Renderer>().enabled = false;
			GameObject.Find("click_continue_text").GetComponent<Renderer>().enabled = false;
		}
		if (dialogCounter == 11) {
			TAMCXML.SetAction("dialog06_seen");
			SpriteShow("rory_right_hand");
			SpriteHide("rory_right_hand_stick");
			StartCoroutine(HideRory());
			GameObject.Find("map_button").GetComponent<BoxCollider> ().enabled = true;
			GameObject.Find("tablet_button").GetComponent<BoxCollider> ().enabled = true;
			GameObject.Find("menu_button").GetComponent<BoxCollider> ().enabled = true;
			GameObject.Find("click_continue").GetComponent<Renderer>().enabled = false;
			GameObject.Find("click_continue_text").GetComponent<Renderer>().enabled = false;
		}
	}

	void EnableDialogCollider() {
		this.gameObject.GetComponent<Collider>().enabled = true;
	}
	
	void OnLevelWasLoaded() {
		if (Application.loadedLevelName == "drivein_main") {
			TAMCXML.SetAction("chapter1_started");
		}
		if (Application.loadedLevelName == "houses_main") {
			isDialogShowed = false;
			currentAnimationObject = "ghost_girl_head";
			idleAnimation = "ghost_girl_idle";
			// The conversation starts only after put_doll_arm and before dialog04_seen. In every
			// other case the ghost_family object is destroyed below.
			if (!TAMCXML.CheckAction("dialog04_seen") && TAMCXML.CheckAction("put_doll_arm")) {
				dialogPause = 1;
				dialogCounter = 8;
				SetupDialog("ghost_girl_head", "ghost_girl_idle");
			}
			if (TAMCXML.CheckAction("dialog04_seen")) {
				Destroy(GameObject.Find("ghost_family"));
			}
			if (!TAMCXML.CheckAction("put_doll_arm")) {
				Destroy(GameObject.Find("ghost_family"));
			}
		}
		if (Application.loadedLevelName == "hatch_main") {
			isDialogShowed = false;
			currentAnimationObject = "rory_head";
			idleAnimation = "rory_idle";
			if (!TAMCXML.CheckAction("dialog06_seen")) {
				// Starting at id 10, the hatch conversation runs to id 11. Once dialog06_seen is
				// recorded, dieter_rory is destroyed instead.
				if (!TAMCXML.CheckAction("chapter6_started")) {
					dialogPause = 6;
				}
				if (TAMCXML.CheckAction("chapter6_started")) {
					dialogPause = 2;
				}
				dialogCounter = 10;
				SetupDialog("rory_head", "rory_idle");
			}
			if (TAMCXML.CheckAction("dialog06_seen")) {
				Destroy(GameObject.Find("dieter_rory"));
			}
		}
		if (Application.loadedLevelName == "main_menu") {
			gameObject.GetComponent<BoxCollider>().enabled = false;
		}
	}
	
	public void SpriteHide(string spriteObj) {
		// GameObject.Find returns null when no active object has the name, so a missing sprite
		// throws here.
		GameObject.Find (spriteObj).GetComponent<SpriteMan>().HideTween(1f, 0f);
	}
	
	public void SpriteShow(string spriteObj) {
		GameObject.Find (spriteObj).GetComponent<SpriteMan>().ShowTween(0f, 1f);
	}
	
	IEnumerator HideGhostFamily() {
		// The prefab is loaded from a Resources folder. The clone is renamed because Instantiate
		// appends (Clone), and it is placed at this object's position.
		var _item = Instantiate(Resources.Load("Items/item_mansion_arch_key")) as GameObject;
		_item.gameObject.name = "item_mansion_arch_key";
		_item.transform.position = new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y, this.gameObject.transform.position.z);
		yield return new WaitForSeconds(0.2f);
		// After a 0.2 s delay, sending OnMouseDown runs the item's click handler as if the player
		// had clicked it.
		_item.SendMessage("OnMouseDown");
		TAMCXML.SetItemAvailable("item_mansion_arch_key");
		// The speaker sprites fade only after 3 seconds, and the family collider is disabled so it
		// can no longer be clicked.
		yield return new WaitForSeconds(3);
		SpriteHide("family");
		GameObject.Find("family").GetComponent<Collider>().enabled = false;
		SpriteHide("ghost_girl_head");
		SpriteHide("ghost_girl");
		SpriteHide("ghost_girl_eyes");
		SpriteHide("ghost_girl_eyebrows");
		SpriteHide("ghost_girl_right_arm_up");
	}
	
	IEnumerator HideRory() {
		var _item = Instantiate(Resources.Load("Items/item_stick")) as GameObject;
		_item.gameObject.name = "item_stick";
		_item.transform.position = new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y, this.gameObject.transform.position.z);
		yield return new WaitForSeconds(0.1f);
		_item.SendMessage("OnMouseDown");
		TAMCXML.SetItemAvailable("item_stick");
		yield return new WaitForSeconds(3);
		SpriteHide("rory_head");
		SpriteHide("rory_body");
		GameObject.Find("rory_body").GetComponent<Collider>().enabled = false;
		SpriteHide("rory_right_hand");
		SpriteHide("rory_left_hand");
	}	
}
