/*
 * Reads the fullscreen, cursor and volume settings from the TAMCXML prefs into the menu controls
 * on Start, and writes them back whenever a control changes. Fullscreen is stored as "1" or "0",
 * the cursor as "true" or "false", and volumes as float text; volume changes are broadcast for the
 * audio listeners. On mobile the fullscreen and cursor controls are hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class InGameMenuManager : MonoBehaviour {
	
	public Toggle toogleFullscreen;
	public Slider musicVolumeSlider;
	public Slider sfxVolumeSlider;
	public float musicVolume;
	public Toggle toogleCursor;
	public GameObject customCursorText;
	public GameObject fullScreenText;

	private int tempWidth;
	private int tempHeight;

	void Start () {

		if(TAMCXML.GetPrefs("FullscreenOn") == "1")
		{
			toogleFullscreen.isOn = true;
		}
		else
		{
			toogleFullscreen.isOn = false;
		}

		if(TAMCXML.GetPrefs("CustomCursor") == "true")
		{
			toogleCursor.isOn = true;
			//Set custom mouse pointer
			TAMCXML.SetPrefs("CustomCursor", "true");
			CustomPointer.customCursorOn = true;
		}
		else
		{
			toogleCursor.isOn = false;
			//Set default mouse pointer
			TAMCXML.SetPrefs("CustomCursor", "false");
			CustomPointer.customCursorOn = false;
		}

		// INIT SLIDERS VOLUME
		musicVolumeSlider.value = float.Parse(TAMCXML.GetPrefs("GameMusicVolume"));
		sfxVolumeSlider.value = float.Parse(TAMCXML.GetPrefs("GameSFXVolume"));

		if(UnityEngine.Application.isMobilePlatform)
		{
			//Hide unavaliable controls and show questions
			customCursorText.SetActive(false);
			fullScreenText.SetActive(false);
			// Alpha 0 only hides the toggles; unless raycasts are blocked elsewhere, they still
			// take up space and can receive clicks.
			toogleFullscreen.GetComponent<CanvasGroup>().alpha = 0;
			toogleCursor.GetComponent<CanvasGroup>().alpha = 0;
		}
	}
	
	public void OnCheckFullscreen()
	{
		if(toogleFullscreen.isOn == true){
			TAMCXML.SetPrefs("FullscreenOn", "1");
		}
		if(toogleFullscreen.isOn == false){			
			TAMCXML.SetPrefs("FullscreenOn", "0");
		}

		// Setting isOn to the value it already holds does not fire the toggle's change event, so
		// this does not call the handler again.
		if(TAMCXML.GetPrefs("FullscreenOn") == "1")
		{
			ConfigManager.SetResolutionFullscreen();
			toogleFullscreen.isOn = true;
		}
		else
		{
			ConfigManager.SetResolutionWindow();
			toogleFullscreen.isOn = false;
		}
	}
	
	
	public void OnCustomCursor()
	{
		if(toogleCursor.isOn == true){
			//IS CUSTOM CURSOR
			TAMCXML.SetPrefs("CustomCursor", "true");
			CustomPointer.customCursorOn = true;
		}
		if(toogleCursor.isOn == false){
			//IS SYSTEM CURSOR
			TAMCXML.SetPrefs("CustomCursor", "false");
			CustomPointer.customCursorOn = false;
		}	
	}
	
	// UPDATE SLIDERS VOLUME
	public void OnChangeVolume(){
		TAMCXML.SetPrefs("GameMusicVolume", musicVolumeSlider.value.ToString());
		Messenger.Broadcast ("update set music volume");
	}
	
	public void OnChangeSFXVolume(){
		TAMCXML.SetPrefs("GameSFXVolume", sfxVolumeSlider.value.ToString());
		Messenger.Broadcast ("update set sfx volume");
	}
}
