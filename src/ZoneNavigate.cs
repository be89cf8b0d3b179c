/*
 * Turns a collider into an exit to another scene: a click saves the game, fades to black and loads
 * the scene named by zoneName one second later. "action changed" broadcasts that name myAction
 * decide, through TAMCXML.CheckAction, whether the collider is on. Hovering sets the cursor and
 * asks for a tooltip, and the "show hint path" and "show footsteps" broadcasts spawn a direction
 * arrow or footprints over the exit. Listeners exist only while the component is enabled.
 */
using UnityEngine;
using System.Collections;

public class ZoneNavigate : MonoBehaviour {
	
	private float fromValue = 1.0f;
	private GameObject tweenCamera;
	private string navArrow;
	string tempZoneName;
	
	public string zoneName;
	public bool loadNextScene;
	public string myAction;
	public bool activate;
	public bool isPuzzle;

	public HintNavigate hintNavigateChoice;
	
	public enum HintNavigate{
		N,
		NW,
		NE,
		S,
		SW,
		SE,
		W,
		E,
		UP
	}

	public string tooltip;

	void OnEnable () {
		Messenger<string>.AddListener ("action changed", OnZZoneNavigateCheck);
		Messenger<string>.AddListener ("show hint path", OnShowHintChoice);
		Messenger.AddListener ("show footsteps", OnShowFootstepsChoice);
	}
	
	void OnDisable () {
		Messenger.RemoveListener ("show footsteps", OnShowFootstepsChoice);
		Messenger<string>.RemoveListener ("action changed", OnZZoneNavigateCheck);
		Messenger<string>.RemoveListener ("show hint path", OnShowHintChoice);
	}
	
	/// <summary>
	/// Editor-only view of the exit: a translucent green box the size of the collider bounds, drawn
	/// at the object's position.
	/// </summary>
	void OnDrawGizmos(){
		Gizmos.color = new Color (0.3f, 1.0f, 0.3f, 0.3f);
		Gizmos.DrawCube (transform.position, GetComponent<Collider>().bounds.size);
	}
	
	void Awake(){
		tempZoneName = "";
		tweenCamera = Camera.main.gameObject;
	}
	
	// Use this for initialization
	void Start () {

		// Passing its own action makes the equality test in OnZZoneNavigateCheck pass, so the
		// collider state is settled once at start before any broadcast arrives.
		OnZZoneNavigateCheck (myAction);

		// The tooltip is looked up by destination scene name and overwrites any value set in the
		// Inspector.
		tooltip = TAMCXML.GetZoneNavigateTooltip (zoneName);

	}
	
	void OnMouseDown(){

		// A click does nothing while any object tagged "arc" or "cantgo" is in the scene.
		if (GameObject.FindGameObjectWithTag ("arc") == null && GameObject.FindGameObjectWithTag("cantgo") == null) {

			(Instantiate (Resources.Load ("game_blocker") as GameObject, new Vector3 (0, 0, -4.5f), Quaternion.identity) as GameObject).name = "game_blocker";
			
			// Removes a leftover fade_black so it is not stacked with the new fade-out.
			if (GameObject.Find ("fade_black")) {
				Destroy (GameObject.Find ("fade_black"));
			}
			
			GameObject fadeBlack = Instantiate (Resources.Load ("GUI/fade_out_black"), new Vector3 (0, 0, -5), Quaternion.identity) as GameObject;
			fadeBlack.name = "fade_out_black";
			fadeBlack.GetComponent<CrossFade> ().FadeOut ();

			// Started as a coroutine, so the save, wait and load run over later frames while this
			// handler returns at once.
			StartCoroutine ("LoadScene");

			Messenger.Broadcast("footsteps sfx");

		
		}
	}

