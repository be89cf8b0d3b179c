/*
 * Listens to every Unity log message and draws the latest message with its stack trace in a box
 * over the top-left quarter of the screen.
 */
using UnityEngine;

public class ExceptionManager : MonoBehaviour {
	
	public string output = "";
	public string stack = "";
	
	void OnEnable() {
		Application.logMessageReceived += HandleLog;
	}
	
	void OnDisable(){
		Application.logMessageReceived -= HandleLog;
	}
	
	void HandleLog(string logString, string stackTrace, LogType type) {
		 if(type == LogType.Exception || type == LogType.Error) {
			Debug.Log("naisao sam na error");
		}
	     // Set after the extra log, which comes back through this handler.
	     output = logString;
	     stack = stackTrace;
	}
	
	
	void OnGUI() {
	   GUI.Box(new Rect(0, 0, Screen.width / 2 , Screen.height / 2), output + " " + stack);
	}
}
