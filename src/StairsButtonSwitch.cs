/*
 * Handles clicks on the stairs switch by flashing two beams and two numbers for two seconds. The
 * start set is used before silhouette_punchcard is recorded and the final set after it. The first
 * click after that point also records activate_uv_lamps, opens fridge_lock_numbers and sends the
 * tablet messages.
 */
using UnityEngine;
using System.Collections;

public class StairsButtonSwitch : MonoBehaviour {
    void OnMouseDown() {
        if (TAMCXML.CheckAction("silhouette_punchcard")) {
            // The guard makes the action, the availability change and the tablet messages happen
            // only once.
            if (!TAMCXML.CheckAction("activate_uv_lamps")) {
                GameObject.Find("hotspot_stairs_switch").tag = "Hotspot";
                TAMCXML.SetAction("activate_uv_lamps");
                TAMCXML.SetAvailable("fridge_lock_numbers");
                Messenger<int>.Broadcast("tablet set log", 23);
                Messenger.Broadcast("tablet display glow");
            }
            StartCoroutine(ShowBeams("beam_left_final", "beam_right_final", "number_1287", "number_5549"));
            GameObject.Find("hotspot_stairs_switch").tag = "Hotspot";
            
        } else {
            StartCoroutine(ShowBeams("beam_left_start", "beam_right_start", "number_2126", "number_3846"));
            GameObject.Find("hotspot_stairs_switch").tag = "Hotspot";
        }
    }

    /// <summary>
    /// The fixed button is hidden and its collider disabled for the full four seconds, so the
    /// switch cannot be clicked again until the beams have faded.
    /// </summary>
    private IEnumerator ShowBeams(string beam_left, string beam_right, string number_left, string number_right) {
        Messenger.Broadcast("activate uv lamps sfx");

        GameObject.Find("button_fixed").GetComponent<Collider>().enabled = false;
        GameObject.Find("button_fixed").GetComponent<Renderer>().enabled = false;

        GameObject.Find("button_press").GetComponent<Renderer>().enabled = true;

        SpriteShow(beam_left);
        SpriteShow(beam_right);
        SpriteShow(number_left);
        SpriteShow(number_right);
        // The sprites stay shown for two seconds before hiding, and two more seconds pass before
        // the button returns.
        yield return new WaitForSeconds(2f);
        SpriteHide(beam_left);
        SpriteHide(beam_right);
        SpriteHide(number_left);
        SpriteHide(number_right);

        yield return new WaitForSeconds(2f);
        GameObject.Find("button_fixed").GetComponent<Collider>().enabled = true;
        GameObject.Find("button_fixed").GetComponent<Renderer>().enabled = true;

        GameObject.Find("button_press").GetComponent<Renderer>().enabled = false;
    }

    public void SpriteHide(string spriteObj) {
        GameObject.Find(spriteObj).GetComponent<SpriteMan>().HideTween(1, 0);
    }

    public void SpriteShow(string spriteObj) {
        GameObject.Find(spriteObj).GetComponent<SpriteMan>().ShowTween(0, 1);
    }
}
