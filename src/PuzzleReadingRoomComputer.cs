/*
 * Runs the library computer. Once the insert_sn and insert_id actions are both recorded, the first
 * dialog gives way to the third, the puzzle becomes available and skippable, and objectives
 * update. Chapter, page and article digits each wrap between 0 and 9 and show on number01 to
 * number03. CheckNumber solves when they read 7, 2 and 4. Solving consumes the handkerchief items
 * once, saves, records find_article_puzzle and fades into video_wailand; closing fades back to
 * university_inside_reading_room.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PuzzleReadingRoomComputer: MonoBehaviour {
	public GameObject dialog01;
	public GameObject dialog03;
	public int chapter;
	public int page;
	public int article;
	
	void OnEnable(){
		Messenger.AddListener("puzzle close", OnPuzzleClose);
		Messenger<string>.AddListener("action changed", CheckSNandID);
		Messenger.AddListener("skip university_inside_reading_room_computer_puzzle", OnPuzzleSolved);
	}
	
	void OnDisable(){
		Messenger.RemoveListener("puzzle close", OnPuzzleClose);
		Messenger<string>.RemoveListener("action changed", CheckSNandID);
		Messenger.RemoveListener("skip university_inside_reading_room_computer_puzzle", OnPuzzleSolved);
		Messenger.Broadcast("show hint");
	}
	
	void Start(){
		// Only availability and the skip button are set here; the dialog swap happens in
		// CheckSNandID.
		if(TAMCXML.CheckAction("insert_sn") && TAMCXML.CheckAction("insert_id")){
			TAMCXML.SetAvailable("find_article_puzzle");
			Messenger.Broadcast("show skip");
		}
	}

	void OnPuzzleClose(){
		if(GameObject.Find("fade_black")) Destroy(GameObject.Find("fade_black"));
		GameObject fadeOut = Instantiate(Resources.Load("GUI/fade_out_black"),new Vector3(0,0,-5),Quaternion.identity)as GameObject;
		fadeOut.name = "fade_out_black";
		fadeOut.GetComponent<CrossFade>().FadeOut();
		StartCoroutine(LoadScene("university_inside_reading_room",1.0f));
	}
	
	IEnumerator LoadScene(string scnName, float scnTime){
		yield return new WaitForSeconds(scnTime);
		Application.LoadLevel(scnName);
	}
	
	/// <summary>
	/// Runs on every action change and ignores the action's name. It acts whenever both required
	/// actions exist, so later changes repeat the dialog swap and the objective broadcasts.
	/// </summary>
	void CheckSNandID(string callerAction){
		if(TAMCXML.CheckAction("insert_sn") && TAMCXML.CheckAction("insert_id") && dialog01.transform != null){
			dialog01.SetActive(false);
			dialog03.SetActive(true);
			TAMCXML.SetAvailable("find_article_puzzle");
			TAMCXML.SetSkippable(Application.loadedLevelName);
			Messenger.Broadcast("show skip");
			Messenger<string, int>.Broadcast("objective", "objectives_dialog_solved", 12);
			Messenger<string, int>.Broadcast("objective", "objectives_dialog_add", 15);
		}
	}
	
	/// <summary>
	/// Wraps 9 to 0: a chapter of 9 becomes 0 and number01 shows "0". Commit applies the new text
	/// to the mesh.
	/// </summary>
	void IncreaseC(){
		if(chapter >= 9){
			chapter = 0;
		} else {
			chapter++;
		}
		GameObject.Find("number01").GetComponent<tk2dTextMesh>().text = chapter.ToString();
		GameObject.Find("number01").GetComponent<tk2dTextMesh>().Commit();
	}
	
	/// <summary>
	/// Wraps 0 to 9, the reverse of IncreaseC.
	/// </summary>
	void DecreaseC(){
		if(chapter <= 0){
			chapter = 9;
		} else {
			chapter--;
		}
		GameObject.Find("number01").GetComponent<tk2dTextMesh>().text = chapter.ToString();
		GameObject.Find("number01").GetComponent<tk2dTextMesh>().Commit();
	}
	
	/// <summary>
	/// Same wrapping as IncreaseC, for page on number02.
	/// </summary>
	void IncreaseP(){
		if(page >= 9){
			page = 0;
		} else {
			page++;
		}
		GameObject.Find("number02").GetComponent<tk2dTextMesh>().text = page.ToString();
		GameObject.Find("number02").GetComponent<tk2dTextMesh>().Commit();
	}
	
	/// <summary>
	/// Wraps page 0 to 9 on number02.
	/// </summary>
	void DecreaseP(){
		if(page <= 0){
			page = 9;
		} else {
			page--;
		}
		GameObject.Find("number02").GetComponent<tk2dTextMesh>().text = page.ToString();
		GameObject.Find("number02").GetComponent<tk2dTextMesh>().Commit();
	}
	
	/// <summary>
	/// Same wrapping as IncreaseC, for article on number03.
	/// </summary>
	void IncreaseA(){
		if(article >= 9){
			article = 0;
		} else {
			article++;
		}
		GameObject.Find("number03").GetComponent<tk2dTextMesh>().text = article.ToString();
		GameObject.Find("number03").GetComponent<tk2dTextMesh>().Commit();
	}
	
	/// <summary>
	/// Wraps article 0 to 9 on number03.
	/// </summary>
	void DecreaseA(){
		if(article <= 0){
			article = 9;
		} else {
			article--;
		}
		GameObject.Find("number03").GetComponent<tk2dTextMesh>().text = article.ToString();
		GameObject.Find("number03").GetComponent<tk2dTextMesh>().Commit();
	}
	
	/// <summary>
	/// A wrong combination does nothing and leaves the digits as set.
	/// </summary>
	void CheckNumber(){
		if (chapter == 7 && page == 2 && article == 4){
			OnPuzzleSolved();
		}
	}
	
	void OnPuzzleSolved () {
		// The use_handker check makes item removal and the save happen once; any later solve or
		// skip goes straight to the objective and the video.
		if(!TAMCXML.CheckAction("use_handker")){
			TAMCXML.SetAction("use_handker");
			TAMCXML.SetAction("put_handkerchief");
			GameObject.Find("InventoryManager").GetComponent<InventoryManager>().SetItemUsedXML("item_handkerchief_with_alcohol");
			GameObject.Find("InventoryManager").GetComponent<InventoryManager>().SetItemUsedXML("item_handkerchief");
			if(GameObject.Find("item_handkerchief") != null){ 
				// The slot number is read from the item's parent Slot before the item is
				// destroyed, so SortSlot receives it.
				int slotN = GameObject.Find("item_handkerchief").transform.parent.GetComponent<Slot>().slotNumber;
				GameObject.Find("InventoryManager").GetComponent<InventoryManager>().SortSlot(GameObject.Find("item_handkerchief").name, slotN);							
				Destroy(GameObject.Find("item_handkerchief"));
			}
			if(GameObject.Find("item_handkerchief_with_alcohol") != null){ 
				int slotN = GameObject.Find("item_handkerchief_with_alcohol").transform.parent.GetComponent<Slot>().slotNumber;
				GameObject.Find("InventoryManager").GetComponent<InventoryManager>().SortSlot(GameObject.Find("item_handkerchief_with_alcohol").name, slotN);							
				Destroy(GameObject.Find("item_handkerchief_with_alcohol"));
			}
			// Saves only inside the once-only branch, after both items have been handled.
			GameManager.current.SaveGame();
		}
		
		Messenger<string, int>.Broadcast("objective", "objectives_dialog_solved", 15);
		TAMCXML.SetAction("find_article_puzzle");
		Messenger.Broadcast("puzzle solved");
		StartCoroutine(PlayWailandVideo());
	}
	
	/// <summary>
	/// Shows wailand_frame, waits 1 second, fades out, waits another second and loads
	/// video_wailand; this path does not return to the reading room scene.
	/// </summary>
	IEnumerator PlayWailandVideo(){
		SpriteShow("wailand_frame");
		yield return new WaitForSeconds(1);
		if(GameObject.Find("fade_black")) Destroy(GameObject.Find("fade_black"));
		GameObject fadeOut = Instantiate(Resources.Load("GUI/fade_out_black"),new Vector3(0,0,-5),Quaternion.identity)as GameObject;
		fadeOut.name = "fade_out_black";
		fadeOut.GetComponent<CrossFade>().FadeOut();
		yield return new WaitForSeconds(1);
		Application.LoadLevel("video_wailand");
	}
	
	void OnLevelWasLoaded(){
		// The empty argument is fine because CheckSNandID never reads it.
		CheckSNandID(""); // check for SN
	}
	
	public void SpriteHide(string spriteObj){
		GameObject.Find(spriteObj).GetComponent<SpriteMan>().HideTween(1,0);
	}
	
	public void SpriteShow(string spriteObj){
		GameObject.Find(spriteObj).GetComponent<SpriteMan>().ShowTween(0,1);
	}
}
