/*
 * Keeps a spawned web for 8–15 seconds, fades it out over one second and recycles it, holding
 * Boss_Stage2.bo_skill_web false the whole time. ClearAll recycles it without restoring the gate,
 * and Boss_Stage2 reopens the gate on its next enable.
 */
using UnityEngine;
using System.Collections;

public class Skill_web : MonoBehaviour {
	float staytime;
	void OnEnable () 
	{
		GameEventManager.ClearAll += ClearAll;
		StartCoroutine("WebCtrl");
	}

	void OnDisable()
	{
		GameEventManager.ClearAll -= ClearAll;
	}

	void ClearAll()
	{
		StopCoroutine("WebCtrl");
		this.Recycle();
	}
	
	void Update () 
	{		

	}

	IEnumerator WebCtrl()
	{
		Boss_Stage2.bo_skill_web = false;
		yield return new WaitForSeconds(Random.Range(8f, 15f));
		iTween.FadeTo(gameObject, 0f, 1f);
		CSTransform.SetPositionZ(transform, 2.5f);
		yield return new WaitForSeconds(1f);
		Boss_Stage2.bo_skill_web = true;
		this.Recycle();
	}
}
