/*
 * Plays the cutscene named after the current scene from StreamingAssets, then fades out and loads
 * the next scene. Start sets up the player and starts OnPlayVideo, and when the clip ends
 * EndReached runs ExitVideo. The skip controls turn on five seconds after playback setup begins. A
 * "play video" message can start another run of OnPlayVideo.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Video;

public class RALLANEXVideoPlayer : MonoBehaviour {

		public string movName;
		public string sceneToLoad;
		public string videoAction;
		public bool isSurveyPoint;

		private VideoPlayer videoPlayer;

		void OnEnable()
		{
				Messenger.AddListener("play video", InitiateVideo);
		}
		
		void OnDisable()
		{
				Messenger.RemoveListener("play video", InitiateVideo);
		}

		void Awake()
		{
				videoPlayer = GetComponent<VideoPlayer>();
		}

		void Start()
		{
				movName = Application.loadedLevelName;
				// A scene named intro would play StreamingAssets/intro.mp4, so each video scene
				// needs a file matching its name.
				videoPlayer.url = Application.streamingAssetsPath + "/" + movName + ".mp4";
				videoPlayer.loopPointReached += EndReached;

				if(GameObject.Find("HintManager") != null) {
						GameObject.Find("HintManager").GetComponent<HintManager>().DestroyHintAnim();
				}

				if(TAMCXML.HasKey("GameSFXVolume")) {
						// The saved value is parsed as a float; text that is not a number throws
						// here.
						GetComponent<AudioSource>().volume = float.Parse(TAMCXML.GetPrefs("GameSFXVolume"));
				}

				if(Application.loadedLevelName != "splash" && Application.loadedLevelName != "video_preintro") {
						Messenger.Broadcast("remove hud");
				}
				
				StartCoroutine(OnPlayVideo());
		}

		/// <summary>
		/// After the given delay, hides the skip controls, disables this object's collider and sets
		/// its material to opaque white; one second later it exits, so the exit begins at the delay
		/// plus one second.
		/// </summary>
		IEnumerator Pause(float _timeInterval) 
		{
				yield return new WaitForSeconds(_timeInterval);
				
				OnHideSkipButton();
				GetComponent<Collider>().enabled = false;
				GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
				yield return new WaitForSeconds(1.0f);
				StartCoroutine(ExitVideo());
				
		}
		
		IEnumerator OnPlayVideo() 
		{
				// An empty videoAction records nothing; otherwise the action is stored as soon as
				// the video starts, before the one-second wait.
				if(videoAction != "") {
						TAMCXML.SetAction(videoAction);
				}
				
				if(Application.loadedLevelName == "video_ce_ending") {

						GameManager.current.SavePosition();
				}

				StartCoroutine(OnShowSkipButton());
				if(GameObject.Find("Audio")) {

						Messenger<float>.Broadcast("set music volume", 0f);
				}

				yield return new WaitForSeconds(1f);
		
				if(GameObject.Find("Subtitle") != null) {
						GameObject.Find("Subtitle").GetComponent<SubtitlePlayer>().LoadSubtitles();
				}

				videoPlayer.Play();
		}
		
		/// <summary>
		/// Replaces any fade_black with a new fade_out_black at z -5 and waits one second for the
		/// fade. It then restores the HUD and, 0.2 seconds later, loads the next scene; Survey
		/// Edition builds go to splash_survey at survey points.
		/// </summary>
		IEnumerator ExitVideo() 
		{
				
				if(GameObject.Find("fade_black")) {
						
						Destroy(GameObject.Find("fade_black"));
				}

				GameObject fadeBlack = Instantiate(Resources.Load("GUI/fade_out_black"), new Vector3(0,0,-5), Quaternion.identity) as GameObject;
				fadeBlack.gameObject.name = "fade_out_black";
				fadeBlack.GetComponent<CrossFade>().FadeOut();

				yield return new WaitForSeconds(1f);
				GetComponent<AudioSource>().Stop();

				if(Application.loadedLevelName != "splash" && Application.loadedLevelName != "video_preintro") {
						Messenger.Broadcast("show back hud");
				}

				// Going to the main menu from any scene except video_preintro removes the HUD
				// root.
				if(sceneToLoad == "main_menu" && Application.loadedLevelName != "video_preintro") {
						Destroy(GameObject.Find("HUD_root"));
				}

				yield return new WaitForSeconds(0.2f);

				if(isSurveyPoint && GameObject.Find("GameManager").GetComponent<GameManager>().ceGameEdition == "Survey Edition") {
						
						Application.LoadLevel("splash_survey");
				} else {

						Application.LoadLevel(sceneToLoad);
				}

		}

		IEnumerator OnShowSkipButton()
		{
				yield return new WaitForSeconds(5f);

				if(GameObject.Find("SkipVideoButton")) {
						
						GameObject.Find("SkipVideoButton").GetComponent<Collider>().enabled = true;
				}
				
				if(GameObject.Find("SkipButtonGraphic")) {
						
						GameObject.Find("SkipButtonGraphic").GetComponent<Renderer>().enabled = true;
				}

				if(GameObject.Find("SkipButtonText")) {
						
						GameObject.Find("SkipButtonText").GetComponent<Renderer>().enabled = true;
				}
		}

		void OnHideSkipButton()
		{
				if(GameObject.Find("SkipVideoButton")) {
						
						GameObject.Find("SkipVideoButton").GetComponent<Collider>().enabled = false;
				}
				
				if(GameObject.Find("SkipButtonGraphic")) {
						
						GameObject.Find("SkipButtonGraphic").GetComponent<Renderer>().enabled = false;
				}
				
				if(GameObject.Find("SkipButtonText")) {
						
						GameObject.Find("SkipButtonText").GetComponent<Renderer>().enabled = false;
				}
		}

		void InitiateVideo()
		{

				StartCoroutine(OnPlayVideo());
		}

		void EndReached(VideoPlayer vp) 
		{

				StartCoroutine(ExitVideo());
		}

}
