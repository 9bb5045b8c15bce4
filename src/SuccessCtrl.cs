/*
 * Runs the success screen. On enable it pays coins and adds stars for the finished level, and
 * saves the best star count per stage, level and mode in PlayerPrefs. In a challenge scene it then
 * drops the Challenge panel from 6.6 to 0.6 above the camera. The tween's oncomplete calls Score,
 * which starts Star_appear to reveal up to three stars a quarter second apart. OnDisable stops the
 * tween and the coroutine and hides the panel and stars, so the next showing starts hidden.
 */
using UnityEngine;
using System.Collections;

public class SuccessCtrl : MonoBehaviour {
	
	public GameObject Challenge;
	public GameObject[] GetStar;
	public GameObject Bt_Next;
	
	public tk2dTextMesh moneyT;
		
	public AudioClip M_Star_1;
	public AudioClip M_Star_2;
	public AudioClip M_Star_3;
	
	void Awake(){
		iTween.Init(Challenge);
	}
	
	void Date_Initial(){
		
		moneyT.text = "";
		
		if(SceneCtrl.CurrentScene == SceneCtrl.SceneName.Main_Challenge){
		
			Challenge.SetActive(true);
			Challenge.transform.position = new Vector3(
			CameraCtrl.Camera_P.x,
			CameraCtrl.Camera_P.y + 6.6f,
			-2);
				
		}
		
		// The Next button is hidden on every 24th level, the last of a stage, for example
		// ChallengeLv 48.
		if(ChallengeCtrl.ChallengeLv % 24 == 0){
			Bt_Next.SetActive(false);
		}else{
			Bt_Next.SetActive(true);
		}
		if(!ButtonCtrl.bo_hard){
			// First clear of this level: each collected star pays 100 coins and is added to the
			// totals. The count is saved under a key built from the stage and the local level
			// number.
			if(!PlayerPrefs.HasKey("Challenge_Star" + ChallengeChoose.StageN + (ChallengeCtrl.ChallengeLv - ChallengeChoose.StageN * 24).ToString())){
				DateCtrl.Coin += (Star.star_getnum * 100);
				moneyT.text = "+" + (Star.star_getnum * 100);
				
				DateCtrl.StarAll += Star.star_getnum;
				DateCtrl.StarNum[ChallengeChoose.StageN] += Star.star_getnum;
				
				PlayerPrefs.SetInt("Challenge_Star" + ChallengeChoose.StageN + (ChallengeCtrl.ChallengeLv - ChallengeChoose.StageN * 24).ToString(),Star.star_getnum);
			}else{
				// Replays pay only for improvement. With 1 star saved and 3 collected, 200 coins
				// and 2 stars are added and 3 is saved; an equal or lower count changes nothing.
				if(Star.star_getnum > PlayerPrefs.GetInt("Challenge_Star" + ChallengeChoose.StageN + (ChallengeCtrl.ChallengeLv - ChallengeChoose.StageN * 24).ToString())){
					DateCtrl.Coin += ((Star.star_getnum - PlayerPrefs.GetInt("Challenge_Star" + ChallengeChoose.StageN + (ChallengeCtrl.ChallengeLv - ChallengeChoose.StageN * 24).ToString())) * 100);
					moneyT.text = "+" + ((Star.star_getnum - PlayerPrefs.GetInt("Challenge_Star" + ChallengeChoose.StageN + (ChallengeCtrl.ChallengeLv - ChallengeChoose.StageN * 24).ToString())) * 100);
					
					DateCtrl.StarAll += (Star.star_getnum - PlayerPrefs.GetInt("Challenge_Star" + ChallengeChoose.StageN + (ChallengeCtrl.ChallengeLv - ChallengeChoose.StageN * 24).ToString()));
					DateCtrl.StarNum[ChallengeChoose.StageN] += (Star.star_getnum - PlayerPrefs.GetInt("Challenge_Star" + ChallengeChoose.StageN + (ChallengeCtrl.ChallengeLv - ChallengeChoose.StageN * 24).ToString()));
					
					PlayerPrefs.SetInt("Challenge_Star" + ChallengeChoose.StageN + (ChallengeCtrl.ChallengeLv - ChallengeChoose.StageN * 24).ToString(),Star.star_getnum);
				}
			}
		}else{
			// Hard mode follows the same rules with HStar keys and HStarNum, but coins and StarAll
			// are shared with normal mode.
			if(!PlayerPrefs.HasKey("Challenge_HStar" + ChallengeChoose.StageN + (ChallengeCtrl.ChallengeLv - ChallengeChoose.StageN * 24).ToString())){
				DateCtrl.Coin += (Star.star_getnum * 100);
				moneyT.text = "+" + (Star.star_getnum * 100);
				
				DateCtrl.StarAll += Star.star_getnum;
				DateCtrl.HStarNum[ChallengeChoose.StageN] += Star.star_getnum;
				
				PlayerPrefs.SetInt("Challenge_HStar" + ChallengeChoose.StageN + (ChallengeCtrl.ChallengeLv - ChallengeChoose.StageN * 24).ToString(),Star.star_getnum);
			}else{
				if(Star.star_getnum > PlayerPrefs.GetInt("Challenge_HStar" + ChallengeChoose.StageN + (ChallengeCtrl.ChallengeLv - ChallengeChoose.StageN * 24).ToString())){
					DateCtrl.Coin += ((Star.star_getnum - PlayerPrefs.GetInt("Challenge_HStar" + ChallengeChoose.StageN + (ChallengeCtrl.ChallengeLv - ChallengeChoose.StageN * 24).ToString())) * 100);
					moneyT.text = "+" + ((Star.star_getnum - PlayerPrefs.GetInt("Challenge_HStar" + ChallengeChoose.StageN + (ChallengeCtrl.ChallengeLv - ChallengeChoose.StageN * 24).ToString())) * 100);
					
					DateCtrl.StarAll += (Star.star_getnum - PlayerPrefs.GetInt("Challenge_HStar" + ChallengeChoose.StageN + (ChallengeCtrl.ChallengeLv - ChallengeChoose.StageN * 24).ToString()));
					DateCtrl.HStarNum[ChallengeChoose.StageN] += (Star.star_getnum - PlayerPrefs.GetInt("Challenge_HStar" + ChallengeChoose.StageN + (ChallengeCtrl.ChallengeLv - ChallengeChoose.StageN * 24).ToString()));
					
					PlayerPrefs.SetInt("Challenge_HStar" + ChallengeChoose.StageN + (ChallengeCtrl.ChallengeLv - ChallengeChoose.StageN * 24).ToString(),Star.star_getnum);
				}
			}
		}
		// Reported on every success, even when no reward changed.
		UmengController.FinishLevel(ButtonCtrl.mLevel);
	}
	
