/*
 * Keeps an eye's pupil offset toward the player while the player is alive. It also blinks by
 * tweening the eye's Y scale to 0 and back every 4–8 seconds and plays a shake animation every 4–8
 * seconds.
 */
using UnityEngine;

public class Enemy_Egg : MonoBehaviour {
	
	public GameObject Eye;
	Vector3 Eye_P;
	
	float BlinkTime;
	float ShakeTime;
	
	void OnEnable () {
		// The eye starts closed, so the first blink after 1 s closes an already-closed eye and
		// then opens it.
		Eye.transform.localScale = new Vector3(1,0,1);
		BlinkTime = 1;
		ShakeTime = Random.Range(3f,6f);
		// Aims the pupil once after 0.1 s, even if the player isn't alive.
		Invoke("Watch",0.1f);
	}
	
	void Update () {
		if(PlayerCtrl.bo_alive){
			Watch ();
		}
		if(BlinkTime > 0){
			BlinkTime -= Time.deltaTime;
		}else{
			BlinkTime = Random.Range(4f,8f);
			Eye_close();
		}
		if(ShakeTime > 0){
			ShakeTime -= Time.deltaTime;
		}else{
			ShakeTime = Random.Range(4f,8f);
			animation.Play();
		}
	}
	
	void Watch () {
		// The pupil sits 0.02 units from the centre toward the player, with z of -0.0001 so it
		// stays in front.
		Eye_P = (PlayerCtrl.P_P-Eye.transform.position).normalized*0.02f;
		Eye.transform.localPosition = new Vector3(Eye_P.x,Eye_P.y,-0.0001f);
	}
	
	void Eye_close () {
		iTween.ScaleTo(Eye,iTween.Hash("scale",new Vector3(1,0,1),"speed",8f,"easetype",iTween.EaseType.linear,"oncompletetarget",this.gameObject,"oncomplete","Eye_open"));
	}
	
	void Eye_open () {
		iTween.ScaleTo(Eye,iTween.Hash("scale",new Vector3(1,1,1),"speed",8f,"easetype",iTween.EaseType.linear));	
	}
	
}
