/*
 * Runs the globe puzzle screen. Each "city found" message adds its city; once every city that
 * cities lists is found, or on the skip message, it records globe_puzzle_solved, shows the success
 * comment and goes out through OnPuzzleClose, which the "puzzle close" message also reaches: it
 * fades back to the dean's office a second later. Start offers the skip again on a return visit
 * once the lens is in (put_lens).
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PuzzleGlobeManager : MonoBehaviour {

	public string[] cities;
	List<string> citiesFound = new List<string>();

	void OnEnable(){
		Messenger.AddListener("puzzle close", OnPuzzleClose);
		Messenger<string>.AddListener("city found", OnCityFound);
		Messenger.AddListener("skip university_inside_deans_office_globe_puzzle", OnPuzzleSolved);
	}

	void OnDisable(){
		Messenger.RemoveListener("puzzle close", OnPuzzleClose);
		Messenger<string>.RemoveListener("city found", OnCityFound);
		Messenger.RemoveListener("skip university_inside_deans_office_globe_puzzle", OnPuzzleSolved);
		Messenger.Broadcast("show hint");
	}

	void Start(){
		if(TAMCXML.CheckAction("put_lens")){
			Messenger.Broadcast("show skip");
		}
	}

	void OnCityFound(string cityName){
		if(!citiesFound.Contains(cityName)){
			citiesFound.Add(cityName);
		}
		foreach(string city in cities){
			if(!citiesFound.Contains(city)) return;
		}
		OnPuzzleSolved();
	}

	void OnPuzzleSolved(){
		TAMCXML.SetAction("globe_puzzle_solved");
		GameObject.Find("SceneManager").GetComponent<CommentManager>().DisplayComment("success_message",1);
		OnPuzzleClose();
	}

	void OnPuzzleClose(){
		if(GameObject.Find("fade_black")){
			Destroy(GameObject.Find("fade_black"));
		}
		GameObject fade_out_black = Instantiate(Resources.Load("GUI/fade_out_black"), new Vector3(0, 0, -5), Quaternion.identity) as GameObject;
		fade_out_black.name = "fade_out_black";
		fade_out_black.GetComponent<CrossFade>().FadeOut();
		StartCoroutine(LoadScene("university_inside_deans_office", 1));
	}

	IEnumerator LoadScene(string scnName, float scnTime){
		yield return new WaitForSeconds(scnTime);
		Application.LoadLevel(scnName);
	}
}
