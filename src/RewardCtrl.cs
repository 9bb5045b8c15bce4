/*
 * Drives a treasure-chest button for star rewards in the current stage. CheckReward reads the
 * claimed level and star count for normal or hard mode. It shows have/need, and enables and
 * animates the chest once enough stars are collected. After six claims the chest is hidden.
 * GetReward pays clover by level, shows a tip, increments the level and rechecks. It also reruns
 * whenever the CheckReward event fires while enabled.
 */
using UnityEngine;
using BelviNia.Common;

public class RewardCtrl : MonoBehaviour {
	public tk2dTextMesh StarNum;
	
	tk2dSprite treasure;
	
	int Star_have;
	int Star_need;
	int RewardLv;
	
	void Awake(){
		treasure = GetComponent<tk2dSprite>();
	}
	void OnEnable(){
		GameEventManager.CheckReward += CheckReward;
		CheckReward();
	}
	void OnDisable(){
		GameEventManager.CheckReward -= CheckReward;
	}
	void CheckReward(){
		CheckRewardLv();
		SetStar();
		StarNum.text = Star_have.ToString() + "/" + Star_need.ToString();
		// Levels 0–5 are claimable. Without enough stars the chest shows sprite 0, cannot be
		// tapped, and its animation is stopped with its rotation reset.
		if(RewardLv < 6){
			if(Star_have >= Star_need){
				treasure.spriteId = 3;
				collider.enabled = true;
				gameObject.animation.Play();
				
			}
			else{
				treasure.spriteId = 0;
				collider.enabled = false;
				if(gameObject.animation.isPlaying){
					gameObject.animation.Stop();
					this.transform.localEulerAngles = Vector3.zero;
				}
			}
		}	
		else{
			gameObject.animation.Stop();
			this.transform.localEulerAngles = Vector3.zero;
			gameObject.SetActive(false);
		}
	}
	
	void CheckRewardLv(){
		if(!ButtonCtrl.bo_hard){
			RewardLv = DateCtrl.StarRewaed[ChallengeChoose.StageN];
		}
		else{
			RewardLv = DateCtrl.HStarRewaed[ChallengeChoose.StageN];	
		}
	}
	void SetStar(){
		if(!ButtonCtrl.bo_hard){
			Star_have = DateCtrl.StarNum[ChallengeChoose.StageN];
		}else{
			Star_have = DateCtrl.HStarNum[ChallengeChoose.StageN];
		}
		// Each level needs 12 more stars: level 2 needs (2+1)*12 = 36.
		Star_need = (RewardLv + 1)* 12;
	}
	
	void GetReward(){
		if(!ButtonCtrl.bo_hard){
			int reward = 0;
			switch(RewardLv){
				case(0):
					reward = 2;
					break;
				case(1):
					reward = 4;
					break;
				case(2):
					reward = 4;
					break;
				case(3):
					reward = 6;
					break;
				case(4):
					reward = 6;
					break;
				case(5):
					reward = 8;
					break;
			}
			// The tip index is half the reward minus one, e.g. 6 clover gives index 2. A level
			// outside 0..5 gives reward 0 and index -1.
			int a = (int)(reward*0.5-1);
			SingletonBehaviour<TipsSystem>.Instance.ShowTip(a,transform.position);
			DateCtrl.Clover += reward;
			DateCtrl.StarRewaed[ChallengeChoose.StageN] ++;
		}
		else{
			int reward = 0;
			switch(RewardLv){
				case(0):
					reward = 4;
					break;
				case(1):
					reward = 6;
					break;
				case(2):
					reward = 6;
					break;
				case(3):
					reward = 8;
					break;
				case(4):
					reward = 8;
					break;
				case(5):
					reward = 10;
					break;
			}
			
			int a = (int)(reward*0.5-1);
			SingletonBehaviour<TipsSystem>.Instance.ShowTip(a,transform.position);
			
			DateCtrl.Clover += reward;
			
			DateCtrl.HStarRewaed[ChallengeChoose.StageN] ++;
		}
		// Rechecking after the increment moves the chest to the next goal, or hides it after the
		// sixth claim.
		CheckReward();
	}
}
