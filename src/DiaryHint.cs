/*
 * Tags this object as a hint target while the jukebox puzzle is solved but the pathway is not yet
 * discovered. A click on it reveals the pathway on the map by playing a particle effect at its
 * location and recording pathway_discovered.
 */
using UnityEngine;

public class DiaryHint : MonoBehaviour {

	void Start () {
		if (!TAMCXML.CheckAction ("pathway_discovered") && TAMCXML.CheckAction ("jukebox_puzzle")) {
			ActivateHint();
		}
		else {
			gameObject.tag = "Untagged";
		}
	}
	
	void OnLevelWasLoaded() {
		if (!TAMCXML.CheckAction ("pathway_discovered") && TAMCXML.CheckAction ("jukebox_puzzle")) {
			ActivateHint();
		}
		else {
			gameObject.tag = "Untagged";
		}
	}	
	
	void ActivateHint() {
		gameObject.tag = "hintableobject";
	}
	
	void OnMouseDown() {
		// Only x and y are taken from teleport_pathway; the particle keeps its own z.
		GameObject.Find("map_discover_particle").transform.position = new Vector3(GameObject.Find("teleport_pathway").transform.position.x,
		                                                                          GameObject.Find("teleport_pathway").transform.position.y,
		                                                                          GameObject.Find("map_discover_particle").transform.position.z);
		GameObject.Find("map_discover_particle").GetComponent<ParticleSystem>().Play();
		TAMCXML.SetAction ("pathway_discovered");
	}
}
