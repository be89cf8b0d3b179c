/*
 * On click, loads the scene named videoScene unless an object tagged arc or cantgo exists. It
 * first clears hint animations and disables this collider, so further clicks on it are ignored.
 */
using UnityEngine;

public class VideoCall : MonoBehaviour
{
	public string videoScene;
	
	void OnMouseDown()
	{
		if (GameObject.FindGameObjectWithTag("arc") == null && GameObject.FindGameObjectWithTag("cantgo") == null)
		{
			//destroy hints
			if (GameObject.Find("HintManager") != null)
			{
			GameObject.Find("HintManager").GetComponent<HintManager>().DestroyHintAnim();
			}
			
			gameObject.GetComponent<Collider>().enabled = false;
			Application.LoadLevel(videoScene);
		}
	}
}
