/*
 * Repeats a speaker pulse (particles plus a sound message) at random 7 to 19 second intervals
 * until dependencyAction is recorded. Each "speaker wave" message starts its own chain of pulses.
 */
using UnityEngine;
using System.Collections;

public class SpeakerManager : MonoBehaviour {
    public int pauseIndex;
    public float volumeOffset;
    public float volumeOffsetFinal;
    public string dependencyAction;

    void OnEnable() {
        Messenger.AddListener("speaker wave", OnSpeakerWave);
    }

    void OnDisable() {
        Messenger.RemoveListener("speaker wave", OnSpeakerWave);
    }

    void Start() {
        OnSpeakerWave();
    }

    void OnSpeakerWave() {
        pauseIndex = Random.Range(7, 20);
        StartCoroutine(Pause(pauseIndex, "SpeakerWave"));
    }

    private IEnumerator Pause(float _timeInterval, string afterPauseMethod) {
        yield return new WaitForSeconds(_timeInterval);
        StartCoroutine(afterPauseMethod);
    }

    void SpeakerWave() {
        if (!TAMCXML.CheckAction(dependencyAction)) {
            // The offset is dropped when it would take the volume to zero or below. With a setting
            // of 0.3 and an offset of 0.5 the volume stays 0.3. With a setting of 0.8 it becomes
            // 0.3.
            if (float.Parse(TAMCXML.GetPrefs("GameSFXVolume")) - volumeOffset <= 0) {
                volumeOffsetFinal = 0;
            } else {
                volumeOffsetFinal = volumeOffset;
            }
            GetComponent<AudioSource>().volume = float.Parse(TAMCXML.GetPrefs("GameSFXVolume")) - volumeOffsetFinal;

            gameObject.GetComponent<ParticleSystem>().Play();
            Messenger.Broadcast("speaker sound sfx");
            OnSpeakerWave();
        }
    }
}
