/*
 * Button handler that asks listeners to close the silhouette named after this object.
 */
using UnityEngine;

public class SilhouetteCloseParameter : MonoBehaviour {
	
	public void CloseSilhouetteButton()
	{
		Messenger<string>.Broadcast("siluet close", this.gameObject.name);
	}
}
