/*
 * Shows a stage's boss-reward panel with three targets and a claim button for each. Targets are
 * best record against a rising kill goal, total score against a rising score goal, and a record of
 * 20 that unlocks hard mode. OnEnable resets the targets, plays the scale-in, then CheckDate fills
 * the text and enables each button's collider only when its goal is met. A claim goes to
 * GetReward, which raises the matching counter or unlocks hard mode. It then calls CheckDate again
 * so goals and buttons match the new counters.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BossReward : MonoBehaviour {
	public GameObject Bt_Difficulty;
	
	public	GameObject		BG;
	public 	GameObject[] 	Target;
	public	GameObject[]	Bt_Target;
	
	public 	tk2dTextMesh[] targetT;
	public 	tk2dTextMesh[] rewardT;
	
	public	GameObject			NoClick;
	public	tk2dTextMesh			reward_lock;
	
	/// <summary>
	/// Page switching stays off while the panel is open; OnDisable turns it back on. All targets
	/// are reactivated here because hard mode hides the third one, and a later normal-mode visit
	/// must show it again.
	/// </summary>
	void OnEnable(){
		ChangePage.bo_use = false;
		transform.position = new Vector3(CameraCtrl.Camera_P.x ,CameraCtrl.Camera_P.y, -1.0f);
		foreach(GameObject b in Target){
			b.SetActive(true);
		}
		StartCoroutine("OpenScene");
		CheckDate();
	}
	void OnDisable(){
		ChangePage.bo_use = true;	
	}
	/// <summary>
	/// Normal mode reads Record/ScoreAll/BossReward/ScoreReward and hard mode reads the H-prefixed
	/// copies. Each goal grows with the claim count: with BossReward at 2 the kill goal is (2+1)*10
	/// = 30, and with ScoreReward at 0 the score goal is 200.
	/// </summary>
	void CheckDate(){
		if(!ButtonCtrl.bo_hard){
			targetT[0].text = DateCtrl.Record[ChallengeChoose.StageN].ToString() + "/" + ((DateCtrl.BossReward[ChallengeChoose.StageN]+1) * 10).ToString();
			rewardT[0].text = "+1";
			targetT[1].text = DateCtrl.ScoreAll[ChallengeChoose.StageN].ToString() + "/" + ((DateCtrl.ScoreReward[ChallengeChoose.StageN]+1) *200).ToString();
			rewardT[1].text = "+2";
			targetT[2].text = DateCtrl.Record[ChallengeChoose.StageN].ToString() + "/20";
			if(DateCtrl.Record[ChallengeChoose.StageN] >=  ((DateCtrl.BossReward[ChallengeChoose.StageN]+1) * 10)){
				Bt_Target[0].collider.enabled = true;
			}
			else{Bt_Target[0].collider.enabled = false;}
			if(DateCtrl.ScoreAll[ChallengeChoose.StageN] >=  ((DateCtrl.ScoreReward[ChallengeChoose.StageN]+1) *200)){
				Bt_Target[1].collider.enabled = true;
			}
			else{Bt_Target[1].collider.enabled = false;}
			if(DateCtrl.Record[ChallengeChoose.StageN] >= 20 ){
				Bt_Target[2].collider.enabled = true;
			}
			else{Bt_Target[2].collider.enabled = false;}		
		}
		else{
			targetT[0].text = DateCtrl.HRecord[ChallengeChoose.StageN].ToString() + "/" + ((DateCtrl.HBossReward[ChallengeChoose.StageN]+1) * 10).ToString();
			rewardT[0].text = "+1";
			targetT[1].text = DateCtrl.HScoreAll[ChallengeChoose.StageN].ToString() + "/" + ((DateCtrl.HScoreReward[ChallengeChoose.StageN]+1) *200).ToString();
			rewardT[1].text = "+2";
			// Hard mode has no unlock target, so it is hidden and its button state is left
			// untouched.
			Target[2].SetActive(false);
			if(DateCtrl.HRecord[ChallengeChoose.StageN] >=  ((DateCtrl.HBossReward[ChallengeChoose.StageN]+1) * 10)){
				Bt_Target[0].collider.enabled = true;
			}
			else{Bt_Target[0].collider.enabled = false;}
			if(DateCtrl.HScoreAll[ChallengeChoose.StageN] >=  ((DateCtrl.HScoreReward[ChallengeChoose.StageN]+1) * 200)){
				Bt_Target[1].collider.enabled = true;
			}
			else{Bt_Target[1].collider.enabled = false;}
		}
		// Once hard mode is unlocked for this stage, the unlock button is kept greyed out and
		// inert on every refresh.
		if(PlayerPrefs.GetInt("UnLock_Hard" + ChallengeChoose.StageN.ToString()) == 1){
			CallBackBossReward();
		}
	}
	
	/// <summary>
	/// The target index is the part of the button name after its first six characters, e.g. a name
	/// with 2 there selects case 2.
	/// </summary>
	void GetReward(tk2dUIItem n){
		int a = int.Parse (n.name.Remove(0,6));
		switch(a){
			case(0):
				if(!ButtonCtrl.bo_hard){
					DateCtrl.BossReward[ChallengeChoose.StageN] ++;
					DateCtrl.Clover += 1;
				}
				else{
					DateCtrl.HBossReward[ChallengeChoose.StageN] ++;
					DateCtrl.Clover += 1;
				}
				break;
			case(1):
				if(!ButtonCtrl.bo_hard){
					DateCtrl.ScoreReward[ChallengeChoose.StageN] ++;
					DateCtrl.Clover += 2;
				}
				else{
					DateCtrl.HScoreReward[ChallengeChoose.StageN] ++;
					DateCtrl.Clover += 2;
				}
				break;
			case(2):
				// Unlocking stores two per-stage keys and tells the challenge screen to switch
				// difficulty. The unlock button is then disabled right away.
				PlayerPrefs.SetInt("UnLock_Hard"+ChallengeChoose.StageN.ToString(),1);
				PlayerPrefs.SetInt("Challenge_HLV"+ChallengeChoose.StageN.ToString(),1);
				SceneCtrl.Instance.gameObjs[(int)SceneCtrl.SceneName.Main_Challenge].GetComponent<ChallengeCtrl>().ChangeHard();
				CallBackBossReward();
				break;
		}
		
		CheckDate();
	}
	
	/// <summary>
	/// NoClick blocks input for the 0.6 s the background scales up. The wait equals the tween time,
	/// so input returns only when the panel is fully open.
	/// </summary>
	IEnumerator OpenScene(){
		NoClick.SetActive(true);
		BG.transform.localScale = Vector3.zero;
		iTween.ScaleTo(BG,iTween.Hash("scale",new Vector3(0.84f,0.97f,1.0f),"time",0.6f,"easetype",iTween.EaseType.easeOutBack));
		yield return new WaitForSeconds(0.6f);
		NoClick.SetActive(false);
	}
	/// <summary>
	/// Runs the reverse 0.6 s scale-down with input blocked, then deactivates the panel, which
	/// triggers OnDisable.
	/// </summary>
	IEnumerator Bt_close(){
		NoClick.SetActive(true);
		iTween.ScaleTo(BG,iTween.Hash("scale",Vector3.zero,"time",0.6f,"easetype",iTween.EaseType.easeInBack));
		yield return new WaitForSeconds(0.6f);
		NoClick.SetActive(false);
		gameObject.SetActive(false);
	}
	/// <summary>
	/// Sets the lock label's fixed text, paints the unlock button black and disables its UI item so
	/// it can no longer be tapped.
	/// </summary>
	public void CallBackBossReward(){
		reward_lock.text = "已解锁";
		Bt_Target[2].GetComponent<SpriteRenderer>().color = new Color(0,0,0);
		Bt_Target[2].GetComponent<tk2dUIItem>().enabled = false;
	}
}
