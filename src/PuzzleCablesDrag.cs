/*
 * Lets the player drag a cable head with the mouse and sends heads that are not placed back home.
 * Start fills in each head's home position. LoadPuzzle then reads the drivein_puzzle_cables entry
 * in the save XML and re-attaches every saved head to its cap or spark socket. OnMouseDown records
 * the grab offset and reopens the socket the head sits in. OnMouseDrag follows the cursor, and
 * OnMouseUp broadcasts the head's name before tweening any head still without a parent back to its
 * home position.
 */
using UnityEngine;
using System.Linq;
using System.Xml.Linq;

public class PuzzleCablesDrag : MonoBehaviour {

    private Vector3 screenPoint;
    private Vector3 offset;
    private Vector3 curPosition;

    /// <summary>
    /// OnMouseUp picks one of these home positions by head name. The plain heads sit in a row at y
    /// -1.01. The B heads form a two-by-two block at x 0.45 or 0.8 and y 0.4 or 0.7, with B1 and B4
    /// at z 0.1.
    /// </summary>
    private Vector3 cable1headPos, cable2headPos, cable3headPos, cable4headPos, cableB1headPos, cableB2headPos, cableB3headPos, cableB4headPos;

    void Start()
    {
        //inicijalna pozicija glave
        cable1headPos = new Vector3(-1.1f, -1.01f, 0.0f); cable2headPos = new Vector3(-0.53f, -1.01f, 0.0f);
        cable3headPos = new Vector3(0.05f, -1.01f, 0.0f); cable4headPos = new Vector3(0.66f, -1.01f, 0.0f);

        cableB1headPos = new Vector3(0.8f, 0.7f, 0.1f); cableB2headPos = new Vector3(0.8f, 0.4f, 0.0f);
        cableB3headPos = new Vector3(0.45f, 0.4f, 0.0f); cableB4headPos = new Vector3(0.45f, 0.7f, 0.1f);

        // Runs after the home positions are set, so a restored head still has one to return to if
        // it is later dropped loose.
        LoadPuzzle();
    }

    //Set state
    void LoadPuzzle()
    {
    XDocument doc = TAMCXML.SaveGameXML();

        // The positions of these socket objects become the targets for restored heads, so each
        // socket must exist in the scene.
        GameObject cap1Pos = GameObject.Find("cap1");
        GameObject cap2Pos = GameObject.Find("cap2");
        GameObject cap3Pos = GameObject.Find("cap3");
        GameObject cap4Pos = GameObject.Find("cap4");

        GameObject sparkPos1 = GameObject.Find("spark1");
        GameObject sparkPos2 = GameObject.Find("spark2");
        GameObject sparkPos3 = GameObject.Find("spark3");
        GameObject sparkPos4 = GameObject.Find("spark4");

        // Single requires exactly one puzzle element with this name attribute and throws
        // otherwise. Each cap and spark child read below must also be present.
        XElement puzzles = doc.Descendants("puzzles").Elements("puzzle").Single(x => x.Attribute("name").Value == "drivein_puzzle_cables");

        // An empty value means the socket is free; otherwise the value names the head saved there.
        // For example, a cap1 value of cable3_head moves cable3_head onto cap1 and makes it a
        // child of cap1. It also disables cap1's collider while the socket is occupied and passes
        // the name to cap1's PuzzleCablesSpark.objToparent.
        if (puzzles.Element("cap1").Value != "")
        {
            GameObject obj = GameObject.Find(puzzles.Element("cap1").Value);
            obj.transform.position = cap1Pos.transform.position;
            obj.transform.parent = cap1Pos.transform;
            GameObject.Find("cap1").GetComponent<Collider>().enabled = false;
            GameObject.Find("cap1").GetComponent<PuzzleCablesSpark>().objToparent = puzzles.Element("cap1").Value;
        }

        if (puzzles.Element("cap2").Value != "")
        {
            GameObject obj = GameObject.Find(puzzles.Element("cap2").Value);
            obj.transform.position = cap2Pos.transform.position;
            obj.transform.parent = cap2Pos.transform;
            GameObject.Find("cap2").GetComponent<Collider>().enabled = false;
            GameObject.Find("cap2").GetComponent<PuzzleCablesSpark>().objToparent = puzzles.Element("cap2").Value;
        }

        if (puzzles.Element("cap3").Value != "")
        {
            GameObject obj = GameObject.Find(puzzles.Element("cap3").Value);
            obj.transform.position = cap3Pos.transform.position;
            obj.transform.parent = cap3Pos.transform;
            GameObject.Find("cap3").GetComponent<Collider>().enabled = false;
            GameObject.Find("cap3").GetComponent<PuzzleCablesSpark>().objToparent = puzzles.Element("cap3").Value;
        }

        if (puzzles.Element("cap4").Value != "")
        {
            GameObject obj = GameObject.Find(puzzles.Element("cap4").Value);
            obj.transform.position = cap4Pos.transform.position;
            obj.transform.parent = cap4Pos.transform;
            GameObject.Find("cap4").GetComponent<Collider>().enabled = false;
            GameObject.Find("cap4").GetComponent<PuzzleCablesSpark>().objToparent = puzzles.Element("cap4").Value;
        }

        // The spark sockets are restored the same way as the caps.
        if (puzzles.Element("spark1").Value != "")
        {
            GameObject obj = GameObject.Find(puzzles.Element("spark1").Value);
            obj.transform.position = sparkPos1.transform.position;
            obj.transform.parent = sparkPos1.transform;
            GameObject.Find("spark1").GetComponent<Collider>().enabled = false;
            GameObject.Find("spark1").GetComponent<PuzzleCablesSpark>().objToparent = puzzles.Element("spark1").Value;
        }

        if (puzzles.Element("spark2").Value != "")
        {
            GameObject obj = GameObject.Find(puzzles.Element("spark2").Value);
            obj.transform.position = sparkPos2.transform.position;
            obj.transform.parent = sparkPos2.transform;
            GameObject.Find("spark2").GetComponent<Collider>().enabled = false;
            GameObject.Find("spark2").GetComponent<PuzzleCablesSpark>().objToparent = puzzles.Element("spark2").Value;
        }

        if (puzzles.Element("spark3").Value != "")
        {
            GameObject obj = GameObject.Find(puzzles.Element("spark3").Value);
            obj.transform.position = sparkPos3.transform.position;
            obj.transform.parent = sparkPos3.transform;
            GameObject.Find("spark3").GetComponent<Collider>().enabled = false;
            GameObject.Find("spark3").GetComponent<PuzzleCablesSpark>().objToparent = puzzles.Element("spark3").Value;
        }

        if (puzzles.Element("spark4").Value != "")
        {
            GameObject obj = GameObject.Find(puzzles.Element("spark4").Value);
            obj.transform.position = sparkPos4.transform.position;
            obj.transform.parent = sparkPos4.transform;
            GameObject.Find("spark4").GetComponent<Collider>().enabled = false;
            GameObject.Find("spark4").GetComponent<PuzzleCablesSpark>().objToparent = puzzles.Element("spark4").Value;
        }
    }

