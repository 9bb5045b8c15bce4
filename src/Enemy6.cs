/*
 * Bites when a live player enters the trigger. It plays the animation with the collider off, then
 * turns the collider back on once the animation stops.
 */
using UnityEngine;

public class Enemy6 : MonoBehaviour {
	private bool bo_bit;
	public AudioClip M_bit;
	
	void OnEnable () {
		bo_bit = false;
	}
	
	void Update () {
		if (bo_bit && !animation.isPlaying) {
			collider.enabled = true;
			bo_bit = false;
		}
	} 
	
	void OnTriggerEnter (Collider other) {
		if (other.tag == "Player" && PlayerCtrl.bo_alive) {
			bo_bit = true;
			collider.enabled = false;
			animation.Play ();
		}
	}
	
	void M_Bit () {
		EffectMusicController.Instance.Play(M_bit,0.15f);
	}
	
}
