/*
 * Each boss collider plays one role chosen by style. A behurt collider adds 10 to the score and
 * raises the boss-hurt event when the living player hits it. The attack1 and attack2 trigger zones
 * keep static flags true while the player is inside, and Boss_Stage2 reads them to pick attacks.
 */
using UnityEngine;

public class Boss_Trigger : MonoBehaviour {
	public enum trigger {behurt , attack1 , attack2};
	public trigger style;
	public static bool bo_attack1;
	public static bool bo_attack2;
	public int i;

	void OnEnable()
	{
		GameEventManager.GameOver += GameOver;
		// The flags are static, so enabling any trigger instance clears both.
		bo_attack1 = false;
		bo_attack2 = false;
	}

	void OnDisable()
	{
		GameEventManager.GameOver -= GameOver;
	}

	void GameOver()
	{
		bo_attack1 = false;
		bo_attack2 = false;
		Boss_Stage2.bo_skill_web = false;
	}

	void OnCollisionEnter (Collision other) 
	{
		if(other.gameObject.tag == "Player" && PlayerCtrl.bo_alive && style == trigger.behurt)
		{		
			Debug.Log("Score :" + 10 * ++i);
			DateCtrl.Score += 10;
			GameEventManager.TriggerBoss_behurt();
		}		
	}

	void OnTriggerEnter (Collider other) 
	{
		if(other.tag == "Player")
		{
			if(style == trigger.attack1 && PlayerCtrl.bo_alive)
			{
				bo_attack1 = true;
				GameEventManager.TriggerBoss_attack1();
			}
			if(style == trigger.attack2 && PlayerCtrl.bo_alive)
			{
				bo_attack2 = true;
				GameEventManager.TriggerBoss_attack2();
			}
		}
	}

	void OnTriggerExit (Collider other) 
	{		
		if(other.tag == "Player")
		{	
			if(style == trigger.attack1)
			{
				bo_attack1 = false;
			}
			if(style == trigger.attack2)
			{
				bo_attack2 = false;
			}
		}
	}

}
