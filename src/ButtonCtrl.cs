/*
 * Handles the game's UI buttons and the gameplay input that rides on them: a sound toggle saved in
 * PlayerPrefs, level choice and start, restart, pause, shop, control style, chapter purchase and
 * skill use. It subscribes to GameEventManager events in OnEnable and removes them in OnDisable.
 * It also fires many of those events itself, so the shop and prop screens hide the player and icon
 * colliders through this class's own handlers. Level state flows through fields: Main_Challenge_LV
 * stores currentItem and currentLV, and GameLVStart then builds the analytics key mLevel from
 * them. Success_Next sets mNext, so the next start builds the key from ChallengeCtrl.ChallengeLv
 * instead.
 */
using UnityEngine;
using Umeng;

public class ButtonCtrl : MonoBehaviour {

	public tk2dSprite music;
	/// <summary>
	/// Sound state, stored under the "Music" key: 1 means on and -1 means off; MusicOnOff flips the
	/// sign.
	/// </summary>
	int musicID;
	public GameObject Bt_Pause;
	public GameObject Player;
	public GameObject BG_Hard;
	public GameObject CtrlStyleChoose;
	public GameObject CtrlStyleChoose1;
	/// <summary>
	/// Set while the stay skill is running; Update keeps renewing stay from power while it holds,
	/// and a fly press or the skill button's release clears it.
	/// </summary>
	public static bool bo_SkillStay = false;
	public static bool bo_hard;
	public AudioClip BtOnclick;
	public AudioClip M_Skill_stay;
	
	public Transform IconTipsTrans;
	public Transform ToolTipTrans;
	
	public static string mLevel;
	bool mRestart;
	bool mNext;
	int currentLV;
	tk2dUIItem currentItem;
	/// <summary>
	/// Index of the pending purchase, -1 when none; HandleChapterPayCallBack ignores callbacks
	/// while it is -1.
	/// </summary>
	int mPayIndex = -1;
	
	public GameObject PlayerFly;
	public GameObject PlayerSkill;
	
	void Awake () 
	{
		Application.targetFrameRate = 60;
		// On first launch the sound defaults to on and is saved, so later launches read the stored
		// value.
		if(!PlayerPrefs.HasKey("Music"))
		{
			musicID = 1;
			PlayerPrefs.SetInt("Music",(int)musicID);
		}
		else{
            musicID = PlayerPrefs.GetInt("Music");
		}
		
		// Only 1 shows the "on" sprite; any other stored value shows the "off" sprite.
		if(musicID == 1)
		{
		    music.SetSprite("set_btn_sound1");
		}
		else
		{
			music.SetSprite("set_btn_sound2");
		}
	}
	
	void OnEnable()
	{
		GameEventManager.GameOver += GameOver;
		GameEventManager.GameSuccess += GameSuccess;
		GameEventManager.ClearAll += ClearAll;
		
		GameEventManager.CheckIcon += CheckGameIcon;
		GameEventManager.CheckPlayer += CheckPlayer;
		GameEventManager.CheckPlayerAll += CheckPlayerAll;
	}
	
	void OnDisable()
	{
		GameEventManager.GameOver -= GameOver;
		GameEventManager.GameSuccess -= GameSuccess;
		GameEventManager.ClearAll -= ClearAll;
		
		GameEventManager.CheckIcon -= CheckGameIcon;
		GameEventManager.CheckPlayer -= CheckPlayer;
		GameEventManager.CheckPlayerAll -= CheckPlayerAll;
	}
	
	void CheckPlayerAll(int value)
	{
		Debug.Log("CheckPlayerAll--");
		// 0 turns off the colliders of both play buttons so they ignore taps; any other value
		// turns them back on.
		if(value == 0)
		{
			Debug.Log("CheckPlayerAll  0");
			PlayerFly.collider.enabled = false;
			PlayerSkill.collider.enabled = false;
		}
		else{
			Debug.Log("CheckPlayerAll  1");
			PlayerFly.collider.enabled = true;
			PlayerSkill.collider.enabled = true;
		}
	}
	
