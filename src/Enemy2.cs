/*
 * Gives an enemy the same eye and grow-on-contact behaviour as Enemy1, but without pupil tracking
 * and with faster blinks every 2–3 s. It destroys its Enemy object on the ClearAll event or once
 * it falls below y = -5. GameOver only recentres the pupil and reopens the eye; it leaves the
 * body's size as it is.
 */
using UnityEngine;

public class Enemy2 : MonoBehaviour {
	
	public tk2dSpriteAnimator Enemy;
	//眼睛
	public GameObject Eye_white;
	public GameObject Eye_black;
	Vector3 Eye_blackP;
	float size;
	float BlinkTime;
	
	//音乐--------
	public AudioClip M_Enemy2;
	
	//任务1--------
	//初始激活
	void OnEnable()
	{
		GameEventManager.GameOver += GameOver;
		GameEventManager.ClearAll += ClearAll;
		Enemy.GetComponent<CapsuleCollider>().radius = 0.26f;
		Enemy.gameObject.transform.localScale = new Vector3(0.7f,0.7f,1);
		Enemy.gameObject.GetComponent<tk2dSprite>().spriteId = 2;
		//眼睛
		Eye_white.transform.localScale = new Vector3(1,0,1);
		size = 0.8f;
		// The countdown is shorter than Enemy1's 5–8 s, so this enemy blinks more often.
		BlinkTime = Random.Range(2f,3f);
		Eye_open();
	}
	
	//取消激活
	void OnDisable()
	{
		GameEventManager.GameOver -= GameOver;
		GameEventManager.ClearAll -= ClearAll;
		iTween.Stop(gameObject,true);
	}
	
	void ClearAll()
	{
		// Destroys the referenced Enemy object, which is not necessarily this component's own
		// GameObject.
		Destroy(Enemy.gameObject);
	}
	
	void GameOver()
	{
		iTween.MoveTo(Eye_black,iTween.Hash("position",new Vector3(0,0,-0.02f),"time",1,"islocal",true,"easetype",iTween.EaseType.linear));
		size = 0.8f;
		iTween.Stop(Eye_white);
		Eye_open();
	}
	
	//任务2-------
	void Update()
	{
		// Blinks only while idle (size exactly 0.8f); size 1 during contact pauses it.
		if (size == 0.8f)
		{
			if (BlinkTime > 0)
			{
				BlinkTime -= Time.deltaTime;
			}
			else
			{
				BlinkTime = Random.Range(2f,3f);
				Eye_close();
			}
		}
		
		// Removes the enemy once it has dropped below y = -5.
		if (transform.position.y < -5)
		{
			Destroy(Enemy.gameObject);
		}
	}
	
	void Eye_close()
	{
		// The blink chains back into Eye_open through the oncomplete callback.
		iTween.ScaleTo(Eye_white,iTween.Hash("scale",new Vector3(1,0,1),"speed",8,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","Eye_open"));
	}
	
	void Eye_open()
	{
		iTween.ScaleTo(Eye_white,iTween.Hash("scale",new Vector3(1,size,1),"speed",8,"easetype",iTween.EaseType.linear));
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player" && PlayerCtrl.bo_alive)
		{
			EffectMusicController.Instance.Play(M_Enemy2);
			Enemy.GetComponent<CapsuleCollider>().radius = 0.46f;
			Enemy.Play("Enemy1_1");
			size = 1;
			iTween.Stop(Eye_white);
			iTween.Stop(Enemy.gameObject);
			iTween.ScaleTo(Enemy.gameObject,new Vector3(1,1,1),0.2f);
			Eye_open();
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if (other.tag == "Player" && PlayerCtrl.bo_alive)
		{
			Enemy.GetComponent<CapsuleCollider>().radius = 0.26f;
			Enemy.Play("Enemy1_2");
			size = 0.8f;
			iTween.Stop(Enemy.gameObject);
			iTween.ScaleTo(Enemy.gameObject,new Vector3(0.7f,0.7f,1),0.5f);
			// Does not interrupt a running blink, whose callback reopens the eye to 0.8.
			if (iTween.Count(Eye_white) == 0)
			{
				Eye_open();
			}
		}
	}
}
