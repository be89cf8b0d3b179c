/*
 * Turns this collider into a navigation zone. Hovering shows the tooltip fetched in Start, which
 * replaces any inspector value, and sets the cursor. Clicking either sends "set location" for a
 * major switch or saves the move, fades to black and loads sceneName one second later.
 */
using UnityEngine;
using System.Collections;

public class SwitchLocations : MonoBehaviour {
    public string prevLocation;
    public string locationName;
    public string sceneName;
    public string tooltip;
    public bool majorSwitch;

    void Start() {
        tooltip = TAMCXML.GetZoneNavigateTooltip(locationName);
    }

    void OnMouseEnter() {
        // Removes any tooltip still on screen, under either name, so only one is shown at a time.
        if (GameObject.Find("tooltip_text")) {
            Destroy(GameObject.Find("tooltip_text"));
        }

        if (GameObject.Find("tooltip_text(Clone)")) {
            Destroy(GameObject.Find("tooltip_text(Clone)"));
        }
        
        Messenger<string, GameObject>.Broadcast("show zone navigate tooltip", tooltip, this.gameObject);
    }

    void OnMouseDown() {
        // Navigation is blocked while any object tagged arc or cantgo exists.
        if (GameObject.FindGameObjectWithTag("arc") == null && GameObject.FindGameObjectWithTag("cantgo") == null) {
            if (majorSwitch) {
                Messenger<string, string>.Broadcast("set location", locationName, prevLocation);
            }
            else {
                // The location being left becomes unlocked and the target becomes current before
                // the state and map updates are broadcast.
                TAMCXML.SaveLocationState(prevLocation, "unlocked");
                TAMCXML.SaveLocationState(locationName, "current");
                Messenger<string>.Broadcast("update xml states", "");
                Messenger<string>.Broadcast("update map", "");

                if (GameObject.Find("fade_black")) {
                    Destroy(GameObject.Find("fade_black"));
                }

                GameObject fadeBlack = Instantiate(Resources.Load("GUI/fade_out_black"), new Vector3(0, 0, -5), Quaternion.identity) as GameObject;
                fadeBlack.name = "fade_out_black";
                fadeBlack.GetComponent<CrossFade>().FadeOut();

                StartCoroutine(LoadScene(sceneName, 1f));
            }
        }
    }

    private IEnumerator LoadScene(string scnName, float scnTime) {
        yield return new WaitForSeconds(scnTime);
        Application.LoadLevel(scnName);
    }

    void OnMouseOver() {
        // Cursor hints appear only when playerDifficulty is below 2. zone_back gets the back
        // cursor and every other zone gets the forward cursor.
        if (GameManager.playerDifficulty < 2) {
            if (!(this.gameObject.name == "zone_back")) {
                Messenger.Broadcast("cursor forward");
            }
            else {
                Messenger.Broadcast("cursor back");
            }
        }
    }

    void OnMouseExit() {
        Messenger.Broadcast("cursor default");

        if (GameObject.Find("tooltip_text")) {
            Destroy(GameObject.Find("tooltip_text"));
        }

        if (GameObject.Find("tooltip_text(Clone)")) {
            Destroy(GameObject.Find("tooltip_text(Clone)"));
        }
    }
}
