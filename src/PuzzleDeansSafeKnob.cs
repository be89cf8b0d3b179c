/*
 * Tracks a safe dial position from 0 to 99, which left and right knob events step down and up,
 * turning the knob 3.6 degrees per step. waveSafe moves through three stages: left to reading 16,
 * right to 34, then left to 65, where the reading is 100 minus the position. Each stage sets its
 * flag as soon as the dial passes that reading. Reaching the last stage calls CheckCombination,
 * which sets the safe's save actions and moves the hint tag from the knob to the handle.
 */
using UnityEngine;
public class PuzzleDeansSafeKnob : MonoBehaviour {

    public GameObject knob;
    public float numberKnobMoved;

    public int waveSafe;
    public bool wave1;
    public bool wave2;
    public bool wave3;


    void OnEnable(){
        Messenger.AddListener ("knob left", OnKnobLeft);
        Messenger.AddListener ("knob right", OnKnobRight);
    }
    void OnDisable(){
        Messenger.RemoveListener ("knob left", OnKnobLeft);
        Messenger.RemoveListener ("knob right", OnKnobRight);
    }

    void OnKnobLeft(){
        numberKnobMoved -= 1;
        knob.transform.Rotate(0, 0, 3.6f, Space.World);
        if(numberKnobMoved < 0){
            numberKnobMoved = 99;
        }
        if(waveSafe == 1){
            // Reading 16 is position 84; stage 2 needs position 66 and stage 3 needs position 35.
            // Position 0 reads 100, so it never matches a stage.
            if((100 - numberKnobMoved) == 16){
            wave1 = true;
            waveSafe = 2;
            Messenger.Broadcast ("default sfx");
            }
        }
        if(waveSafe == 3){
            if((100 - numberKnobMoved) == 65){
            wave3 = true;
            Messenger.Broadcast ("default sfx");
            CheckCombination ();
            }
        }
        Messenger.Broadcast ("safe dial sfx");
    }

    void OnKnobRight(){
        numberKnobMoved += 1;
        knob.transform.Rotate(0, 0, -3.6f, Space.World);
        if(numberKnobMoved > 99){
            numberKnobMoved = 0;
        }
        if(waveSafe == 2){
            if((100 - numberKnobMoved) == 34){
                wave2 = true;
                waveSafe = 3;
                Messenger.Broadcast ("default sfx");
            }
        }
        Messenger.Broadcast ("safe dial sfx");
    }

    void CheckCombination () {
        if (wave1 && wave2 && wave3) {
            TAMCXML.SetAction ("safe_opened");
            TAMCXML.SetAction ("hotspot_safe");
            TAMCXML.SetAvailable ("safe_handle");
            GameObject.Find ("knob_safe").tag = "Untagged";
            GameObject.Find ("handle").tag = "hintableobject";
        }
    }
}
