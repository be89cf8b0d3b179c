/*
 * Runs one control of the rocket-launch puzzle. Every click raises the shared orderNumber on
 * LaunchPuzzleManager and plays the control's animation. If the new count differs from this
 * control's commandNumber, all controls are told to reset and to lock for 2 s, and each control
 * that was clicked plays its reverse animation and unlocks. The puzzle is solved when the control
 * with commandNumber 7 is clicked as the seventh step.
 */
using UnityEngine;
using System.Collections;

public class LaunchCommand : MonoBehaviour {

    /// <summary>
    /// Position this control must take in the sequence, counted from 1; the click that makes
    /// orderNumber equal to it is the correct one.
    /// </summary>
    public int commandNumber;
    public bool clicked;

    void OnEnable() {
        // Every control subscribes, so one reset or pause broadcast reaches all of them.
        Messenger.AddListener("check rocket commands", new Callback( this.OnCheckRocketCommands ));
        Messenger.AddListener("reset launch sequence", new Callback( this.OnResetLaunchSequence ));
        Messenger.AddListener("pause command collider", new Callback( this.OnPauseCommandCollider ));
    }
    void OnDisable() {
        Messenger.RemoveListener("check rocket commands", new Callback( this.OnCheckRocketCommands ));
        Messenger.RemoveListener("reset launch sequence", new Callback( this.OnResetLaunchSequence ));
        Messenger.RemoveListener("pause command collider", new Callback( this.OnPauseCommandCollider ));
    }

    void Start () {
        // Colliders are switched on only once launch_puzzle_started is recorded; before that they
        // keep their scene setting.
        OnCheckRocketCommands();
    }

    void OnCheckRocketCommands() {
        if(TAMCXML.CheckAction("launch_puzzle_started")) {
            gameObject.GetComponent<BoxCollider>().enabled=true;
        }
    }

    void OnMouseDown () {
        clicked=true;
        gameObject.GetComponent<BoxCollider>().enabled=false;
        // The count goes up before the comparison below: with orderNumber at 2, clicking the
        // control with commandNumber 3 makes it 3 and passes, while clicking any other control
        // fails.
        GameObject.Find("PuzzleManager").GetComponent<LaunchPuzzleManager>().orderNumber++;
        
        if(gameObject.name=="red_button" || gameObject.name=="green_button" ) {
            Messenger.Broadcast("default sfx");
            gameObject.GetComponent<Renderer>().enabled=false;
            if(gameObject.name=="green_button") {
                GameObject.Find("green_meter").GetComponent<tk2dSpriteAnimator>().Play("green_meter");
            }
        }

        // Controls with a sprite animator play a clip named after the object, and ResetSequence
        // plays the same name with "_back".
        if(this.gameObject.GetComponent<tk2dSpriteAnimator>()!=null) {
            if(gameObject.name=="handle_fuel") { 
                GameObject.Find("red_meter").GetComponent<tk2dSpriteAnimator>().Play("red_meter");
                Messenger.Broadcast("bunker handle sfx");
            }
            if(gameObject.name=="handle_lid") { 
                GameObject.Find("lid").GetComponent<tk2dSpriteAnimator>().Play("lid");
                Messenger.Broadcast("bunker handle sfx");
                Messenger.Broadcast("bunker door sfx");
            }
            if(gameObject.name=="handle_lift") { 
                GameObject.Find("rocket").GetComponent<Animation>().Play("rocket_bunker");
                Messenger.Broadcast("bunker handle sfx");
            }
            if(gameObject.name=="slide_door") { 
                Messenger.Broadcast("bunker door sfx");
            }
            gameObject.GetComponent<tk2dSpriteAnimator>().Play(gameObject.name);
        }

        if(gameObject.name=="cosmonaut_body") { 
            gameObject.transform.position = new Vector3(gameObject.transform.position.x,-0.26f,gameObject.transform.position.z);
            Messenger.Broadcast("default sfx");
        }

        // Only commandNumber 7 finishes the puzzle; an earlier correct click just waits for the
        // next one, leaving the clicked control disabled.
        if(commandNumber == GameObject.Find("PuzzleManager").GetComponent<LaunchPuzzleManager>().orderNumber ) {
            if(commandNumber == 7) 
                GameObject.Find("PuzzleManager").GetComponent<LaunchPuzzleManager>().OnPuzzleSolved();
        }
        else {
            // The control that failed is itself marked as clicked, so it is reversed along with
            // the others.
            Messenger.Broadcast("reset launch sequence");
            Messenger.Broadcast("pause command collider");
        }
    }

    void OnResetLaunchSequence() {
        StartCoroutine(ResetSequence());
    }
    IEnumerator ResetSequence(){
        // clicked is cleared before the first wait, so a second reset broadcast during that second
        // cannot run the reversal again.
        if(clicked) {
            clicked=false;
            yield return new WaitForSeconds(1);
            if(this.gameObject.name=="red_button" || this.gameObject.name=="green_button") {
                if(this.gameObject.name=="green_button") {
                    GameObject.Find("green_meter").GetComponent<tk2dSpriteAnimator>().Play("green_meter_back");
                }
                this.gameObject.GetComponent<Renderer>().enabled=true;
            }
            if(this.gameObject.GetComponent<tk2dSpriteAnimator>()!=null) {
                if(this.gameObject.name=="handle_fuel") { 
                    GameObject.Find("red_meter").GetComponent<tk2dSpriteAnimator>().Play("red_meter_back");
                }
                if(this.gameObject.name=="handle_lid") { 
                    GameObject.Find("lid").GetComponent<tk2dSpriteAnimator>().Play("lid_back");
                }
                if(this.gameObject.name=="handle_lift") { 
                    GameObject.Find("rocket").GetComponent<Animation>().Play("rocket_bunker_rev");
                }
                this.gameObject.GetComponent<tk2dSpriteAnimator>().Play(this.gameObject.name+"_back");
            }
            if(this.gameObject.name=="cosmonaut_body") { 
                // Puts the body back at y -0.32 after the click raised it to -0.26.
                this.gameObject.transform.position = new Vector3(this.gameObject.transform.position.x,-0.32f,this.gameObject.transform.position.z);
            }
            yield return new WaitForSeconds(1);
            // Unlocks 2 s after the reset, the same moment PauseCommandCollider unlocks the
            // controls that were never clicked.
            this.gameObject.GetComponent<BoxCollider>().enabled=true;
        }   
    }

    void OnPauseCommandCollider() {
        this.gameObject.GetComponent<BoxCollider>().enabled = false;
        StartCoroutine(PauseCommandCollider());
    }

    IEnumerator PauseCommandCollider(){
        yield return new WaitForSeconds(2f);
        this.gameObject.GetComponent<BoxCollider>().enabled = true;
    }

}
