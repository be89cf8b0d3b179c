/*
 * Slides the game-over dialog in when the bird dies, and once it lands writes the run's score and
 * picks a trophy. Hiding the dialog slides it out and at the same moment resets the bird, zeroes
 * the score and clears the totems. The 'restart level' broadcast waits until the slide-out has
 * finished.
 */
using UnityEngine;

public class FFDialogManager : MonoBehaviour {

	public GameObject scoreText;
	public GameObject bestScoreText;
	public ParticleSystem trophyParticle;
	public tk2dSprite trophy;

	void OnEnable(){
		Messenger.AddListener ("show ffl dialog", OnShowDialog);
		Messenger.AddListener ("hide ffl dialog", OnHideDialog);
	} // OnEnable method end

	void OnDisable(){
		Messenger.RemoveListener ("show ffl dialog", OnShowDialog);
		Messenger.RemoveListener ("hide ffl dialog", OnHideDialog);
	} // OnDisable method end

	void OnShowDialog (){
		// iTween calls OnShowScore on this object by name when the one-second slide ends, so the
		// score is read after the move.
		iTween.MoveTo (gameObject, iTween.Hash (
			"position", new Vector3 (0,0,0),
			"time", 1,
			"oncomplete", "OnShowScore",
			"easetype", iTween.EaseType.easeOutCubic
		)); // moveto tween end
	}

	void OnShowScore (){
		scoreText.GetComponent<tk2dTextMesh>().text = GameObject.Find ("FFGameManager").GetComponent<FFGameManager>().points.ToString();
		scoreText.GetComponent<tk2dTextMesh>().Commit();
		// Holds the current run's points, which each trophy tier below checks in turn.
		int score = GameObject.Find ("FFGameManager").GetComponent<FFGameManager>().points;

		// The tiers overlap, so each one passed overwrites the sprite and the last one wins. At 45
		// points the sprite becomes bronze, then silver, then gold, and the particle plays three
		// times. Under 10 points the trophy of an earlier run is hidden.
		trophy.GetComponent<Renderer>().enabled = false;
		if (score >= 10) {
			trophy.GetComponent<Renderer>().enabled = true;
			trophy.SetSprite ("bronze_totem");
			trophyParticle.Play();
		} 
			
		if (score >= 20) {
			trophy.GetComponent<Renderer>().enabled = true;
			trophy.SetSprite ("silver_totem");
			trophyParticle.Play();
		} 

		if (score >= 40) {
			trophy.GetComponent<Renderer>().enabled = true;
			trophy.SetSprite ("gold_totem");
			trophyParticle.Play();
		} 

		if (score >= 60) {
			trophy.GetComponent<Renderer>().enabled = true;
			trophy.SetSprite ("platinum_totem");
			trophyParticle.Play();
		} 

		if (score >= 100) {
			trophy.GetComponent<Renderer>().enabled = true;
			trophy.SetSprite ("carbone_totem");
			trophyParticle.Play();
		} 
	}

	void OnHideDialog (){
		iTween.MoveTo (gameObject, iTween.Hash (
			"position", new Vector3 (3,0,0),
			"time", 1,
			"oncomplete", "RestartLevel",
			"easetype", iTween.EaseType.easeOutCubic
		)); // moveto tween end
		// These resets run at once, while the slide-out is still moving.
		GameObject.Find ("parrot").GetComponent<BirdManager>().OnResetParrot();
		GameObject.Find ("FFGameManager").GetComponent<FFGameManager>().points = 0;
		Messenger.Broadcast ("destroy totem");
	}

	void RestartLevel(){
		Messenger.Broadcast ("restart level");
	}

}
