/*
 * Handles the story button. A click checks two saved actions and either runs the press sequence or
 * shows a comment naming what is still missing. The first time through, the sequence swaps the
 * button sprites, unlocks eight map locations in the save data, fades to black and loads the video
 * scene. After that it only shows a comment and swaps the sprites back.
 */
using UnityEngine;
using System.Collections;

public class BigButtonPress : MonoBehaviour {

	void OnMouseDown(){
		
		// All four combinations of the two action flags are covered, so every click gives either
		// the sequence or a 2-second comment.
		if(TAMCXML.CheckAction("send_gab_message") && TAMCXML.CheckAction("solve_mindhunting_machine_puzzle")){
			StartCoroutine(BigButton());
		}else if(!TAMCXML.CheckAction("send_gab_message" )&& TAMCXML.CheckAction("solve_mindhunting_machine_puzzle")){
			GameObject.Find("SceneManager").GetComponent<CommentManager>().DisplayComment("warn_gabriella",2);
		}else if(TAMCXML.CheckAction("send_gab_message") && !TAMCXML.CheckAction("solve_mindhunting_machine_puzzle")){
			GameObject.Find("SceneManager").GetComponent<CommentManager>().DisplayComment("set_up_machine",2);
		}else if(!TAMCXML.CheckAction("send_gab_message") && !TAMCXML.CheckAction("solve_mindhunting_machine_puzzle")){
			GameObject.Find("SceneManager").GetComponent<CommentManager>().DisplayComment("warn_gabriella_set_up_machine",2);
		}
		
	}

	IEnumerator BigButton(){

		yield return new WaitForSeconds (0.1f);

		SpriteHide("big_button");
		GameObject.Find ("big_button_press").GetComponent<Renderer>().enabled = true;
		SpriteShow("big_button_press");
		// Disabling the collider stops further clicks from starting the sequence again while it
		// runs.
		gameObject.GetComponent<Collider>().enabled = false;
		// The unlocks and the scene load happen only while this action is still unset in the save
		// data.
		if (!TAMCXML.CheckAction("video_wornoff_defeated_seen")) {
			
			Messenger.Broadcast("disable menu button");
			GameObject.Find ("SceneManager").GetComponent<CommentManager>().DisplayComment("here_we_go",2);
			TAMCXML.SaveLocationState("hatch_main", "unlocked");
			TAMCXML.SaveLocationState("mansion_cellar_main", "unlocked");
			TAMCXML.SaveLocationState("swamp_main", "unlocked");
			// The drive-in is marked current, while the other seven locations are marked unlocked.
			TAMCXML.SaveLocationState("drivein_main", "current");
			TAMCXML.SaveLocationState("gas_station_main", "unlocked");
			TAMCXML.SaveLocationState("university_main", "unlocked");
			TAMCXML.SaveLocationState("houses_main", "unlocked");
			TAMCXML.SaveLocationState("pathway_main", "unlocked");

			TAMCXML.SetSceneAvailable("hatch_main");
			TAMCXML.SetSceneAvailable("mansion_cellar_main");
			TAMCXML.SetSceneAvailable("swamp_main");
			TAMCXML.SetSceneAvailable("drivein_main");
			TAMCXML.SetSceneAvailable("gas_station_main");
			TAMCXML.SetSceneAvailable("university_main");
			TAMCXML.SetSceneAvailable("houses_main");
			TAMCXML.SetSceneAvailable("pathway_main");
			Messenger<string>.Broadcast("update xml states","");
	
			yield return new WaitForSeconds (2);
			// Any leftover fade_black object is removed before the new fade is created.
			if(GameObject.Find ("fade_black")){
				Destroy(GameObject.Find ("fade_black"));
			}
			GameObject cFade = Instantiate(Resources.Load("GUI/fade_out_black"), new Vector3(0,0,-5), Quaternion.identity) as GameObject;
			// The name matters, because CrossFade.FadeOut looks the sprite up by the name
			// fade_out_black.
			cFade.name = "fade_out_black";
			cFade.GetComponent<CrossFade>().FadeOut();
			yield return new WaitForSeconds (1);
			Messenger.Broadcast("enable menu button");
			Application.LoadLevel("video_wornoff_defeated");

		}else{
			GameObject.Find ("SceneManager").GetComponent<CommentManager>().DisplayComment("button_served",2);
			
			yield return new WaitForSeconds (0.5f);
			SpriteHide("big_button_press");
			SpriteShow("big_button");
			gameObject.GetComponent<Collider>().enabled = true;
		}
		
	}
	
	public void SpriteHide (string spriteObj) {
		GameObject.Find(spriteObj).GetComponent<SpriteMan>().HideTween(1,0);
	}
	
	public void SpriteShow (string spriteObj) {
		GameObject.Find(spriteObj).GetComponent<SpriteMan>().ShowTween(0,1);
	}

}
