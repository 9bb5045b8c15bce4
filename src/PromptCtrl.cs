/*
 * Shows a modal prompt that freezes game time and pops in its background with unscaled tweens.
 * Closing shrinks it, then either hands control back to an active BossReward or starts a change to
 * the challenge map at level 0.
 */
using UnityEngine;

public class PromptCtrl : MonoBehaviour {
	public GameObject bg;
	private static System.Action da;
	
	void OnEnable () {
		Time.timeScale = 0;
		
		CSTransform.SetPositionX(transform,CameraCtrl.Camera_P.x);
		transform.localScale = Vector3.one;
		bg.transform.localScale = Vector3.zero;
		// "ignoretimescale" is needed here because timeScale was just set to 0; a scaled tween
		// would never advance.
		iTween.ScaleTo(bg,iTween.Hash(
			"scale", new Vector3(1,1,1), 
			"time", 0.6f ,
			"easetype",iTween.EaseType.easeOutBack,
			"ignoretimescale",true
		));
	}
	
	void OnDisable () {
		Time.timeScale = 1;
		
		iTween.Stop(bg);
	}
	
	void Bt_Close () {
		iTween.ScaleTo(gameObject,iTween.Hash(
			"scale", Vector3.zero, 
			"time", 0.6f ,
			"easetype",iTween.EaseType.easeInBack,
			"oncomplete", "CloseScene",
			"oncompletetarget",gameObject,
			"ignoretimescale",true
		));
	}
	
	/// <summary>
	/// Runs as the oncomplete of the shrink tween from Bt_Close.
	/// </summary>
	void CloseScene () {
		GameObject BossReward = SceneCtrl.Instance.gameObjs[(int)SceneCtrl.SceneName.BossReward];

		if (BossReward.activeSelf) {
			BossReward.GetComponent<BossReward>().CallBackBossReward();
		}else{
			MoveToChallenge ();
		}

		// Deactivating after ChangeTo runs OnDisable, which sets timeScale back to 1, so the
		// scene-change coroutine's WaitForSeconds can advance.
		gameObject.SetActive(false);
	}

	void MoveToChallenge ()
	{
		// Level 0 makes SceneCtrl play BGM_Home and hide the weather when Main_Challenge opens;
		// MoveEnd runs only after the whole fade sequence finishes.
		ChallengeCtrl.ChallengeLv = 0;
		SceneCtrl.Instance.ChangeTo (SceneCtrl.SceneName.Main_Challenge,()=>{
			SceneCtrl.Instance.gameObjs[(int)SceneCtrl.SceneName.Main_Challenge].GetComponent<ChallengeCtrl>().MoveEnd();
		});
	}
}
