/*
 * Drives a challenge run. On enable, a ChallengeLv of 0 shows the level chooser. Any other value
 * spawns Level[ChallengeLv - 1] and places the start platform, key, door and player at that
 * level's published positions. Game over and success events update the result text, open the
 * result scene and save progress. Levels are numbered across stages with 24 per stage, so the
 * number shown and saved is ChallengeLv - StageN * 24.
 */
using UnityEngine;

public class ChallengeCtrl : MonoBehaviour {

	public tk2dTextMesh T_End_lv;
	public tk2dTextMesh T_Success_lv;
		
	public GameObject ChooseLv;
	public ChallengeLVCtrl[] Level;
	
	public GameObject Player;
	public GameObject Player_C;
	public GameObject OnFoot;
	public GameObject Key;
	public GameObject Door;
	public GameObject Land;
	
	public GameObject HardGO;
	
	public static int ChallengeLv = 0;
	
	void Date_Initial(){
		
		SceneCtrl.CurrentScene = SceneCtrl.SceneName.Main_Challenge;
		
		Star.star_getnum = 0;
		
		if(ChallengeLv == 0){
			ChooseLv.SetActive(true);
			
			Player_C.SetActive(false);
			OnFoot.SetActive(false);
			Key.SetActive(false);
			Door.SetActive(false);
			Land.SetActive(false);
			
		}else{
			ChooseLv.SetActive(false);
		
			Player_C.SetActive(true);
			OnFoot.SetActive(true);
			Key.SetActive(true);
			Door.SetActive(true);
			Land.SetActive(true);
			
			
			// Set_Start reads the ChallengeLVCtrl statics, which a level writes in its OnEnable,
			// so it runs after the spawn.
			Level[(ChallengeLv-1)].Spawn(new Vector3(0,0,0));
			Set_Start();
		}
		
	}
	
	void Date_Up(){
		
	}
	
	void OnEnable(){
		
		GameEventManager.GameOver += GameOver;
		GameEventManager.GameSuccess += GameSuccess;
		
		Date_Initial();
	}
	
	void OnDisable(){
		
		GameEventManager.GameOver -= GameOver;
		GameEventManager.GameSuccess -= GameSuccess;
	}
	
	void GameOver(){
		
		T_End_lv.text = (ChallengeLv - ChallengeChoose.StageN * 24).ToString();
		
		SceneCtrl.Instance.OpenScene(SceneCtrl.SceneName.End);
		
	}
	
	void GameSuccess(){
		
		T_Success_lv.text = (ChallengeLv - ChallengeChoose.StageN * 24).ToString();
		
		SceneCtrl.Instance.OpenScene(SceneCtrl.SceneName.Success);
		
		if(!ButtonCtrl.bo_hard){
			// Clearing local level n saves n + 1 as the highest open level, but only when n is not
			// below the stored value. For example, StageN 1 and ChallengeLv 30 give level 6, so 7
			// is saved. Hard mode keeps its own key.
			if((ChallengeLv - ChallengeChoose.StageN * 24) >= PlayerPrefs.GetInt("Challenge_LV" + ChallengeChoose.StageN)){
				PlayerPrefs.SetInt("Challenge_LV" + ChallengeChoose.StageN , (ChallengeLv - ChallengeChoose.StageN * 24) + 1);
			}
		}else{
			if((ChallengeLv - ChallengeChoose.StageN * 24) >= PlayerPrefs.GetInt("Challenge_HLV" + ChallengeChoose.StageN)){
				PlayerPrefs.SetInt("Challenge_HLV" + ChallengeChoose.StageN , (ChallengeLv - ChallengeChoose.StageN * 24) + 1);
			}
		}
	}
	
	void Update(){
		
		Date_Up();
	}
	
	void Set_Start(){
		OnFoot.transform.position = ChallengeLVCtrl.Start_P;
		Key.transform.position = ChallengeLVCtrl.Key_P;
		Door.transform.position = ChallengeLVCtrl.Door_P;
		// The player starts 0.45 above the start point with a tiny z offset, and PlayerCtrl.P_P
		// gets the same position.
		Player.transform.position = ChallengeLVCtrl.Start_P + new Vector3(0,0.45f,0.0001f);
		PlayerCtrl.P_P = Player.transform.position;
	}
	
	/// <summary>
	/// Context-menu entry: tells the ChangePage of each active level page under the chooser to
	/// MoveEnd, skipping pages that have none.
	/// </summary>
	[ContextMenu("MoveEnd")]
	public void MoveEnd(){
		
		Debug.Log("start move");
		
		Debug.Log("clv : " + ChooseLv.name);
		foreach(GameObject StageLV_N in ChooseLv.GetComponent<ChallengeChoose>().StageLv){
			
			Debug.Log("s : " + StageLV_N.name);
			
			if(StageLV_N.activeSelf){
				PageMove(StageLV_N);
			}
		}
		
	}
	
	void PageMove(GameObject go){
		
		Debug.Log(" : " + go.name);
		ChangePage CP = go.GetComponentInChildren<ChangePage>();
		
		if(CP != null){
			CP.MoveEnd();
		}
		
	}
	
	public void ChangeHard(){
		
		HardGO.renderer.material.color = new Color(1,1,1,1);
		
	}
	
}
