/*
 * Lets a tangram piece be dragged and turned by taps, then snaps it onto its silhouette when both
 * its angle and its place are right. A release within 0.3 seconds of the press rotates the piece
 * 45 degrees, and every release then checks rotation and position. A correct piece is locked and
 * reported to PuzzleTangramManager.
 */
using UnityEngine;

public class PuzzleTangramElement : MonoBehaviour {
	
	private Vector3 screenPoint;
	private Vector3 offset;
	
	public bool isPositive;
	public bool isNegative;
	
	/// <summary>
	/// Rotation step count, from 0 to 7, with each step 45 degrees.
	/// </summary>
	public int number_moved_tangram;
	public int final_number_tangram;
	public bool rotatedGood;
	public bool positionedGood;

	private float startTime;
	
	RaycastHit hit;
	
	// Use this for initialization
	void Start () {
		number_moved_tangram = 0;
	}
	
	void OnMouseDown () {
		startTime = Time.time;
		
		screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
 		offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
	}
	
	void OnMouseUp () {
		
		
		// A short press counts as a tap. Rotation happens before the checks, so a tap can itself
		// complete the piece.
		if(Time.time - startTime < .3f){
			OnElementRotate();
		}
		
		if(gameObject.name == "tangram_part3"){
			// tangram_part3 accepts any odd step count, while the other pieces need exactly
			// final_number_tangram.
			if(number_moved_tangram == 1 || number_moved_tangram == 3 || number_moved_tangram == 5 || number_moved_tangram == 7){
				rotatedGood = true;
			}else{
				rotatedGood = false;
			}
		}else{
			if(number_moved_tangram == final_number_tangram){
				rotatedGood = true;
			}else{
				rotatedGood = false;
			}
		}
		
		//Raycast the silhouete
		if(Physics.Raycast(transform.position, Vector3.forward, out hit, 1000.0f)){
			// A ray cast forward from the piece's center must hit the collider named "sil_" plus
			// this object's name.
			if(hit.collider.name == "sil_" + gameObject.name){
				positionedGood = true;
			}else{
				positionedGood = false;
			}
		}else{
			positionedGood = false;
		}
		
		if(rotatedGood && positionedGood){
			Messenger.Broadcast("default sfx");
			// Turning the collider off stops further drags and taps. The piece moves to the
			// silhouette's x and y, 0.01 further along z.
			gameObject.GetComponent<BoxCollider>().enabled = false;
			gameObject.transform.position = new Vector3(hit.collider.transform.position.x, hit.collider.transform.position.y, gameObject.transform.position.z + .01f);
			float alpha = .8f;
			gameObject.GetComponent<tk2dBaseSprite>().color = new Color(1, 1, 1, alpha);
			GameObject.Find("PuzzleManager").GetComponent<PuzzleTangramManager>().CheckTangramPuzzle(gameObject.name);
		}
	}
	
	void OnMouseDrag () {
	 	Vector3 currentScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
	   	Vector3 currentPosition = Camera.main.ScreenToWorldPoint(currentScreenPoint);
	   	transform.position = currentPosition + offset;
	}
	
	public void OnElementRotate(){
        Messenger.Broadcast("click sfx");
		number_moved_tangram++;
		gameObject.transform.Rotate(0, 0, 45);
		// Eight taps make a full turn, so one more tap at 7 wraps the count to 0.
		if(number_moved_tangram > 7){
			number_moved_tangram = 0;
		}
	}
}
