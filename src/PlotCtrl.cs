/*
 * Plays a four-page story intro with its music and marks Plot as the current scene; each NextClick
 * plays the next page, and the fourth click changes to Teach.
 */
using UnityEngine;

public class PlotCtrl : MonoBehaviour {
	int Next_n;
	
	//音效素材
	public AudioClip    M_plot;

	void OnEnable () {
		Next_n = 0;
		
		animation.Play("Plot1");
		BackgroundMusicController.Instance.Play(M_plot,1f);
		
		SceneCtrl.CurrentScene = SceneCtrl.SceneName.Plot;
	}
	
	void Update () {
		
	}
	
	void NextClick () {
		switch (Next_n) {
			case 0:
				animation.Play("Plot2");
				break;
				
			case 1:
				animation.Play("Plot3");
				break;
				
			case 2:
				animation.Play("Plot4");
				break;
				
			case 3:
				SceneCtrl.Instance.ChangeTo(SceneCtrl.SceneName.Teach);
				break;
		}
		
		// The counter keeps rising past 3, so any later clicks match no case and do nothing.
		Next_n++;
	}
}
