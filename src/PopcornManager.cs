/*
 * Records each picked popcorn in the save under its object name. After 0.2 s it shows the saved
 * count out of 50 in a box that slides in and back out 3 s later. The slide uses the same tween
 * name as the objectives box.
 */
using UnityEngine;
using System.Collections;

public class PopcornManager : MonoBehaviour 
{
	public GameObject popcornBox;
	
	void OnEnable() 
	{
		Messenger<string>.AddListener("popcorn", OnDisplayPopcorn);
	}
	void OnDisable() 
	{
		Messenger<string>.RemoveListener("popcorn", OnDisplayPopcorn);
	}
	
	void OnDisplayPopcorn(string popcornObjectName)
	{
		TAMCXML.SetPopcorn(popcornObjectName);
		popcornBox = GameObject.Find ("popcorn_box");
		StartCoroutine(ShowPopcorn());
	}
	
	IEnumerator ShowPopcorn()
	{
		yield return new WaitForSeconds(0.2f);
		
		int popcornCount = TAMCXML.GetPopcornNumber();
		
		GameObject.Find ("popcorn_text").GetComponent<tk2dTextMesh>().text = "Popcorns found: " + popcornCount.ToString()+ "/50";
		
		iTween.MoveTo(popcornBox, iTween.Hash("name", "objectivesRight", "x", -1.5, "time", 0.5f, "easeType", "easeOutQuad"));
		iTween.MoveTo(popcornBox, iTween.Hash("name", "objectivesRight", "x", -2.2, "time", 0.5f, "delay", 3, "easeType", "easeOutQuad"));
	}
	
}
