/*
 * Runs the globe screen's solve and exit. Each "city found" from a PuzzleGlobeCity is kept once
 * when it is one of the cities the scene lists; the last of them, or the skip message, records
 * globe_puzzle_solved and shows the success comment. One second later it fades out and loads the
 * dean's office after a further second.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PuzzleGlobeManager : MonoBehaviour {

	public string[] cities;
	private List<string> citiesFound = new List<string>();
	
	void OnEnable(){
		Messenger<string>.AddListener("city found", OnCityFound);
		Messenger.AddListener("skip university_inside_deans_office_globe_puzzle", OnPuzzleSolved);
	}
	
	void OnDisable(){
		Messenger<string>.RemoveListener("city found", OnCityFound);
		Messenger.RemoveListener("skip university_inside_deans_office_globe_puzzle", OnPuzzleSolved);
	}
	
	void OnCityFound(string cityName){
		if(System.Array.IndexOf(cities, cityName) >= 0 && !citiesFound.Contains(cityName)){
			citiesFound.Add(cityName);
			if(citiesFound.Count == cities.Length){
				OnPuzzleSolved();
			}
		}
	}
	
	public void OnPuzzleSolved(){
		TAMCXML.SetAction("globe_puzzle_solved");
		GameObject.Find("SceneManager").GetComponent<CommentManager>().DisplayComment("success_message",1);
		StartCoroutine(ExitGlobe());
	}
	
	IEnumerator ExitGlobe(){
		yield return new WaitForSeconds(1);
		OnPuzzleClose();
	}
	
	void OnPuzzleClose(){
		if(GameObject.Find("fade_black")){
			Destroy(GameObject.Find("fade_black"));
		}
		GameObject fadeInOut_Effect = Instantiate(Resources.Load("GUI/fade_out_black"), new Vector3(0, 0, -5), Quaternion.identity) as GameObject;
		fadeInOut_Effect.name = "fade_out_black";
		fadeInOut_Effect.GetComponent<CrossFade>().FadeOut();
		StartCoroutine(LoadScene("university_inside_deans_office", 1));
	}
	
	IEnumerator LoadScene(string scnName, float scnTime){
		yield return new WaitForSeconds(scnTime);
		Application.LoadLevel(scnName);
	}
}
