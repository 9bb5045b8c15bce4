/*
 * Drives the boss's stabbing foot. iTween completion callbacks chain MoveDown and MoveUp into an
 * endless bob. A static countdown starts a stab that drives the foot down, holds it there, then
 * returns it and resumes bobbing. While the foot stays at or above y −3, the body drifts toward
 * the player's x. SpiderCtrl reads the countdown to pause spider spawns during a stab.
 */
using UnityEngine;
using System.Collections;

public class Skill_stab : MonoBehaviour {
	public GameObject Foot;
	public static float AttackCD;
	Vector3 AttackP;
	public AudioClip M_stab0;

	void OnEnable()
	{
		iTween.Stop(Foot);
		MoveDown();
		CSTransform.SetPositionY(Foot.transform , 4.5f);
		AttackCD = Random.Range(15f, 25f);
	}

	void Update()
	{
		if(PlayerCtrl.bo_alive)
		{
			if(AttackCD >= 0)
			{
				AttackCD -= Time.deltaTime;
			}
			else if(AttackCD > -1 && AttackCD < 0)
			{
				iTween.Stop(Foot);
				StartCoroutine("Attack");
			}
			if(Foot.transform.localPosition.y >= -3f)
			{
				// Drift is 1 unit per second and stops once x reaches 2 on the right or drops
				// below −2 on the left.
				if(PlayerCtrl.P_P.x - transform.position.x >= 0f)
				{
					if(transform.position.x < 2f)
					{
						transform.Translate(1f * Time.deltaTime, 0, 0);
					}
				}
				else if(PlayerCtrl.P_P.x - transform.position.x < 0f)
				{
					if(transform.position.x >= -2f)
					{
						transform.Translate(-1f * Time.deltaTime, 0, 0);
					}
				}
			}
		} 
	}

	void MoveDown()
	{
		iTween.MoveTo(
			Foot, 
			iTween.Hash(
				"y", Random.Range(-2.5f,-3f),
				"islocal", true, 
				"speed", 0.5f, 
				"easetype", iTween.EaseType.linear, 
				"oncomplete", "MoveUp", 
				"oncompletetarget", gameObject)
			);
	}

	void MoveUp()
	{
		iTween.MoveTo(
			Foot, 
			iTween.Hash(
				"y", Random.Range(-1.5f,-2f), 
				"islocal", true, 
				"speed", 0.5f, 
				"easetype", iTween.EaseType.linear, 
				"oncomplete", "MoveDown", 
				"oncompletetarget", gameObject)
			);
	}

	void MP_stab0()
	{
		GameEventManager.TriggerCameraShake(0.2f);
		EffectMusicController.Instance.Play(M_stab0);
	}

	IEnumerator Attack()
	{
		AttackCD = -1;
		AttackP = Foot.transform.localPosition;
		iTween.MoveTo(
			Foot, 
			iTween.Hash(
				"x", AttackP.x - 1f,
				"y", -7.5f,
				"islocal", true, 
				"speed", 10, 
				"easetype", iTween.EaseType.linear, 
				"oncomplete", "MP_stab0", 
				"oncompletetarget", gameObject)
			);
		// The hold lasts 2–4 seconds when the player is left of the foot and 4–8 seconds
		// otherwise.
		if(PlayerCtrl.P_P.x < Foot.transform.position.x)
		{
			yield return new WaitForSeconds(Random.Range(2f, 4f));
		}
		else
		{
			yield return new WaitForSeconds(Random.Range(4f, 8f));
		}
		
		// The new 8–10 second cooldown is set before the return starts, so counting down resumes
		// during the return.
		AttackCD = Random.Range(8f, 10f);
		iTween.MoveTo(
			Foot, 
			iTween.Hash(
				"position", AttackP,
				"islocal", true, 
				"speed", 1, 
				"easetype", iTween.EaseType.easeInOutBack, 
				"oncomplete", "MoveDown", 
				"oncompletetarget", gameObject)
			);
	}
}
