/*
 * Runs the tire repair machine. The glue handler moves toward the local position in places chosen
 * by placeIndex, which move glue handler cycles, and pull down machine lowers the vertical
 * carrier. Turning on succeeds only with four setup actions recorded, placeIndex 1 and the machine
 * down. Success records tire_repair_puzzle, shows the fixed tire, offers the result after 2
 * seconds and loads gas_station_shed after 7. Otherwise the carrier rises after a second. With the
 * setup actions present, skip is offered and finishes the same way.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PuzzleRepairTireMachine: MonoBehaviour {
	/// <summary>
	/// Target local positions for the glue handler; Update reads indices 0 to 3, so four entries
	/// cover every index it checks.
	/// </summary>
	public Vector3[] places;
	public int placeIndex;
	public GameObject _nosac;
	public GameObject nosacVertical;
	public bool isMachineDown;

	void OnEnable(){
		Messenger.AddListener("puzzle close", OnPuzzleClose);
		Messenger.AddListener("move glue handler", OnMoveHandler);
		Messenger.AddListener("pull down machine", OnPullDownMachine);
		Messenger.AddListener("turn on machine", OnTurnOnMachine);
		Messenger.AddListener("get fixed tire", OnGetFixedTire);
		Messenger.AddListener("tire puzzle check", OnTirePuzzleCheck);
		Messenger.AddListener("skip gas_station_repair_machine_puzzle", OnFinished);
	}

	void OnDisable(){
		Messenger.RemoveListener("puzzle close", OnPuzzleClose);
		Messenger.RemoveListener("move glue handler", OnMoveHandler);
		Messenger.RemoveListener("pull down machine", OnPullDownMachine);
		Messenger.RemoveListener("turn on machine", OnTurnOnMachine);
		Messenger.RemoveListener("get fixed tire", OnGetFixedTire);
		Messenger.RemoveListener("tire puzzle check", OnTirePuzzleCheck);
		Messenger.RemoveListener("skip gas_station_repair_machine_puzzle", OnFinished);
		Messenger.Broadcast("show hint");
	}

	void OnTirePuzzleCheck(){
		// Skip is offered only when all four setup actions are recorded; Start calls this too, so
		// the check also runs on entry.
		if(TAMCXML.CheckAction("put_tire_onrepair") && TAMCXML.CheckAction("fill_air") && TAMCXML.CheckAction("put_glue") && TAMCXML.CheckAction("put_tire_patch")){
			Messenger.Broadcast("show skip");
			TAMCXML.SetSkippable("gas_station_repair_machine_puzzle");
		}
	}

	void Start(){
		isMachineDown = false;
		placeIndex = 0;
		_nosac = GameObject.Find("glue_handler");
		nosacVertical = GameObject.Find("mashine_nosac");
		OnTirePuzzleCheck();
	}
	void Update(){
		// Runs every frame and reissues MoveTo for the current index, so the handler keeps heading
		// to places[placeIndex]; an index outside 0 to 3 issues no move.
		if(placeIndex == 0){ 
			iTween.MoveTo(_nosac, iTween.Hash("position", places[0], "time", 2, "easetype", iTween.EaseType.easeInOutQuad, "islocal", true, "oncomplete", "IncrementIndex" ));
		}
		if(placeIndex == 1){ 
			iTween.MoveTo(_nosac, iTween.Hash("position", places[1], "time", 2, "easetype", iTween.EaseType.easeInOutQuad, "islocal", true, "oncomplete", "IncrementIndex" ));
		}
		if(placeIndex == 2){ 
			iTween.MoveTo(_nosac, iTween.Hash("position", places[2], "time", 2, "easetype", iTween.EaseType.easeInOutQuad, "islocal", true, "oncomplete", "IncrementIndex" ));
		}
		if(placeIndex == 3){ 
			iTween.MoveTo(_nosac, iTween.Hash("position", places[3], "time", 2, "easetype", iTween.EaseType.easeInOutQuad, "islocal", true, "oncomplete", "IncrementIndex" ));
		}
	}

	void OnPuzzleClose(){
		if(GameObject.Find("fade_black")) Destroy(GameObject.Find("fade_black"));
		GameObject fadeOut = Instantiate(Resources.Load("GUI/fade_out_black"),new Vector3(0,0,-5),Quaternion.identity)as GameObject;
		fadeOut.name = "fade_out_black";
		fadeOut.GetComponent<CrossFade>().FadeOut();
		StartCoroutine(LoadScene("gas_station_shed",1.0f));
	}
	
	IEnumerator LoadScene(string scnName, float scnTime){
		yield return new WaitForSeconds(scnTime);
		Application.LoadLevel(scnName);
	}

	void OnMoveHandler(){
		// Increments and then wraps at 3, so presses cycle 0, 1, 2, 0 and this method never leaves
		// 3 set; position 1, which success needs, is one press from the start.
		placeIndex++;
		_nosac.GetComponent<tk2dSpriteAnimator>().Play("glue_handler_left");
		if(placeIndex >= 3) placeIndex = 0;
		Messenger.Broadcast("valve tire repair sfx");
	}

	void OnPullDownMachine(){
		// Lowers the carrier to local y 0.2; Wait1sec moves it back to 0.5.
		iTween.MoveTo(nosacVertical, iTween.Hash("position", new Vector3(0.5f,0.2f,0), "time", 1, "easetype", iTween.EaseType.easeInOutQuad, "islocal", true));
		isMachineDown = true;
		GameObject.Find("sprite_handle_down").GetComponent<Renderer>().enabled = true;
		Messenger.Broadcast("handle tire repair sfx");
	}

	void OnFinished(){
		// The skip path records the puzzle and enables the tire hotspot like a real solve, but
		// sends no objective update.
		TAMCXML.SetAction("tire_repair_puzzle");
		GameObject.Find("hotspot_get_repaired_tire").GetComponent<Collider>().enabled = true;
		OnGetFixedTire();
	}

	void OnTurnOnMachine(){
		GameObject.Find("sprite_button_down").GetComponent<Renderer>().enabled = true;
		Messenger.Broadcast("button tire repair sfx");
		// On failure Wait1sec releases the pressed button a second later, and raises the machine if
		// it is down.
		if(TAMCXML.CheckAction("put_tire_onrepair") && TAMCXML.CheckAction("fill_air") && TAMCXML.CheckAction("put_glue") && TAMCXML.CheckAction("put_tire_patch") && placeIndex == 1 && isMachineDown){
			TAMCXML.SetAction("tire_repair_puzzle");
			GameObject.Find("hotspot_get_repaired_tire").GetComponent<Collider>().enabled = true;
			OnGetFixedTire();
			Messenger<string, int>.Broadcast("objective", "objectives_dialog_solved", 9);
		} else {
			StartCoroutine("Wait1sec");
		}
	}

	IEnumerator Wait1sec(){
		yield return new WaitForSeconds(1);
		if(isMachineDown){
			iTween.MoveTo(nosacVertical, iTween.Hash("position", new Vector3(0.5f,0.5f,0), "time", 1, "easetype", iTween.EaseType.easeInOutQuad, "islocal", true));
			isMachineDown = false;
			GameObject.Find("sprite_handle_down").GetComponent<Renderer>().enabled = false;
			Messenger.Broadcast("handle tire repair sfx");
		}
		GameObject.Find("sprite_button_down").GetComponent<Renderer>().enabled = false;
	}

	void OnGetFixedTire(){
		// Two timers run together from this call: GetTire after 2 seconds and OnPuzzleClose after
		// 7.
		StartCoroutine(Pause(7,"OnPuzzleClose"));
		Messenger.Broadcast("puzzle solved");
		Messenger.Broadcast("blank zone back");
		GameObject.Find("tire_broken").GetComponent<tk2dSpriteAnimator>().Play("tire_repair_fixed");
		Messenger.Broadcast("compressed air sfx");
		StartCoroutine(Pause(2,"GetTire"));
	}

	void GetTire(){
		GameObject.Find("zzone_back_blank").GetComponent<SpriteMan>().ShowTween(0, 0.5f);
		Messenger.Broadcast("activate result item");
	}

	/// <summary>
	/// Waits the given seconds, then passes the method name to StartCoroutine.
	/// </summary>
	IEnumerator Pause(float _timeInterval, string afterPauseMethod){
		yield return new WaitForSeconds (_timeInterval);
		StartCoroutine(afterPauseMethod);
	}

	void OnLevelWasLoaded(){
		// After a scene load, if air has been filled, turns the gauge pointer back to zero
		// rotation over half a second.
		if(TAMCXML.CheckAction("fill_air")){
			iTween.RotateTo(GameObject.Find("sprite_gauge_pointer"), iTween.Hash("rotation", new Vector3(0,0,0), "time", 0.5f, "easetype", iTween.EaseType.easeInOutQuad));
		}
	}
}
