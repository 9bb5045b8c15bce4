/*
 * Static event hub. Components subscribe in OnEnable and unsubscribe in OnDisable, and any code
 * can broadcast through the matching Trigger method. Each Trigger checks for subscribers and
 * invokes the multicast delegate with its argument, if any. Subscribers run in the order they were
 * added, and an exception in one stops the rest.
 */
using System;
using UnityEngine;

public static class GameEventManager {

	/// <summary>
	/// Every parameterless event shares this signature.
	/// </summary>
	public delegate void GameEvent ();
	
	/// <summary>
	/// CameraShake, CheckIcon, CheckFly, PageMove, CheckPlayer and CheckPlayerAll are plain public
	/// Action fields, not events. Outside code can invoke them directly or replace all their
	/// handlers by assigning with =.
	/// </summary>
	public static Action<float> CameraShake;
	
	public static event GameEvent GameStart;
	public static event GameEvent GameRestart;
	public static event GameEvent GameOver;
	public static event GameEvent GameSuccess;
	
	/// <summary>
	/// Enemy7 and Enemy7M both read End_Prop.bo_relive here. On a relive Enemy7 repeats its
	/// descent; without one Enemy7M recycles.
	/// </summary>
	public static event GameEvent ClearAll;
	
	public static Action<float> CheckIcon;
	public static event GameEvent CheckDate;
	public static event GameEvent CheckLvBt;
	public static Action<float> CheckFly;
	public static Action<int> PageMove;
	public static Action<int> CheckPlayer;
	public static event GameEvent EnterDoor;
	/// <summary>
	/// Enemy8 and Leaf reset their start position and timer in response to Relive.
	/// </summary>
	public static event GameEvent Relive;
	public static event GameEvent CheckNum;
	public static Action<int> CheckPlayerAll;
	public static event GameEvent CheckReward;
	
	public static event GameEvent Fly;
	public static event GameEvent Turn;
	
	public static event GameEvent Appear_Score;
	
	public static event GameEvent Skill_crash;
	public static event GameEvent Skill_turn;
	public static event GameEvent Skill_stay;
	
	//boss
	public static event GameEvent Boss_behurt;
	public static event GameEvent Boss_attack1;
	public static event GameEvent Boss_attack2;
	
	public static event GameEvent CheckSkill;
	
	/// <summary>
	/// Without the null check, raising an event that has no subscribers would throw a
	/// NullReferenceException.
	/// </summary>
	public static void TriggerGameStart(){
		if (GameStart != null) {
			GameStart();	
		}
	}
	public static void TriggerGameRestart(){
		if (GameRestart != null) {
			GameRestart();	
		}
	}
	public static void TriggerGameOver(){
		if (GameOver != null) {
			GameOver();	
		}
	}

	public static void TriggerGameSuccess () {
		if (GameSuccess != null) {
			GameSuccess();
		}
	}

	/// <summary>
	/// Handlers run at once, inside this call, before it returns.
	/// </summary>
	public static void TriggerClearAll () {
		if (ClearAll != null) {
			ClearAll();	
		}
	}

	public static void TriggerCheckDate () {
		if (CheckDate != null) {
			CheckDate();	
		}
	}
	public static void TriggerCheckLvBt () {
		if (CheckLvBt != null) {
			CheckLvBt();	
		}
	}
	public static void TriggerEnterDoor () {
		if (EnterDoor != null) {
			EnterDoor();	
		}
	}
	public static void TriggerRelive () {
		if (Relive != null) {
			Relive();	
		}
	}
	public static void TriggerCheckNum () {
		if (CheckNum != null) {
			CheckNum();	
		}
	}
	
	public static void TriggerCheckSkill () {
		if (CheckSkill != null) {
			CheckSkill();	
		}
	}

	/// <summary>
	/// The float is passed unchanged to every CheckIcon handler.
	/// </summary>
	public static void TriggerCheckIcon (float value) {
		if (CheckIcon != null) {
			CheckIcon(value);	
		}
	}
	
	public static void TriggerCheckFly (float value) {
		if (CheckFly != null) {
			CheckFly(value);	
		}
	}

	public static void TriggerPageMove (int value) {
		if (PageMove != null) {
			PageMove(value);	
		}
	}

	public static void TriggerCheckPlayer (int value) {
		if (CheckPlayer != null) {
			CheckPlayer(value);	
		}
	}

	public static void TriggerCheckPlayerAll (int value) {
		if (CheckPlayerAll != null) {
			CheckPlayerAll(value);	
		}
	}
	
	public static void TriggerCheckReward () {
		if (CheckReward != null) {
			CheckReward();	
		}
	}
	
	public static void TriggerFly () {
		if (Fly != null) {
			Fly();	
		}
	}
	
	public static void TriggerTurn () {
		if (Turn != null) {
			Turn();	
		}
	}
	
	public static void TriggerAppear_Score () {
		if (Appear_Score != null) {
			Appear_Score();	
		}
	}
	
	public static void TriggerSkill_crash () {
		if (Skill_crash != null) {
			Skill_crash();	
		}
	}
	
	public static void TriggerSkill_turn () {
		if (Skill_turn != null) {
			Skill_turn();	
		}
	}

	public static void TriggerSkill_stay () {
		if (Skill_stay != null) {
			Skill_stay();	
		}
	}

	/// <summary>
	/// The three boss triggers follow the same null-check-then-invoke pattern.
	/// </summary>
	public static void TriggerBoss_behurt () {
		if (Boss_behurt != null) {
			Boss_behurt();	
		}
	}

	public static void TriggerBoss_attack1 () {
		if (Boss_attack1 != null) {
			Boss_attack1();	
		}
	}

	public static void TriggerBoss_attack2 () {
		if (Boss_attack2 != null) {
			Boss_attack2();	
		}
	}

	/// <summary>
	/// t is passed unchanged to whatever handlers CameraShake holds at the time of the call.
	/// </summary>
	public static void TriggerCameraShake (float t) {
		if (CameraShake != null) {
			CameraShake(t);	
		}
	}
}
