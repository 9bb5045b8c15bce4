/*
 * Keeps one background-music player alive across scene loads, and plays, swaps, fades out and
 * mutes a looping clip according to the saved music setting. The Instance getter finds or creates
 * the component. Awake keeps the first copy across scene changes, destroys any later copy, and
 * then Setup adds the looping AudioSource. The on/off state from PlayerPrefsController decides the
 * volume in every method. The volume field remembers the last level set by ChangePositionAndLoud,
 * so CheckBGMusicState can restore it.
 */
using UnityEngine;
using System.Collections;


/// <summary>
/// Background music controller.
/// 重進場景update一次
/// </summary>
public class BackgroundMusicController
    : MonoBehaviour {
    private static BackgroundMusicController instance;
    private AudioSource audioSrc;
    private float volume;
    public static BackgroundMusicController Instance {
        get {
            if (instance == null) {
                instance = FindObjectOfType(typeof(BackgroundMusicController)) as BackgroundMusicController;
                // Adding the component runs Awake at once, which registers this new object as the
                // instance.
                if (instance == null) { instance = new GameObject("BackgroundMusicController").AddComponent<BackgroundMusicController>(); }
            }
            return instance;
        }
    }

    void Awake() {
        // Cancels any pending fade by name; BGM_Stop is started by string, so it can be stopped
        // this way.
        StopCoroutine("BGM_Stop");
        Debug.Log("awake+++++++BackgroundMusicController");
        // A later copy, such as one placed in the next scene, destroys itself so the music is not
        // duplicated.
        if (instance == null || instance == this) {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (instance != this) {
            Destroy(gameObject);
            return;
        }
        Setup();
    }
    void OnDisable() {
        StopCoroutine("BGM_Stop");
    }
    private void Setup() {
        if (audioSrc == null) {
            audioSrc = gameObject.AddComponent<AudioSource>();
            audioSrc.playOnAwake = false;
            audioSrc.loop = true;
            CheckBGMusicState();
        }
    }

    /// <summary>
    /// Volume is raised only when music is on, so a source muted by CheckBGMusicState stays at 0.
    /// Passing the clip that is already playing does not restart it. A fade still running from Stop
    /// ends here, so it cannot silence the new music.
    /// </summary>
    public void Play(AudioClip clip) {
        StopCoroutine("BGM_Stop");
        if (PlayerPrefsController.Instance.bgMusicState == AudioState.turnOn) {
            audioSrc.volume = 0.8f;
        }
        if (!audio.isPlaying) { //沒再播放
            ChangePositionAndLoud();
            audioSrc.clip = clip;
            audioSrc.Play();
        }
        else {                      //有再播放
            ChangePositionAndLoud();
            if (audio.clip != clip) {
                audioSrc.Stop();
                audioSrc.clip = clip;
                audioSrc.Play();
            }
        }
    }

    /// <summary>
    /// Unlike the one-argument overload, this leaves the object's position and the remembered
    /// volume field unchanged; the caller's volume is applied only while music is on.
    /// </summary>
    public void Play(AudioClip clip, float volume) {
        StopCoroutine("BGM_Stop");
        if (PlayerPrefsController.Instance.bgMusicState == AudioState.turnOn) {
            audioSrc.volume = volume;
        }
        if (!audio.isPlaying) { //沒再播放
            audioSrc.clip = clip;
            audioSrc.Play();
        }
        else {                      //有再播放
            if (audio.clip != clip) {
                audioSrc.Stop();
                audioSrc.clip = clip;
                audioSrc.Play();
            }
        }
    }

    /// <summary>
    /// Returns false whenever music is turned off, even though the muted source may still be
    /// playing the clip.
    /// </summary>
    public bool IsPlaying(AudioClip clip) {
        if (PlayerPrefsController.Instance.bgMusicState == AudioState.turnOn) {
            if (audio.clip == clip && audio.isPlaying == true) {
                return true;
            }
            return false;
        }
        else {
            return false;
        }
    }

    /// <summary>
    /// With music on, the music fades out over about half a second; with music off the source is
    /// already silent, so it stops at once.
    /// </summary>
    public void Stop() {
        if (PlayerPrefsController.Instance.bgMusicState == AudioState.turnOn) {
            StartCoroutine("BGM_Stop");
        }
        else {
            audioSrc.Stop();
        }
    }

    /// <summary>
    /// Starting from 0.8, the volume steps through 0.64, 0.512 and 0.4096, then is set to 0.1 and
    /// 0.05, about 0.1 s apart, before the source stops.
    /// </summary>
    IEnumerator BGM_Stop() {
        audioSrc.volume *= 0.8f;
        yield return new WaitForSeconds(0.1f);
        audioSrc.volume *= 0.8f;
        yield return new WaitForSeconds(0.1f);
        audioSrc.volume *= 0.8f;
        yield return new WaitForSeconds(0.1f);
        audioSrc.volume = 0.1f;
        yield return new WaitForSeconds(0.1f);
        audioSrc.volume = 0.05f;
        yield return new WaitForSeconds(0.1f);
        audioSrc.Stop();
    }
    public void ChangePositionAndLoud() {
        GameObject cameraTemp = GameObject.FindGameObjectWithTag("MainCamera");
        gameObject.transform.position = cameraTemp.transform.position;
        if (PlayerPrefsController.Instance.bgMusicState == AudioState.turnOn) {
            if (Application.loadedLevelName == "GameScene")
                audioSrc.volume = 0.8f;
            else
                audioSrc.volume = 0.8f;
            volume = audioSrc.volume;
        }
    }

    public void ChangePosition() {
        GameObject cameraTemp = GameObject.FindGameObjectWithTag("MainCamera");
        gameObject.transform.position = cameraTemp.transform.position;
    }

    /// <summary>
    /// Turning music off only sets the volume to 0, so the clip keeps running silently and becomes
    /// audible again when turned back on. A volume field of 0 means no level has been recorded yet,
    /// so 0.8 is used.
    /// </summary>
    public void CheckBGMusicState() {
        if (PlayerPrefsController.Instance.bgMusicState == AudioState.turnOn) {
            if (volume == 0.0f)
                audioSrc.volume = 0.8f;
            else
                audioSrc.volume = volume;
        }
        else    //after setting from BgOption;
            audioSrc.volume = 0;
    }
}
