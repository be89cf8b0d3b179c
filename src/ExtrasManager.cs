/*
 * Drives the extras menu. Each Open method activates one screen and closes the other four, so only
 * one of soundtrack, video, wallpapers, concept art and the achievements panel is visible at a
 * time. The wallpaper and concept viewers page through sprite arrays with wrap-around and show a
 * locked placeholder when TAMCXML.CheckExtra reports the extra as not unlocked.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExtrasManager : MonoBehaviour {
	public GameObject achievementsScreen, soundtrackScreen, wallpapersScreen, videoScreen, conceptScreen, achievementPanel;
	public Sprite emptyScreen;
	public GameObject noConceptText, noVideoText, noWallpaperText, noMusicText;
	public Sprite[] wallpaperImages;
	public Sprite[] conceptImages;
	public int wallpNum, concNum;
	
	
	void Start () {
		wallpNum = 0;
		concNum = 0;
	}
	void OnLevelWasLoaded() {
		// Sent when this scene loads, so the in-game HUD is removed for the menu.
		Messenger.Broadcast("remove hud");
	}
	
	public void BackToMain() {
		// The music is stopped and HUD_root is destroyed before loading, so neither carries over
		// into the main menu.
		GameObject.Find("Music").GetComponent<AudioSource>().Stop();
		if (GameObject.Find("HUD_root") != null) {
			Destroy(GameObject.Find("HUD_root"));
		}
		Application.LoadLevel("main_menu");
	}
	
	public void OpenAchievements() {
		// Only toggles achievementsScreen; unlike the panel, it does not close the other screens.
		achievementsScreen.SetActive(true);
	}
	
	public void CloseAchievements() {
		achievementsScreen.SetActive(false);
	}
	
	public void OpenAchievementsPanel() {
		achievementPanel.SetActive(true);
		CloseVideo();
		CloseWallpapers();
		CloseConcept();
		CloseSoundtrack();
	}
		
	public void CloseAchievementsPanel() {
		achievementPanel.SetActive(false);
	}
	
	public void OpenSoundtrack() {
		soundtrackScreen.SetActive(true);
		CloseVideo();
		CloseWallpapers();
		CloseConcept();
		CloseAchievementsPanel();
	}
	
	public void CloseSoundtrack() {
		soundtrackScreen.SetActive(false);
	}
	
	public void OpenVideo() {
		videoScreen.SetActive(true);
		CloseSoundtrack();
		CloseWallpapers();
		CloseConcept();
		CloseAchievementsPanel();
	}
	
	public void CloseVideo() {
		videoScreen.SetActive(false);
	}
	
	public void OpenWallpapers() {
		wallpapersScreen.SetActive(true);
		CloseSoundtrack();
		CloseVideo();
		CloseConcept();
		CloseAchievementsPanel();
		
		// Paging forward from before the first wallpaper shows wallpaper one, with its unlock check
		// and counter.
		wallpNum = -1;
		ChangeWallpaperImage(true);
	}

	public void CloseWallpapers() {
		wallpapersScreen.SetActive(false);
	}
	
	public void OpenConcept() {
		conceptScreen.SetActive(true);
		CloseSoundtrack();
		CloseVideo();
		CloseWallpapers();
		CloseAchievementsPanel();
		
		// Concept art unlocks as a whole with extra 8. When it is locked, the page and save
		// buttons are made non-interactable, which keeps ChangeConceptImage, with no unlock check
		// of its own, from being reached.
		if (TAMCXML.CheckExtra("8")) {
			concNum = 0;
			noConceptText.SetActive(false);
			GameObject.Find("concText").GetComponent<Text>().text = "1/6";
			GameObject.Find("conceptHolder").GetComponent<Image>().sprite = conceptImages[0];
			GameObject.Find("saveConceptButton").GetComponent<CanvasGroup>().interactable = true;
			GameObject.Find("forwardConcept").GetComponent<CanvasGroup>().interactable = true;
			GameObject.Find("backwardConcept").GetComponent<CanvasGroup>().interactable = true;
		}
		else {
			noConceptText.SetActive(true);
			GameObject.Find("concText").GetComponent<Text>().text = "";
			GameObject.Find("conceptHolder").GetComponent<Image>().sprite = emptyScreen;
			GameObject.Find("saveConceptButton").GetComponent<CanvasGroup>().interactable = false;
			GameObject.Find("forwardConcept").GetComponent<CanvasGroup>().interactable = false;
			GameObject.Find("backwardConcept").GetComponent<CanvasGroup>().interactable = false;
		}
	}
	
	public void CloseConcept() {
		conceptScreen.SetActive(false);
	}
	
	public void ChangeWallpaperImage(bool direction) {

		if (direction) {
			wallpNum++;
		}
		else {
			wallpNum--;
		}
		// Indices wrap over 0 to 2: at 2, forward gives 3 and wraps to 0, and backward from 0
		// gives 2. Each wallpaper is unlocked by extra wallpNum + 1, so "1" to "3".
		if (wallpNum > 2) {
			wallpNum = 0;
		}
		if (wallpNum < 0) {
			wallpNum = 2;
		}

		if (TAMCXML.CheckExtra((wallpNum+1).ToString())) {
			GameObject.Find("wallpaperHolder").GetComponent<Image>().sprite = wallpaperImages[wallpNum];
			noWallpaperText.SetActive(false);
			GameObject.Find("saveWallpaperButton").GetComponent<CanvasGroup>().interactable = true;
		}
		else {
			GameObject.Find("wallpaperHolder").GetComponent<Image>().sprite = emptyScreen;
			noWallpaperText.SetActive(true);
			GameObject.Find("saveWallpaperButton").GetComponent<CanvasGroup>().interactable = false;
		}
		GameObject.Find("wallpText").GetComponent<Text>().text = (wallpNum + 1).ToString() + "/3";
	}
	
	public void ChangeConceptImage(bool direction) {
		
		if (direction) {
			concNum++;
		}
		else {
			concNum--;
		} 
		if (concNum > 5) {
			concNum = 0;
		}
		if (concNum < 0) {
			concNum = 5;
		}
		// Indices wrap over 0 to 5, so conceptImages needs at least six sprites.
		GameObject.Find("conceptHolder").GetComponent<Image>().sprite = conceptImages[concNum];
		GameObject.Find("concText").GetComponent<Text>().text = (concNum + 1).ToString () + "/6";
	}
}