	public void TriggerPlayerAll(float time)
	{
		// Invoke calls StartPlayerAll by name after time seconds, so renaming that method breaks
		// the delay.
		Invoke("StartPlayerAll",time);
	}
	
	void StartPlayerAll()
	{
		GameEventManager.TriggerCheckPlayerAll(1);
		this.ShowIconTips();
	}
	
	void CheckGameIcon(float value)
	{
		Debug.Log("000");
		// Collects every BoxCollider under the icon tips, including nested ones, then turns them
		// all off for 0 or all on for any other value.
		BoxCollider[] bcs = IconTipsTrans.GetComponentsInChildren<BoxCollider>();
		if(value == 0)
		{
			Debug.Log("001");
			for(int i=0;i<bcs.Length;i++)
			{
				bcs[i].enabled = false;
			}
		}
		else{
			Debug.Log("010");
			for(int i=0;i<bcs.Length;i++)
			{
				bcs[i].enabled = true;
			}
	 	}
	}

	void ShowUmengShare()
	{
		LORVOTEC.Instance.UmengShare ();
	}
	
	void GameOver()
	{
		// Game over and success lock the pause button; ClearAll unlocks it for the next round.
		Bt_Pause.collider.enabled = false;
	}
	
	void GameSuccess()
	{
		Bt_Pause.collider.enabled = false;
	}
	
	void ClearAll()
	{
		Bt_Pause.collider.enabled = true;
	}
	
	void Update()
	{
		
		
		if(PlayerCtrl.bo_alive)
		{
			if(bo_SkillStay)
			{
				// Chains the stay skill: when the current stay time has run out and at least one
				// power is left, one power is spent and stay is triggered again, so stay lasts as
				// long as power does. Example: with power_left 2, stay renews twice more and then
				// ends.
				if(PlayerCtrl.S_staytime <= 0 && Power.power_left >= 1)
				{
					Power.power_left--;
					GameEventManager.TriggerSkill_stay();				
				}
				
				// The stay sound plays only while stay time remains; otherwise effect sound is
				// stopped.
				if(PlayerCtrl.S_staytime > 0)
				{
					EffectMusicController.Instance.Play(M_Skill_stay);
				}
				
				else{
					EffectMusicController.Instance.Stop();
				}
				
			}	
		}
		
		
			
	}
	
	void Bt_Down()
	{
		EffectMusicController.Instance.Play(BtOnclick);
	}
	
	void RestartOnClick()
	{
		// Restart can come from a paused state, so time is resumed first.
		if(Time.timeScale == 0)
		{
			Time.timeScale = 1;
		}
		SystemModel.Instance.HideCover();
		// Reloads the current scene; the delegate given to ChangeTo shows the icon tips again.
		SceneCtrl.Instance.ChangeTo(SceneCtrl.CurrentScene,delegate(){
			ShowIconTips();
		});
		
		// Camera follow and player life are cleared, so the reloaded level waits for the first
		// tap.
		CameraCtrl.bo_move = false;
		PlayerCtrl.bo_alive = false;
		SpiderCtrl.bo_playanim = false;
		
		UmengController.StartLevel(mLevel);

	}
	
	void RestartLV()
	{
		SceneCtrl.Instance.CloseScene(SceneCtrl.SceneName.StartLvTip);
		mRestart = false;
		SystemModel.Instance.HideCover();
		// Restores the remembered level number before reloading, since paths back to the menu
		// reset ChallengeLv to 0.
		ChallengeCtrl.ChallengeLv = currentLV;
		SceneCtrl.Instance.ChangeTo(SceneCtrl.CurrentScene,null);

		CameraCtrl.bo_move = false;
		PlayerCtrl.bo_alive = false;
		SpiderCtrl.bo_playanim = false;

        UmengController.StartLevel(mLevel);
		
		// The icon tips appear 0.8 seconds later, called by name through Invoke.
		Invoke("ShowIconTips",0.8f);
	}
	
