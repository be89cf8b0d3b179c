/*
 * Zooms a gallery thumbnail to a centred 900×600 view and back to 301×197 at its stored position,
 * one thumbnail at a time. A click disables the button and starts a one-second DOTween move and
 * resize, whose completion callback re-enables it. Zooming in broadcasts this object's name so
 * every other thumbnail disables itself and zooms out if it is zoomed. Finishing a zoom-out
 * broadcasts enable thumbs, which re-enables every thumbnail.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class ShotZoom : MonoBehaviour {
	
	public bool isZoomed;
	public Vector2 thumbPosition;
	public bool isVideoThumb;
	
	// Use this for initialization
	void Start () {
		StartCoroutine(SetThumbPosition ());
	}
	
	/// <summary>
	/// The home position is read three seconds after start, once layout has placed the thumbnail,
	/// unless the thumbnail is zoomed or moving then; OnZoomIn reads it too, before it moves.
	/// </summary>
	IEnumerator SetThumbPosition()
	{
		yield return new WaitForSeconds(3f);
		if (!isZoomed && GetComponent<UnityEngine.UI.Button>().interactable)
			thumbPosition = GetComponent<RectTransform>().anchoredPosition;
	}
	
	void OnEnable () {
		Messenger<string>.AddListener("thumb zoom out", ZoomOutOther);
		Messenger.AddListener("enable thumbs", EnableThumbs);
	}
	void OnDisable () {
		Messenger<string>.RemoveListener("thumb zoom out", ZoomOutOther);
		Messenger.RemoveListener("enable thumbs", EnableThumbs);
	}
	
	public void OnZoomIn()
	{
		thumbPosition = GetComponent<RectTransform>().anchoredPosition;
        this.gameObject.GetComponent<RectTransform>().DOAnchorPos(new Vector2(0f,0f), 1f, true); 
        this.gameObject.GetComponent<RectTransform>().DOSizeDelta(new Vector2(900f,600f), 1f, true).OnComplete(SetZoomTrue);
		// Moving to the last sibling draws the enlarged thumbnail above the others; SetZoomFalse
		// moves it back to first.
		this.gameObject.transform.SetAsLastSibling();
		Messenger<string>.Broadcast("thumb zoom out", this.gameObject.name);
	}
	
	public void OnZoomOut()
	{
        this.gameObject.GetComponent<RectTransform>().DOAnchorPos(thumbPosition, 1f, true).OnComplete(SetZoomFalse);
        this.gameObject.GetComponent<RectTransform>().DOSizeDelta(new Vector2(301f,197f), 1f, true);
	}
	
	public void SetZoomTrue()
	{
		isZoomed = true;
		this.gameObject.GetComponent<UnityEngine.UI.Button>().interactable = true;
	}
	
	public void SetZoomFalse()
	{
		isZoomed = false;
		this.gameObject.GetComponent<UnityEngine.UI.Button>().interactable = true;
		this.gameObject.transform.SetAsFirstSibling();
		Messenger.Broadcast("enable thumbs"); //This so videos can still be played
	}
	
	public void SetButtonDisabled()
	{
		this.gameObject.GetComponent<UnityEngine.UI.Button>().interactable = false;	
	}
	
	public void OnClick()
	{
		SetButtonDisabled();
		if (isZoomed)
		{
			OnZoomOut();
		}
		else
		{
			OnZoomIn();
		}
	}
	
	public void ZoomOutOther(string thumbName)
	{
		// Other thumbnails stay non-interactive until a zoom-out finishes and broadcasts enable
		// thumbs.
		if (thumbName!=this.gameObject.name)
		{
			SetButtonDisabled();
			if (isZoomed)
			{
				OnZoomOut();
			}
		}
	}
	
	public void EnableThumbs()
	{
		this.gameObject.GetComponent<UnityEngine.UI.Button>().interactable = true;	
	}
}
