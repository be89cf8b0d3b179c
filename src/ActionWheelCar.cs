/*
 * Runs the steering mini-game. Each wave flashes one row of sequence on the left and right arrows,
 * then checks the player's arrow clicks, which arrive as "wheel mouse down" events, against that
 * row. Clicking the opposite arrow pulls the car aside. ResetPosition then reports the result and
 * recentres the car. After a pull it calls StartWave to replay the row; after a completed wave
 * WheelMouseDown calls StartWave, which plays the next row or finishes the scene after the last
 * wave. sequenceNow, sequenceCounter and waveNumber carry progress between these callbacks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ActionWheelCar : MonoBehaviour
{
	/// <summary>
	/// Each row is one wave: 1 marks the left arrow, 2 the right, and 0 ends the row, so row 0 asks
	/// for left, right, right. Each row is one step longer than the one before, so WheelMouseDown
	/// can treat index sequenceNow + 2 as the last step.
	/// </summary>
	public int[,] sequence = new int[,]{
		{ 1, 2, 2, 0, 0, 0 }, 
		{ 2, 2, 1, 2, 0, 0 }, 
		{ 2, 1, 2, 2, 2, 0 }, 
		{ 1, 2, 1, 1, 2, 1 }
	};

	/// <summary>
	/// Update clamps the car's x position between these two bounds.
	/// </summary>
	public float minimumX;
	public float maximumX;

	Vector3 rotationL = new Vector3(0.0f, 0.0f, 20.0f);
	Vector3 rotationR = new Vector3(0.0f, 0.0f, -20.0f);

	/// <summary>
	/// Starts at 0. StartAction sets it to 1, each completed wave adds one, and StartWave ends the
	/// mini-game once it exceeds 4.
	/// </summary>
	public int waveNumber;

	public int prcCounterR;
	public int prcCounterL;

	public int sequenceNow;
	public int sequenceCounter;

	private bool slalom;
	private int side;

	/// <summary>
	/// These are set by a wrong press, and ResetPosition reads them to choose a red or green
	/// result.
	/// </summary>
	private bool bumpLeft;
	private bool bumpRight;

	void OnEnable() 
	{
		Messenger<string>.AddListener("wheel mouse down", WheelMouseDown);
		Messenger.AddListener("skip actionscene_blow_tire_drive", SkipActionScene);
	}

	void OnDisable() 
	{
		Messenger<string>.RemoveListener("wheel mouse down", WheelMouseDown);
		Messenger.RemoveListener("skip actionscene_blow_tire_drive", SkipActionScene);
	}

	void Start()
	{
		// The map button and both arrows stay unclickable until the first wave has been shown, and
		// the arrows are dimmed to 60% opacity.
		GameObject.Find ("map_button").GetComponent<BoxCollider>().enabled = false;

		slalom = false;

		bumpLeft = false;
		bumpRight = false;

		GameObject.Find ("rotate_wheel_left").GetComponent<Collider>().enabled = false;
		GameObject.Find ("rotate_wheel_right").GetComponent<Collider>().enabled = false;

		GameObject.Find ("rotate_wheel_left").GetComponent<tk2dBaseSprite>().color = new Color(1f, 1f, 1f, 0.6f);
		GameObject.Find ("rotate_wheel_right").GetComponent<tk2dBaseSprite>().color = new Color(1f, 1f, 1f, 0.6f);

		waveNumber = 0;

		Screen.lockCursor = false;

		sequenceNow = 0;
		sequenceCounter = 0;

		StartCoroutine("StartAction");
	}

	/// <summary>
	/// Disables tablet_button after 0.2 s, waits 3 s more, and starts wave 1 only if waveNumber is
	/// still 0.
	/// </summary>
	IEnumerator StartAction()
	{
		yield return new WaitForSeconds(0.2f);

		GameObject.Find ("tablet_button").GetComponent<BoxCollider>().enabled = false;
	
		yield return new WaitForSeconds(3.0f);

		if (waveNumber == 0)
		{
			waveNumber++;

			slalom = true;

			StartWave();
		}
	}

	/// <summary>
	/// Every click turns the wheel 20 degrees and nudges the car 0.2 units. A click on the wrong
	/// arrow (right when 1 is expected, left when 2) pulls the car and returns. Any other click
	/// counts as correct.
	/// </summary>
	void WheelMouseDown(string collName)
	{
		GameObject wheel = GameObject.Find("volan");

		Messenger.Broadcast("driving arrow sfx");

		if (collName == "rotate_wheel_right")
		{
			StartCoroutine(BlinkArrow(2));

			iTween.RotateAdd(wheel, iTween.Hash("amount", rotationR, "time", 1, "space", "world", "oncomplete", "TweenDone", "easetype", iTween.EaseType.easeOutQuart));

			iTween.MoveAdd(this.gameObject, iTween.Hash("name", "steer", "x", 0.2f, "time", 0.5f, "easetype", "easeInQuad"));
		
			if (sequence[sequenceNow, sequenceCounter] == 1)
			{
				bumpRight = true;

				PullRight();

				return;
			}
		}

		if (collName == "rotate_wheel_left")
		{
			StartCoroutine(BlinkArrow(1));

			iTween.RotateAdd(wheel, iTween.Hash("amount", rotationL, "time", 1, "space", "world", "oncomplete", "TweenDone", "easetype", iTween.EaseType.easeOutQuart));
			
			iTween.MoveAdd(this.gameObject, iTween.Hash("name", "steer", "x", -0.2f, "time", 0.5f, "easetype", "easeInQuad"));

			if (sequence[sequenceNow, sequenceCounter] == 2)
			{
				bumpLeft = true;

				PullLeft();

				return;
			}
		}

		// With sequenceNow 0, clicks at counters 0 and 1 advance the counter, and the click at
		// counter 2 completes the wave.
		if (sequenceCounter < sequenceNow + 2)
		{
			sequenceCounter++;
		}
		else
		{		
			bumpLeft = false;
			bumpRight = false;			

			// ResetPosition runs before sequenceNow and waveNumber are incremented, so the green
			// LED event carries the finished wave's number.
			ResetPosition();

			sequenceNow++;
			sequenceCounter = 0;

			waveNumber++;

			StartWave();
		}
	}

	/// <summary>
	/// Flashes the clicked arrow cyan for 0.2 s (1 means left, any other value right), then dims
	/// both arrows again.
	/// </summary>
	IEnumerator BlinkArrow(int strelca)
	{
		if (strelca == 1)
		{
			GameObject.Find ("rotate_wheel_left").GetComponent<tk2dBaseSprite>().color = new Color(0f, 1f, 1f, 1f);
		}
		else
		{
			GameObject.Find ("rotate_wheel_right").GetComponent<tk2dBaseSprite>().color = new Color(0f, 1f, 1f, 1f);
		}		

		yield return new WaitForSeconds(0.2f);

		GameObject.Find ("rotate_wheel_left").GetComponent<tk2dBaseSprite>().color = new Color(1f, 1f, 1f, 0.6f);
		GameObject.Find ("rotate_wheel_right").GetComponent<tk2dBaseSprite>().color = new Color(1f, 1f, 1f, 0.6f);
	}

	/// <summary>
	/// Hides the arrows for 1 s and shows them dimmed for 0.5 s. It then lights each step of the
	/// current row red for 0.5 s, with a 0.3 s gap after each. Row 0 therefore takes 1 + 0.5 + 3 ×
	/// 0.8 = 3.9 s before clicks are accepted again.
	/// </summary>
	IEnumerator PlayWave()
	{
		slalom = false;

		GameObject.Find ("rotate_wheel_left").GetComponent<Renderer>().enabled = false;		
		GameObject.Find ("rotate_wheel_right").GetComponent<Renderer>().enabled = false;		

		GameObject.Find ("rotate_wheel_left").GetComponent<Collider>().enabled = false;		
		GameObject.Find ("rotate_wheel_right").GetComponent<Collider>().enabled = false;		

		yield return new WaitForSeconds (1.0f);

		GameObject.Find ("rotate_wheel_left").GetComponent<Renderer>().enabled = true;		
		GameObject.Find ("rotate_wheel_right").GetComponent<Renderer>().enabled = true;		

		GameObject.Find ("rotate_wheel_left").GetComponent<tk2dBaseSprite>().color = new Color(1f, 1f, 1f, 0.6f);
		GameObject.Find ("rotate_wheel_right").GetComponent<tk2dBaseSprite>().color = new Color(1f, 1f, 1f, 0.6f);				

		yield return new WaitForSeconds(0.5f);

		// The loop stops at the first 0, so a short row never plays the padding after its last
		// step.
		for (int i = 0; i < 6; i++)
		{
			if (sequence[sequenceNow, i] == 0)
			{
				break;
			}
			else
			if (sequence[sequenceNow, i] == 1)
			{
				GameObject.Find ("rotate_wheel_left").GetComponent<tk2dBaseSprite>().color = new Color(1f, 0f, 0f, 1f);
			}
			else
			if (sequence[sequenceNow, i] == 2)
			{
				GameObject.Find ("rotate_wheel_right").GetComponent<tk2dBaseSprite>().color = new Color(1f, 0f, 0f, 1f);
			}

			if (sequence[sequenceNow, i] != 0)
			{
				Messenger.Broadcast("driving arrow sfx");
			}

			yield return new WaitForSeconds(0.5f);

			if (sequence[sequenceNow, i] == 1)
			{
				GameObject.Find ("rotate_wheel_left").GetComponent<tk2dBaseSprite>().color = new Color(1f, 1f, 1f, 0.6f);
			}
			else
			if (sequence[sequenceNow, i] == 2)
			{
				GameObject.Find ("rotate_wheel_right").GetComponent<tk2dBaseSprite>().color = new Color(1f, 1f, 1f, 0.6f);
			}

			yield return new WaitForSeconds(0.3f);
		}

		GameObject.Find ("rotate_wheel_left").GetComponent<Renderer>().enabled = true;		
		GameObject.Find ("rotate_wheel_right").GetComponent<Renderer>().enabled = true;		

		GameObject.Find ("rotate_wheel_left").GetComponent<Collider>().enabled = true;		
		GameObject.Find ("rotate_wheel_right").GetComponent<Collider>().enabled = true;				

		slalom = true;
	}

	/// <summary>
	/// Stops the waves and StartAction still running, makes the same game-state changes as the end
	/// of StartWave, and also re-enables the map and tablet buttons that Start and StartAction
	/// disabled.
	/// </summary>
	public void SkipActionScene()
	{
		StopAllCoroutines();

		GameObject.Find ("map_button").GetComponent<BoxCollider>().enabled = true;		
		GameObject.Find ("tablet_button").GetComponent<BoxCollider>().enabled = true;		

		TAMCXML.SetAction ("tireblow_action_sequence");
		TAMCXML.SetSceneAvailable ("gas_station_main");
		TAMCXML.SetSceneUnAvailable ("university_main");
		TAMCXML.SetSceneUnAvailable ("drivein_main");
		
		Messenger<string, string>.Broadcast ("set location", "gas_station_main", "drivein_main");
		
		Messenger.Broadcast ("show back hud");
		
		TAMCXML.SaveLocationState ("drivein_main", "locked");		
		
		Messenger<string>.Broadcast ("update xml states", "drivein_main");
	
		CancelInvoke();
	}

	/// <summary>
	/// Waves 1 to 4 replay the row at sequenceNow. Once waveNumber reaches 5, the tire-blow action
	/// is recorded and the location switch is broadcast.
	/// </summary>
	void StartWave()
	{
		if (waveNumber < 5)
		{
			StartCoroutine(PlayWave());
		}		

		if (waveNumber > 4)
		{
			TAMCXML.SetAction ("tireblow_action_sequence");
			TAMCXML.SetSceneAvailable ("gas_station_main");
			TAMCXML.SetSceneUnAvailable ("university_main");
			TAMCXML.SetSceneUnAvailable ("drivein_main");
			
			Messenger<string, string>.Broadcast ("set location", "gas_station_main", "drivein_main");
			
			Messenger.Broadcast ("show back hud");
			
			TAMCXML.SaveLocationState ("drivein_main", "locked");		
			
			Messenger<string>.Broadcast ("update xml states", "drivein_main");


			CancelInvoke();
		}
	}

	/// <summary>
	/// Reached directly after a completed wave, or by iTween when a wrong-press pull finishes. A
	/// pull leaves sequenceNow unchanged, so the following StartWave replays the same row.
	/// </summary>
	void ResetPosition()
	{
		if (bumpLeft == false && bumpRight == false)
		{
			slalom = false;

			Messenger<int>.Broadcast("car led green", waveNumber);

			Messenger.Broadcast("driving action correct sfx");
		}
		else 
		{
			Messenger.Broadcast("action car bumper sfx");

			Messenger<int>.Broadcast("car led red", waveNumber);

			Messenger.Broadcast("driving action wrong sfx");

			StartWave();
		}

		bumpLeft = false;
		bumpRight = false;

		side = 0;

		iTween.MoveTo(this.gameObject, iTween.Hash("x", 0, "time", 0.5f, "easetype", "linear"));
	}

	void Update()
	{
		transform.position = new Vector3(Mathf.Clamp(transform.position.x, minimumX, maximumX), transform.position.y, transform.position.z);
	}

	/// <summary>
	/// Blocks further clicks, restarts the row at step 0 and slides the car 2 units left over 3 s.
	/// iTween then calls ResetPosition on this object.
	/// </summary>
	void PullLeft()
	{
		GameObject.Find ("rotate_wheel_left").GetComponent<Collider>().enabled = false;		
		GameObject.Find ("rotate_wheel_right").GetComponent<Collider>().enabled = false;		

		sequenceCounter = 0;

		Messenger.Broadcast("action car steer sfx");
		
		iTween.MoveAdd(this.gameObject, iTween.Hash("name", "steer", "x", -2, "time", 3, "easetype", "easeInQuad", "oncomplete", "ResetPosition"));
	}

	/// <summary>
	/// Mirrors PullLeft, sliding the car 2 units to the right instead.
	/// </summary>
	void PullRight()
	{
		GameObject.Find ("rotate_wheel_left").GetComponent<Collider>().enabled = false;		
		GameObject.Find ("rotate_wheel_right").GetComponent<Collider>().enabled = false;		
		
		sequenceCounter = 0;

		Messenger.Broadcast("action car steer sfx");

		iTween.MoveAdd(this.gameObject, iTween.Hash("name", "steer", "x", 2, "time", 3, "easetype", "easeInQuad", "oncomplete", "ResetPosition"));
	}
}
