/*
 * Moves this object along an arc from sunrise to sunset over journeyTime seconds, by spherically
 * interpolating around a centre just below their midpoint.
 */
using UnityEngine;

public class Slerp : MonoBehaviour {
	
	public Transform sunrise = null;
	public Transform sunset = null;
	private float  startTime; 
	public float journeyTime = 1.0f;


	void  Start (){
		startTime = Time.time;
	}
	
	
	void  Update (){
		var sunriseCenter = (sunrise.position + sunset.position) * 0.5f;
		// Lowering the centre by 0.1 keeps the two offsets from pointing exactly opposite, which
		// would leave the arc direction undefined.
		sunriseCenter -= new Vector3(0, 0.1f, 0);
		var sunrisePos = sunrise.position - sunriseCenter;
		var sunsetPos = sunset.position - sunriseCenter;
		float fracComplete = (Time.time - startTime) / journeyTime;
		// Vector3.Slerp clamps the fraction to 0..1, so the object stays at sunset once
		// journeyTime has passed.
		transform.position = Vector3.Slerp(sunrisePos, sunsetPos, fracComplete);
		transform.position += sunriseCenter;
	}
}
