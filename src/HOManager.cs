/*
 * Tracks the listed objects of the current search scene against the save XML from
 * TAMCXML.SaveGameXML. On "hud up pop" it fills the holabel captions from the ho_scene entry named
 * after the loaded level, dimming and striking found items and destroying their scene objects. On
 * "hoitem click" it marks the item found and strikes its label, and when availableItems reaches
 * zero it marks the scene solved. Solving clears the strokes, returns the HUD to STANDARD and
 * loads the scene's target level after a fade. The static click fields drive HOClickBG's throttle
 * and are reset in Start.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Linq;
using System.Xml.Linq;

public class HOManager : MonoBehaviour {
	public GameObject[] caption;
	/// <summary>
	/// Raised only in PopulateHud and lowered once per struck label. UpdateItem treats exactly zero
	/// as solved, so it relies on PopulateHud having counted the unfound items first.
	/// </summary>
	public int availableItems = 0;
	public static float clickTimer = 0;
	public static float blockTimer = 0;
	public static int clickCounter = 0;
	
	void OnEnable(){
		Messenger<string>.AddListener("hoitem click", UpdateItem );
		Messenger<string, string>.AddListener("ho solved", HOSolved );
		Messenger.AddListener("hud up pop", PopulateHud);
	}
	
	void OnDisable(){
		Messenger<string>.RemoveListener("hoitem click", UpdateItem );
		Messenger<string, string>.RemoveListener("ho solved", HOSolved );
		Messenger.RemoveListener("hud up pop", PopulateHud);
	}
	
	void Start(){
		clickCounter = 0;
		clickTimer = 0.0f;
		blockTimer = 0.0f;
	}
	
	void PopulateHud(){
		// Strokes are cleared first so that repeated pops do not stack a second stroke on labels.
		ClearStrokes();
		availableItems = 0;
		caption = GameObject.FindGameObjectsWithTag("holabel");
		// Captions are filled in the order of the scene's item elements, so caption j shows the
		// jth item; there must be at least as many holabel objects as item elements.
		if(caption.Length!=0){
			int j= 0;
			XDocument doc = TAMCXML.SaveGameXML();
			string lvl = Application.loadedLevelName;
			foreach (XNode node in doc.Descendants("ho_scene").DescendantNodes().Select(e => e) ) {
				// DescendantNodes also yields text nodes, so only elements whose parent ho_scene
				// is named like the loaded level are used. The element's name is the scene
				// object's name, and its text is the label.
				if((node is XElement) && (((node as XElement).Parent).Attribute("name").Value == lvl)){					
					if(!Convert.ToBoolean((node as XElement).Attribute("found").Value)){
						caption[j].GetComponent<tk2dTextMesh>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
						caption[j].GetComponent<tk2dTextMesh>().text = (node as XElement).Value;
						caption[j].GetComponent<tk2dTextMesh>().Commit();
						j++;
						availableItems++;
					}else{
						caption[j].GetComponent<tk2dTextMesh>().text = (node as XElement).Value;
						caption[j].GetComponent<tk2dTextMesh>().color = new Color(1.0f, 1.0f, 1.0f, 0.3f);
						caption[j].GetComponent<tk2dTextMesh>().Commit();
						GameObject strokeM = Instantiate(Resources.Load("ho_stroke")) as GameObject;
						strokeM.transform.parent = caption[j].transform;
						strokeM.transform.position = new Vector3( caption[j].transform.position.x, caption[j].transform.position.y, -3.0f);
						// An item found earlier has its scene object, named like the element,
						// destroyed when the HUD is repopulated.
						Destroy(GameObject.Find((node as XElement).Name.ToString()));
						j++;
					}
				}
			}
		}
	}
	
	public void UpdateItem(string hoItemName){
		caption = GameObject.FindGameObjectsWithTag("holabel");
		string hoSceneName = Application.loadedLevelName;
		// Single throws unless exactly one ho_scene carries the loaded level's name, and
		// hoItemName must name one of its child elements.
		XElement hoScene = (from x in TAMCXML.SaveGameXML().Descendants("ho_scenes").Elements("ho_scene")
				where x.Attribute("name").Value == hoSceneName
				select x).Single();
		hoScene.Element(hoItemName).SetAttributeValue("found", "true");
		foreach(GameObject myCap in caption){
			// Labels are matched by text; the first caption with the item's text is dimmed and
			// struck, and the loop stops there.
			if(myCap.GetComponent<tk2dTextMesh>().text == hoScene.Element(hoItemName).Value){
				myCap.GetComponent<tk2dTextMesh>().color = new Color(1.0f, 1.0f, 1.0f, 0.3f);
				myCap.GetComponent<tk2dTextMesh>().Commit();
				GameObject strokeM = Instantiate(Resources.Load("ho_stroke")) as GameObject;
				strokeM.transform.parent = myCap.transform;
				strokeM.transform.position = new Vector3( myCap.transform.position.x, myCap.transform.position.y, -3.0f);
				availableItems--;
				break;
			}
		}
		// The result_item and scene attributes go to HOSolved, whose second argument is the level
		// that is loaded.
		if(availableItems == 0){
			hoScene.SetAttributeValue("solved", "true");
			HOSolved(hoScene.Attribute("result_item").Value, hoScene.Attribute("scene").Value);
		}
	}

	void ClearStrokes(){
		// Strokes are found by name because Instantiate gives each copy of the ho_stroke prefab a
		// "(Clone)" suffix.
		GameObject[] goAll = FindObjectsOfType(typeof(GameObject)) as GameObject[];
		for (int i = 0; i < goAll.Length; i++) {
			if(goAll[i].name.Contains("ho_stroke(Clone)")){
				Destroy(goAll[i]);
			}
		}
	}
	
	void HOSolved(string HOItem, string LevelName){
		ClearStrokes();
		Messenger.Broadcast("blank zone back");
		GameObject.Find("zzone_back_blank").GetComponent<SpriteMan>().ShowTween(0.0f, 0.5f);
		Messenger<string>.Broadcast("change hud", "STANDARD");
		Messenger.Broadcast("activate result item");
		// Pause waits five seconds, fades out, waits one more second, then loads LevelName.
		StartCoroutine(Pause(5.0f, LevelName));
	}
	
	void OnLevelWasLoaded(){
		Debug.Log("Menjao HUD iz HO managera");
	}
	
	IEnumerator Pause(float _timeInterval,  string levelName){
		yield return new WaitForSeconds(5.0f);
		if(GameObject.Find("fade_black")){
			Destroy(GameObject.Find("fade_black"));
		}
		GameObject fadeOutBlack = Instantiate(Resources.Load("GUI/fade_out_black"), new Vector3(0, 0, -5), Quaternion.identity) as GameObject;
		fadeOutBlack.name = "fade_out_black";
		fadeOutBlack.GetComponent<CrossFade>().FadeOut();
		yield return new WaitForSeconds(1.0f);
		Application.LoadLevel(levelName);
	}
}
