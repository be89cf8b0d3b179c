/*
 * After half a second, an object named EditionText shows the edition string held by the
 * GameManager object's GameManager component; any other object carrying this script does nothing.
 */
using UnityEngine;
using System.Collections;

public class GetEditionAndVersion : MonoBehaviour {
	void Start () {
	
		// GET EDITION STRING FROM GAME MANAGER SCRIPT AND SET IT ON TEXT
		StartCoroutine(GetEditionVersion());
		
		
	}
	
	// GET EDITION AFTER 0.5 SEC TO ENSURE THAT GAMEMANAGER HAD ENOUGH TIME TO BRING TE STRING
	IEnumerator GetEditionVersion() {
		
		yield return new WaitForSeconds (0.5f);
		
		if (gameObject.name == "EditionText")
			gameObject.GetComponent<UnityEngine.UI.Text>().text = GameObject.Find ("GameManager").GetComponent<GameManager>().ceGameEdition;
	}
}
