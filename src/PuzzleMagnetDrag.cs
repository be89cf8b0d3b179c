/*
 * Lets the player drag a plug with the mouse, keeping it at its own depth from the camera and at
 * the point where it was grabbed. OnMouseDown records the depth and the grab offset. OnMouseDrag
 * turns each mouse position into a target, and MovePlug applies it at the end of the frame, fixing
 * the rotation of the cableB heads.
 */
using UnityEngine;
using System.Collections;

public class PuzzleMagnetDrag : MonoBehaviour
{
    private Vector3 screenPoint;
    private Vector3 offset;
    private float doubleClickStart;
    private Vector3 curPosition;

    private Vector3 magnet1;
    private Vector3 magnet2;
    private Vector3 magnet3;
    private Vector3 magnet4;

    /// <summary>
    /// Mouse up is checking if the time between the two click is less than 0.3 seconds - than call the Double Click method
    /// </summary>
    void OnMouseUp()
    {
        // Two releases within 0.3 seconds count as a double click. Resetting to -1 stops a third
        // quick release from counting as another.
        if ((Time.time - doubleClickStart) < 0.3f)
        {
            OnDoubleClick();
            doubleClickStart = -1;
        }
        else
        {
            doubleClickStart = Time.time;
            
        }
    }

    /// <summary>
    /// Memorize the screenPoint Position and the mouse distance from the pivot object
    /// 
    /// </summary>
    void OnMouseDown()
    {
        screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);

        // The offset keeps the grab point under the cursor, so the plug does not jump to centre
        // itself on the mouse.
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
        
    }

    /// <summary>
    /// Start the follow method
    /// 
    /// </summary>
    void OnMouseDrag()
    {
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);

        curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;

        // Started once per drag frame, and each copy applies the newest curPosition.
        StartCoroutine("MovePlug");
    }

    /// <summary>
    /// Called when a plug is double clicked - nothing happens here
    /// </summary>
    void OnDoubleClick()
    {
        
    }

  
    /// <summary>
    /// This method passes the drag mouse position to the object
    /// </summary>
    IEnumerator MovePlug()
    {

        yield return new WaitForEndOfFrame();
        transform.position = curPosition;

        if (transform.name == "cableB1_head" || transform.name == "cableB2_head" || transform.name == "cableB3_head" || transform.name == "cableB4_head" )
        {
            // keep a standard rotation for the plugs when moved
            transform.rotation = Quaternion.Euler(new Vector3(35f, 5f, 150f));
        }
    }
}
