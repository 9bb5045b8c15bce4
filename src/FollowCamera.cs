/*
 * Keeps this object's x and y equal to Tk2dCamera's on enable and every frame, leaving z
 * unchanged.
 */
using UnityEngine;

public class FollowCamera : MonoBehaviour {
	
	public GameObject Tk2dCamera;
	
	void OnEnable () {
		// Writes only when x or y differs, so an object that already matches is left alone.
		if (transform.position.x != Tk2dCamera.transform.position.x || transform.position.y != Tk2dCamera.transform.position.y) {
			CSTransform.SetPositionX(transform,Tk2dCamera.transform.position.x);
			CSTransform.SetPositionY(transform,Tk2dCamera.transform.position.y);
		}
	}
	
	void Update () {
		if (transform.position.x != Tk2dCamera.transform.position.x || transform.position.y != Tk2dCamera.transform.position.y) {
			CSTransform.SetPositionX(transform,Tk2dCamera.transform.position.x);
			CSTransform.SetPositionY(transform,Tk2dCamera.transform.position.y);
		}
	}
}
