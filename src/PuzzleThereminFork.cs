/*
 * Plays the tuning-fork sound on the "fork tone" message. While the sound plays, it hides the
 * still fork and shows its vibrating animation, then swaps back once the audio stops.
 */
using UnityEngine;

public class PuzzleThereminFork : MonoBehaviour {

	public AudioClip forkSound;
	public GameObject forkAnim;
	public bool forkPlay;
	
	void OnEnable(){
		Messenger.AddListener("fork tone", OnForkTone);
	}
	
	void OnDisable(){
		Messenger.RemoveListener("fork tone", OnForkTone);
	}
	
	// Use this for initialization
	void Start () {
		forkPlay = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(forkPlay){
			if(GetComponent<AudioSource>().isPlaying){
				if(!forkAnim.GetComponent<tk2dSpriteAnimator>().IsPlaying("tuning_fork_vibrate")){
					gameObject.GetComponent<Renderer>().enabled = false;
					forkAnim.GetComponent<Renderer>().enabled = true;
					forkAnim.GetComponent<tk2dSpriteAnimator>().Play("tuning_fork_vibrate");
				}
			}else{
				gameObject.GetComponent<Renderer>().enabled = true;
				forkAnim.GetComponent<tk2dSpriteAnimator>().Stop();
				forkAnim.GetComponent<Renderer>().enabled = false;
				forkPlay = false;
			}
			
		}
	}
	
	void OnForkTone(){
		// forkPlay blocks a retrigger until Update sees the audio end and clears it.
		if(!forkPlay){
			GetComponent<AudioSource>().clip = forkSound;
			GetComponent<AudioSource>().Play();
			forkPlay = true;
		}
	}
	
}
