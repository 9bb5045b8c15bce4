/*
 * Spawns copies of Enemy at a random offset of up to ±Range_X and ±Range_Y around this object.
 * Normal mode spawns one each AppearCD seconds; burst mode waits AppearCD, then spawns for
 * burststime seconds before both timers reset.
 */
using UnityEngine;

public class Enemy5_Appear : MonoBehaviour {
	
	public GameObject Enemy;
	public float Range_X;
	public float Range_Y;
	public float AppearCD;
	
	public bool bursts;
	public float burststime;
	
	private float cd;
	private float burstcd;
	
	private Vector3 rangeP;
	
	void Awake(){
		rangeP = new Vector3 (0, 0, 0);
	}
	
	void OnEnable(){
		cd = AppearCD;
		burstcd = burststime;
	}
	
	void Update () {
		if(bursts){
			if (cd > 0) {
				cd -= Time.deltaTime;
			}else if(burstcd > 0){
				burstcd -= Time.deltaTime;
				rangeP.x = Random.Range (-Range_X, Range_X);
				rangeP.y = Random.Range (-Range_Y, Range_Y); 
				Instantiate (Enemy, transform.position + rangeP, Quaternion.identity); 
			}else{
				cd = AppearCD;
				burstcd = burststime;
			} 
		}else{
			if (cd > 0) {
				cd -= Time.deltaTime;
			} else {
				cd = AppearCD;
				rangeP.x = Random.Range (-Range_X, Range_X);
				rangeP.y = Random.Range (-Range_Y, Range_Y); 
				Instantiate (Enemy, transform.position + rangeP, Quaternion.identity); 
			} 
		} 
	} 
}
