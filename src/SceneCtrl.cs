/*
 * Central scene switcher. gameObjs holds one root object per SceneName, indexed by the enum's
 * value, and scenes are shown by toggling those objects. ChangeTo stores the target and callback
 * in shared state, then the ChangeScene coroutine fades a white cover in, clears gameplay objects,
 * closes every scene, opens the target, fades out and finally runs the callback. OpenScene also
 * picks music and weather and reparents PlayerCtrl for gameplay scenes. Update turns Escape into
 * exit, back or pause actions depending on which scenes are active. Other scripts reach it through
 * the static Instance.
 */
using UnityEngine;
using System.Collections;

/*场景切换控制*/
public class SceneCtrl : MonoBehaviour {
	/// <summary>
	/// Order matters: each value is the index of its root in gameObjs, so the array must list
	/// scenes in exactly this order (18 entries).
	/// </summary>
	public enum SceneName{Title,Main_Thistle,End,Main_Challenge,Success,Shop,Pause,Prop,BossReward,Teach,SetGame,Plot,Main_Spider,Prompt,Home,Set,Exit,StartLvTip}
	public GameObject PlayerCtrl;
	public GameObject Bt_Pause;//游戏中暂停按钮
	public GameObject WeatherM;

	public static SceneCtrl Instance;
	public static SceneCtrl.SceneName NextScene;//转换场景目的
	public static SceneCtrl.SceneName CurrentScene;//当前场景
	
	public GameObject Change;
	public GameObject[] gameObjs;
	
	public System.Action onComplete;
	
	public ButtonCtrl btnManager;
	
	public AudioClip BGM_Title;//标题头音乐
	public AudioClip BGM_Home;//Main_Challenge 第一关背景音乐
	
	public AudioClip M_Defeat;
	public AudioClip M_Success;

	public GameObject StartTip;
	
	void Awake () {
		// Instance is set here so other scripts can use it from their Start onward.
		iTween.Init(gameObject);//激活iTween0
		Instance = this;
		
		PlayerCtrl.SetActive(false);
	}
	