	void MusicOnOff()
	{
		// 1 becomes -1 and -1 becomes 1.
		musicID = musicID * -1;
		PlayerPrefs.SetInt("Music",(int)musicID);
		PlayerPrefsController.Instance.ChangeBgMusicState ();
		PlayerPrefsController.Instance.ChangeSoundEffectState ();

		if(musicID == 1)
		{
			music.SetSprite("set_btn_sound1");
		}
		if(musicID == -1)
		{
			music.SetSprite("set_btn_sound2");
		}
	}
		
	void ChallengeOnClick()
	{
		ChallengeCtrl.ChallengeLv = 0;
		SceneCtrl.Instance.ChangeTo(SceneCtrl.SceneName.Main_Challenge,null);
	}
	
	void ThistleOnClick()
	{
		ButtonCtrl.mLevel = "thistle";
		UmengController.StartLevel (mLevel);
		SceneCtrl.Instance.ChangeTo(SceneCtrl.SceneName.Main_Thistle,null);
	}
	
	void SpiderOnClick()
	{
		SpiderCtrl.bo_playanim = true;
		ButtonCtrl.mLevel = "spider";
		UmengController.StartLevel (mLevel);
		SceneCtrl.Instance.ChangeTo(SceneCtrl.SceneName.Main_Spider,null);
	}
	
	void HomeOnClick()
	{
		SceneCtrl.Instance.ChangeTo(SceneCtrl.SceneName.Home,null);
	}
	
	void Mian_Click()
	{
		ChallengeCtrl.ChallengeLv = 0;
		SceneCtrl.Instance.ChangeTo(SceneCtrl.SceneName.Main_Challenge,null);
	}
	
	void Main_Challenge_LV(tk2dUIItem LV)
	{
		currentItem = LV;
		mRestart = false;
		// The level number is the button's name with its first two characters removed, parsed as
		// an int, plus 24 per stage. For example, a name "xx5" on stage 1 gives 5 + 24 = 29. A
		// name whose remainder isn't digits makes int.Parse throw.
		ChallengeCtrl.ChallengeLv = int.Parse(currentItem.name.Remove(0,2)) + ChallengeChoose.StageN * 24;
		currentLV = ChallengeCtrl.ChallengeLv;
		SceneCtrl.Instance.OpenScene(SceneCtrl.SceneName.StartLvTip);
	}
	
	void GameLVStart()
	{
		// mRestart routes this start button to RestartLV instead of a fresh start.
		if(!mRestart)
		{
			SceneCtrl.Instance.CloseScene(SceneCtrl.SceneName.StartLvTip);
			
			// Resets the death counter on the End scene's EndCtrl before the level begins.
			SceneCtrl.Instance.gameObjs[(int)SceneCtrl.SceneName.End].GetComponent<EndCtrl>().DeadCount = 0;
			
			// The key is "H" or "N" for hard or normal, then the stage, then the level within the
			// stage. After a level-button choice, the number comes from the button name. After
			// Success_Next it is derived instead: ChallengeLv 30 on stage 1 gives 30 - 24 = 6, so
			// the key is "N1_6".
			if(!mNext)
			{ 
				if(bo_hard == true)
				{
					mLevel = "H"+ChallengeChoose.StageN.ToString() + "_" + currentItem.name.Remove(0,2);
				}
				else{
					mLevel = "N"+ChallengeChoose.StageN.ToString() + "_" + currentItem.name.Remove(0,2);
				}
			}
			
			else{
				if(bo_hard == true)
				{
					mLevel = "H"+ChallengeChoose.StageN.ToString() + "_" + (ChallengeCtrl.ChallengeLv - 24*ChallengeChoose.StageN).ToString();
				}
				else{
					mLevel = "N"+ChallengeChoose.StageN.ToString() + "_" + (ChallengeCtrl.ChallengeLv - 24*ChallengeChoose.StageN).ToString();
				}
			}
			
			SceneCtrl.Instance.ChangeTo(SceneCtrl.SceneName.Main_Challenge,delegate(){
					ShowIconTips();
				});		
			UmengController.StartLevel(mLevel);
		}
		else{
			this.RestartLV();
		}
	}
	
