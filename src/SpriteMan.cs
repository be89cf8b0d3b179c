/*
 * Fades a tk2d sprite or text mesh by tweening the alpha of the color field with iTween. Update
 * writes color to whichever of these components exists every frame, so color is the value that
 * counts and the tweens only change its alpha.
 */
using UnityEngine;

public class SpriteMan : MonoBehaviour {
    public Color color = Color.white;
    private tk2dBaseSprite sprite;
    private tk2dTextMesh textSprite;
    private float fromValue;
    private float toValue;
    public float tweenTime;

    void Start() {
        if (gameObject.GetComponent<tk2dBaseSprite>()) {
            sprite = GetComponent<tk2dBaseSprite>();
            sprite.color = color;
        }

        if (gameObject.GetComponent<tk2dTextMesh>()) {
            textSprite = GetComponent<tk2dTextMesh>();
            textSprite.color = color;
        }
    }

    void Update() {
        if (gameObject.GetComponent<tk2dBaseSprite>()) {
            sprite = GetComponent<tk2dBaseSprite>();
            sprite.color = color;
        }

        if (gameObject.GetComponent<tk2dTextMesh>()) {
            textSprite = GetComponent<tk2dTextMesh>();
            textSprite.color = color;
        }
    }

    /// <summary>
    /// Alpha is zeroed before the renderer is enabled, so the object does not appear at full
    /// opacity before the first tween step.
    /// </summary>
    public void ShowTween(float _from, float _to) {
        color.a = 0f;
        gameObject.GetComponent<Renderer>().enabled = true;
        fromValue = _from;
        toValue = _to;

        iTween.ValueTo(gameObject, iTween.Hash("from", fromValue, "to", toValue, "onupdatetarget", gameObject, "onupdate", "UpdateFromValue", "time", tweenTime, "easetype", iTween.EaseType.linear));
    }

    /// <summary>
    /// The renderer stays enabled, so a hidden object remains drawn at alpha 0.
    /// </summary>
    public void HideTween(float _from, float _to) {
        fromValue = _from;
        toValue = _to;

        iTween.ValueTo(gameObject, iTween.Hash("from", fromValue, "to", toValue, "onupdatetarget", gameObject, "onupdate", "UpdateFromValue", "time", tweenTime, "easetype", iTween.EaseType.linear));
    }

    /// <summary>
    /// iTween calls this with each interpolated value. It depends on sprite or textSprite having
    /// been cached by Start.
    /// </summary>
    public void UpdateFromValue(float newValue) {
        toValue = newValue;
        color.a = toValue;
        if (gameObject.GetComponent<tk2dBaseSprite>()) {
            sprite.color = color;
        }

        if (gameObject.GetComponent<tk2dTextMesh>()) {
            textSprite.color = color;
        }
    }
}
