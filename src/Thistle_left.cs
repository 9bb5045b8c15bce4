/*
 * Runs the left-hand thorn trap bank. Each appearance draws ThornL_n distinct slots from six, puts
 * each chosen thorn at a random height within its track band and slides the bank from local x -1
 * to 0. A turn event with a negative direction, or the player touching the bank, disables the
 * thorn colliders, slides it back to -1 and refills the slots. Update re-arms it when PlayerCtrl's
 * direction is negative again and the bank is retracted, with bo_thorn marking which state it is
 * in.
 */
using UnityEngine;
using System.Collections.Generic;

/*左陷阱控制*/
public class Thistle_left : MonoBehaviour {
	public GameObject[] Thorns;//陷阱
	public GameObject[] Dangers;//吃陷阱特效

	public static int ThornL_n;//随机刺的个数
	float range_y;
	bool bo_thorn;//区分陷阱开关
	/// <summary>
	/// Pool of slot indices not yet used in this appearance, so each draw is without replacement.
	/// </summary>
	List<int> Thorn_range = new List<int>();
	
	/*陷阱初始化属性设值*/
	void Date_Initial () {
		transform.localPosition = new Vector3(-1.0f,0.912f,0);
		
		// Three thorns per appearance; the value must stay at or below the six slots, or the pool
		// runs empty.
		ThornL_n = 3;
		Thorn_range.Clear();
		for (int i=0;i<6;i++)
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
		if (ThistleCtrl.P_direction < 0) {
			Thorn_disappear ();
		}
	}
	
	void Update () {
		if (PlayerCtrl.P_direction < 0 && !bo_thorn) {
			Thorn_appear();
		}
	}
	
	/*陷阱出现*/
	void Thorn_appear () {
		Thorn_Clear();//清除上次刺
		
		for (int i=0; i<ThornL_n; i++) {
			// The integer Random.Range excludes its upper bound: with 6 entries it gives 0 to 5,
			// and after one removal 0 to 4.
			int ran = Random.Range(0,Thorn_range.Count);//随机位置
			// The case is the slot number, not the draw position. Drawing 3, for example, gives a
			// y between -0.9 and -0.3.
			switch(Thorn_range[ran])
			{
				case 0://track 1
					range_y = 1.78f;
					break;
										
				case 1://track 2 s
					range_y = Random.Range(0.75f,1.1f);
					break;
					
				case 2://track 3 n
					range_y = Random.Range(0f,0.4f);
					break;
				
				case 3://track 4 n
					range_y = Random.Range(-0.9f,-0.3f);
					break;
					
				case 4://track 5 s
					range_y = Random.Range(-1.7f,-1.0f);
					break;
					
				case 5://track 6
					range_y = Random.Range(-3.2f,-2.2f);
					break;
				
			}
			// Only y changes; x keeps the prefab's value and z is fixed at 0.01.
			Thorns[Thorn_range[ran]].transform.localPosition = new Vector3(
				Thorns[Thorn_range[ran]].transform.localPosition.x,
				range_y,
				0.01f
			);
			
			Thorns[Thorn_range[ran]].SetActive(true);
			// The collider is turned back on because Thorn_disappear turned it off.
			Thorns[Thorn_range[ran]].GetComponent<Collider>().enabled = true;
			// Removing the used slot guarantees no slot is picked twice; the pool is refilled only
			// when the bank retracts.
			Thorn_range.RemoveAt(ran);
		}
		
		// Movement is by speed, so the duration depends on distance: from x -1 at speed 4 it takes
		// 0.25 s.
		iTween.MoveTo(gameObject,iTween.Hash("x", 0,"speed", 4,"easetype", iTween.EaseType.linear,"islocal", true));
		
		bo_thorn = true;
	}
	
	/*陷阱撤离*/
	void Thorn_disappear () {
		foreach (GameObject thorn in Thorns) {
			thorn.GetComponent<Collider>().enabled = false;
		}
		// Stops the inbound tween first so the two moves do not compete.
		iTween.Stop(gameObject);
		iTween.MoveTo(gameObject,iTween.Hash("x",-1,"speed", 4,"easetype", iTween.EaseType.linear,"islocal", true));
		Thorn_range.Clear();
		for (int i=0;i<6;i++)
		{
			Thorn_range.Add(i);
		}
		
		// Clearing the flag lets Update bring the bank back with a fresh draw.
		bo_thorn = false;
		
	}
	
	void Thorn_Clear () {
		foreach (GameObject thorn in Thorns) {
			thorn.SetActive(false);
		}
	}
	
	
	void OnTriggerEnter(Collider other) {
		if (other.tag == "Player") {
			Thorn_disappear();
		}
	}
}