	void Start () {
		// With no "First" key stored in PlayerPrefs, the game opens on the story intro; otherwise
		// it opens on the title.
		if (!PlayerPrefs.HasKey("First")) {
			ChangeTo(SceneName.Plot);
		}else{
			ChangeTo(SceneName.Title);
		}
	}
	
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) {
            // Exit is offered only when Home is the sole active scene; the branch taken depends on
            // LORVOTEC.Instance.mPay.
            if (gameObjs[(int)SceneName.Home].activeSelf && isOnlyHome())
            {
                if (LORVOTEC.Instance.mPay == PayID.And)
                {
                    CmBillingAndroid.Instance.ExitWithUI();
                }
                else if (LORVOTEC.Instance.mPay == PayID.E)
                {
                    LORVOTEC.ExitGame();
                }
                else
                {
				    Instance.OpenScene(SceneName.Exit);
                }
            }
            if(gameObjs[(int)SceneName.Main_Challenge].activeSelf ){
				GameObject chooseLv = gameObjs[(int)SceneName.Main_Challenge].GetComponent<ChallengeCtrl>().ChooseLv;
				ChallengeChoose challenge = chooseLv.GetComponent<ChallengeChoose>();

                // Inside the challenge map: with the stage list showing and no level panel, Escape
                // goes Home; with the level panel showing, it runs BackClick. Neither runs while
                // the Change fade cover is active.
                if (chooseLv.activeSelf)
                {
                    if (challenge.StageM.activeSelf && !challenge.Lv.activeSelf)
                    {
						Debug.Log("1");
                        if (!Change.activeSelf)
                        {
							Instance.ChangeTo(SceneName.Home);
                        }
                    }
                    if (challenge.Lv.activeSelf && !challenge.StageM.activeSelf)
                    {
						Debug.Log("2");
                        if (!Change.activeSelf && !StartTip.activeSelf)
                        {
                            StartCoroutine(challenge.BackClick());
                            
                        }
                    }
                }
                else
                {
					// During challenge play, pause opens only if no End, Success or Prop panel is
					// up and no "C_die(Clone)" object exists in the scene.
					if(!gameObjs[(int)SceneName.End].activeSelf && !gameObjs[(int)SceneName.Success].activeSelf)
					{
						Debug.Log("3");
						if(!gameObjs[(int)SceneName.Prop].activeSelf 
						   && GameObject.Find("C_die(Clone)") == null)
						{
                            Instance.OpenScene(SceneName.Pause);
						}
					}
                }
            }
			if(gameObjs[(int)SceneName.Main_Thistle].activeSelf 
			   || gameObjs[(int)SceneName.Main_Spider].activeSelf){
				if(!gameObjs[(int)SceneName.End].activeSelf && !gameObjs[(int)SceneName.Success].activeSelf)
				{
					Debug.Log("3");
					Instance.OpenScene(SceneName.Pause);
				}
			}
		}
	}

    private bool isOnlyHome()
    {
        bool isOnly = true;
        // Checks indices 0 to 16, which is every scene up to Exit; StartLvTip (17) is not
        // included.
        for (int i = 0; i < 17; i++)
        {
            if (gameObjs[i].activeSelf && i != (int)SceneName.Home)
            {
                isOnly = false;
            }
        }
        return isOnly;
    }
	
	void CloseAll () {
		foreach (GameObject go in gameObjs) {
			go.SetActive(false);
		}
	}
	
	/*打开场景*/
	public void OpenScene (SceneName scenename) {
		gameObjs[(int)scenename].SetActive(true);
		// IfPause reads the static CurrentScene, which OpenScene does not change, so the pause
		// button follows whatever scene was last recorded there.
		IfPause ();
		
		if (scenename == SceneName.Title) {
			WeatherM.SetActive(false);
            BackgroundMusicController.Instance.Stop();
			// Title music starts 2 s after the scene opens; Invoke counts scaled time.
			Invoke("PlayBGM_Title",2);			
		}
		
		if (scenename == SceneName.Main_Thistle
			||scenename == SceneName.Main_Challenge
			||scenename == SceneName.Main_Spider) {
			// Challenge level 0 is the map screen: it gets Home music and no weather, while actual
			// levels and the other two gameplay scenes turn weather on.
			if(scenename == SceneName.Main_Challenge&& ChallengeCtrl.ChallengeLv == 0){
				BackgroundMusicController.Instance.Play(BGM_Home,1f);
				WeatherM.SetActive(false);
			}else{
				WeatherM.SetActive(true);
			}
			// PlayerCtrl is moved under the opened scene's root so it is shown or hidden together
			// with that scene.
			PlayerCtrl.transform.parent = gameObjs[(int)scenename].transform;
		}
		
		if(scenename == SceneName.Teach){
			BackgroundMusicController.Instance.Play(BGM_Home,1f);
            WeatherM.SetActive(false);
            PlayerCtrl.transform.parent = gameObjs[(int)scenename].transform;
		}
		
		if (scenename == SceneName.Home) {
			BackgroundMusicController.Instance.Play(BGM_Home,1f);
			WeatherM.SetActive(false);
		}
		
		if (scenename == SceneName.End) {
			EffectMusicController.Instance.Play(M_Defeat);
		}
		
		if (scenename == SceneName.Success) {
			EffectMusicController.Instance.Play(M_Success);
		}
		
	}

	public void CloseScene (SceneName scenename) {
		gameObjs[(int)scenename].SetActive(false);
	}
	
	/*场景转换*/
	public void ChangeTo (SceneName scenename , System.Action callback = null) {
		// A later call overwrites both the callback and NextScene before the earlier fade reaches
		// them.
		onComplete = callback;
		NextScene = scenename;
		// Going from the challenge map (BGM_Home playing) into a level stops that music. The next
		// check stops level music when returning to the map, where OpenScene starts BGM_Home.
		if(CurrentScene == SceneName.Main_Challenge 
			&& BackgroundMusicController.Instance.IsPlaying(BGM_Home) 
			&& NextScene == SceneName.Main_Challenge 
			&& ChallengeCtrl.ChallengeLv != 0){
			BackgroundMusicController.Instance.Stop();
		}
		if(CurrentScene == SceneName.Main_Challenge 
			&& !BackgroundMusicController.Instance.IsPlaying(BGM_Home) 
			&& NextScene == SceneName.Main_Challenge 
			&& ChallengeCtrl.ChallengeLv == 0){
			BackgroundMusicController.Instance.Stop();
		}
		EffectMusicController.Instance.Stop();
		// Started by name, so StopCoroutine("ChangeScene") could cancel it.
		StartCoroutine("ChangeScene");
	}
	
	/*是否隐藏暂停按钮*/
	void IfPause (){
		// The pause button shows in the spider and thistle scenes and in challenge levels above 0
		// while the button manager's tooltip is hidden.
		if(CurrentScene == SceneName.Main_Thistle 
			|| (CurrentScene == SceneName.Main_Challenge && ChallengeCtrl.ChallengeLv > 0 && !btnManager.ToolTipTrans.gameObject.activeSelf)
			|| CurrentScene == SceneName.Main_Spider)
		{
			Bt_Pause.SetActive(true);
		}else{
			Bt_Pause.SetActive(false);
		}
	}
	
	void PlayBGM_Title () {
		BackgroundMusicController.Instance.Play(BGM_Title);
	}
	
	void PlayBGM_End () {
		EffectMusicController.Instance.Play(M_Defeat);
    }
	/// <summary>
	/// WaitForSeconds uses scaled time, so the roughly 2.2 s sequence stalls while timeScale is 0.
	/// </summary>
	IEnumerator ChangeScene () {
		/*淡入*/
		Change.SetActive(true);
		iTween.FadeTo(Change,iTween.Hash(
			"alpha", 1 , 
			"time", 0.5f ,
			"easetype",iTween.EaseType.linear
		));//白屏淡入
		yield return new WaitForSeconds(0.6f);
		
		// Every scene is closed and the target opened while the cover is fully opaque, so the swap
		// is never seen.
		GameEventManager.TriggerClearAll();//清场游戏中所有游戏物体
		
		CloseAll();//1.关闭所有场景
		OpenScene(NextScene);//2.打开目标场景
		yield return new WaitForSeconds(0.6f);
		
		/*淡出*/
		iTween.FadeTo(Change,iTween.Hash(
			"alpha", 0 , 
			"time", 1 ,
			"easetype",iTween.EaseType.linear
		));//白屏淡出
		yield return new WaitForSeconds(1);
		
		// Stops any tween still on the cover before it is hidden, so the next fade starts clean.
		iTween.Stop(Change);
		
		Change.SetActive(false);

		// The callback runs only after the cover is gone.
		if (onComplete != null) {
			onComplete();
		}

	}

}
