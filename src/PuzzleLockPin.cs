/*
 * Each clicked pin broadcasts its object name as "pin lock click" for the lock logic that listens.
 */
using UnityEngine;

public class PuzzleLockPin : MonoBehaviour
{
    //When clicked, the pins pass their name to the LockDial manager, that manage the rotation of the dials and compare with solution
    private void OnMouseDown()
    {
        Messenger<string>.Broadcast("pin lock click", gameObject.name);
    }
 

}
