/*
 * Stays active only in normal mode, and fades to transparent over one second when the game starts.
 */
using UnityEngine;

public class Lv_teach : MonoBehaviour {

void OnEnable(){
	
	GameEventManager.GameStart += GameStart;
	
	if(ButtonCtrl.bo_hard){
		gameObject.SetActive(false);
	}else{
		gameObject.SetActive(true);
	}
	
}

void OnDisable(){
	GameEventManager.GameStart -= GameStart;
}

void GameStart(){
	iTween.FadeTo(gameObject,0,1);
}

void Update () {
	
}
}
