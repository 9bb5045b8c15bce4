/*
 * Runs the stage-select screen, a horizontal strip of stage panels the player swipes through, and
 * the switch to each stage's level page. While the selector is shown and ChangePage allows page
 * changes, Update passes mouse drags to MoveStage. A drag longer than 1.2 world units changes the
 * static StageN. Move, Scale and CheckArrow then slide the strip, enlarge the centred panel and
 * set the arrows from that value. StageClick and BackClick are coroutines that hide the swap
 * between selector and level page behind a fade of the Change object.
 */
using UnityEngine;
using System.Collections;

public class ChallengeChoose : MonoBehaviour {

	public GameObject Stage;
	public GameObject StageM;
	public GameObject[] Stagenum;
	
	public GameObject Lv;
	public GameObject[] StageLv;
	public GameObject BG_Hard;
	public GameObject Bt_Difficulty;
	public GameObject Change;
	
	public GameObject ArrowL;
	public GameObject ArrowR;
	
	public bool bo_move;
	private Vector3 mouseDP;
	private Vector3 mouseP;
	
	/// <summary>
	/// Static, so the chosen stage is shared with the level, reward and unlock scripts. Every
	/// change is clamped at both ends, so it stays between 0 and Stagenum.Length - 1.
	/// </summary>
	public static int StageN = 0;
	/// <summary>
	/// Set on mouse-down and cleared as soon as a swipe is handled or a stage is clicked, so one
	/// drag moves at most one stage.
	/// </summary>
	public static bool bo_choosestage;
	
	public AudioClip Bt_Down;
	
	/// <summary>
	/// Clears the End_Prop flags, reopens page changes and swiping, and shows the arrows for the
	/// stage already held in StageN.
	/// </summary>
	void Date_Initial(){
		
		End_Prop.bo_slower = false;
		End_Prop.bo_relive = false;
		End_Prop.bo_shield = false;
		End_Prop.bo_smaller = false;

		ChangePage.bo_use = true;
		
		bo_move = true;
		
		CheckArrow();
	}
	
	void OnEnable(){
		
		Date_Initial();
	}
	
	void Date_Up(){
		
	}
	
	void CheckArrow(){
		
		if(StageN == 0){
			ArrowL.SetActive(false);
			ArrowR.SetActive(true);
		}else if(StageN == (Stagenum.Length - 1)){
			ArrowL.SetActive(true);
			ArrowR.SetActive(false);
		}else{
			ArrowL.SetActive(true);
			ArrowR.SetActive(true);
		}
	}
		
	void Update(){
		
		Date_Up();
		
		if(StageM.activeSelf && ChangePage.bo_use){
			MoveStage();
		}
	}
	
	void MoveStage(){
		
		if(Input.GetMouseButtonDown(0) && StageM.activeSelf && bo_move){
			
			// Drag start point in world space; z is zeroed because only x is compared afterwards.
			mouseDP = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			mouseDP.z = 0;
			bo_choosestage = true;
			
		}
		
		if(bo_choosestage){
			
			if(Input.GetMouseButton(0)){
				
				mouseP = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				
			}
			
			// A drag to the right goes back one stage and a drag to the left goes forward. For
			// example, start x 0.5 and current x 2.0 give 1.5, so StageN drops by one. At either
			// end the strip only snaps back through Move.
			if((mouseP.x - mouseDP.x) > 1.2f){
				bo_choosestage = false;
				if(StageN == 0){
					Move();
				}else{
					StageN -= 1;
					Move();
					Scale();
				}
			}
			if((mouseP.x - mouseDP.x) < -1.2f){
				bo_choosestage = false;
				if(StageN == (Stagenum.Length - 1)){
					Move();
				}else{
					StageN += 1;
					Move();
					Scale();
				}
			}
			
			CheckArrow();
			
		}
	}
	
	void Move(){
		
		// Panels sit 6 local units apart, so stage 2 puts the strip at x = -12.
		iTween.MoveTo(Stage,iTween.Hash(
				"x",StageN * -6,
				"time",0.35f,
				"islocal",true,
				"easetype",iTween.EaseType.linear));
		
		// Only the centred panel keeps its collider, so it is the only one that can be clicked.
		foreach(GameObject go in Stagenum){
			go.collider.enabled = false;	
		}	
		Stagenum[StageN].collider.enabled = true;
		
	}
	
