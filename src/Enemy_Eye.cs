/*
 * Blinks at random intervals between BlinkCD_min and BlinkCD_max. It closes by tweening its own Y
 * scale to 0, and the completion callback opens it again.
 */
using UnityEngine;

public class Enemy_Eye : MonoBehaviour {
	float BlinkTime;
	public float BlinkCD_min;
	public float BlinkCD_max;
	
	void OnEnable () {
		// Opens at once on enable, even if the object was disabled mid-blink.
		Eye_open();
		BlinkTime = Random.Range(BlinkCD_min,BlinkCD_max);
	}
	
	void Update () {
		if(BlinkTime > 0){
			BlinkTime -= Time.deltaTime;
		}else{
			BlinkTime = Random.Range(BlinkCD_min,BlinkCD_max);
			Eye_close();
		}
	}
	
	void Eye_close () {
		iTween.ScaleTo(this.gameObject,iTween.Hash("scale",new Vector3(1,0,1),"speed",8f,"easetype",iTween.EaseType.linear,"oncompletetarget",this.gameObject,"oncomplete","Eye_open"));
	}
	
	void Eye_open () {
		iTween.ScaleTo(this.gameObject,iTween.Hash("scale",new Vector3(1,1,1),"speed",8f,"easetype",iTween.EaseType.linear));	
	}
}