	void OnMouseEnter()
	{
		// Instantiated prefabs get "(Clone)" added to their name, so both spellings of the tooltip
		// object are cleared before the new tooltip is requested.
		if (GameObject.Find ("tooltip_text")) {
			Destroy(GameObject.Find ("tooltip_text"));
		}
		if (GameObject.Find ("tooltip_text(Clone)")) {
			Destroy(GameObject.Find ("tooltip_text(Clone)"));
		}

		Messenger<string,GameObject>.Broadcast ("show zone navigate tooltip", tooltip, gameObject);

	}

	void OnMouseOver(){
		// Cursor hints change only when GameManager.playerDifficulty is below 2: puzzle exits get
		// the puzzle cursor, other "znavigate" or "shozone" exits the forward one.
		if (GameManager.playerDifficulty < 2) {
			if (gameObject.tag == "znavigate" || gameObject.tag == "shozone") {
				if (isPuzzle) {
					Messenger.Broadcast ("cursor puzzle");
				}
			}
			if ((gameObject.tag == "znavigate" || gameObject.tag == "shozone") && !isPuzzle) {
				Messenger.Broadcast ("cursor forward");
			}
		}
		// The back exit shows its glow on every hover frame at any difficulty; OnShowBackGradient
		// only instantiates it when none exists yet.
		if (gameObject.name == "zone_back") {
			if (GameManager.playerDifficulty < 2) {
				Messenger.Broadcast ("cursor back");
			}
			OnShowBackGradient();
		}
	}
	
	void OnMouseExit(){
		Messenger.Broadcast ("cursor default");
		if (GameObject.Find ("tooltip_text")) {
			Destroy(GameObject.Find ("tooltip_text"));
		}
		if (GameObject.Find ("tooltip_text(Clone)")) {
			Destroy(GameObject.Find ("tooltip_text(Clone)"));
		}
	}
	
	void OnShowBackGradient(){
		if (GameObject.Find ("sprite_back_glow") == null) {
			(Instantiate (Resources.Load ("GUI/sprite_back_glow"), transform.position, transform.rotation) as GameObject).name = "sprite_back_glow";
		}		
	}
	
	void updateFromValue(float newValue){
		Camera.main.orthographicSize = newValue;
	}
	
	IEnumerator LoadScene(){
		// Saves first, so progress is stored before the scene is replaced; an object named "HUD"
		// with a HUD component must exist or this throws.
		Messenger.Broadcast ("save game");
		GameObject.Find ("HUD").GetComponent<HUD>().canMove = true;
		Messenger.Broadcast("hud down");
		// The one-second wait lets the fade started in OnMouseDown play before
		// Application.LoadLevel swaps in the scene named by zoneName.
		yield return new WaitForSeconds (1);
		
		Application.LoadLevel (zoneName);
	}
	
	void OnZZoneNavigateCheck(string callerAction){
		// Only broadcasts naming this exit's own action count, and an empty myAction leaves the
		// collider as set in the scene. A satisfied action enables the collider and records the
		// destination through TAMCXML.SetSceneAvailable; otherwise the collider is off, so the
		// exit takes no clicks or hovers.
		if (callerAction == myAction) {
			if (myAction != ""){
				activate = TAMCXML.CheckAction (myAction);
				if (activate) {
					transform.gameObject.GetComponent<Collider>().enabled = true;
					TAMCXML.SetSceneAvailable (zoneName);
				} else {
					gameObject.transform.GetComponent<Collider>().enabled = false;
				}
			}
		}
	}
	
