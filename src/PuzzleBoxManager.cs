/*
 * Removes each box whose silhouette_boxN action is recorded. Once all four are recorded, it sets
 * boxes_puzzle and fades in box_final and item_fuel_canister. A puzzle close message loads
 * drivein_airstream.
 */
using UnityEngine;

public class PuzzleBoxManager : MonoBehaviour {

	void OnEnable() {
		Messenger.AddListener("puzzle close", OnPuzzleClose);
	}

	void OnDisable() {
		Messenger.RemoveListener("puzzle close", OnPuzzleClose);
	}

	void CheckPuzzle(string siluetObject)
	{
		// The all-four test runs before the removals, so the reward is revealed in the same call
		// that destroys the last box.
		if (TAMCXML.CheckAction("silhouette_box1") &&
			TAMCXML.CheckAction("silhouette_box2") &&
			TAMCXML.CheckAction("silhouette_box3") &&
			TAMCXML.CheckAction("silhouette_box4"))
		{
			TAMCXML.SetAction("boxes_puzzle");
			OnPuzzleSolved();
		}

		if (TAMCXML.CheckAction("silhouette_box1"))
		{
			Destroy(GameObject.Find("kutija1_anim"));
		}

		if (TAMCXML.CheckAction("silhouette_box2"))
		{
			Destroy(GameObject.Find("kutija2_anim"));
		}

		if (TAMCXML.CheckAction("silhouette_box3"))
		{
			Destroy(GameObject.Find("kutija3_anim"));
		}

		if (TAMCXML.CheckAction("silhouette_box4"))
		{
			Destroy(GameObject.Find("kutija4_anim"));
		}
    }

    void OnPuzzleSolved()
    {
        GameObject fuelCanister = GameObject.Find("item_fuel_canister");
        GameObject boxItem = GameObject.Find("box_final");

        // The canister also gets its collider so it can be clicked, while box_final is only made
        // visible.
        fuelCanister.GetComponent<Renderer>().enabled = true;
        fuelCanister.GetComponent<Collider>().enabled = true;

        boxItem.GetComponent<Renderer>().enabled=true;

        boxItem.GetComponent<tk2DTweenAlpha>().TweenAlphaStart();
        fuelCanister.GetComponent<tk2DTweenAlpha>().TweenAlphaStart();
    }
 
    void OnPuzzleClose()
    {
        Application.LoadLevel("drivein_airstream");
    }
}
