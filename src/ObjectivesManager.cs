/*
 * Shows objective pop-ups and keeps a seven-slot objective list in step with the save data. A
 * click on an ObjectiveCall broadcasts its type and id. ObjectivesManager then checks the start
 * and finish flags, marks the new state, slides the dialog box in and out, and rebuilds the list
 * after a short delay.
 */
using UnityEngine;
using System.Collections;

public class ObjectiveCall : MonoBehaviour 
{

	public string objectiveType;
	public int objectiveID;

	void OnMouseDown()
	{
		Messenger<string, int>.Broadcast("objective", objectiveType, objectiveID);
	}
}


public class ObjectivesManager : MonoBehaviour 
{

	public GameObject objectiveBox;

	void OnEnable() 
	{
		Messenger<string, int>.AddListener("objective", PopObjective);
		Messenger.AddListener("objective populate", PopulateTabletObjectives);
	}
	void OnDisable() 
	{
		Messenger<string, int>.RemoveListener("objective", PopObjective);
		Messenger.RemoveListener("objective populate", PopulateTabletObjectives);
	}

	void PopObjective (string objectiveType, int objectiveID) 
	{
		// The objective type doubles as the name of the dialog object, and its text child is found
		// as that name plus "_text".
		objectiveBox = GameObject.Find(objectiveType);
		// An objective is announced as added only once. It is skipped if it was already started or
		// finished, or if the dialog text object is missing from the scene.
		if(objectiveType == "objectives_dialog_add" && (!TAMCXML.GetObjectiveStart(objectiveID)) && (!TAMCXML.GetObjectiveFinish(objectiveID)) && GameObject.Find(objectiveType+"_text")!=null)
		{
			GameObject.Find (objectiveType + "_text").GetComponent<tk2dTextMesh>().text = TAMCXML.GetObjectiveTitle(objectiveID);
			TAMCXML.SetObjectiveStart(objectiveID);
			// Both tweens share one name, and the second is delayed by 3 s. The box therefore
			// slides in to x -1.5 and returns to x -2.2 after the delay.
			iTween.MoveTo(objectiveBox, iTween.Hash("name", "objectivesRight", "x", -1.5, "time", 0.5f, "easeType", "easeOutQuad"));
			iTween.MoveTo(objectiveBox, iTween.Hash("name", "objectivesRight", "x", -2.2, "time", 0.5f, "delay", 3, "easeType", "easeOutQuad"));
			PopulateTabletObjectives();
		}
		// The solved pop-up only needs the objective to be unfinished, so it also fires for an
		// objective that was never shown as started.
		if(objectiveType == "objectives_dialog_solved" && (!TAMCXML.GetObjectiveFinish(objectiveID))&& GameObject.Find(objectiveType+"_text")!=null)
		{
			GameObject.Find (objectiveType + "_text").GetComponent<tk2dTextMesh>().text = TAMCXML.GetObjectiveTitle(objectiveID);
			TAMCXML.SetObjectiveFinish(objectiveID);
			iTween.MoveTo(objectiveBox, iTween.Hash("name", "objectivesRight", "x", -1.5, "time", 0.5f, "easeType", "easeOutQuad"));
			iTween.MoveTo(objectiveBox, iTween.Hash("name", "objectivesRight", "x", -2.2, "time", 0.5f, "delay", 3, "easeType", "easeOutQuad"));
			PopulateTabletObjectives();
		}
	}

	void PopulateTabletObjectives()
	{
		StartCoroutine(SortTabletObjectives());
	}

	IEnumerator SortTabletObjectives()
	{
		yield return new WaitForSeconds(0.2f);

		for(int i = 1; i <= 7; i++)
		{
			GameObject.Find("objective"+i+"_text").GetComponent<tk2dTextMesh>().text = "";
		}
		
		// The list is read from index 1 to 7, so index 0 is skipped and the array must hold at
		// least eight entries.
		string[] objectiveListArray = TAMCXML.MakeObjectivesList();
		for(int i = 1; i <= 7; i++)
		{
			if(objectiveListArray[i] == "")
			{
				GameObject.Find("objective"+i+"_text").GetComponent<Renderer>().enabled = false;
				GameObject.Find("objective"+i+"_bullet").GetComponent<Renderer>().enabled = false;
				GameObject.Find("objective"+i).GetComponent<Renderer>().enabled = false;
			}
			else
			{
				GameObject.Find("objective"+i+"_text").GetComponent<tk2dTextMesh>().text = objectiveListArray[i];
				GameObject.Find("objective"+i+"_text").GetComponent<Renderer>().enabled = true;
				GameObject.Find("objective"+i+"_bullet").GetComponent<Renderer>().enabled = true;
				GameObject.Find("objective"+i).GetComponent<Renderer>().enabled = true;
			}
		}
	}

	void OnLevelWasLoaded () 
	{
		if (Application.loadedLevelName == "drivein_main") 
		{
			// Objectives 3 and 4 are started here without any pop-up.
			if(!TAMCXML.GetObjectiveStart(3))
			{
				TAMCXML.SetObjectiveStart(3);
			}
			if(!TAMCXML.GetObjectiveStart(4))
			{
				TAMCXML.SetObjectiveStart(4);
			}
			
			PopulateTabletObjectives();
		}
	}

}
