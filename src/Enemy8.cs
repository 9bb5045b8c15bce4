/*
 * Moves toward the player while the player is on the web, alive and within 3 units in the XY
 * plane. Otherwise it freezes its rigidbody and stops animating. Relive puts it back at its Start
 * position, and GameOver freezes it.
 */
using UnityEngine;

public class Enemy8 : MonoBehaviour {
	
	public float movespeed;
	
	Vector3 direction;
	Vector3 startP;
	
	tk2dSpriteAnimator move;
	
	void Start(){
		startP = transform.position;
		move = GetComponent<tk2dSpriteAnimator>();
	}
	
	void OnEnable () {
		GameEventManager.Relive += Relive;
		GameEventManager.GameOver += GameOver;
	}
	
	void OnDisable () {
		GameEventManager.Relive -= Relive;
		GameEventManager.GameOver -= GameOver;
	}
	
	void Relive(){
		transform.position = startP;
	}
	
	void GameOver () {
		rigidbody.constraints = RigidbodyConstraints.FreezeAll;
	}
	
	void GameSuccess () {
		rigidbody.constraints = RigidbodyConstraints.FreezeAll;
	}
	
	void Update () {
		if (PlayerCtrl.bo_onweb && PlayerCtrl.bo_alive) {
			direction = PlayerCtrl.P_P - transform.position;
			// Zeroing z makes the 3-unit check and the movement use only X and Y.
			direction.z = 0;
			if (direction.magnitude < 3f) {
				rigidbody.constraints = RigidbodyConstraints.FreezePositionZ|RigidbodyConstraints.FreezeRotation;
				move.Play ("Enemy8");
				// Translate without a Space argument moves in local space, so any rotation of this
				// object bends the path.
				transform.Translate (direction.normalized * Time.deltaTime * movespeed);
			} else {
				rigidbody.constraints = RigidbodyConstraints.FreezeAll;
				move.Stop();
			}
		} else {
			rigidbody.constraints = RigidbodyConstraints.FreezeAll;
			move.Stop();
		}
	}
	
}
