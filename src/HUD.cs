/*
 * Slides the toolbar with iTween according to the mouse position. Hovering a 30-pixel strip at the
 * bottom screen edge raises it, and leaving the 125-pixel area lowers it unless an HO or SHO mode
 * is active or the rise finished under two seconds ago. isHudUp changes in iTween oncomplete
 * callbacks, except on "hud up pop", which sets it at once, raises the bar quickly and broadcasts
 * "hud poped up" when the move ends.
 */
using UnityEngine;

public class HUD : MonoBehaviour {
	private Rect uprect;
	private Rect downrect;
	
	public bool isHudUp = false;
	public bool canMove;
	public float whenHudGoingDown = 0.0f;
	private bool lastState ;
	
	void Awake() {
		canMove = true;
	}
	
	void OnEnable(){
		Messenger.AddListener("hud up pop", OnHudUpPop);
		Messenger.AddListener("hud down", OnHudDown);
	}
	
	void OnDisable(){
		Messenger.RemoveListener("hud up pop", OnHudUpPop);
		Messenger.RemoveListener("hud down", OnHudDown);
	}
	
	void Start () {
		isHudUp = false;
		// Both rects are centred horizontally and are Screen.width/1.56 wide, so a 1024-pixel
		// screen gives about 656; the x of 230 is replaced when center is set.
		uprect = new Rect(230, 0, (Screen.width/1.56f), 125);
		uprect.center = new Vector2((Screen.width/2), 62.5f);
		downrect = new Rect(230, 0, (Screen.width/1.56f), 30);
		downrect.center = new Vector2((Screen.width/2), 15);
	}
	
	void Update () {
		if(downrect.Contains(Input.mousePosition) && !isHudUp){
			OnHudUp();
		}
		if(!uprect.Contains(Input.mousePosition) && isHudUp && !HUDManager.isHoMode && !HUDManager.isSHoMode && whenHudGoingDown < Time.time){
			OnHudDown();
		}
	}
	
	public void OnHudUp(){
		iTween.MoveTo(gameObject,iTween.Hash("name", "hudUp", "y", 0.245f, "time", 0.3f , "easeType", "easeInQuad", "islocal", true, "oncomplete", "HUDStateUp") );
	}
	
	public void OnHudDown(){
		// Lowering is refused while any Item reports itemInAir or an object tagged "arc" exists.
		GameObject[] allItems = GameObject.FindGameObjectsWithTag("Item");
		bool allow = true;
		foreach(GameObject myItem in allItems){
			if(myItem.GetComponent<Item>().itemInAir){
				allow = false;
			}
		}
		if(GameObject.FindGameObjectWithTag("arc") != null){
			allow = false;
		}
		if(allow && whenHudGoingDown < Time.time){
			iTween.MoveTo(gameObject,iTween.Hash("name", "hudDown", "y", 0, "time", 0.3f , "easeType", "easeInQuad", "islocal", true, "oncomplete", "HUDStateDown") );
		}
	}
	
	public void HUDStateUp(){
		isHudUp = true;
		// This gives a two-second grace period after the rise before Update or OnHudDown may lower
		// the bar.
		whenHudGoingDown = Time.time + 2.0f;
	}
	
	public void HUDStateDown(){
		isHudUp = false;
	}
	
	public void OnHudUpPop(){
		iTween.MoveTo(gameObject, iTween.Hash("name","huduppop", "y", 0.245f, "time", 0.1f, "easeType", "easeInQuad", "islocal", true, "oncomplete", "HudUpPoped"));
		// isHudUp is set before the move ends, so Update does not start a second rise while the
		// pop is in progress.
		isHudUp = true;
	}
	
	public void HudUpPoped(){
		Messenger.Broadcast("hud poped up");
	}
}
