/*
 * Destroys its own GameObject destroyTime whole seconds after Start runs.
 */
using UnityEngine;

public class AutoDestroy : MonoBehaviour {
	
	public int destroyTime;
	
	void Start () {
		Destroy(gameObject, destroyTime);	
	}

}