    void OnMouseUp()
    {
        // The broadcasts carry this head's name and come before the parent tests. Only a head that
        // still has no parent after them is sent home.
        Messenger.Broadcast("parent check");
        Messenger<string>.Broadcast("parent head", name);

        if (gameObject.transform.parent == null && name == "cable1_head")
        {
            // The head's name picks its home position, and the return tween takes 0.6 seconds with
            // a quintic ease in and out.
            iTween.MoveTo(gameObject, iTween.Hash("position", cable1headPos, "time", 0.6f, "easetype", iTween.EaseType.easeInOutQuint));
        }

        if (gameObject.transform.parent == null && name == "cable2_head")
        {
            iTween.MoveTo(gameObject, iTween.Hash("position", cable2headPos, "time", 0.6f, "easetype", iTween.EaseType.easeInOutQuint));
        }
        if (gameObject.transform.parent == null && name == "cable3_head")
        {
            iTween.MoveTo(gameObject, iTween.Hash("position", cable3headPos, "time", 0.6f, "easetype", iTween.EaseType.easeInOutQuint));
        }

        if (gameObject.transform.parent == null && name == "cable4_head")
        {
            iTween.MoveTo(gameObject, iTween.Hash("position", cable4headPos, "time", 0.6f, "easetype", iTween.EaseType.easeInOutQuint));
        }
 
        if (gameObject.transform.parent == null && name == "cableB1_head")
        {
            iTween.MoveTo(gameObject, iTween.Hash("position", cableB1headPos, "time", 0.6f, "easetype", iTween.EaseType.easeInOutQuint));
        }

        if (gameObject.transform.parent == null && name == "cableB2_head")
        {
            iTween.MoveTo(gameObject, iTween.Hash("position", cableB2headPos, "time", 0.6f, "easetype", iTween.EaseType.easeInOutQuint));
        }
        if (gameObject.transform.parent == null && name == "cableB3_head")
        {
            iTween.MoveTo(gameObject, iTween.Hash("position", cableB3headPos, "time", 0.6f, "easetype", iTween.EaseType.easeInOutQuint));
        }

        if (gameObject.transform.parent == null && name == "cableB4_head")
        {
            iTween.MoveTo(gameObject, iTween.Hash("position", cableB4headPos, "time", 0.6f, "easetype", iTween.EaseType.easeInOutQuint));
        }
    }

    void OnMouseDown()
    {
        // Stores the head's screen depth so the cursor is mapped onto that same depth plane
        // throughout the drag.
        screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        // The offset keeps the grab point under the cursor. If the head is at x 1.0 and the cursor
        // maps to 0.8, the offset is 0.2, so moving the cursor to 1.2 puts the head at 1.4.
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
        
        if (transform.parent != null)
        {
            // Lifting a head out of a socket turns that socket's collider back on, undoing the
            // disable LoadPuzzle applies to an occupied socket. The parent link itself is not
            // cleared here.
            transform.parent.GetComponent<Collider>().enabled = true;
        }
    }

    void OnMouseDrag()
    {
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);

        // Re-applies the stored offset every frame so the head follows the cursor without jumping.
        curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        transform.position = curPosition;
    }
}
