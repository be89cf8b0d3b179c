/*
 * Gives each navigation hint cursor an endless back-and-forth iTween motion chosen by its object
 * name, and names that match no case stay still. Targets are offsets from the position at Start,
 * and each move and scale runs 0.5 seconds each way.
 */
using UnityEngine;

public class HintCursorAnim : MonoBehaviour {

	void Start () {
	
		// WEST AND EAST
		if (gameObject.name == "path_nav_E" || gameObject.name == "path_nav_W") {
		
			// E and W share one rule, so both shift 0.05 toward negative x and back.
			iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3 (gameObject.transform.position.x - 0.05f, gameObject.transform.position.y, gameObject.transform.position.z), "time", 0.5f, "looptype", "pingPong", "easetype", iTween.EaseType.easeInQuad));
		}
		
		// NORTH AND SOUTH
		if (gameObject.name == "path_nav_N" || gameObject.name == "path_nav_S") {
		
			// N and S likewise share one rule: a 0.03 drop in y paired with a swell to scale 1.1.
			iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3 (gameObject.transform.position.x, gameObject.transform.position.y - 0.03f, gameObject.transform.position.z), "time", 0.5f, "looptype", "pingPong", "easetype", iTween.EaseType.easeInQuad));
			iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3 (1.1f, 1.1f, 1.1f), "time", 0.5f, "looptype", "pingPong", "easetype", iTween.EaseType.easeInCubic));
		}
		
		// N - E
		if (gameObject.name == "path_nav_NE") {
		
			iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3 (gameObject.transform.position.x + 0.03f, gameObject.transform.position.y + 0.03f, gameObject.transform.position.z), "time", 0.5f, "looptype", "pingPong", "easetype", iTween.EaseType.easeInQuad));
			// NE moves 0.03 up and right while shrinking to 0.9, and NW below mirrors it to the
			// left.
			iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3 (0.9f, 0.9f, 0.9f), "time", 0.5f, "looptype", "pingPong", "easetype", iTween.EaseType.easeInCubic));
		}
		
		// N - W
		if (gameObject.name == "path_nav_NW") {
		
			iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3 (gameObject.transform.position.x - 0.03f, gameObject.transform.position.y + 0.03f, gameObject.transform.position.z), "time", 0.5f, "looptype", "pingPong", "easetype", iTween.EaseType.easeInQuad));
			iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3 (0.9f, 0.9f, 0.9f), "time", 0.5f, "looptype", "pingPong", "easetype", iTween.EaseType.easeInCubic));
		}
		
		// UP - DOWN
		if (gameObject.name == "path_nav_UP")
		{
			// UP rises 0.05 in y with no scale change.
			iTween.MoveTo (gameObject, iTween.Hash("position", new Vector3 (gameObject.transform.position.x, gameObject.transform.position.y + 0.05f, gameObject.transform.position.z), "time", 0.5f, "looptype", "pingPong", "easetype", iTween.EaseType.easeInQuad));
		}
	
	}
}
