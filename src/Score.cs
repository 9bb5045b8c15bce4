/*
 * Score item that bobs 0.2 units down and up through chained iTween calls. Touching the live
 * player adds 10 to DateCtrl.Score, fires Appear_Score and recycles the item. Game over turns its
 * collider off, and each enable turns it back on.
 */
using UnityEngine;

public class Score : MonoBehaviour 
{	
	void Date_Initial()
	{
		collider.enabled = true;
	}
	
	void OnEnable()
	{
		GameEventManager.ClearAll += ClearAll;
		GameEventManager.GameOver += GameOver;
		Date_Initial();
		
		Down();
	}
	
	void OnDisable()
	{
		GameEventManager.ClearAll -= ClearAll;
		GameEventManager.GameOver -= GameOver;
		iTween.Stop(gameObject);
	}
	
	void ClearAll()
	{
		this.Recycle();
	}
	
	void GameOver()
	{
		collider.enabled = false;
	}
	
	void Down()
	{
		iTween.MoveAdd(gameObject,iTween.Hash("y",-0.2f,"speed",0.2f,"easetype",iTween.EaseType.linear
		,"oncompletetarget",gameObject,"oncomplete","Up"));
	}
	
	void Up()
	{
		iTween.MoveAdd(gameObject,iTween.Hash("y",0.2f,"speed",0.2f,"easetype",iTween.EaseType.linear
		,"oncompletetarget",gameObject,"oncomplete","Down"));
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player" && PlayerCtrl.bo_alive)
		{
			// The bobbing tween is stopped before the item is recycled.
			iTween.Stop(gameObject);
			
			GameEventManager.TriggerAppear_Score();
			DateCtrl.Score += 10;
			
			this.Recycle();
		}
	}
}
