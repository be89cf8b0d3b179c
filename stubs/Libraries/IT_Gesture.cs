// Stand-in for the IT_Gesture input library (written from its callers): the events the game
// subscribes to, raised each frame from the host's mouse.
using UnityEngine;

public class Tap { public Vector2 pos; }
public class DragInfo { public Vector2 pos; }

public class IT_Gesture {
	public delegate void TouchDownHandler(Touch touch);
	public delegate void MultiTapHandler(Tap tap);
	public delegate void DraggingStartHandler(DragInfo info);
	public delegate void DraggingHandler(DragInfo info);
	public delegate void DraggingEndHandler(DragInfo info);
	public static event TouchDownHandler onTouchDownE;
	public static event MultiTapHandler onMultiTapE;
	public static event DraggingStartHandler onDraggingStartE;
	public static event DraggingHandler onDraggingE;
	public static event DraggingEndHandler onDraggingEndE;
	static Vector3 last;
	static bool dragging;

	static IT_Gesture() { Host.OnFrame += Raise; }

	/// <summary>
	/// Only the left mouse button drives these events here, while the library itself reads touches
	/// on a device.
	/// </summary>
	static void Raise() {
		Vector2 at = Input.mousePosition;
		var drag = new DragInfo { pos = at };
		if (Input.GetMouseButtonDown(0) && onTouchDownE != null) onTouchDownE(new Touch { position = at });
		if (Input.GetMouseButton(0) && !Input.GetMouseButtonDown(0) && Input.mousePosition != last) {
			if (!dragging && onDraggingStartE != null) onDraggingStartE(drag);
			dragging = true;
			if (onDraggingE != null) onDraggingE(drag);
		}
		if (Input.GetMouseButtonUp(0)) {
			if (dragging && onDraggingEndE != null) onDraggingEndE(drag);
			else if (!dragging && onMultiTapE != null) onMultiTapE(new Tap { pos = at });
			dragging = false;
		}
		last = Input.mousePosition;
	}
}
