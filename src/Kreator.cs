/*
 * Spawns a totem at its own position every 2 to 4 seconds for as long as it lives, going through
 * the 'create totem' message. The range of prefabs it picks from widens as the score in
 * FFGameManager.current grows.
 */
using UnityEngine;
using System.Collections;

public class Kreator : MonoBehaviour {

	public int maxTotemRandom;
	public GameObject[] totems;

    public int randomTime;
    public int randomTotem;

	void OnEnable () {
		Messenger.AddListener ("create totem", OnCreateTotem);
	} // OnEnable method end

	void OnDisable () {
		Messenger.RemoveListener ("create totem", OnCreateTotem);
	} // OnDisable method end

	void Start () {
		StartCoroutine ("Pause");
	} // Start method end
	
	void OnCreateTotem (){
		CreateRandomTotem ();
		Instantiate(totems[randomTotem],new Vector3(transform.position.x,transform.position.y,transform.position.z), Quaternion.identity);
	} // method end

	void CreateRandomTotem (){
		if (FFGameManager.current.points < 20)
		{
			randomTotem = 0; // totem 1
		}

		// Range(0,2) yields 0 or 1. The totems array needs four entries once points reach 60.
		if (FFGameManager.current.points >= 20 && FFGameManager.current.points < 40)
		{
			randomTotem = Random.Range(0,2); // totem 1 - 2
		}

		if (FFGameManager.current.points >= 40 && FFGameManager.current.points < 60)
		{
			randomTotem = Random.Range(0,3); // totem 1 - 3
		}

		if (FFGameManager.current.points >= 60)
		{
			randomTotem = Random.Range(0,4); // totem 1 - 4
		}
	}

	IEnumerator Pause () {
		while (true)
		{
			// The integer Range excludes its max, so the wait is 2, 3 or 4 seconds.
			randomTime = Random.Range(2,5);
			yield return new WaitForSeconds(randomTime);
			Messenger.Broadcast ("create totem");
		}
	}

}
