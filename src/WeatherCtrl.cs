/*
 * Runs random weather as one particle system plus matching music, timed by static fields that
 * persist across enables. Enabling starts new weather when the timer is out; otherwise it resumes
 * the current style's music. Update counts down only in the two main scenes. At zero it restarts
 * the timer at 60 to 120 seconds and runs ChangeWeather.
 */
using UnityEngine;
using System.Collections;

public class WeatherCtrl : MonoBehaviour {
	
	public ParticleSystem[] Weather;
	public static int Weather_Style = 0;
	public static float Weather_time = 0;
	public AudioClip BGM_SunShine;
	public AudioClip BGM_Rain;
	public AudioClip BGM_Null;
	public AudioClip BGM_Snow;
	public AudioClip BGM_Wind;
	public AudioClip BGM_Fogging;
	void OnEnable () {
		if( Weather_time<=0){
			Weather_Change();
		}else{
			WeatherBGM();
		}
	}
	
	void OnDisable () {
		CancelInvoke("WeatherBGM");
		StopCoroutine("ChangeWeather");
	}
	
	// Update is called once per frame
	void Update () {
		if(SceneCtrl.CurrentScene == SceneCtrl.SceneName.Main_Challenge || SceneCtrl.CurrentScene == SceneCtrl.SceneName.Main_Thistle){
			if(Weather_time>0){
				Weather_time-=Time.deltaTime;
			}else{
				Weather_time = Random.Range(60f,120f);
				StartCoroutine("ChangeWeather");
			}
		}
	}
	
	void Weather_Change () {
		Weather_time = Random.Range(60f,120f);
		// Integer Range excludes 8, so styles run 0 to 7 and Weather needs at least eight entries.
		Weather_Style = Random.Range(0,8);	//随机产生天气
		Weather[Weather_Style].Play();
		Invoke("WeatherBGM",0.5f);
	}
	
	
	void WeatherBGM()
	{
		// Styles 0 and 4 both play BGM_Null, and 6 and 7 both play BGM_Wind.
		switch( Weather_Style ){
			case 0:
				BackgroundMusicController.Instance.Play(BGM_Null,1);
				break;
			case 1:
				BackgroundMusicController.Instance.Play(BGM_SunShine);
				break;
			case 2:
				BackgroundMusicController.Instance.Play(BGM_Rain,0.8f);
				break;
			case 3:
				BackgroundMusicController.Instance.Play(BGM_Snow);
				break;
			case 4:
				BackgroundMusicController.Instance.Play(BGM_Null,1);
				break;
			case 5:
				BackgroundMusicController.Instance.Play(BGM_Fogging,0.8f);
				break;
			case 6:
				BackgroundMusicController.Instance.Play(BGM_Wind,0.8f);
				break;
			case 7:
				BackgroundMusicController.Instance.Play(BGM_Wind,0.8f);
				break;
		}
	}
	
	IEnumerator ChangeWeather()
	{
		// Stops the old effect, waits 2 seconds, then stops the music and waits 1 more before the
		// new style starts, about 3 seconds in all.
		Weather[Weather_Style].Stop();
		yield return new WaitForSeconds(2f);
		Weather_Style = Random.Range(0,8);;
		BackgroundMusicController.Instance.Stop();
		yield return new WaitForSeconds(1f);
		Weather[Weather_Style].Play();
		WeatherBGM();
	}
}
