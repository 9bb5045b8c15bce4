/*
 * Lock overlay that hides itself once its condition is met. For StageLv, the saved highest level
 * of Stage in the current mode must reach UnlockTarget. For Star, the normal plus hard stars of
 * Stage must reach UnlockTarget. It checks again on enable and on each CheckLvBt event.
 */
using UnityEngine;

public class Unlock : MonoBehaviour {
	
	public enum Style{
		
		StageLv = 0,
		Star = 1,
	}

	public Style s;
	
	public int UnlockTarget;
	public int Stage;
	
	void Start(){
		GameEventManager.CheckLvBt += CheckLvBt;
	}
	
	void OnEnable(){
		CheckLvBt();
	}
	
	void OnDisable(){

	}
	
	void CheckLvBt(){
		
		if(s == Style.StageLv){
			if(!ButtonCtrl.bo_hard){
				if(PlayerPrefs.HasKey("Challenge_LV" + Stage)){
					if(PlayerPrefs.GetInt("Challenge_LV" + Stage) >= UnlockTarget){
						gameObject.SetActive(false);
					}else{
						gameObject.SetActive(true);
					}
				}else{
					gameObject.SetActive(true);	
				}
			}else{
				if(PlayerPrefs.HasKey("Challenge_HLV" + Stage)){
					if(PlayerPrefs.GetInt("Challenge_HLV" + Stage) >= UnlockTarget){
						gameObject.SetActive(false);
					}else{
						gameObject.SetActive(true);
					}
				}else{
					gameObject.SetActive(true);	
				}	
			}
		}
		
		if(s == Style.Star){
			if((DateCtrl.StarNum[Stage] + DateCtrl.HStarNum[Stage]) < UnlockTarget){
				gameObject.SetActive(true);	
			}else{
				gameObject.SetActive(false);	
			}
		}
	}
}
