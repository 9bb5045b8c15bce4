/*
 * Keeps one sound-effect player alive across scenes, with three AudioSources. The first plays
 * general one-shots, the button click and a looping clip. The second plays one-shots with a
 * volume, and the third plays one-shots requested with n equal to 3. Before each play, the object
 * moves to the main camera's position. Awake allows a single copy across scenes and preloads the
 * button clip, and Setup then adds the sources. The saved effect setting mutes the first source
 * through its volume, while the other two sources check the setting on every call.
 */
using UnityEngine;

/// <summary>
/// Effect music controller.
/// 音效 Manager
/// </summary>
public class EffectMusicController
    : MonoBehaviour {

    private static EffectMusicController instance;
    private GameObject cameraTemp;
    private AudioSource audioSrc;
    private AudioSource audioSrc2;//for Ball
    private AudioSource audioSrc3;//for roll
    private AudioClip buttonAudioClip;
    public static EffectMusicController Instance {
        get {
            if (instance == null) {
                instance = FindObjectOfType(typeof(EffectMusicController)) as EffectMusicController;
                if (instance == null) {
                    instance = new GameObject("AudioController").AddComponent<EffectMusicController>();
                }
            }
            return instance;
        }
    }
    void Awake() {
        cameraTemp = GameObject.FindGameObjectWithTag("MainCamera");
        // Only the surviving instance loads the button clip; a duplicate is destroyed before
        // Setup, so it adds no sources.
        if (instance == null || instance == this) {
            instance = this;
            DontDestroyOnLoad(gameObject);  //可以不被下一場景刪掉

            //把按鈕聲音先取出來快一點
            buttonAudioClip = Resources.Load("button_click") as AudioClip;
        }
        else if (instance != this) {
            Destroy(gameObject);
            return;
        }
        Setup();
    }

    private void Setup() {
        if (audioSrc == null) {
            audioSrc = gameObject.AddComponent<AudioSource>();
            audioSrc.playOnAwake = false;
            CheckSoundEffectState();
        }
        if (audioSrc2 == null) {
            audioSrc2 = gameObject.AddComponent<AudioSource>();
            audioSrc2.playOnAwake = false;
            CheckSoundEffectState();
        }
        if (audioSrc3 == null) {
            audioSrc3 = gameObject.AddComponent<AudioSource>();
            audioSrc3.playOnAwake = false;
            CheckSoundEffectState();
        }
    }

    /// <summary>
    /// This does not check the effect setting itself; when effects are off, the 0 volume that
    /// CheckSoundEffectState gave the first source silences it.
    /// </summary>
    public void Play(AudioClip clip) {
        if (camera == null)
            cameraTemp = GameObject.FindGameObjectWithTag("MainCamera");
        gameObject.transform.position = cameraTemp.transform.position;

        audioSrc.PlayOneShot(clip);
    }

    /// <summary>
    /// Sets the second source's volume on each call, so that source stays at the last value passed;
    /// nothing plays when effects are off.
    /// </summary>
    public void Play(AudioClip clip, float volume) {
        if (PlayerPrefsController.Instance.soundEffectState == AudioState.turnOn) {
            if (camera == null)
                cameraTemp = GameObject.FindGameObjectWithTag("MainCamera");
            gameObject.transform.position = cameraTemp.transform.position;

            audioSrc2.volume = volume;  //已經有外面控制了
            audioSrc2.PlayOneShot(clip);
        }
    }

    /// <summary>
    /// Any n other than 3 plays nothing.
    /// </summary>
    public void Play(AudioClip clip, float volume, int n) {
        if (n == 3 && PlayerPrefsController.Instance.soundEffectState == AudioState.turnOn) {
            if (camera == null)
                cameraTemp = GameObject.FindGameObjectWithTag("MainCamera");
            gameObject.transform.position = cameraTemp.transform.position;

            audioSrc3.volume = volume;  //已經有外面控制了
            audioSrc3.PlayOneShot(clip);
        }
    }

    /// <summary>
    /// Only the exact string "loop" does anything; the clip then loops on the first source until
    /// Stop is called.
    /// </summary>
    public void Play(AudioClip clip, string a) {
        if (a == "loop") {
            if (camera == null)
                cameraTemp = GameObject.FindGameObjectWithTag("MainCamera");
            gameObject.transform.position = cameraTemp.transform.position;

            audioSrc.clip = clip;
            audioSrc.loop = true;
            audioSrc.Play();
        }
    }

    public void Stop() {
        audioSrc.Stop();
    }

    public void PlayButtonAudio() {
        if (camera == null)
            cameraTemp = GameObject.FindGameObjectWithTag("MainCamera");
        gameObject.transform.position = cameraTemp.transform.position;

        audioSrc.PlayOneShot(buttonAudioClip);
    }
    public void CheckSoundEffectState() {
        if (PlayerPrefsController.Instance.soundEffectState == AudioState.turnOn)
            audioSrc.volume = 0.8f;
        else    //after setting from BgOption;
            audioSrc.volume = 0;
    }
}
