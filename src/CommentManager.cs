/*
 * Shows one comment at a time in a message box under HUD_root. DisplayComment reads the text by
 * key from the comments element of the save XML, and DisplayDialogComment takes the text directly.
 * Both create the box, set the tk2d text and call CommentShow, which starts CommentHide. The
 * isCommentShowed flag blocks new comments until CommentHide fades and destroys the box and then
 * clears the flag.
 */
using UnityEngine;
using System.Collections;
using System.Xml.Linq; // Required 

public class CommentManager : MonoBehaviour {
	
	private GameObject commText;
	private GameObject commBack;
	
	/// <summary>
	/// Set when a box is created and cleared only at the end of CommentHide; calls made in between
	/// are ignored.
	/// </summary>
	public bool isCommentShowed; 
	
	public float commDuration;
	
	public void DisplayComment (string commentObject, int duration) {
		
		// Stored before the busy check, and CommentHide reads it when it starts.
		commDuration = duration;
		
		if (!isCommentShowed) {
			
			GameObject commentMessageBox = Instantiate(Resources.Load("GUI/comment_message_box")) as GameObject;
			commentMessageBox.name = "comment_message_box";
			commentMessageBox.transform.parent = GameObject.Find("HUD_root").transform;
			commText = GameObject.Find("comment_message_box/comment_text");
			commBack = GameObject.Find("comment_message_box");

			XDocument mRoot = TAMCXML.SaveGameXML(); // for checking if the comment is defined
			// A name that is no XML name, such as "lamp (1)" of a copied object, is encoded so
			// the lookup finds no key instead of throwing.
			commentObject = System.Xml.XmlConvert.EncodeLocalName(commentObject);


			// A missing key shows the placeholder text no_comment_found instead of failing.
			if(mRoot.Root.Element("comments").Element(commentObject) != null){
				string comment = mRoot.Root.Element("comments").Element(commentObject).Value.ToString();
				commText.GetComponent<tk2dTextMesh>().text = comment;
				commText.GetComponent<tk2dTextMesh>().Commit();
				isCommentShowed = true;
				CommentShow();
			}else{

				commText.GetComponent<tk2dTextMesh>().text = "no_comment_found";
				commText.GetComponent<tk2dTextMesh>().Commit();
				isCommentShowed = true;
				CommentShow();

			}

		}
	}

	public void DisplayDialogComment (string commentText, float duration) {
		
		commDuration = duration;
		
		if (!isCommentShowed) {
			
			GameObject commentMessageBox = Instantiate(Resources.Load("GUI/comment_message_box")) as GameObject;
			commentMessageBox.name = "comment_message_box";
			commentMessageBox.transform.parent = GameObject.Find("HUD_root").transform;
			commText = GameObject.Find("comment_message_box/comment_text");
			commBack = GameObject.Find("comment_message_box");

			commText.GetComponent<tk2dTextMesh>().text = commentText;
			commText.GetComponent<tk2dTextMesh>().Commit();
			isCommentShowed = true;
			CommentShow();

		}
	}
	
	public void CommentShow () {

		if (isCommentShowed) {
			commText.GetComponent<Renderer>().enabled = true;
			commBack.GetComponent<Renderer>().enabled = true;
			// Started by name, so StopCoroutine with the same string can cancel it.
			StartCoroutine("CommentHide");
		}
	}
	
	public IEnumerator CommentHide () {
		
		yield return new WaitForSeconds(commDuration);
		
		if (commBack != null){
			commBack.GetComponent<CommentBox>().FadeIn();
		}
		
		if (commText != null){
			commText.GetComponent<CommentBox>().FadeIn();
		}
		
		// This wait gives the fade time to run before the box is destroyed.
		yield return new WaitForSeconds(0.3f);
		
		if (GameObject.Find("comment_message_box") != null) {
			Destroy(GameObject.Find("comment_message_box"));
		}
		isCommentShowed = false;
	}
}
