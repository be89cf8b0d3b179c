/*
 * Moves a branch upward at moveSpeed units per second and destroys it once its y passes 1.5.
 */
using UnityEngine;

public class PuzzlePecaljkaBranchMove: MonoBehaviour {
	public float moveSpeed;

	void Update(){
		transform.Translate(new Vector3(0, moveSpeed, 0) * Time.deltaTime);
		if(transform.position.y > 1.5f) Destroy(gameObject);
	}
}
