/*
 * Declares a component that holds a screen point and an offset, with no behaviour.
 */
using UnityEngine;

public class PuzzlePecaljkaDrag: MonoBehaviour {

	private Vector3 screenPoint;
	private Vector3 offset;

}
