/*
 * Runs the game-over panel. Each time it is enabled, Date_Initial records the run's score into
 * per-stage totals and best records. It may open the boss-reward panel the first time a score of
 * 20 is reached. It also places either the Thistle/Spider panel or the challenge panel for the
 * current scene. OnEnable then animates that panel in, counts deaths and can show a gift every
 * fifth death. OnDisable stops the tweens and hides both panels.
 */
using UnityEngine;

public class EndCtrl : MonoBehaviour {
	public GameObject Thistle;
	public GameObject Challenge;
	
	public tk2dTextMesh scoreT;
	public tk2dTextMesh recordT;
	
	/// <summary>
	/// Counts enables of this panel; ShowGiftAndShop resets it.
	/// </summary>
	public int DeadCount;
	
	void Awake(){
		iTween.Init(Thistle);
		iTween.Init(Challenge);
	}
	/// <summary>
	/// The run's score is added to the stage's total every time this runs. The best record changes
	/// only on a strictly higher score. Normal and hard mode keep separate arrays.
	/// </summary>
	void Date_Initial () {
		if(SceneCtrl.CurrentScene == SceneCtrl.SceneName.Main_Thistle || SceneCtrl.CurrentScene == SceneCtrl.SceneName.Main_Spider){
			scoreT.text = DateCtrl.Score.ToString();
			if(!ButtonCtrl.bo_hard){
				DateCtrl.ScoreAll[ChallengeChoose.StageN] += DateCtrl.Score;
				if(DateCtrl.Score > DateCtrl.Record[ChallengeChoose.StageN]){
					DateCtrl.Record[ChallengeChoose.StageN] = DateCtrl.Score;
				}
				recordT.text = DateCtrl.Record[ChallengeChoose.StageN].ToString();
			}
			else{
				DateCtrl.HScoreAll[ChallengeChoose.StageN] += DateCtrl.Score;
				if(DateCtrl.Score > DateCtrl.HRecord[ChallengeChoose.StageN]){
					DateCtrl.HRecord[ChallengeChoose.StageN] = DateCtrl.Score;
					// Only a new hard-mode best fires the count refresh event.
					GameEventManager.TriggerCheckNum();
				}
				recordT.text = DateCtrl.HRecord[ChallengeChoose.StageN].ToString();
			}
			
			//Boss_Start
			if(PlayerPrefs.GetInt("firstThistle",0)==0 || PlayerPrefs.GetInt("firstSpider",0)==0 ){
				// Each scene type opens the boss-reward panel only the first time a score of 20 or
				// more is reached. Its flag is then set to 1, so later runs skip it.
				if(DateCtrl.Score >= 20){
					if(SceneCtrl.CurrentScene == SceneCtrl.SceneName.Main_Thistle ){
						if(PlayerPrefs.GetInt("firstThistle") == 0){	
							SceneCtrl.Instance.OpenScene(SceneCtrl.SceneName.BossReward);
						}
						PlayerPrefs.SetInt("firstThistle",1);
					}
					else{
						if(PlayerPrefs.GetInt("firstSpider") == 0){		
							SceneCtrl.Instance.OpenScene(SceneCtrl.SceneName.BossReward);
						}
						PlayerPrefs.SetInt("firstSpider",1);
					}
				
				}
			}
			Thistle.SetActive(true);
			// Scale starts at zero so the ScaleTo in OnEnable can grow it to full size.
			Thistle.transform.localScale = new Vector3(0.0f,0.0f,0.0f);
			Thistle.transform.localPosition = new Vector3(Camera.main.transform.localPosition.x, Camera.main.transform.localPosition.y+0.6f,-2.0f);
		}

		if(SceneCtrl.CurrentScene == SceneCtrl.SceneName.Main_Challenge){
			Challenge.SetActive(true);
			// Starts 6.6 above the camera centre; OnEnable slides it down to 0.6 above.
			Challenge.transform.position = new Vector3(CameraCtrl.Camera_P.x, CameraCtrl.Camera_P.y+6.6f,-2.0f);
		}
		
		UmengController.FailLevel(ButtonCtrl.mLevel);	
	}
	
	void OnEnable () {
		Date_Initial();
		if(SceneCtrl.CurrentScene == SceneCtrl.SceneName.Main_Thistle || SceneCtrl.CurrentScene == SceneCtrl.SceneName.Main_Spider){
			iTween.ScaleTo(Thistle,iTween.Hash("scale",new Vector3(1.0f,1.0f,1.0f),"time",0.6f,"easetype",iTween.EaseType.easeOutBack));
		}
		if(SceneCtrl.CurrentScene == SceneCtrl.SceneName.Main_Challenge){
			iTween.MoveTo(Challenge,iTween.Hash("y",CameraCtrl.Camera_P.y+0.6f,"speed",5,"easetype",iTween.EaseType.easeOutBack));	
		}
		
		DeadCount ++;
		Debug.Log("Dead Count : " + DeadCount);
		ShowGiftAndShop();
	}
	
	/// <summary>
	/// Runs only while neither the Spider nor the Thistle scene object is active. The fifth counted
	/// death shows the gift. Any count outside 1..5 sets DeadCount back to 1, so the cycle repeats.
	/// </summary>
	void ShowGiftAndShop(){		
		if(!SceneCtrl.Instance.gameObjs[(int)SceneCtrl.SceneName.Main_Spider].activeSelf && !SceneCtrl.Instance.gameObjs[(int)SceneCtrl.SceneName.Main_Thistle].activeSelf){
			switch(DeadCount){
			case 1:
					break;
				case 2:
					break;
				case 3:
					break;
				case 4:
					break;
				case 5:
						SingletonBehaviour<SystemModel>.Instance.ShowGift(GiftID.Super);
					break;
				default:
					DeadCount = 1;
					break;
			}
		}
	}
	void OnDisable () {
		// Stops tweens on this object and its children before hiding the panels. A half-finished
		// tween would otherwise keep running against them.
		iTween.Stop(gameObject,true);
		Thistle.SetActive(false);
		Challenge.SetActive(false);
	}
}
