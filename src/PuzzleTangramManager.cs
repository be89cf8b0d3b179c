/*
 * Collects the placements of the seven tangram pieces and runs the door puzzle's solved sequence.
 * Each piece reports its name once it snaps into place, which sets its flag. When all seven are
 * set, or on the skip message, the solve lights the candle sprites and shows the result area after
 * three seconds. After eight seconds it closes the screen by fading to black and loading the
 * living room.
 */
using UnityEngine;
using System.Collections;

public class PuzzleTangramManager : MonoBehaviour {

	/// <summary>
	/// One flag per piece, set here and never cleared.
	/// </summary>
	public bool tanEl1;
	public bool tanEl2;
	public bool tanEl3;
	public bool tanEl4;
	public bool tanEl5;
	public bool tanEl6;
	public bool tanEl7;

	void OnEnable(){
		Messenger.AddListener("puzzle close", OnPuzzleClose);
		Messenger.AddListener("puzzle save", OnPuzzleSave);
		Messenger.AddListener("skip houses_door_puzzle", OnPuzzleSolved);
	}
	
	void OnDisable(){
		Messenger.RemoveListener("puzzle close", OnPuzzleClose);
		Messenger.RemoveListener("puzzle save", OnPuzzleSave);
		Messenger.RemoveListener("skip houses_door_puzzle", OnPuzzleSolved);
		Messenger.Broadcast("show hint");
	}
	
	// Use this for initialization
	void Start () {
		Messenger.Broadcast("show skip");
	}

	void OnPuzzleSolved(){
		StartCoroutine(Pause(8f, "OnPuzzleClose"));
		
		Messenger.Broadcast("blank zone back");
		TAMCXML.SetAction("solve_houses_door_puzzle");
		
		StartCoroutine(LightCandle());

	}
	
	/// <summary>
	/// Shows the lit key and the candle glows and hides the dark key, then reveals the result area
	/// after three seconds.
	/// </summary>
	IEnumerator LightCandle(){
		SpriteShow("tangram_launch_key_light");
		SpriteShow("tangram_candle_glow");
		SpriteShow("wall_candlelight");
		SpriteHide("tangram_launch_key_dark");
		yield return new WaitForSeconds(3f);

		GameObject.Find("zzone_back_blank").GetComponent<SpriteMan> ().ShowTween (0.0f, 0.5f);
		Messenger.Broadcast ("activate result item");
		
	}
	
	void OnPuzzleClose(){
		OnPuzzleSave();
		
		if(GameObject.Find("fade_black")){
            Destroy(GameObject.Find("fade_black"));
        }
        GameObject fadeInOut_Effect = Instantiate(Resources.Load("GUI/fade_out_black"), new Vector3(0, 0, -5), Quaternion.identity) as GameObject;
        fadeInOut_Effect.name = "fade_out_black";
        fadeInOut_Effect.GetComponent<CrossFade>().FadeOut();
        StartCoroutine(LoadScene("houses_living_room", 1));
	}
	
	void OnPuzzleSave(){

	}
	
	/// <summary>
	/// Names outside tangram_part1 to tangram_part7 change nothing. Reporting a piece twice leaves
	/// its flag set, but each call made after all seven are set starts the solve again.
	/// </summary>
	public void CheckTangramPuzzle(string tangramElement){
		
		if(tangramElement == "tangram_part1"){
			tanEl1 = true;
		}
		if(tangramElement == "tangram_part2"){
			tanEl2 = true;
		}
		if(tangramElement == "tangram_part3"){
			tanEl3 = true;
		}
		if(tangramElement == "tangram_part4"){
			tanEl4 = true;
		}
		if(tangramElement == "tangram_part5"){
			tanEl5 = true;
		}
		if(tangramElement == "tangram_part6"){
			tanEl6 = true;
		}
		if(tangramElement == "tangram_part7"){
			tanEl7 = true;
		}
		
		if(tanEl1 && tanEl2 && tanEl3 && tanEl4 && tanEl5 && tanEl6 && tanEl7){
			OnPuzzleSolved();
		}
		
	}
	
	IEnumerator LoadScene(string scnName, float scnTime){
		yield return new WaitForSeconds(scnTime);
		Application.LoadLevel(scnName);
	}
	
	IEnumerator Pause(float _timeInterval, string afterPauseMethod){
        yield return new WaitForSeconds(_timeInterval); 
        StartCoroutine(afterPauseMethod);
    }
	
	void OnLevelWasUnloaded(){
		OnPuzzleSave();
	}
	
	/// <summary>
	/// GameObject.Find returns null when no active object has the name, so an unknown name throws a
	/// NullReferenceException here.
	/// </summary>
	public void SpriteHide(string spriteObj){
		GameObject.Find(spriteObj).GetComponent<SpriteMan> ().HideTween (1.0f, 0.0f);
	}
	
	public void SpriteShow(string spriteObj){
		GameObject.Find(spriteObj).GetComponent<SpriteMan> ().ShowTween (0.0f, 1.0f);
	}


}
