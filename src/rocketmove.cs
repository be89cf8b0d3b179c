/*
 * Flies the rocket in the space puzzle. After a countdown it steers toward nav points 1 to 9 in
 * order and then toward nav_point_exit; reaching the exit solves the puzzle through
 * SpacePuzzleManager. Touching an obstacle plays an explosion and resets the flight to the start
 * with a fresh countdown. The player controls only the speed, using the mouse button.
 */
using UnityEngine;
using System.Collections;

public class RocketMove : MonoBehaviour {
	
	public float speed;
	public float turnSpeed;
	public int nav;
	private bool launch;
	public Vector3 target;
	
	
	void Awake()
	{
		ResetPuzzle();

	}
	
	void Update ()
	{
		if (launch)
		{		
			Quaternion toRot = Quaternion.LookRotation(target - transform.position);
			// The rotation eases toward the target while the rocket always moves along its own
			// forward axis, so it curves onto the target rather than snapping to it.
			transform.rotation = Quaternion.Slerp(transform.rotation, toRot, turnSpeed * Time.deltaTime);
			transform.Translate(new Vector3(0, 0, speed * Time.deltaTime));
			
			if (Input.GetMouseButton(0))
			{
				// Speed changes per frame, not per second. Holding the button from 2.5 drops it
				// through 2.3, 2.1 ... 1.1 to 0.9, where it stops; releasing climbs back by 0.1
				// per frame until it reaches about 3.
				if (speed > 1)	speed-=0.2f;
			}
			else
			{
				if (speed < 3)	speed+=0.1f;
			}
		}
	}
	
	void OnTriggerEnter (Collider other)
	{
		// Only the next nav point in order counts, so touching a later one early is ignored.
		if (other.name == "nav_point_" + nav)
		{
			other.GetComponent<Collider>().enabled = false;
			nav++;
			
			// If no point with the next number exists, the target becomes the exit.
			if (GameObject.Find("nav_point_" + nav) == true)
			{
				target = GameObject.Find("nav_point_" + nav).transform.position;
			}
			else
			{
				target = GameObject.Find("nav_point_exit").transform.position;
			}
		}
		
		if (other.name == "nav_point_exit") 
		{
			gameObject.GetComponent<Collider>().enabled = false;
			GameObject.Find("PuzzleManager").GetComponent<SpacePuzzleManager>().OnPuzzleSolved();
		}
		
		if (other.tag == "spaceobstacle") 
		{
			Messenger.Broadcast("rocket explode sfx");
			GameObject.Find("rocket_explosion_particle").transform.position = this.gameObject.transform.position;
			GameObject.Find("rocket_explosion_particle").GetComponent<ParticleSystem>().Play();
			ResetPuzzle();			
		}
		
	}
	
	void ResetPuzzle()
	{
		launch = false;
		
		gameObject.GetComponent<TrailRenderer>().enabled = false;
		
		for (int i = 1; i <= 9; i++)
		{
			// Expects nav_point_1 to nav_point_9 to exist; re-enabling their colliders lets a
			// retry pass through each point again.
			GameObject.Find("nav_point_" + i).GetComponent<Collider>().enabled = true;
		}
		
		gameObject.transform.position = new Vector3 (-21.58f, 5.48f, -11.37f);
		gameObject.transform.rotation = Quaternion.identity;
		nav = 1;
		speed = 2.5f;
		turnSpeed = 1.5f;
		
		target = GameObject.Find("nav_point_1").transform.position;
		
		StartCoroutine(CountDown());
	}
	
	/// <summary>
	/// Launch comes 6.5 seconds after the reset: 3 seconds of instructions, a 0.5-second gap, then
	/// a three-step count of one second each.
	/// </summary>
	IEnumerator CountDown ()
	{
		GameObject.Find("space_instruction").GetComponent<Renderer>().enabled = true;
		yield return new WaitForSeconds(3f);
		GameObject.Find("space_instruction").GetComponent<Renderer>().enabled = false;
		yield return new WaitForSeconds(0.5f);
		GameObject.Find("count_down_numbers").GetComponent<Renderer>().enabled = true;
		GameObject.Find("count_down_numbers").GetComponent<tk2dTextMesh>().text = "3";
		Messenger.Broadcast("rocket countdown sfx");
		yield return new WaitForSeconds(1f);
		GameObject.Find("count_down_numbers").GetComponent<tk2dTextMesh>().text = "2";
		Messenger.Broadcast("rocket countdown sfx");
		yield return new WaitForSeconds(1f);
		GameObject.Find("count_down_numbers").GetComponent<tk2dTextMesh>().text = "1";
		Messenger.Broadcast("rocket countdown sfx");
		yield return new WaitForSeconds(1f);
		GameObject.Find("count_down_numbers").GetComponent<Renderer>().enabled = false;
		launch = true;
		gameObject.GetComponent<TrailRenderer>().enabled = true;
		Messenger.Broadcast("rocket fly sfx");
	}
}
