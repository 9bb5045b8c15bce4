/*
 * Holds the background-music, sound-effect and review flags both in memory and in PlayerPrefs. The
 * lazily created instance reads all three keys on first access and writes a default for any
 * missing key: music and effects on, review Off. Each Change method updates its field and saves it
 * as an int. The two audio toggles also tell the matching controller to reapply its volume, so the
 * change is heard at once.
 */
using UnityEngine;

// 音樂要動態切換時會用到
// ChangeBgMusicState 與 CheckBGMusicState 還在設定這邊 
public class PlayerPrefsController {
    private const string Game_BGMusicState = "Game_BGMusicState"; 
    private const string Game_SoundEffectState = "Game_SoundEffectState"; 
	private const string Game_ReviewState = "Game_ReviewState"; 
	
	public AudioState bgMusicState;
	public AudioState soundEffectState;
    public ReviewState reviewState;
	
	private static PlayerPrefsController instance;
    public static PlayerPrefsController Instance {
        get {
            if (instance == null) {
                instance = new PlayerPrefsController();
                instance.GetAllPrefs();
            }
            return instance;
        }
    }
    
    private void GetAllPrefs() {
		if (PlayerPrefs.HasKey(Game_BGMusicState)) {
			// Settings are saved as the enum's int value, so reordering AudioState or ReviewState
			// would change what saved data means.
			bgMusicState = (AudioState)PlayerPrefs.GetInt(Game_BGMusicState);
        } else {
            bgMusicState = AudioState.turnOn;
            PlayerPrefs.SetInt(Game_BGMusicState, (int)bgMusicState);
        }

        if (PlayerPrefs.HasKey(Game_SoundEffectState)) {
            soundEffectState = (AudioState)PlayerPrefs.GetInt(Game_SoundEffectState);
        } else {
            soundEffectState = AudioState.turnOn;
            PlayerPrefs.SetInt(Game_SoundEffectState, (int)soundEffectState);
        }
		
		if(PlayerPrefs.HasKey(Game_ReviewState)) {
            reviewState = (ReviewState)PlayerPrefs.GetInt(Game_ReviewState);
        }
        else {
            reviewState = ReviewState.Off;
			PlayerPrefs.SetInt(Game_ReviewState, (int)reviewState);
        }
    }
	
	//To Option
	public void ChangeBgMusicState() {
        if (bgMusicState == AudioState.turnOn) {
            bgMusicState = AudioState.turnOff;
        }
        else {
            bgMusicState = AudioState.turnOn;
        }
        PlayerPrefs.SetInt(Game_BGMusicState, (int)bgMusicState);
        // Going through Instance creates the music controller if none exists yet.
        BackgroundMusicController.Instance.CheckBGMusicState();
    }

    public void ChangeSoundEffectState() {
        if (soundEffectState == AudioState.turnOn) {
            soundEffectState = AudioState.turnOff;
        }
        else {
            soundEffectState = AudioState.turnOn;
        }
        Debug.Log(soundEffectState);
        PlayerPrefs.SetInt(Game_SoundEffectState, (int)soundEffectState);
        EffectMusicController.Instance.CheckSoundEffectState();
    }

    /// <summary>
    /// This is one-way: it moves Off to On and saves it, and does nothing when the state is already
    /// On.
    /// </summary>
    public void ChangeReviewState() {
        if (reviewState == ReviewState.Off ) {
            reviewState = ReviewState.On;
            PlayerPrefs.SetInt(Game_ReviewState, (int)reviewState);
        }
    }

}
