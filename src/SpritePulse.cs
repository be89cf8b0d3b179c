/*
 * After pauseIndex seconds, fades the SpriteMan on this object in and out forever. Each tween
 * starts one second after the previous one, whatever its tweenTime.
 */
using UnityEngine;
using System.Collections;

public class SpritePulse : MonoBehaviour {
    public int pauseIndex;

    void Start () {
        StartCoroutine(Pause(pauseIndex, "FadeIn"));
    }

    void FadeIn() {
        GetComponent<SpriteMan>().ShowTween(0f, 1f);
        StartCoroutine(Pause(1f, "FadeOut"));
    }

    void FadeOut() {
        GetComponent<SpriteMan>().HideTween(1f, 0f);
        StartCoroutine(Pause(1f, "FadeIn"));
    }

    private IEnumerator Pause(float _timeInterval, string afterPauseMethod) {
        yield return new WaitForSeconds(_timeInterval);
        StartCoroutine(afterPauseMethod);
    }
}
