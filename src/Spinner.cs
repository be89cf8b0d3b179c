/*
 * Rotates this object endlessly about Z in linear 180-degree iTween loops.
 */
using UnityEngine;

public class Spinner : MonoBehaviour {
    void Start() {
        iTween.RotateBy(gameObject, iTween.Hash("amount", new Vector3(0f, 0f, 180f), "speed", 500, "looptype", iTween.LoopType.loop, "easetype", "linear"));
    }
}
