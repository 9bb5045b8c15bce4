/*
 * Bobs the key 0.2 units down and up, chaining two iTween moves through their oncomplete
 * callbacks. When a living player touches it, it hides itself and raises ChallengeDoor.bo_open.
 */
using UnityEngine;

public class ChallengeKey : MonoBehaviour {

	void OnEnable(){
		Down();
	}
	
	void OnDisable(){
		iTween.Stop(gameObject);	
	}
	
	void Down(){
		iTween.MoveAdd(gameObject,iTween.Hash(
			"y",-0.2f,
			"speed",0.15f,
			"easetype",iTween.EaseType.linear,
			"oncompletetarget",gameObject,
			"oncomplete","Up"));
	}
	
	void Up(){
		
		iTween.MoveAdd(gameObject,iTween.Hash(
			"y",0.2f,
			"speed",0.15f,
			"easetype",iTween.EaseType.linear,
			"oncompletetarget",gameObject,
			"oncomplete","Down"));
		
	}
	
	void OnTriggerEnter(Collider other) {

		if(other.tag == "Player" && PlayerCtrl.bo_alive){
					
			gameObject.SetActive(false);
			
			ChallengeDoor.bo_open = true;
			
		}
	}
}
