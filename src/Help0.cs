/*
 * Shows a one-time tutorial hint: GameStart hides Click and fades HelpT in; the player entering
 * this trigger fades it out, hides target and, 1.5 s later, shows Help1 with the occlusion layer.
 */
using UnityEngine;

public class Help0 : MonoBehaviour {
	
	public GameObject Click;
	public GameObject target;
	public tk2dTextMesh HelpT;
	public GameObject Help1;
	
	bool isInit;
	
	void OnEnable () {
		GameEventManager.GameStart +=new GameEventManager.GameEvent(GameStart);
		// Reset on every enable so the hint replays from scratch: HelpT starts fully transparent
		// (alpha 0) and Help1 hidden.
		Click.transform.localPosition = new Vector3(-3.3f,0,-2);
		Help1.SetActive(false);
		HelpT.renderer.material.color = new Color(1,1,1,0);
		isInit = true;
	}
	
	void OnDisable () {
		GameEventManager.GameStart -=new GameEventManager.GameEvent(GameStart);
	}
	void HideOcclusion(){
		if(isInit){
			isInit = false;
			SingletonBehaviour<Occlusion>.Instance.Hide();
		}
	}
	void GameStart () {
		Click.SetActive(false);
		iTween.FadeTo(HelpT.gameObject,1,0.8f);
		SingletonBehaviour<Occlusion>.Instance.Hide();
	}
	
	void OnTriggerEnter (Collider other) {
		if (other.tag == "Player") {
			// Disabling our own collider makes the trigger fire once per enable.
			collider.enabled = false;
			iTween.FadeTo(HelpT.gameObject,0,1);
			target.SetActive(false);
			Invoke("ShowHelp1",1.5f);
		}
	}
	
	void ShowHelp1 () {
		Help1.SetActive(true);
		SingletonBehaviour<Occlusion>.Instance.Show(1);
	}
}
