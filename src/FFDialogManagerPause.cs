/*
 * Shows and hides the pause dialog in response to messages, and freezes time only after the
 * slide-in ends. The Escape key handler reads isPause to choose which message to send.
 */
using UnityEngine;

public class FFDialogManagerPause : MonoBehaviour {

    public bool isPause;

	void OnEnable(){
		Messenger.AddListener ("show pause dialog", OnShowDialog);
		Messenger.AddListener ("hide pause dialog", OnHideDialog);
	} // OnEnable method end

	void OnDisable(){
		Messenger.RemoveListener ("show pause dialog", OnShowDialog);
		Messenger.RemoveListener ("hide pause dialog", OnHideDialog);
	} // OnDisable method end


	void Start (){
        isPause = false;
	} // Start method end

	void OnHideDialog (){
        // Time is restored before the slide-out starts, because the tween would not move while
        // timeScale is 0.
        Time.timeScale = 1;
		iTween.MoveTo (gameObject, iTween.Hash (
			"position", new Vector3 (3,0,0),
			"time", 0.2f,
			"easetype", iTween.EaseType.easeOutCubic
		)); // moveto tween end
        isPause = false;
	}

	void OnShowDialog (){
		iTween.MoveTo (gameObject, iTween.Hash (
			"position", new Vector3 (0,0,0),
			"time", 0.2f,
			"oncomplete", "PauseGame",
			"easetype", iTween.EaseType.easeOutCubic
		)); // moveto tween end
        isPause = true;
	}


	void OnLoadMMenu(){
		Time.timeScale = 1;
		Application.LoadLevel ("mainmenu");
	}

	void PauseGame(){
		Time.timeScale = 0;
	}

}