	/// <summary>
	/// Steps one stage forward without a drag; at the last stage it only re-centres, with no
	/// wrap-around.
	/// </summary>
	void MoveRight(){
		
		if(StageN == (Stagenum.Length - 1)){
			Move();
		}else{
			StageN += 1;
			Move();
			Scale();
		}
		
		CheckArrow();
	}
	
	void MoveLeft(){
		
		if(StageN == 0){
			Move();
		}else{
			StageN -= 1;
			Move();
			Scale();
		}
		
		CheckArrow();
	}
	
	/// <summary>
	/// Tweens the selected panel to full size and every other panel to 0.6, over the same 0.35 s as
	/// the slide.
	/// </summary>
	void Scale(){
		for(int i = 0;i<Stagenum.Length;i++){
			if(StageN == i){
				iTween.ScaleTo(Stagenum[i],iTween.Hash(
					"scale",new Vector3(1,1,1),
					"time",0.35f,
					"easetype",iTween.EaseType.linear));
			}else{
				iTween.ScaleTo(Stagenum[i],iTween.Hash(
					"scale",new Vector3(0.6f,0.6f,1f),
					"time",0.35f,
					"easetype",iTween.EaseType.linear));	
			}
		}
	}
	
	void BT_Down(){
		EffectMusicController.Instance.Play(Bt_Down);
	}
	
	/// <summary>
	/// Fades the Change cover in, holds it, then fades it out and hides it, without changing
	/// anything beneath it.
	/// </summary>
	IEnumerator PassScene(){
		Change.SetActive(true);
		iTween.FadeTo(Change,iTween.Hash(
			"alpha",1,
			"time",0.5f,
			"easetype",iTween.EaseType.linear));
		
		yield return new WaitForSeconds(1.2f);
		
		iTween.FadeTo(Change,iTween.Hash(
			"alpha",0,
			"time",1f,
			"easetype",iTween.EaseType.linear));
		
		yield return new WaitForSeconds(1f);
		
		iTween.Stop(Change);
		Change.SetActive(false);
	}
	
	/// <summary>
	/// Locks swiping and fades the cover in. While the screen is covered, it swaps the selector for
	/// the clicked stage's level page.
	/// </summary>
	IEnumerator StageClick(tk2dUIItem num){
		
		bo_move = false;
		bo_choosestage = false;
		
		Change.SetActive(true);
		iTween.FadeTo(Change,iTween.Hash(
			"alpha",1,
			"time",0.5f,
			"easetype",iTween.EaseType.linear));
		
		yield return new WaitForSeconds(0.6f);
		
		iTween.Stop(Stage);
		StageM.SetActive(false);
			
		foreach(GameObject Stage in StageLv){
			Stage.SetActive(false);
		}
		// The page index is the clicked item's name with its first five characters removed. A name
		// whose tail is 3 opens StageLv[3], and a tail that is not a number makes int.Parse throw.
		StageLv[int.Parse(num.name.Remove(0,5))].SetActive(true);
		
		Lv.SetActive(true);

		
		yield return new WaitForSeconds(0.6f);
		
		iTween.FadeTo(Change,iTween.Hash(
			"alpha",0,
			"time",1f,
			"easetype",iTween.EaseType.linear));
		
		yield return new WaitForSeconds(1f);
		
		iTween.Stop(Change);
		Change.SetActive(false);
		
	}
	
	/// <summary>
	/// Reverse of StageClick: under the cover it turns hard mode off, makes the hard background
	/// transparent and re-centres the selector on StageN. Swiping resumes only after the fade-out
	/// ends.
	/// </summary>
	public IEnumerator BackClick(){
		
		Change.SetActive(true);
		iTween.FadeTo(Change,iTween.Hash(
			"alpha",1,
			"time",0.5f,
			"easetype",iTween.EaseType.linear));
		
		yield return new WaitForSeconds(0.6f);
		
		BG_Hard.renderer.material.color = new Color(1,1,1,0);
		ButtonCtrl.bo_hard = false;
		
		Lv.SetActive(false);
		StageM.SetActive(true);
		Move();
		
		yield return new WaitForSeconds(0.6f);
		
		iTween.FadeTo(Change,iTween.Hash(
			"alpha",0,
			"time",1f,
			"easetype",iTween.EaseType.linear));
		
		yield return new WaitForSeconds(1f);
		
		iTween.Stop(Change);
		Change.SetActive(false);
		
		bo_move = true;
		
	}
	
}
