/*
 * On scene load, hides the HUD and mutes music when Audio exists; GoToSurveyURL quits the
 * application.
 */
using UnityEngine;

public class SurveyManager : MonoBehaviour {
    void OnLevelWasLoaded() {
        Messenger.Broadcast("remove hud");
        
        if (GameObject.Find("Audio")) {
            Messenger<float>.Broadcast("set music volume", 0f);
        }
    }

    public void GoToSurveyURL() {
        Application.Quit();
    }
}