	void OnShowHintChoice(string hintZoneName){
		// Only one hint arrow exists at a time, and only the exit whose zoneName matches the
		// broadcast makes one: a choice of NE, for example, loads Hint/path_nav_NE, tags it
		// "path_nav" and moves it to this exit's x and y while keeping the prefab's own z.
		if (GameObject.FindGameObjectWithTag ("path_nav") == null) {
			if (hintNavigateChoice == HintNavigate.E && zoneName == hintZoneName) {
				GameObject pathNav = Instantiate (Resources.Load ("Hint/path_nav_E")) as GameObject;
				pathNav.gameObject.name = "path_nav_E";
				pathNav.gameObject.tag = "path_nav";
				pathNav.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, pathNav.transform.position.z);
			} 
			if (hintNavigateChoice == HintNavigate.N && zoneName == hintZoneName) {
				GameObject pathNav = Instantiate (Resources.Load ("Hint/path_nav_N")) as GameObject;
				pathNav.gameObject.name = "path_nav_N";
				pathNav.gameObject.tag = "path_nav";
				pathNav.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, pathNav.transform.position.z);
			} 
			if (hintNavigateChoice == HintNavigate.NE && zoneName == hintZoneName) {
				GameObject pathNav = Instantiate (Resources.Load ("Hint/path_nav_NE")) as GameObject;
				pathNav.gameObject.name = "path_nav_NE";
				pathNav.gameObject.tag = "path_nav";
				pathNav.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, pathNav.transform.position.z);
			} 
			if (hintNavigateChoice == HintNavigate.NW && zoneName == hintZoneName) {
				GameObject pathNav = Instantiate (Resources.Load ("Hint/path_nav_NW")) as GameObject;
				pathNav.gameObject.name = "path_nav_NW";
				pathNav.gameObject.tag = "path_nav";
				pathNav.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, pathNav.transform.position.z);
			} 
			if (hintNavigateChoice == HintNavigate.S && zoneName == hintZoneName) {
				GameObject pathNav = Instantiate (Resources.Load ("Hint/path_nav_S")) as GameObject;
				pathNav.gameObject.name = "path_nav_S";
				pathNav.gameObject.tag = "path_nav";
				pathNav.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, pathNav.transform.position.z);

			} 
			if (hintNavigateChoice == HintNavigate.SW && zoneName == hintZoneName) {
				GameObject pathNav = Instantiate (Resources.Load ("Hint/path_nav_SW")) as GameObject;
				pathNav.gameObject.name = "path_nav_SW";
				pathNav.gameObject.tag = "path_nav";
				pathNav.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, pathNav.transform.position.z);
			} 
			if (hintNavigateChoice == HintNavigate.SE && zoneName == hintZoneName) {
				GameObject pathNav = Instantiate (Resources.Load ("Hint/path_nav_SE")) as GameObject;
				pathNav.gameObject.name = "path_nav_SE";
				pathNav.gameObject.tag = "path_nav";
				pathNav.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, pathNav.transform.position.z);
			} 
			if (hintNavigateChoice == HintNavigate.W && zoneName == hintZoneName) {
				GameObject pathNav = Instantiate (Resources.Load ("Hint/path_nav_W")) as GameObject;
				pathNav.gameObject.name = "path_nav_W";
				pathNav.gameObject.tag = "path_nav";
				pathNav.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, pathNav.transform.position.z);

			}  
			if (hintNavigateChoice == HintNavigate.UP && zoneName == hintZoneName) {
				GameObject pathNav = Instantiate (Resources.Load ("Hint/path_nav_UP")) as GameObject;
				pathNav.gameObject.name = "path_nav_UP";
				pathNav.gameObject.tag = "path_nav";
				pathNav.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, pathNav.transform.position.z);
			}
		}
	}
	
	void OnShowFootstepsChoice(){
		// Footprints appear only when TAMCXML.CheckFootstepsScene accepts the destination and the
		// collider is enabled, so exits still locked by OnZZoneNavigateCheck get none.
		if (TAMCXML.CheckFootstepsScene (zoneName)) {
			if (transform.gameObject.GetComponent<Collider>().enabled) {
				GameObject footsteps = Instantiate (Resources.Load ("Hint/footsteps")) as GameObject;
				footsteps.gameObject.name = "footsteps";
				footsteps.transform.position = new Vector3 (gameObject.transform.position.x, gameObject.transform.position.y, footsteps.transform.position.z);
			}
		} else {
			return;
		}
	}
}