	void OnEnable(){
		
		Date_Initial();
		
		if(SceneCtrl.CurrentScene == SceneCtrl.SceneName.Main_Challenge){
		
			// The oncomplete target is this object, so Score runs here once the panel has landed.
			iTween.MoveTo(Challenge,iTween.Hash(
			"y",CameraCtrl.Camera_P.y + 0.6f,
			"speed",5,
			"easetype",iTween.EaseType.easeOutBack,
			"oncompletetarget",gameObject,
			"oncomplete","Score"));
		}	
		
	}
	
	void Score(){
		StartCoroutine("Star_appear");
	}
	
	void OnDisable(){
		
		iTween.Stop(gameObject,true);
		
		Challenge.SetActive(false);
		
		foreach(GameObject Star in GetStar){
			Star.SetActive(false);
		}
		StopCoroutine("Star_appear");
	}
	
	/// <summary>
	/// Each star needs a count above its index. For example, star_getnum 2 shows stars 0 and 1 with
	/// their sounds and skips the third.
	/// </summary>
	IEnumerator Star_appear(){
		
		if(Star.star_getnum > 0){
			EffectMusicController.Instance.Play(M_Star_1);
			GetStar[0].SetActive(true);
		}
		
		yield return new WaitForSeconds(0.25f);
		
		if(Star.star_getnum > 1){
			EffectMusicController.Instance.Play(M_Star_2);
			GetStar[1].SetActive(true);
		}
		
		yield return new WaitForSeconds(0.25f);
		
		if(Star.star_getnum > 2){
			EffectMusicController.Instance.Play(M_Star_3);
			GetStar[2].SetActive(true);
		}
	}
}
