/*
 * Singleton overlay for tutorial steps and the death prompt. Show stores a step index, shows the
 * matching tip and the cover, and blocks taps on the tips for two seconds. ShowMask reads that
 * index to centre a mask on the player, or for step 1 to re-enable flying and close. ShowDeath
 * frames the spawned death object, and Relive uses the object it found, so ShowDeath must run
 * first.
 */
using UnityEngine;
using System.Collections;

public class Occlusion : SingletonBehaviour<Occlusion>
{
	public Transform MaskObj;
	public Transform TipsObj;
	public PlayerCtrl player;
	public tk2dUIMask Mask;
	
	public Transform tip1;
	public Transform tip2;
	public Transform tip3;
	public Transform MaskNormal;
	public Transform MaskOther;
	private GameObject C_die;
	public Transform ClickTrans;
	private int HelpIndex;
	public void Hide()
	{
		MaskObj.gameObject.SetActive(false);
		TipsObj.gameObject.SetActive(false);
	}
	private void ShowMask()
	{
		TipsObj.gameObject.SetActive(false);
		MaskObj.gameObject.SetActive(true);
		MaskNormal.gameObject.SetActive(true);
		MaskOther.gameObject.SetActive(false);
		
		Time.timeScale = 1;
		
		SingletonBehaviour<SystemModel>.Instance.HideCover();
		
		// Steps 0 and 2 put a 1.4 by 1.4 mask at the player's x and y at z -7; step 1 sends
		// TriggerCheckFly(1) and closes the overlay.
		switch (HelpIndex)
		{
			case 0:
				Mask.transform.position = new Vector3(player.transform.position.x, player.transform.position.y, -7f);
				Mask.size = new Vector2(1.4f,1.4f);
				break;
			case 1:
				GameEventManager.TriggerCheckFly(1f);
				Hide();
				break;
			case 2:
				Mask.transform.position = new Vector3(player.transform.position.x, player.transform.position.y, -7f);
				Mask.size = new Vector2(1.4f,1.4f);
				break;
		}
	}
	
	/// <summary>
	/// inddex  0仙鹤
	/// 		1 骑仙鹤
	/// 		2 打开门 
	/// </summary>
	/// <param name="helpIndex">Help index.</param>
	/// 
	public void Show(int helpIndex)
	{
		HelpIndex = helpIndex;
		MaskObj.gameObject.SetActive(false);
		
		TipsObj.gameObject.SetActive(true);
		
		SingletonBehaviour<SystemModel>.Instance.ShowCover();
		
		switch (helpIndex)
		{
			case 0:
				tip1.gameObject.SetActive(true);
				tip2.gameObject.SetActive(false);
				tip3.gameObject.SetActive(false);
				StartCoroutine("StartTapMask",2f);
				
				break;
			case 1:
				tip1.gameObject.SetActive(false);
				tip2.gameObject.SetActive(true);
				tip3.gameObject.SetActive(false);
				
				// Sending 0 makes Help1 turn the Fly collider off while this tip is up.
				GameEventManager.TriggerCheckFly(0f);
				StartCoroutine("StartTapMask",2f);
				break;
			case 2:
				tip1.gameObject.SetActive(false);
				tip2.gameObject.SetActive(false);
				tip3.gameObject.SetActive(true);
				StartCoroutine("StartTapMask",2f);
				break;
		}
	}
	IEnumerator StartTapMask(float time)
	{
		TipsObj.GetComponent<BoxCollider>().enabled = false;
		yield return new WaitForSeconds(time);
		TipsObj.GetComponent<BoxCollider>().enabled = true;
	}
	
	public void ShowDeath()
	{
		MaskObj.gameObject.SetActive(true);
		
		MaskNormal.gameObject.SetActive(false);
		MaskOther.gameObject.SetActive(true);
		
		// Found by its clone name and kept in C_die for Relive.
		C_die = GameObject.Find("C_die(Clone)");
		var pos =C_die.transform.position;
		// The mask sits 0.87 above the death object (0.32+0.17+0.38), and the click prompt sits
		// 1.17 right of and 0.81 below the mask.
		Mask.transform.position = new Vector3(pos.x, pos.y+(0.32f+0.17f+0.38f), -7f);
		
		ClickTrans.position = new Vector3(Mask.transform.position.x+1.17f,Mask.transform.position.y-0.81f  ,-8f);
	}
	public void Relive()
	{
		DateCtrl.Clover++;
		
		var Player = C_die.GetComponent<PlayerDie>();
		Player.Relive();
		
		PlayerPrefs.SetInt("firstDead",1);
		
		Hide();
	}
}
