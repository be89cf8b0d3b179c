/*
 * Zooms the main orthographic camera between sizes 0.9 and 1.0 over two seconds, linearly, when
 * the zoom in or zoom out message arrives.
 */
using UnityEngine;

public class CameraZoom : MonoBehaviour {

	/// <summary>
	/// Tracks the current size, so a new tween starts from wherever the previous one reached.
	/// </summary>
	public float fromValue=1;

	GameObject tweenCamera;
	void OnEnable () {
		Messenger.AddListener("zoom in", OnZoomIn);
		Messenger.AddListener("zoom out", OnZoomOut);
	}
	
	void OnDisable () {
		Messenger.RemoveListener("zoom in", OnZoomIn);
		Messenger.RemoveListener("zoom out", OnZoomOut);
	}

	void Awake () {
			tweenCamera = Camera.main.gameObject;
	}
	
	void OnZoomIn () {
		iTween.ValueTo(gameObject,iTween.Hash("from",fromValue,"to",0.9f,"onupdatetarget",gameObject,"onupdate","updateFromValue","time",2,"easetype",iTween.EaseType.linear ));
	}
	void OnZoomOut () {
		iTween.ValueTo(gameObject,iTween.Hash("from",fromValue,"to",1.0f,"onupdatetarget",gameObject,"onupdate","updateFromValue","time",2,"easetype",iTween.EaseType.linear ));
	}
	
	/// <summary>
	/// iTween calls this every update with the interpolated value, which is stored and applied to
	/// the camera.
	/// </summary>
	void updateFromValue (float newValue) {
		fromValue = newValue;
		Camera.main.orthographicSize = newValue;
	}

}
