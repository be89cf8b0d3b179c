/*
 * Turns an azimuth line in 45-degree steps and keeps a step counter that wraps within 0 to 7,
 * since eight steps make a full turn.
 */
using UnityEngine;

public class AzimuthChange : MonoBehaviour {

	public bool isPositive;
	public bool isNegative;

	public int number_moved_azimuth;
	public GameObject azimuthLine;
	
	void OnAzimuthNegative(){

		number_moved_azimuth--;
		azimuthLine.transform.Rotate(0, 0, 45);

		if(number_moved_azimuth < 0){
			number_moved_azimuth = 7;
		}
	}

	void OnAzimuthPositive(){

		number_moved_azimuth++;
		azimuthLine.transform.Rotate(0, 0, -45);
		if(number_moved_azimuth > 7){
			number_moved_azimuth = 0;
		}

	}

}
