/*
 * Holds one level's data. On enable it copies its start, key and door positions into the static
 * fields that ChallengeCtrl reads, and shows the hard or normal child to match the mode. On
 * ClearAll it returns itself to the pool unless a relive is pending.
 */
using UnityEngine;

public class ChallengeLVCtrl : MonoBehaviour {

	public Vector3 Start_Position;
	public Vector3 Key_Position;
	public Vector3 Door_Position;

	public static Vector3 Start_P;
	public static Vector3 Key_P;
	public static Vector3 Door_P;

	public GameObject N;
	public GameObject H;
	
	private GameObject MainChallengeObj;
	
	private int open_num;

	void Awake(){
		open_num = 0;
		MainChallengeObj = GameObject.Find("Main_Challenge");
	}
	
	void Date_Initial(){
		
		PlayerDie.reliveNum = 0;
		
		Start_P = Start_Position;
		Key_P = Key_Position;
		Door_P = Door_Position;
		
		if(ButtonCtrl.bo_hard){
			H.SetActive(true);
			N.SetActive(false);
		}else{
			H.SetActive(false);
			N.SetActive(true);
		}
		
		// Only on the first enable, the object switches itself off and back on 0.2 s later, so
		// OnEnable runs a second time.
		if(open_num < 1){
			open_num ++;
			gameObject.SetActive(false);
			Invoke("FirstOpen",0.2f);
		}
		
	}
	
	void Date_Up(){
		
	}
	
	void OnEnable(){
		
		GameEventManager.ClearAll += ClearAll;
		
		Date_Initial();
		
		transform.parent = MainChallengeObj.transform;
		
	}
	
	void OnDisable(){
		
		GameEventManager.ClearAll -= ClearAll;
	}
	
	void ClearAll(){
		
		if(gameObject.activeSelf && !End_Prop.bo_relive){
			
			this.Recycle();
			
		}
	}

	void Update(){
		
		Date_Up();
		
	}
	
	void FirstOpen(){
		
		gameObject.SetActive(true);
		
	}
}
