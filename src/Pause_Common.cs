/*
 * Runs the pause panel: opening plays the "Pause" animation and sound through AnimIgnoreTimeScale,
 * since game time is frozen. When another script sets the static bo_PlayClick, Update plays
 * "Pause_Close" and closes the Pause scene once that clip stops. The other methods play their
 * clips through EffectMusicController.
 */
using UnityEngine;

public class Pause_Common : MonoBehaviour {
	float Pausetime;
	float PauseStarttime;
	public static bool bo_PlayClick;
	bool bo_Close;
	
	//音效素材
	public AudioClip	M_Pause_appear;
	public AudioClip M_Bt_appear;
	public AudioClip M_Bt_collision;
	public AudioClip M_Play_appear;
	public AudioClip M_Play_collision;
	
	
	void Awake () {
		bo_PlayClick = false;
	}
	
	void OnEnable () {
		// Real time is used because Time.timeScale is 0 while paused, so scaled time would not
		// advance.
		PauseStarttime = Time.realtimeSinceStartup;
		EffectMusicController.Instance.Play(M_Pause_appear);
		
		bo_Close = false;
		
		StartCoroutine(AnimIgnoreTimeScale.Play(animation,"Pause",false));
	}
	
	void Update () {
		if (bo_PlayClick) {
			// The flag is cleared at once so the close animation starts only once per click.
			bo_PlayClick = false;
			bo_Close = true;
			StartCoroutine(AnimIgnoreTimeScale.Play(animation,"Pause_Close",false));
		}
		
		// Checked every frame; CloseScene deactivates this object, which stops Update, so the
		// close happens once.
		if (bo_Close && !animation.IsPlaying("Pause_Close")) {
			SceneCtrl.Instance.CloseScene(SceneCtrl.SceneName.Pause);
		}
	}
	

	
	void M_Pauese () {
		// Real seconds since opening; at 4.0 s, for example, the 2.3 and 3.33 thresholds pass, so
		// 1 and 2 are printed.
		Pausetime = Time.realtimeSinceStartup - PauseStarttime;
		
		if (Pausetime > 2.3f) {
			print(1);
		}
		if (Pausetime > 3.33f) {
			print(2);
		}
		if (Pausetime > 4.56f) {
			print(3);
		}
		if (Pausetime > 5.88f) {
			print(4);
		}
	}
		
	void Bt_appear () {
		EffectMusicController.Instance.Play(M_Bt_appear);
	}
	
	void Bt_collision () {
		EffectMusicController.Instance.Play(M_Bt_collision);
	}
	
	void Play_appear () {
		EffectMusicController.Instance.Play(M_Play_appear);
	}
	
	void Play_collision () {
		EffectMusicController.Instance.Play(M_Play_collision);
	}
		
}
