/*
 * After Delay seconds, spawns the Enemy prefab at Appear_P every CD seconds until GameOver or
 * GameSuccess. Each spawn plays this object's animation and a sound, and the instance appears 0.2
 * s later.
 */
using UnityEngine;
using System.Collections;

public class Enemy2_Appear : MonoBehaviour {
	
	public GameObject Enemy;
	public Vector3 Appear_P;
	public float Delay,CD;
	float Appear_CD;
	bool bo_Appear;
	bool bo_End;
	public AudioClip M_Enemy2_appear;
	
	void OnEnable()
	{
		GameEventManager.GameOver += GameOver;
		GameEventManager.GameSuccess += GameSuccess;
		bo_Appear = false;
		bo_End = false;
	}
	
	void OnDisable()
	{
		GameEventManager.GameOver -= GameOver;
		GameEventManager.GameSuccess -= GameSuccess;
	}
	
	void GameSuccess()
	{
		bo_Appear = false;
		bo_End = true;
	}
	
	void GameOver()
	{
		bo_Appear = false;
		bo_End = true;
	}
	
	void Update()
	{
		// Delay is used up and not restored, and bo_End is cleared only in OnEnable, so
		// re-enabling after the delay resumes spawning at once.
		if (Delay > 0)
		{
			Delay -= Time.deltaTime;
		}else if (!bo_End)
		{
			bo_Appear = true;
		}
		if (bo_Appear)
		{
			// Appear_CD starts at 0, so the first spawn comes right after Delay. For example,
			// Delay 2 and CD 3 give spawns at about 2, 5 and 8 s.
			if (Appear_CD > 0)
			{
				Appear_CD -= Time.deltaTime;
			}else
			{
				Appear_CD = CD;
				StartCoroutine("Appear");
			}
		}
	}
	
	IEnumerator Appear()
	{
		animation.Play();
		EffectMusicController.Instance.Play(M_Enemy2_appear,0.1f);
		yield return new WaitForSeconds(0.2f);
		Instantiate(Enemy,Appear_P,Quaternion.identity);
	}
}