	void ShowIconTips()
	{
		// Paths back to the level menu set ChallengeLv to 0, so the tips stay hidden there.
		if(ChallengeCtrl.ChallengeLv != 0)
		{
			IconTipsTrans.gameObject.SetActive(true);
		}
	}
	
	void Main_Normal()
	{
		// Acts only on an actual change of mode: it clears hard mode, refreshes rewards and level
		// buttons, and fades the hard background out over 0.5 seconds.
		if(bo_hard == true)
		{
			bo_hard = false;
			GameEventManager.TriggerCheckReward();
			iTween.FadeTo(BG_Hard,0,0.5f);
			GameEventManager.TriggerCheckLvBt();
		}
	}
	
	void Main_Hard(tk2dUIItem bt)
	{
		// Hard mode opens only if the key "UnLock_Hard" plus the stage number exists; the key's
		// value is not checked.
		if(PlayerPrefs.HasKey("UnLock_Hard"+ ChallengeChoose.StageN.ToString()))
		{
			if(bo_hard == false)
			{
				bo_hard = true;		
				GameEventManager.TriggerCheckReward();
				iTween.FadeTo(BG_Hard,1,0.5f);
				GameEventManager.TriggerCheckLvBt();
			}
			
		}	
	}
	
	void CheckPlayer(int value)
	{
		// 0 hides the player and any other value shows it; the activeSelf checks skip the call
		// when the player is already in that state.
		if(value == 0)
		{
			if(Player.activeSelf)
			{
				Player.SetActive(false);
			}
		}
		else{
			if(!Player.activeSelf)
			{
				Player.SetActive(true);
			}
		}
	}
	
	void Shop_Open()
	{	
		// Turns off the icon colliders and hides the player through the events this class handles,
		// then opens the shop; Shop_Close reverses both.
		GameEventManager.TriggerCheckIcon(0);
		GameEventManager.TriggerCheckPlayer(0);
		SceneCtrl.Instance.OpenScene(SceneCtrl.SceneName.Shop);
		
		
	}
	
	void Shop_Close()
	{		
		GameEventManager.TriggerCheckDate();

		GameEventManager.TriggerCheckIcon(1);
		GameEventManager.TriggerCheckPlayer(1);
		SceneCtrl.Instance.CloseScene(SceneCtrl.SceneName.Shop);
	}
	
	void BossReward()
	{
		 SceneCtrl.Instance.OpenScene(SceneCtrl.SceneName.BossReward);		
	}
	
	void Prop_Open()
	{
		// Does the same as Shop_Open and also shows the SystemModel cover.
		SystemModel.Instance.ShowCover ();
		
		GameEventManager.TriggerCheckPlayer(0);
		GameEventManager.TriggerCheckIcon(0);
		SceneCtrl.Instance.OpenScene(SceneCtrl.SceneName.Prop);
	}
	
	void Success_Back()
	{
		ChallengeCtrl.ChallengeLv = 0;
		SceneCtrl.Instance.ChangeTo(SceneCtrl.SceneName.Main_Challenge,null);
		
		if(IconTipsTrans.gameObject.activeSelf)
		{
			IconTipsTrans.gameObject.SetActive(false);
		}
	}
	
