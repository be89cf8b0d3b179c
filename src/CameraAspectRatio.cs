/*
 * Fits the camera viewport to 16:9 once at Start, letterboxing narrower windows and pillarboxing
 * wider ones.
 */
using UnityEngine;

public class CameraAspectRatio : MonoBehaviour {
	
	void Start () {
		float aspect = 16.0f / 9.0f;
		float windowaspect = (float)Screen.width / (float)Screen.height /  aspect;
		Camera cam = GetComponent<Camera>();
		// For example, 1024x768 gives 0.75, so height becomes 0.75 and y becomes 0.125; 2560x1080
		// gives 1.333, so width becomes 0.75 and x becomes 0.125.
		if (windowaspect < 1) {
			Rect rect = cam.rect;
			rect.width = 1f;
			rect.height = windowaspect;
			rect.x = 0;
			rect.y = (1f - windowaspect) / 2f;
			cam.rect = rect; 	
			return;
		}
		float scalewidth = 1 / windowaspect;
		Rect pillarboxRect = cam.rect;
		pillarboxRect.width = scalewidth;
		pillarboxRect.height = 1f;
		pillarboxRect.x = (1f-scalewidth) / 2f;
		pillarboxRect.y = 0;
		cam.rect = pillarboxRect;
		return;
	}

}
