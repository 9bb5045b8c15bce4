/*
 * Title scene control. Enabling marks the scene and plays the wind sound, and MCollision plays the
 * collision sound.
 */
using UnityEngine;

public class TitleCtrl : MonoBehaviour {
	public GameObject touchstart;
	public GameObject title;
	public GameObject LandM;
	public AudioClip M_wind;
	public AudioClip M_collision;
	
	void Date_Initial () {
		SceneCtrl.CurrentScene = SceneCtrl.SceneName.Title;
	}
	void OnEnable () {	
		//Initialize scene
		Date_Initial();
		EffectMusicController.Instance.Play(M_wind);
	}
	
	// Update is called once per frame
	void Update () {

		// Once the Title clip stops, Title_move plays every frame and a left mouse press switches
		// to Home.
		if( !animation.IsPlaying("Title") ){
			animation.Play("Title_move");
			
			if(Input.GetMouseButtonDown(0))
			{
				SceneCtrl.Instance.ChangeTo(SceneCtrl.SceneName.Home);
			}
			
		}
	}
	
	void MCollision()
	{
		EffectMusicController.Instance.Play(M_collision);
	}
}
