/*
 * Collectible star: a living player touching it adds one to the shared star_getnum, hides it and
 * plays its burst. Enabling it again makes it collectable.
 */
using UnityEngine;

public class Star : MonoBehaviour {

	public static int star_getnum;
	
	public ParticleSystem star_explode;
	
	void Awake(){
		iTween.Init(gameObject);	
	}

	void OnEnable(){
		collider.enabled = true;
		renderer.enabled = true;
	}

	void Update () {
	
	}
	
	void OnTriggerEnter (Collider other){
		
		if(other.tag == "Player" && PlayerCtrl.bo_alive){
			
			star_getnum ++;
		
			collider.enabled = false;
			renderer.enabled = false;
			
			star_explode.Play();
		
		}
		
	}
	
}