	void Success_Next()
	{
		mNext = true;
		ChallengeCtrl.ChallengeLv = 0;
		SceneCtrl.Instance.ChangeTo(SceneCtrl.SceneName.Main_Challenge,delegate()
		{
			// The test uses currentLV before the increment. At 29, 29 % 24 = 5, so currentLV
			// becomes 30 and is set as the next level. At 48, 48 % 24 = 0, so currentLV becomes 49
			// but ChallengeLv stays 0 and no next level is set.
			if(currentLV++%24 != 0)
			{
				ChallengeCtrl.ChallengeLv = currentLV;
			}
			
			
			// Page index by integer division, 12 levels per page: level 30 on stage 1 gives (30 -
			// 24 - 1) / 12 = 0, and level 37 gives 1.
			GameEventManager.TriggerPageMove((ChallengeCtrl.ChallengeLv-24*ChallengeChoose.StageN-1)/12);
			
			// Clears all four End_Prop flags so none of them carries into the next level.
			End_Prop.bo_slower = false;
			End_Prop.bo_relive = false;
			End_Prop.bo_shield = false;
			End_Prop.bo_smaller = false;
			
			SceneCtrl.Instance.OpenScene(SceneCtrl.SceneName.StartLvTip);
		});
		
	}
	
	void ShowToolTip()
	{
		ToolTipTrans.gameObject.SetActive(true);
	}
	
	void Set_GameStyle(tk2dUIItem style)
	{
		// The style number is the button name with its first nine characters removed. Style 1
		// moves the selector marker to x -2.9; any other style moves it to 1.25.
		SetCtrl.CtrlStyle = int.Parse(style.name.Remove(0,9));
		
		if(SetCtrl.CtrlStyle == 1)
		{
		    CSTransform.SetLocalPositionX(CtrlStyleChoose.transform,-2.9f);
		}
		else{
			CSTransform.SetLocalPositionX(CtrlStyleChoose.transform,1.25f);
		}
		
	}
	
	void Set_GameStyle1(tk2dUIItem style)
	{
		
	}
	
	void Set_GameClose()
	{
		// Leaving the settings screen resumes time.
		Time.timeScale = 1;
		SceneCtrl.Instance.CloseScene(SceneCtrl.SceneName.SetGame);
	}
	
	void PauseOnClick()
	{
		SceneCtrl.Instance.OpenScene(SceneCtrl.SceneName.Pause);

	}
	
	void Pause_Play()
	{
		Pause_Common.bo_PlayClick = true;
	}
	
	void Pause_Back()
	{
		Time.timeScale = 1;
		
		// Stops the camera and player and zeroes the player's rigidbody motion before returning to
		// the level menu, then reports the level as failed under mLevel.
		CameraCtrl.bo_move = false;
		PlayerCtrl.bo_alive = false;
		Player.rigidbody.velocity = Vector3.zero;
		Player.rigidbody.angularVelocity = Vector3.zero;
		
				
		ChallengeCtrl.ChallengeLv = 0;
		SceneCtrl.Instance.ChangeTo(SceneCtrl.SceneName.Main_Challenge,null);
		UmengController.FailLevel (mLevel);

		if(IconTipsTrans.gameObject.activeSelf)
		{
			IconTipsTrans.gameObject.SetActive(false);
		}
	}
	
	void BuyStage()
	{
		// With payment enabled, purchase index 7 is started and remembered for the callback;
		// otherwise the chapter unlocks at once.
		if(LORVOTEC.Instance.mHasPay)
		{
			mPayIndex = 7;
			LORVOTEC.Purchase(mPayIndex);
		}else{
			PlayerPrefs.SetInt("Challenge_LV1",1);		
			GameEventManager.TriggerCheckLvBt();
		}
	}

	/// <summary>
	/// Called with the code of a finished purchase. It unlocks the chapter only if the code matches
	/// the one for the remembered index, then refreshes the level buttons and reports the payment.
	/// </summary>
	public void HandleChapterPayCallBack(string paycode)
	{
		if(mPayIndex == -1)
		{
			return;
		}
		
		if(LORVOTEC.Instance.GetPayCodeWithIndex(mPayIndex) == paycode)
		{
			PlayerPrefs.SetInt("Challenge_LV1",1);		
			GameEventManager.TriggerCheckLvBt();
			UmengController.Pay(6,GA.PaySource.Source10,"Chapter_UnLock",1,6);

		}
	}
	
