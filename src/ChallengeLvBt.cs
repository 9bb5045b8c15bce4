/*
 * Level button that reads its level number from its own name. On enable and on each CheckLvBt
 * event, it compares that number with the saved highest level for the current stage and mode, then
 * shows itself as open or locked and lights its three star icons from the saved star count.
 */
using UnityEngine;

public class ChallengeLvBt : MonoBehaviour {

	public tk2dTextMesh LvT;
	
	public tk2dSprite[] star;

	private tk2dSprite Btsprite;
	private int lv;
	
	void Awake(){
		Btsprite = GetComponent<tk2dSprite>();
		// The name without its first two characters must parse as an int; that number becomes the
		// label.
		lv = int.Parse(name.Remove(0,2));
		LvT.text = lv.ToString();
	}
	
	void OnEnable(){
		
		GameEventManager.CheckLvBt += CheckLvBt;
		
		CheckLvBt();
	}
	
	void OnDisable(){
		GameEventManager.CheckLvBt -= CheckLvBt;
	}
	
	void CheckLvBt(){
		
		if(!ButtonCtrl.bo_hard){
			if(lv <= PlayerPrefs.GetInt("Challenge_LV" + ChallengeChoose.StageN)){
				Btsprite.spriteId = 6;
				collider.enabled = true;
				LvT.gameObject.SetActive(true);
			
				if(PlayerPrefs.HasKey("Challenge_Star" + ChallengeChoose.StageN + lv.ToString())){
					// Star i is lit while i is below the saved count, so 2 saved stars light icons
					// 0 and 1.
					for(int i = 0;i<3;i++){
						if(i < PlayerPrefs.GetInt("Challenge_Star" + ChallengeChoose.StageN + lv.ToString())){
							star[i].spriteId = 4;
						}else{
							star[i].spriteId = 5;
						}
					}
				}else{
					for(int i = 0;i<3;i++){
						star[i].spriteId = 5;
					}	
				}
				
			}else{
				// Locked buttons lose their collider and hide the number.
				Btsprite.spriteId = 7;
				collider.enabled = false;
				LvT.gameObject.SetActive(false);
			}
		}else{
			if(lv <= PlayerPrefs.GetInt("Challenge_HLV" + ChallengeChoose.StageN)){
				Btsprite.spriteId = 18;
				collider.enabled = true;
				LvT.gameObject.SetActive(true);
			
				if(PlayerPrefs.HasKey("Challenge_HStar" + ChallengeChoose.StageN + lv.ToString())){
					for(int i = 0;i<3;i++){
						if(i < PlayerPrefs.GetInt("Challenge_HStar" + ChallengeChoose.StageN + lv.ToString())){
							star[i].spriteId = 4;
						}else{
							star[i].spriteId = 5;
						}
					}
				}else{
					for(int i = 0;i<3;i++){
						star[i].spriteId = 5;
					}	
				}
				
			}else{
				Btsprite.spriteId = 7;
				collider.enabled = false;
				LvT.gameObject.SetActive(false);
			}	
		}
		
	}
}
