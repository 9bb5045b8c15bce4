/*
 * Plays its animation and a spring sound when the player, an Enemy5-tagged object or an object
 * named Enemy2 enters its trigger.
 */
using UnityEngine;

public class Bubble : MonoBehaviour {

	public AudioClip M_spring;

	void OnTriggerEnter(Collider other) {
		if(other.gameObject.tag == "Player" || other.gameObject.tag == "Enemy5" || other.gameObject.name == "Enemy2"){
			animation.Play();
			
			EffectMusicController.Instance.Play(M_spring);
		}
		
		
	}
}