	void FlyOnclick()
	{
		// Control style 1 uses this button to fly and the other button to use a skill; style 2
		// swaps them, as SkillOnClick mirrors.
		if(SetCtrl.CtrlStyle == 1)
		{
			// Flying cancels a running stay by clearing its flag and zeroing its time.
			if(PlayerCtrl.S_staytime > 0)
			{
				bo_SkillStay = false;
				PlayerCtrl.S_staytime = 0;
				
			}
			
			if(PlayerCtrl.bo_alive)
			{
				GameEventManager.TriggerFly();	
			}
			
			else{				
				// Before the player is alive, the first fly tap also starts the game.
				GameEventManager.TriggerFly();	
				GameEventManager.TriggerGameStart();
			}
		}
		
		if(SetCtrl.CtrlStyle == 2)
		{
			if(PlayerCtrl.bo_alive)
			{
				TriggerPropSkill();
			}
		}

	}
	
	void SkillOnClick()
	{
		if(SetCtrl.CtrlStyle == 1)
		{
			if(PlayerCtrl.bo_alive)
			{
				TriggerPropSkill();			
			}
			
		}
		
		if(SetCtrl.CtrlStyle == 2)
		{
			if(PlayerCtrl.S_staytime > 0)
			{
				bo_SkillStay = false;
				PlayerCtrl.S_staytime = 0;
				
			}
			
			if(PlayerCtrl.bo_alive)
			{
				GameEventManager.TriggerFly();	
			}
			
			else{
				GameEventManager.TriggerFly();	
				GameEventManager.TriggerGameStart();
			}
		}

	}
	
	void TriggerSkill()
	{
		// Picks the skill by SkillDate.SkillID, each costing one power: 0 is turn, 1 is stay, 2 is
		// crash. Other IDs, or no power left, do nothing.
		switch(SkillDate.SkillID)
		{
		case 0:if(Power.power_left >= 1)
		       {
				      Power.power_left--;
				      ThistleCtrl.P_direction = PlayerCtrl.P_direction;
				      GameEventManager.TriggerSkill_turn();
		       }					
			break;
		case 1:if(Power.power_left >= 1)
		       {
				      bo_SkillStay = true;
				      Power.power_left--;
				      GameEventManager.TriggerSkill_stay();
		       }
			break;
		case 2:if(Power.power_left >= 1)
		       {
				      Power.power_left--;
				      GameEventManager.TriggerSkill_crash();
		       }
			break;
		}
	}
	
	void TriggerPropSkill()
	{
		// Prop_Skill.skill holds a picked-up skill. At 0 there is none, so the power-paid skill
		// from TriggerSkill is used; 1 turn, 2 stay and 3 crash fire once for free and reset skill
		// to 0.
		switch(Prop_Skill.skill)
		{
		case 0:TriggerSkill();
		    break;
		case 1:Prop_Skill.skill = 0;
		       ThistleCtrl.P_direction = PlayerCtrl.P_direction;
		       GameEventManager.TriggerSkill_turn();
		    break;
		case 2:bo_SkillStay = true;
			   Prop_Skill.skill = 0;
		       GameEventManager.TriggerSkill_stay();
		    break;
		case 3:Prop_Skill.skill = 0;
		       GameEventManager.TriggerSkill_crash();
		    break;
		}
	}
	
	void Fly_Up()
	{
		// In style 2 this button uses skills, so releasing it ends a running stay; Skill_Up does
		// the same for style 1.
		if(PlayerCtrl.bo_alive && SetCtrl.CtrlStyle == 2)
		{
			if(PlayerCtrl.S_staytime > 0)
			{
				bo_SkillStay = false;
			    PlayerCtrl.S_staytime = 0;
			}
						
		}
	}
	
	void Skill_Up()
	{
		if(PlayerCtrl.bo_alive && SetCtrl.CtrlStyle == 1 )
		{
			if(PlayerCtrl.S_staytime > 0)
			{
				bo_SkillStay = false;
			    PlayerCtrl.S_staytime = 0;
			}
		}
	}
}
