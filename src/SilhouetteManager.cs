/*
 * Opens and closes silhouette-puzzle views. On lower difficulties it also runs a 20-second
 * countdown before the skip button can be used. OnSiluetShow spawns the puzzle prefab and skip
 * button and plays the intro forward. Update moves the charge indicator and enables the button's
 * collider when the count reaches zero, while CloseSilhouette plays the animation in reverse and
 * destroys it. Update also offers a skip dialog once more than six clicks have been counted with
 * under ten seconds left.
 */
using UnityEngine;
using System.Collections;

public class SilhouetteManager : MonoBehaviour {
	
	public int silhouetteTimer;
	public float silhouetteStart;
	private GameObject skipButtonSilhouette;
	public int clickCounter;
	public bool frustrationChecked;

	void OnEnable () {
		Messenger<string>.AddListener("siluet show", OnSiluetShow);
		Messenger<string>.AddListener("siluet close", OnSiluetClose);
	}	
	void OnDisable () {
		Messenger<string>.RemoveListener("siluet show", OnSiluetShow);
		Messenger<string>.RemoveListener("siluet close", OnSiluetClose);
	}	
	
	void Start()
	{
		frustrationChecked = false;	
	}
	
	void Update()
	{
		// silhouetteTimer is seeded to 1 so counting begins. It then holds whole seconds left,
		// truncated: with a start of 120 and Time.time at 105.3, it is 14, and it turns 0 during
		// the last second.
		if (silhouetteTimer > 0)
		{
			silhouetteTimer = (int)(silhouetteStart-Time.time);
			
			GameObject skipButtonDialTimerCharge = GameObject.Find("silhouette_skip_clip_charge");
			// The offset falls from 20 × 0.0175 = 0.35 to 0 as the countdown runs out.
			float chargeOffset = (silhouetteStart-Time.time) * 0.0175f;
            if (skipButtonDialTimerCharge != null)
            {
                skipButtonDialTimerCharge.transform.localPosition = new Vector3(0, -1 * chargeOffset, -0.0125f);
            }
			
		}
		// Resetting silhouetteStart to 0 makes this unlock run only once per countdown.
		if (silhouetteTimer == 0 && silhouetteStart != 0)
		{
			if (skipButtonSilhouette != null)
				skipButtonSilhouette.GetComponent<Collider>().enabled = true;
			silhouetteStart = 0;
		}
		
		
		if (GameManager.playerDifficulty < 2) {
			// When silhouetteStart is 0 the time test is always true, so only the click count and
			// the once-per-silhouette flag decide. CloseSilhouette clears that flag.
			if ((((silhouetteStart-Time.time) <10f) && (clickCounter >6) )&& (!frustrationChecked))
			{
				frustrationChecked = true;
				Messenger.Broadcast ("show siluet skip dialog");
			}
		}
	}
	
	public void CallCheckSkip()
	{
		Destroy(skipButtonSilhouette);
		silhouetteStart = 0;
		// Skipping stops the countdown and broadcasts the name of the parent of
		// Camera_3d_silhouette.
		Messenger<string>.Broadcast("sil zone skip", GameObject.Find("Camera_3d_silhouette").transform.parent.name);
	}
	
	void OnSiluetShow(string silName)
	{
		TAMCXML.SetAvailable(silName);
		if (GameManager.playerDifficulty < 2) {
			silhouetteStart = Time.time+20;
			silhouetteTimer = 1;
			skipButtonSilhouette = Instantiate( Resources.Load("skip_button_silhouettes") ) as GameObject;
			skipButtonSilhouette.name = "skip_button_silhouettes"; 
			skipButtonSilhouette.GetComponent<tk2dUIItem>().OnClick += CallCheckSkip;	
		}
		
		clickCounter = 0;
		
		GameObject silhouette = Instantiate( Resources.Load("silhouette_mode/"+silName) ) as GameObject;
		silhouette.name = silName; 
		// Speed 1 from time 0 plays the intro forward; CloseSilhouette uses speed -1 from the clip
		// length to rewind it.
		silhouette.GetComponent<Animation>()["siluette_mode"].speed = 1f;
		silhouette.GetComponent<Animation>()["siluette_mode"].time = 0f;
		silhouette.GetComponent<Animation>().Play("siluette_mode");
	}
	
	void OnSiluetClose(string silName)
	{
		StartCoroutine("CloseSilhouette", silName);
	}
	
	IEnumerator CloseSilhouette(string silName)
	{
		Messenger.Broadcast ("hide siluet skip dialog");
		Destroy(skipButtonSilhouette);
		silhouetteStart = 0;
		clickCounter = 0;
		silhouetteTimer = 0;
		frustrationChecked = false;
		GameObject silhouette = GameObject.Find(silName);
		silhouette.GetComponent<Animation>()["siluette_mode"].speed = -1f;
		silhouette.GetComponent<Animation>()["siluette_mode"].time = silhouette.GetComponent<Animation>()["siluette_mode"].length;
		silhouette.GetComponent<Animation>().Play("siluette_mode");
		// The 1.2-second wait lets the reversed animation play before the object is destroyed.
		yield return new WaitForSeconds (1.2f);
		Destroy(silhouette);
	}
}
