/*
 * Plays the player-touch clip when either body hits the player above 2.5 speed. Otherwise it plays
 * the landing clip when this body is faster than 2.5 and the other object isn't tagged Enemy5.
 */
using UnityEngine;

public class EnemyCollision : MonoBehaviour {
	
	public AudioClip M_Touch_land;
	public AudioClip M_Touch_palyer;
	
	Vector3 Enemy5_velocity;
	
	void OnCollisionEnter (Collision other) {
		if (other.gameObject.tag == "Player") {
			if(other.rigidbody.velocity.magnitude > 2.5f || rigidbody.velocity.magnitude > 2.5f){
				EffectMusicController.Instance.Play(M_Touch_palyer);
			}
		} else if(rigidbody.velocity.magnitude > 2.5f && other.gameObject.tag != "Enemy5"){
			EffectMusicController.Instance.Play(M_Touch_land);
		}
	}
	
}
