/*
 * Plays a hit animation and sound when the live player touches it, ignoring touches while that
 * animation is already playing.
 */
using UnityEngine;

public class Enemy3 : MonoBehaviour {

	public tk2dSpriteAnimator Enemy;
	public AudioClip M_Touch_Enemy3;
	
	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player"&&PlayerCtrl.bo_alive&&!Enemy.IsPlaying("Enemy3_Hit"))
		{
			EffectMusicController.Instance.Play(M_Touch_Enemy3,0.15f);
			Enemy.Play("Enemy3_Hit");
		}
	}
}
