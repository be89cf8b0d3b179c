/*
 * Drives the splash sequence. Start makes sure the edition folder exists and loads preferences one
 * second later. When the splash video ends, "continue splash" sets the screen mode, loads
 * localization, fades otherSplash in over the hidden video, and finally loads sceneToLoad.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using DG.Tweening;

public class SplashManager : MonoBehaviour {
    public string sceneToLoad;
    public SplashVideoPlayer splashVideoPlayer;
    public GameObject otherSplash;

    void OnEnable() {
        Messenger.AddListener("continue splash", OnContinueWithSplash);
    }

    void OnDisable() {
        Messenger.RemoveListener("continue splash", OnContinueWithSplash);
    }

    void Start() {
        if (!System.IO.Directory.Exists(TAMCXML.GetEditionPath())) {
            System.IO.Directory.CreateDirectory(TAMCXML.GetEditionPath());
        }
        StartCoroutine(CallInitPlayerPrefs());
    }

    private IEnumerator CallInitPlayerPrefs() {
        yield return new WaitForSeconds(1f);
        TAMCXML.InitPPXML();
    }

    public void OnContinueWithSplash() {
        StartCoroutine(ContinueWithSplash());
    }

    /// <summary>
    /// Timing from the message: 1 s here, 3 s in Pause, 2 s after the fade starts and 2 s in
    /// LoadNextScene make about 8 s before the scene loads.
    /// </summary>
    public IEnumerator ContinueWithSplash() {
        yield return new WaitForSeconds(1f);
        CheckAndSetFullScreen();

        TAMCXML.InitiateLocalizationFiles();
        StartCoroutine(Pause(3f, "LoadNextScene"));
    }

    /// <summary>
    /// Skipped on mobile and while the preference file does not exist. A missing FullscreenOn key
    /// is stored as "1", so the default is full screen.
    /// </summary>
    void CheckAndSetFullScreen() {
        if (!Application.isMobilePlatform) {
            if (File.Exists(TAMCXML.filePlayerPreference)) {
                if (!TAMCXML.HasKey("FullscreenOn")) {
                    TAMCXML.SetPrefs("FullscreenOn", "1");
                }

                if (TAMCXML.GetPrefs("FullscreenOn") == "1") {
                    ConfigManager.SetResolutionFullscreen();
                }
                else {
                    ConfigManager.SetResolutionWindow();
                }
            }
        }
    }

    /// <summary>
    /// Always uses otherSplash and splashVideoPlayer, so both must be assigned even on the lorvoza
    /// path. It then starts the named method as a coroutine.
    /// </summary>
    private IEnumerator Pause(float _timeInterval, string afterPauseMethod) {
        yield return new WaitForSeconds(_timeInterval);
        otherSplash.GetComponent<SpriteRenderer>().DOFade(1f, 2f);
        splashVideoPlayer.gameObject.SetActive(false);
        yield return new WaitForSeconds(2f);
        StartCoroutine(afterPauseMethod);
    }

    private IEnumerator LoadNextScene() {
        yield return new WaitForSeconds(2f);
        // sceneToLoad is loaded only from these two scene names; in any other scene nothing
        // happens.
        if (Application.loadedLevelName == "splash_lorvoza") {
            SpriteHide("sprite_lorvoza_splash");
            Application.LoadLevel(sceneToLoad);
        }

        if (Application.loadedLevelName == "norsatro_splash") {
            Application.LoadLevel(sceneToLoad);
        }
    }

    public void SpriteHide(string spriteObj) {
        GameObject.Find(spriteObj).GetComponent<SpriteMan>().HideTween(1, 0);
    }

    public void SpriteShow(string spriteObj) {
        GameObject.Find(spriteObj).GetComponent<SpriteMan>().ShowTween(0, 1);
    }

    private IEnumerator LORVOZASplashShow() {
        yield return new WaitForSeconds(0.5f);
        if (Application.loadedLevelName == "splash_lorvoza") {
            SpriteShow("sprite_lorvoza_splash");
        }

        StartCoroutine(Pause(3f, "LoadNextScene"));
    }

    private IEnumerator NorsatroSplashShow() {
        yield return new WaitForSeconds(0.1f);
        splashVideoPlayer.OnPlayVideo();
    }
}
