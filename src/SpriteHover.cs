/*
 * Shows the hover sprite's renderer only while the mouse is over this collider.
 */
using UnityEngine;

public class SpriteHover : MonoBehaviour {
    public tk2dBaseSprite hoverSprite;

    void OnMouseEnter() {
        hoverSprite.GetComponent<Renderer>().enabled = true;
    }

    void OnMouseExit() {
        hoverSprite.GetComponent<Renderer>().enabled = false;
    }
}
