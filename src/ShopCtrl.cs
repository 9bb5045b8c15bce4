/*
 * Opens the shop popup: shows the system cover, blocks ChangePage while open, starts on the skill
 * tab and scales the shop from 0 to 0.9 over 0.6 s in front of the camera. ShowSkill and ShowTrail
 * swap which tab looks selected by trading sprite ids, positions and title scales between the two
 * tags and toggling the skill and trail panels. Bt_close is a coroutine: it fires the check
 * events, shrinks the shop, waits for the tween, hides the cover unless a start-level tip is
 * showing, fires the player check and deactivates the shop.
 */
using UnityEngine;
using System.Collections;

public class ShopCtrl : MonoBehaviour {
	public GameObject shop;
	public GameObject skill;
	public GameObject trail;

    //标签设置图片换行
	public tk2dSprite Tag1, Tag2;
	public GameObject tag1title, tag2title;

	void OnEnable () {
		// The static flag is false for as long as the shop is open; OnDisable sets it back to
		// true.
		ChangePage.bo_use = false;
		SingletonBehaviour<SystemModel>.Instance.ShowCover();
		
		ShowSkill ();
		shop.transform.localScale = Vector3.zero;
		transform.position = new Vector3(CameraCtrl.Camera_P.x,0,-1.11f);
		iTween.ScaleTo(shop.gameObject,iTween.Hash(
			"scale", new Vector3(0.9f,0.9f,0.9f), 
			"time", 0.6f ,
			"easetype",iTween.EaseType.easeOutBack
		));
		
	}
	
	void OnDisable () {
		ChangePage.bo_use = true;
	}
	
	/// <summary>
	/// The selected tab gets sprite 2, title scale 1 and title x 0.165; the other gets sprite 1,
	/// scale 0.6 and x 0.05. ShowTrail mirrors this.
	/// </summary>
	void ShowSkill () {
		tag1title.transform.localPosition = new Vector3(0.165f,0,-0.001f);
		tag1title.transform.localScale = new Vector3(1,1,1);
		
		tag2title.transform.localPosition = new Vector3(0.05f,0,-0.001f);
		tag2title.transform.localScale = new Vector3(0.6f,0.6f,1);
		
		Tag1.spriteId = 2;
		Tag1.transform.localPosition = new Vector3(-4.66f,1.29f,-0.05f);
		Tag2.spriteId = 1;
		Tag2.transform.localPosition = new Vector3(-4.32f,-0.27f,-0.05f);
		skill.SetActive(true);
		trail.SetActive(false);
	}
	
	void ShowTrail () {
		tag1title.transform.localPosition = new Vector3(0.05f,0,-0.001f);
		tag1title.transform.localScale = new Vector3(0.6f,0.6f,1);
		
		tag2title.transform.localPosition = new Vector3(0.165f,0,-0.001f);
		tag2title.transform.localScale = new Vector3(1,1,1);

		Tag1.spriteId = 1;
		Tag1.transform.localPosition = new Vector3(-4.24f,1.29f,-0.05f);
		Tag2.spriteId = 2;
		Tag2.transform.localPosition = new Vector3(-4.66f,-0.27f,-0.05f);
		skill.SetActive(false);
		trail.SetActive(true);
	}
	
	IEnumerator Bt_close () {
		GameEventManager.TriggerCheckDate();
		GameEventManager.TriggerCheckIcon(1);
		
		iTween.ScaleTo(shop.gameObject,iTween.Hash(
			"scale", Vector3.zero, 
			"time", 0.6f ,
			"easetype",iTween.EaseType.easeInBack
		));
		// The wait matches the 0.6 s shrink. It uses scaled time, and nothing here changes
		// timeScale.
		yield return new WaitForSeconds(0.6f);

		// GameObject.Find returns only active objects, so in effect the cover stays while
		// StartLvTip is showing and is hidden otherwise.
		var go = GameObject.Find ("SceneM/StartLvTip");
		if (go != null) {
			if(!go.activeSelf){
				SingletonBehaviour<SystemModel>.Instance.HideCover();
			}
		} else {
			SingletonBehaviour<SystemModel>.Instance.HideCover();
		}

		// Fired after the shop has shrunk but just before it is deactivated.
		GameEventManager.TriggerCheckPlayer (1);
		gameObject.SetActive(false);
	}
}
