/*
 * Manages a recharging power meter drawn by two particle systems that orbit this object.
 * Date_Initial sets the starting level and recharge time, depending on whether a "power" key is
 * saved. Update adds one level each time the timer runs out, up to power_max, while the player is
 * alive outside the Teach scene. It then maps the level to particle sizes and rotates both
 * systems. The GameOver event empties the meter.
 */
using UnityEngine;

public class Power : MonoBehaviour
{

	public ParticleSystem power1;
	public ParticleSystem power2;
	
	/// <summary>
	/// Shared statics; power_max is not set in this class.
	/// </summary>
	public static int power_left;
	public static int power_initial;
	public static int power_max;
	public static float recover_speed;
	
	float recover;
	
	void Date_Initial () {
		
		
		// With the key saved the meter starts at 2 and recharges every 3 s. Without it, it starts
		// at 0 and recharges every 8 s.
		if(PlayerPrefs.HasKey("power")){
			power_initial = 2;
			recover_speed = 3.0f;
		}
		else{
			power_initial = 0;
			recover_speed = 8.0f;
		}
		
		recover = recover_speed;
		
		power_left = power_initial;
		
		power1.transform.localPosition = new Vector3(0, 0.6f, -0.1f);
		// The two systems start 0.6 above and below the centre, so they stay opposite each other
		// while orbiting.
		power2.transform.localPosition = new Vector3(0, -0.6f, -0.1f);
	}
	
	
	void OnEnable(){
		GameEventManager.GameOver += GameOver;
		
		Date_Initial();
	}
	
	void OnDisable(){
		GameEventManager.GameOver -= GameOver;
	}
	
	void GameOver(){
		power_left = 0;
	}
	
	void Update(){
		if(PlayerCtrl.bo_alive&&SceneCtrl.CurrentScene!=SceneCtrl.SceneName.Teach){
			if(power_left<power_max){
				// The timer goes to zero or below before the frame that adds a level. With
				// recover_speed 3 a level arrives about every 3 s.
				if(recover>0){
					recover -= Time.deltaTime;
				}
				else{
					power_left ++;
					recover = recover_speed;
				}
			}
		}
		
		
		// Levels 1–3 grow power1 to sizes 0.2/0.3/0.4. Levels 4–6 keep power1 at 0.4 and grow
		// power2 the same way. A level outside 0..6 leaves the renderers as last set.
		switch(power_left){
			case(0):
				power1.renderer.enabled = false;
				power2.renderer.enabled = false;
				break;
			case(1):
				power1.startSize = 0.2f;
				power1.renderer.enabled = true;
				power2.renderer.enabled = false;
				break;
			case(2):
				power1.startSize = 0.3f;
				power1.renderer.enabled = true;
				power2.renderer.enabled = false;
				break;
			case(3):
				power1.startSize = 0.4f;
				power1.renderer.enabled = true;
				power2.renderer.enabled = false;
				break;
			case(4):
				power1.startSize = 0.4f;
				power1.renderer.enabled = true;
				power2.startSize = 0.2f;
				power2.renderer.enabled = true;
				break;
			case(5):
				power1.startSize = 0.4f;
				power1.renderer.enabled = true;
				power2.startSize = 0.3f;
				power2.renderer.enabled = true;
				break;
			case(6):
				power1.startSize = 0.4f;
				power1.renderer.enabled = true;
				power2.startSize = 0.4f;
				power2.renderer.enabled = true;
				break;
		}
		
		// Each frame both systems turn 5 degrees about this object's position, signed by the
		// player's direction.
		power1.gameObject.transform.RotateAround(transform.position, Vector3.forward, -5 *PlayerCtrl.P_direction);
		power2.gameObject.transform.RotateAround(transform.position, Vector3.forward, -5 *PlayerCtrl.P_direction);
		
		
	}
}
