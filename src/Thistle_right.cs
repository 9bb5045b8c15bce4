/*
 * Mirror of the left trap bank for the right side, using five slots. Each appearance draws
 * ThornR_n distinct slots, sets each chosen thorn's height within its track band and slides the
 * bank from local x 1 to 0. A turn event with a positive direction, or the player touching it,
 * disables the thorn colliders, slides it back to x 1 and refills the pool. Update re-arms it when
 * PlayerCtrl's direction is positive and bo_thorn is false.
 */
using UnityEngine;
using System.Collections.Generic;

/*右陷阱控制*/
public class Thistle_right : MonoBehaviour {
	public GameObject[] Thorns;//陷阱
	public GameObject[] Dangers;//吃陷阱特效

	public static int ThornR_n;//随机刺的个数
	float range_y;
	bool bo_thorn;//区分陷阱开关
	/// <summary>
	/// Remaining slot indices for this appearance; each draw removes one so thorns never share a
	/// slot.
	/// </summary>
	List<int> Thorn_range = new List<int>();
	
	/*陷阱初始化属性设值*/
	void Date_Initial () {
		transform.localPosition = new Vector3(1.0f,0.424f,0);
		
		// Three draws from five slots; the count must not exceed five, or the pool empties before
		// the loop ends.
		ThornR_n = 3;
		Thorn_range.Clear();
		for (int i=0;i<5;i++)
		{
			Thorn_range.Add(i);
		}
		
		foreach (GameObject thorn in Thorns) {
			thorn.SetActive(false);
		}
	}
	
	/*陷阱每次动态刷新属性设值*/
	void Date_Up () {
		
	}
	
	void OnEnable () {
		GameEventManager.Skill_turn +=new GameEventManager.GameEvent(Skill_turn);
		Date_Initial();
		Thorn_appear();
	}
	
	void OnDisable () {
		GameEventManager.Skill_turn -=new GameEventManager.GameEvent(Skill_turn);
		iTween.Stop(gameObject,true);
	}
	
	/*转身*/
	void Skill_turn () {
		if (ThistleCtrl.P_direction > 0) {
			Thorn_disappear ();
		}
	}
	
	void Update () {
		if (PlayerCtrl.P_direction > 0 && !bo_thorn) {
			Thorn_appear();
		}
	}
	
	/*陷阱出现*/
	void Thorn_appear () {
		Thorn_Clear();//清除上次刺
		
		for (int i=0; i<ThornR_n; i++) {
			// Upper bound exclusive: 0 to 4 on the first draw, 0 to 2 on the third.
			int ran = Random.Range(0,Thorn_range.Count);//随机位置
			
			// Case numbers are slot ids; slot 0, for example, gets a y between 1.5 and 2.3.
			switch(Thorn_range[ran])
			{
				case 0://track 2 s
					range_y = Random.Range(1.5f,2.3f);
					break;
					
				case 1://track 3 n
					range_y = Random.Range(0.4f,1.0f);
					break;
				
				case 2://track 4 n
					range_y = Random.Range(-0.3f,0.2f);
					break;
					
				case 3://track 5 s
					range_y = Random.Range(-1.6f,-0.8f);
					break;
					
				case 4://track 6
					range_y = Random.Range(-2.6f,-2.2f);
					break;
				
			}
			// Keeps the thorn's own x and sets z to 0.01.
			Thorns[Thorn_range[ran]].transform.localPosition = new Vector3(
				Thorns[Thorn_range[ran]].transform.localPosition.x,
				range_y,
				0.01f
			);
			
			Thorns[Thorn_range[ran]].SetActive(true);
			// Re-enables the collider that Thorn_disappear switched off.
			Thorns[Thorn_range[ran]].GetComponent<Collider>().enabled = true;
			Thorn_range.RemoveAt(ran);
		}
		
		// Speed 4 over the 1-unit distance from x 1 makes the slide-in last 0.25 s.
		iTween.MoveTo(gameObject,iTween.Hash("x", 0,"speed", 4,"easetype", iTween.EaseType.linear,"islocal", true));
		
		bo_thorn = true;
	}
	
	/*陷阱撤离*/
	void Thorn_disappear () {
		foreach (GameObject thorn in Thorns) {
			thorn.GetComponent<Collider>().enabled = false;
		}
		// Stops any slide-in still running before retreating to x 1.
		iTween.Stop(gameObject);
		iTween.MoveTo(gameObject,iTween.Hash("x",1,"speed", 4,"easetype", iTween.EaseType.linear,"islocal", true));
		Thorn_range.Clear();
		for (int i=0;i<5;i++)
		{
			Thorn_range.Add(i);
		}
		
		// With the flag false, Update draws a new set once the direction is positive again.
		bo_thorn = false;
		
	}
	
	void Thorn_Clear () {
		foreach (GameObject thorn in Thorns) {
			thorn.SetActive(false);
		}
	}
	
	
	/// <summary>
	/// The player touching the bank retracts it early.
	/// </summary>
	void OnTriggerEnter(Collider other) {
		if (other.tag == "Player") {
			Thorn_disappear();
		}
	}
}
