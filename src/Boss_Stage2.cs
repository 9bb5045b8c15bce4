/*
 * Runs the spider boss. It subscribes to game events on enable, and on each frame with no
 * animation playing, Update rolls for the next action using static flags that Boss_Trigger and
 * Skill_web set. The web skill plays an animation, waits, then spawns a Skill_web, and a hit
 * cancels any web still waiting. The remaining small methods play clips through
 * EffectMusicController or request a camera shake.
 */
using UnityEngine;
using System.Collections;

public class Boss_Stage2 : MonoBehaviour {

	public AudioClip M_step, M_hurt, M_shout, M_breath, M_bite, M_stab1, M_stab2, M_Sweb, M_web;
	public Skill_web web;
	float behurtCD;
	float percent;
	/// <summary>
	/// Shared gate for the web skill; Skill_web lowers it while a web is alive and Boss_Trigger
	/// lowers it on game over.
	/// </summary>
	public static bool bo_skill_web;
	void Date_Initial()
	{
		behurtCD = 0f;
		// Reset on every enable, so a gate left lowered by a cleared web opens again when the boss
		// is spawned anew.
		bo_skill_web = true;
	}
	void OnEnable()
	{
		GameEventManager.ClearAll += ClearAll;
		GameEventManager.Boss_behurt += Boss_behurt;
		GameEventManager.Boss_attack1 += Boss_attack1;
		GameEventManager.Boss_attack2 += Boss_attack2;		
		Date_Initial();

		if(SpiderCtrl.bo_playanim)
		{
			animation.Play("Boss_appear");
		}
		else
		{
			animation.Play("Boss_normal");
		}
	}		
	
	void OnDisable()
	{
		GameEventManager.ClearAll -= ClearAll;
		GameEventManager.Boss_behurt -= Boss_behurt;
		GameEventManager.Boss_attack1 -= Boss_attack1;
		GameEventManager.Boss_attack2 -= Boss_attack2;
	}

	void ClearAll()
	{
		// Stopping the coroutine before recycling keeps a web that is still waiting from spawning
		// after the boss returns to the pool.
		StopCoroutine("SkillWeb");
		this.Recycle();
	}

	void Boss_behurt()
	{
		// The hurt reaction runs only while behurtCD is at or below zero; Update counts it down
		// toward zero.
		if(behurtCD <= 0)
		{
			StopCoroutine("SkillWeb");
			EffectMusicController.Instance.Stop();
			MP_hurt();
			animation.Play("Boss_behurt");
		}
	}

	void Boss_attack1()
	{
		if(animation.IsPlaying("Boss_normal"))
		{

		}
	}

	void Boss_attack2()
	{
		if(animation.IsPlaying("Boss_normal"))
		{

		}
	}

	void Update () 
	{
		if(behurtCD > 0)
		{
			behurtCD -= Time.deltaTime;
		}
		if(!animation.isPlaying)
		{
			percent = Random.Range(0f, 100f);
			// Example: a first roll of 12 with the gate open starts the web, while a roll of 40
			// falls through to a second roll for the melee choice.
			if(percent < 20f && bo_skill_web)
			{
				StartCoroutine("SkillWeb");
			}
			else
			{
				percent = Random.Range(0f, 100f);
				// The attack1 zone is checked first, so with both flags set only bite or normal
				// can be chosen; in the attack2 zone, 0–30 gives stab, 30–60 stab2 and the rest
				// normal.
				if(Boss_Trigger.bo_attack1)
				{
					if(percent < 50f)
					{
						animation.Play("Boss_bite");
					}
					else
					{
						animation.Play("Boss_normal");
					}
				}
				else if(Boss_Trigger.bo_attack2)
				{
					if(percent < 30f)
					{
						animation.Play("Boss_stab");
					}
					else if(percent >= 30f && percent < 60f)
					{
						animation.Play("Boss_stab2");
					}
					else
					{
						animation.Play("Boss_normal");
					}	
				}
				else
				{
					animation.Play("Boss_normal");
				}
			}
		}
	}

	IEnumerator SkillWeb()
	{
		animation.Play("Skill_web");
		yield return new WaitForSeconds(0.5f);
		// The web appears at a fixed position, whatever the boss or player position.
		web.Spawn(new Vector3(2.56f, 0.62f, 0.011f));
	}

	void CameraShake_step()
	{
		GameEventManager.TriggerCameraShake(0.2f);
	}

	void CameraShake_shout()
	{
		GameEventManager.TriggerCameraShake(2f);
	}

	void MP_hurt()
	{
		EffectMusicController.Instance.Play(M_hurt);
	}

	void MP_breath()
	{
		EffectMusicController.Instance.Play(M_breath,0.3f);
	}

	void MP_bite()
	{
		EffectMusicController.Instance.Play(M_bite);
	}

	void MP_shout()
	{
		EffectMusicController.Instance.Play(M_shout,1f);	
	}

	void MP_step()
	{
		EffectMusicController.Instance.Play(M_step);
	}

	void MP_stab1()
	{
		EffectMusicController.Instance.Play(M_stab1);	
	}

	void MP_stab2()
	{
		EffectMusicController.Instance.Play(M_stab2);	
	}

	void MP_Sweb()
	{
		EffectMusicController.Instance.Play(M_Sweb);
	}

	void MP_web()
	{
		EffectMusicController.Instance.Play(M_web);
	}
}
