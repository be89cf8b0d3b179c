/*
 * Holds a slot number for its object; nothing here reads or sets it.
 */
using UnityEngine;

public class Slot : MonoBehaviour {
	public int slotNumber;
}
