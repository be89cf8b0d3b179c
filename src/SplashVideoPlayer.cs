/*
 * Plays the splash video on request and, once it reaches its end, broadcasts "continue splash" so
 * the splash sequence moves on.
 */
using UnityEngine;
using UnityEngine.Video;

public class SplashVideoPlayer : MonoBehaviour {
    public VideoPlayer splashVideo;

    void Start () {
        splashVideo.loopPointReached += new VideoPlayer.EventHandler(EndReached);
	}
	
    public void EndReached (VideoPlayer vp) {
        Messenger.Broadcast("continue splash");
        Debug.Log("USAO U VIDEO END");
    }

    public void OnPlayVideo() {
        splashVideo.Play();
    }
}
