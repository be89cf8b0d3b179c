/*
 * Clicking shows the comment keyed by this object's name for three seconds.
 */
using UnityEngine;

public class CommentClick : MonoBehaviour {

	void OnMouseDown () {
	
		GameObject.Find("SceneManager").GetComponent<CommentManager>().DisplayComment(gameObject.name, 3);
		
	}
}
