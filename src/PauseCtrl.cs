/*
 * Stops game time (timeScale 0) while the pause overlay is active, centred on the camera at z 0,
 * and on close restores 0.7 if End_Prop.bo_slower is set, else 1.0.
 */
using UnityEngine;

public class PauseCtrl : MonoBehaviour {
	public GameObject Pause_Com;
	public static bool bo_PlayClick;
	
	void Awake () {
		bo_PlayClick = false;
	}
	
	void OnEnable () {
		transform.position = CameraCtrl.Camera_P;
		CSTransform.SetPositionZ(transform,0);
		
		Time.timeScale = 0;
		
		Pause_Com.SetActive(true);
	}
	
	void OnDisable () {
		if (End_Prop.bo_slower) {
			Time.timeScale = 0.7f;
		}else{
			Time.timeScale = 1.0f;
		}
		
		Pause_Com.SetActive(false);
	}
}
