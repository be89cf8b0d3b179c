/*
 * Drives the radio dial. Once the notepad clue is recorded, each click turns the knob 10 degrees
 * and raises the frequency shown on the lcd text by 25. Reaching 27165 records the find, disables
 * the knob and signals that the radio zone is finished.
 */
using UnityEngine;
using System.Collections;

public class PuzzleKnob : MonoBehaviour
{

    public tk2dTextMesh lcd;
    public float freq;

    void Start()
    {
        // After a recorded find the knob stays unclickable on later visits.
        if (TAMCXML.CheckAction("frequency_find") == true) // disable interatction one the puzzle is completed
        {
            gameObject.GetComponent<Collider>().enabled = false;
        }
        lcd.text = freq.ToString();
        lcd.Commit();

    }

    private void OnMouseDown()
    {
        if (TAMCXML.CheckAction("notepad_reveal")) // Require clues from the notepad to turn the dial
        {
            transform.Rotate(0, 0, -10f); // rotation of the dial image
            freq += 25f; // adding 25 to the frequency number
            // The value wraps from above 27415 back to 26915, so 27400 plus 25 gives 27425, which
            // becomes 26915. The target 27165 is ten steps above 26915.
            if (freq > 27415f) { freq = 26915f; }// looping mechanisim once it hits max
        }

        else
        {
            // Without the clue the frequency is unchanged and a comment tied to this object's name
            // is shown.
            GameObject.Find("SceneManager").GetComponent<CommentManager>().DisplayComment(gameObject.name, 2);
        }
        lcd.text = freq.ToString();
        lcd.Commit();
        Messenger.Broadcast("click sfx");

        if (freq == 27165f) // Checking for the correct frequency
            {
            
            gameObject.GetComponent<Collider>().enabled = false;
            Messenger.Broadcast("puzzle solved");
                TAMCXML.SetAction("frequency_find");                           
            if (TAMCXML.CheckAction("discover_university") == false && TAMCXML.CheckAction("computer_fix_puzzle") == true)
                    { GameObject.Find("microphone").tag = "hintableobject"; }
            StartCoroutine(CloseRadio());
            Messenger.Broadcast("radio knob sfx");
            


           

        }
    }

    private IEnumerator CloseRadio()
    {
        Messenger<string>.Broadcast("zzone check finished", "zzone_radio");
        yield return new WaitForSeconds(2);
	}

}
