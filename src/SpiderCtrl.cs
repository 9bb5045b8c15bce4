/*
 * Sets up the spider stage on enable: places the player, spawns the boss and, when the intro
 * plays, blocks input with NoClick for 10 seconds until CanStart enables camera movement. Update
 * spawns a small spider every 10 seconds at a random x, but only while Skill_stab.AttackCD is at
 * or above zero, so spawning pauses during a stab.
 */
using UnityEngine;

public class SpiderCtrl : MonoBehaviour
{
	public Enemy7M spider;
	public GameObject Player, PlayerCtrl, NoClick;
	public Boss_Stage2 Boss_Spider;
	float spiderCD;
	public static bool bo_playanim;

	//初始化
	void Date_Initial()
	{
		SceneCtrl.CurrentScene = SceneCtrl.SceneName.Main_Spider;
		PlayerCtrl.SetActive(true);
		Player.transform.position = new Vector3(-4.42f, 1.84f, 0.00001f);
		if(bo_playanim)
		{
			NoClick.SetActive(true);
			Invoke("CanStart", 10f);
		}
	}
	//物件生成後的初始化
	void OnEnable()
	{
		GameEventManager.GameOver += GameOver;
		Date_Initial();
		Boss_Spider.Spawn(new Vector3(5f, 0f,0f));
	}
	//物件回收前的初始化
	void OnDisable()
	{
		GameEventManager.GameOver -= GameOver;
		CancelInvoke("CanStart");
	}

	void GameOver()
	{
		SceneCtrl.Instance.OpenScene(SceneCtrl.SceneName.End);
	}

	void CanStart()
	{
		NoClick.SetActive(false);
		CameraCtrl.bo_move = true;
	}

	void Update () 
	{
		if(Skill_stab.AttackCD >= 0)
		{
			if(spiderCD > 0)
			{
				spiderCD -= Time.deltaTime;
			}
			else
			{
				// Example: with spiderCD at zero on the first eligible frame, a spider spawns at
				// once and the next comes 10 seconds later.
				spiderCD = 10f;
				spider.Spawn(new Vector3(Random.Range(-3.2f, 2.2f), 4.5f, 0f));
			}
		}
	}

}
