/*
 * A click stores this aimID as the selected aim on the manager of the object named PuzzleManager,
 * then has that manager check the aim buttons.
 */
using UnityEngine;

public class PuzzleMindhuntingAim : MonoBehaviour
{
    public int aimID;

    void OnMouseDown()
    {
        GameObject.Find("PuzzleManager").GetComponent<PuzzleMindhuntingMachineManager>().selectedAim = this.aimID;
        GameObject.Find("PuzzleManager").GetComponent<PuzzleMindhuntingMachineManager>().CheckAimButtons();
    }
}
