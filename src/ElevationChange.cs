/*
 * Keeps a step count clamped between 0 and 6 and turns elevationLine 15 degrees about z for each
 * step, so its full travel is 90 degrees.
 */
using UnityEngine;

public class ElevationChange : MonoBehaviour {
	public bool isPositive;
	public bool isNegative;
	public int number_moved_elevation;
	public GameObject elevationLine;
	
	
	void OnElevationNegative() {
		number_moved_elevation--;
		if (number_moved_elevation >= 0) {
			elevationLine.transform.Rotate(0,0,15);
		}
		if (number_moved_elevation < 0) {
			number_moved_elevation = 0;
		}
	}
	
	void OnElevationPositive() {
		number_moved_elevation++;
		// At 6, another call raises the count to 7, skips the rotation and clamps it back, so the
		// line never turns past its limit.
		if (number_moved_elevation <= 6) {
			elevationLine.transform.Rotate(0,0,-15);
		}
		if (number_moved_elevation > 6) {
			number_moved_elevation = 6;
		}
	}
	
}
