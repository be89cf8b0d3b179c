/*
 * Treats anything entering this object's trigger as a solved silhouette. Solving records the
 * parent's name as an action and broadcasts messages so hotspots, hidden-object scenes, show/hide
 * objects and sound can react. It then closes the view after two seconds and destroys the parent
 * after three. A skip instead rotates obj back to zero rotation, with the detector collider turned
 * off while it turns.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class SiluetModeDetector : MonoBehaviour {
	
	public GameObject siluet;
	
	void OnEnable () {
		Messenger<string>.AddListener("sil zone skip", OnSiluetSkip);
	}	
	void OnDisable () {
		Messenger<string>.RemoveListener("sil zone skip", OnSiluetSkip);
	}	
	
	void OnSiluetSkip(string skipSilhouette)
	{
		Messenger.Broadcast ("hide siluet skip dialog");
		
		GameObject SilObj = GameObject.Find("obj");
		// The detector collider stays off while obj rotates; TweenDone turns it back on.
		GameObject.Find("siluet_detector").GetComponent<BoxCollider>().enabled = false;
		iTween.RotateTo(SilObj, iTween.Hash("rotation", new Vector3(0,0,00), "speed", 200, "space", "world", "oncomplete", "TweenDone", "oncompletetarget", gameObject, "easetype",iTween.EaseType.easeInOutSine));
	}
	
	void OnTriggerEnter(Collider other) {
		Solved();
	}
	
	void TweenDone()
	{
		GameObject.Find("siluet_detector").GetComponent<Collider>().enabled = true;
	}
	
	public void Solved()
	{
        Messenger.Broadcast ("hide siluet skip dialog");
		TAMCXML.SetAction(transform.parent.name);
		Messenger.Broadcast("siluet check");
		Messenger<string>.Broadcast("siluet solved", transform.parent.name);
		
		
		if (!TAMCXML.CheckAction("tutorial13")) {
			if (Application.loadedLevelName == "drivein_airstream_boxes_sho")		{
				Messenger<int>.Broadcast("show tutorial", 13);
			}
		}
		
		
		// Hidden-object messages are sent only when a SHOManager object exists.
		if (GameObject.Find ("SHOManager")) {
            Messenger<string>.Broadcast("sho condition", transform.parent.name);
            Messenger.Broadcast("sho solved");
        }

        
		Messenger.Broadcast ("solved sfx");
		GameObject.Find("siluete_particle").GetComponent<ParticleSystem>().Play();
		
		Messenger<string>.Broadcast("siluet solved hotspot disable", transform.parent.name);
		// The action changed message lets ShowHideObject components keyed to this silhouette
		// update at once.
		Messenger<string>.Broadcast ("action changed", transform.parent.name);
		
		
		StartCoroutine(CloseSiluet());
		Destroy (GameObject.Find(transform.parent.name),3f);
		
	}
	
	IEnumerator CloseSiluet()
	{
		Messenger.Broadcast ("hide siluet skip dialog");
		yield return new WaitForSeconds (2f);
		Messenger<string>.Broadcast("siluet close", transform.parent.name);
		Messenger.Broadcast ("show hint");
	}
}
