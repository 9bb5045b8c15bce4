/*
 * Tints this object full white when the current stage's hard mode is unlocked in PlayerPrefs,
 * otherwise dark grey.
 */
using UnityEngine;

public class Bt_Hard : MonoBehaviour {
	
	void OnEnable(){
		
		if(PlayerPrefs.HasKey("UnLock_Hard" + ChallengeChoose.StageN)){
			
			renderer.material.color = new Color(1,1,1,1);
			
		}else{
			
			renderer.material.color = new Color32(75,75,75,255);
			
		}
		
		print(renderer.material.color);
		
	}
}
