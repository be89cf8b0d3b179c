/*
 * Throttles rapid clicks on a search scene background, using the static counters on HOManager.
 * Each click bumps clickCounter, and once more than three clicks land in the same rounded second,
 * blockTimer is set two seconds ahead. While blocked, a click spawns a ho_click_blocker tile at
 * the cursor and, when no tile was there, a fading ho_warning. Update removes both and restores
 * the default cursor once the block has expired.
 */
using UnityEngine;

public class HOClickBG : MonoBehaviour {
	int lastTime = 0;
	// Use this for initialization
	void Start () {
		lastTime = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if(Time.time > HOManager.blockTimer){
			Messenger.Broadcast("cursor default");
			if(GameObject.FindGameObjectWithTag("tile") != null) {
				Destroy(GameObject.FindGameObjectWithTag("tile"));
			}
			if(GameObject.Find("ho_warning") != null){
				Destroy(GameObject.Find("ho_warning"));
			}
		}
	}
	
	void OnMouseDown(){
		// Rounding to whole seconds buckets clicks, so clicks at 3.4s and 3.6s fall in different
		// seconds (3 and 4) and do not count as a burst.
		int currTime = (int) System.Math.Round(Time.time);
		if(HOManager.clickCounter == 0){
			HOManager.clickTimer = Time.time;
		}
		//if in 1 second there are more than 3 clicks, blockTimer increases
		if(HOManager.clickCounter > 3 && lastTime == currTime){
			HOManager.clickTimer = Time.time;
			// A new block is only started when none is running, so bursts during a block do not
			// extend it; clickTimer is also moved to the block's end.
			if(HOManager.clickCounter > 0 && HOManager.blockTimer < Time.time) HOManager.blockTimer = HOManager.clickTimer = Time.time + 2.0f;
			HOManager.clickCounter = 0;
		}
		if(Time.time < HOManager.blockTimer){
			// A click that finds a tile only removes it; otherwise the warning fades in and out. A
			// fresh tile is then placed at the cursor at z -3 in both cases.
			if(GameObject.FindGameObjectWithTag("tile") != null) {
				Destroy(GameObject.FindGameObjectWithTag("tile"));
			} else {
				GameObject warning = Instantiate(Resources.Load("ho_warning")) as GameObject;
				warning.name = "ho_warning";
				warning.transform.position = new Vector3( gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z  - 1.0f);
				warning.GetComponent<SpriteMan>().ShowTween(0.0f, 1.0f);
				warning.GetComponent<SpriteMan>().ShowTween(1.0f, 0.0f);
			}
			Vector3 screenPosition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, -3.0f);
			Vector3 worldPosition  = Camera.main.ScreenToWorldPoint(screenPosition);
			GameObject clickBlocker = Instantiate(Resources.Load("ho_click_blocker")) as GameObject;
			clickBlocker.tag = "tile";
			clickBlocker.transform.position = new Vector3(worldPosition.x, worldPosition.y, -3.0f);
		}
		lastTime = currTime;
		HOManager.clickCounter++;
	}
}
