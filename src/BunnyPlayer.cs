/*
 * Holds only the public flag bunnyCanPlay and has no behaviour of its own.
 */
using UnityEngine;

public class BunnyPlayer : MonoBehaviour {

	public bool bunnyCanPlay;

}
