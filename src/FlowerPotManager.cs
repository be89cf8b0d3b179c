/*
 * Tracks which of four soil piles in the flower pot have been moved, and once all four are,
 * enables the collider on item_d_office_part_1 so it can be picked up. The state comes from
 * TAMCXML saved actions. Start restores it, and each 'soil N moved' message re-reads the matching
 * action before setting its flag and asking for the slide sound.
 */
using UnityEngine;

public class FlowerPotManager : MonoBehaviour {

    public bool isSoil1Moved;
    public bool isSoil2Moved;
    public bool isSoil3Moved;
    public bool isSoil4Moved;

    void OnEnable()
    {
        Messenger.AddListener("soil 1 moved", OnSoilOneMoved);
        Messenger.AddListener("soil 2 moved", OnSoilTwoMoved);
        Messenger.AddListener("soil 3 moved", OnSoilThreeMoved);
        Messenger.AddListener("soil 4 moved", OnSoilFourMoved);
    }

    void OnDisable()
    {
        Messenger.RemoveListener("soil 1 moved", OnSoilOneMoved);
        Messenger.RemoveListener("soil 2 moved", OnSoilTwoMoved);
        Messenger.RemoveListener("soil 3 moved", OnSoilThreeMoved);
        Messenger.RemoveListener("soil 4 moved", OnSoilFourMoved);
    }

	void Start () {

        if(TAMCXML.CheckAction("soil01_moved"))
        {
            isSoil1Moved = true;
        }
        
        if (TAMCXML.CheckAction("soil02_moved"))
        {
            isSoil2Moved = true;
        }

        if (TAMCXML.CheckAction("soil03_moved"))
        {
            isSoil3Moved = true;
        }

        if (TAMCXML.CheckAction("soil04_moved"))
        {
            isSoil4Moved = true;
        }

        // Covers a scene entered with all the soil already moved.
        if (isSoil1Moved && isSoil2Moved && isSoil3Moved && isSoil4Moved && GameObject.Find("item_d_office_part_1") != null)
        {
            GameObject.Find("item_d_office_part_1").GetComponent<Collider>().enabled = true;
        }

    }
	
	void Update () {

        // Rechecked every frame so the item unlocks as soon as the fourth flag is set. Once the
        // item is gone, Find returns null and this stops.
        if (isSoil1Moved && isSoil2Moved && isSoil3Moved && isSoil4Moved && GameObject.Find("item_d_office_part_1") != null)
        {
            GameObject.Find("item_d_office_part_1").GetComponent<Collider>().enabled = true;
        }
    }

    void OnSoilOneMoved()
    {
        // The flag and sound follow only if the action is already recorded, so a message sent
        // before the save changes nothing.
        if (TAMCXML.CheckAction("soil01_moved"))
        {
            isSoil1Moved = true;
            Messenger.Broadcast("slide dirt sfx");
        }
    }

    void OnSoilTwoMoved()
    {
        if (TAMCXML.CheckAction("soil02_moved"))
        {
            isSoil2Moved = true;
            Messenger.Broadcast("slide dirt sfx");
        }
    }

    void OnSoilThreeMoved()
    {
        if (TAMCXML.CheckAction("soil03_moved"))
        {
            isSoil3Moved = true;
            Messenger.Broadcast("slide dirt sfx");
        }
    }

    void OnSoilFourMoved()
    {
        if (TAMCXML.CheckAction("soil04_moved"))
        {
            isSoil4Moved = true;
            Messenger.Broadcast("slide dirt sfx");
        }
    }
}
