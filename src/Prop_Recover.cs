/*
 * Power pickup: on contact with the live player it adds one power, capped at Power.power_max, and
 * hides itself; the Relive event shows it again.
 */
using UnityEngine;

public class Prop_Recover : MonoBehaviour {
	
	void OnEnable()
	{
		GameEventManager.Relive += Relive;

	}
	
	void OnDisable()
	{
		iTween.Stop(gameObject);
		GameEventManager.Relive -= Relive;
	}
	
	void Relive()
	{
		renderer.enabled = true;
		collider.enabled = true;
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player" && PlayerCtrl.bo_alive)
		{
			// Example: power_left 3 with power_max 3 stays at 3.
			if(Power.power_left + 1 > Power.power_max)
			{
				Power.power_left = Power.power_max;
			}		
			else{
				Power.power_left++;
			}
			
			renderer.enabled = false;
			collider.enabled = false;
		}
	}
}
