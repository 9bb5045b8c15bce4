/*
 * Keeps the exit door transparent and without a collider until the static bo_open is raised. The
 * door then fades in, plays its open effect and enables its collider. bo_enter fades this object
 * to black; each flag acts once and is cleared in Update.
 */
using UnityEngine;

public class ChallengeDoor : MonoBehaviour {

	public static bool bo_open;
	public static bool bo_enter;

	public ParticleSystem open;
	
	public GameObject Door;
		
	void Awake(){
		iTween.Init(Door);
	}
	
	void Date_Initial(){
		
		bo_open = false;
		bo_enter = false;
		
		Door.renderer.material.color = new Color(1,1,1,0);
		Door.collider.enabled = false;
		
	}
	
	void OnEnable(){
		
		Date_Initial();
		
	}
	
	void OnDisable(){
		iTween.Stop(Door);
		open.Stop();
	}
		
	void Update () {
	
		if(bo_open){
			bo_open = false;
			iTween.FadeTo(Door,1,1);
			open.Play();
			Door.collider.enabled = true;
		}
		
		if(bo_enter){
			bo_enter = false;
			iTween.ColorTo(gameObject,new Color(0,0,0,1),2.5f);	
		}
	}
}
