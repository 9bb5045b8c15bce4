/*
 * Drives the tutorial hints. OnEnable subscribes to game events and fades in the hint visuals. The
 * player entering the trigger runs help, which freezes them and shows occlusion step 2. The first
 * Skill_turn runs help2, which reveals the door and key. SetCtrl.CtrlStyle picks whether Skill or
 * Fly is the live input, and OnDisable removes each handler that OnEnable added.
 */
using System.Collections;
using UnityEngine;

public class Help1 : MonoBehaviour
{
	public GameObject Click;
	public GameObject target;
	public GameObject Prop_Recover;
	public GameObject Skill;
	public GameObject Fly;
	public tk2dTextMesh HelpT;
	public tk2dTextMesh HelpT2;
	public GameObject key;
	public GameObject door;
	private bool isInit;
	private void OnEnable()
	{
		GameEventManager.Skill_turn += Skill_turn;
		GameEventManager.GameSuccess += GameSuccess;
		GameEventManager.CheckFly += CheckFly;
		ChallengeLVCtrl.Door_P = new Vector3(1.1f, 1.86f, 0);
		
		bo_skill = false;
		// CtrlStyle 1 keeps Fly usable and disables Skill; any other value disables Fly.
		if( SetCtrl.CtrlStyle == 1 ){
			Skill.collider.enabled = false;
		}else{
			Fly.collider.enabled = false;
		}
		//伙伴道具闪烁
		Prop_Recover.renderer.material.color = new Color(1,1,1,0);
		iTween.FadeTo(Prop_Recover,1,1f);
		//提示动画
		HelpT.transform.localPosition =new Vector3(-4.2f,3.45f,-8);
		HelpT.text = string.Empty;
		
		HelpT2.renderer.material.color = new Color(1,1,1,0);
		// Both hint texts start transparent, but only HelpT fades in now; HelpT2 waits for help.
		HelpT.renderer.material.color = new Color(1,1,1,0);
		iTween.FadeTo(HelpT.gameObject,1,1);

		isInit = true;
	}
	private void OnDisable()
	{
		GameEventManager.Skill_turn -= Skill_turn;
		GameEventManager.GameSuccess -= GameSuccess;
		GameEventManager.CheckFly -= CheckFly;
	}
	private void CheckFly(float value)
	{
		// Zero disables the Fly collider and any other value enables it; Occlusion sends 0 when
		// step 1 shows and 1 when its mask step runs.
		if( value == 0 ){
			Fly.collider.enabled = false;
		}else{
			Fly.collider.enabled = true;
		}
	}
	private void HideOcclusion()
	{
		if (isInit == true)
		{
			isInit = false;
			Occlusion.Instance.Hide();
		}
	}
	void GameSuccess()
	{
		PlayerPrefs.SetInt("First",1);
		SceneCtrl.Instance.ChangeTo(SceneCtrl.SceneName.Title);
	}
	private bool bo_skill = false;
	void Skill_turn()
	{
		//引导
		if( !bo_skill ){
			// bo_skill lets only the first skill turn advance the guide; later turns only replay
			// the prop fade.
			bo_skill = true;
			Occlusion.Instance.Hide();
			StartCoroutine("help2");
		}
		
		//伙伴道具闪烁
		Prop_Recover.collider.enabled = false;
		Prop_Recover.renderer.material.color = new Color(1,1,1,0);
		Prop_Recover.renderer.enabled = true;
		iTween.FadeTo(Prop_Recover,1,1f);
		
		// The prop cannot be touched during the one-second fade; Prop_touch turns its collider
		// back on.
		Invoke("Prop_touch",1f);
	}
	void Prop_touch()
	{
		Prop_Recover.collider.enabled = true;
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player")
		{
			//关闭碰撞
			collider.enabled = false;
		    
			// The trigger is disabled just above, so help starts once; Player is kept for the
			// coroutines and the debug keys.
			Player = other.GetComponent<PlayerCtrl>();
			StartCoroutine("help");
		}
	}
	public PlayerCtrl Player;
	
	void Update(){
		if( Input.GetKeyDown(KeyCode.I) && Player != null ){
			Player.Still();
		}
	
		if( Input.GetKeyDown(KeyCode.O) && Player != null ){
			
			Player.StillResume();
		}
	}
	
	IEnumerator help()
	{
		target.SetActive(false);
		Fly.collider.enabled = false;
		// The waits stagger the steps: freeze, mask, swap the hint texts, then show the click
		// prompt about 3.8 seconds after entry (0.1+0.7+1+1+1).
		yield return new WaitForSeconds(0.1f);
		Player.Still();
		yield return new WaitForSeconds(0.7f);
		Occlusion.Instance.Show(2);
		iTween.FadeTo(this.HelpT.gameObject,0f,1f);
		yield return new WaitForSeconds(1.0f);
		iTween.FadeTo(this.HelpT2.gameObject,1,1f);
		yield return new WaitForSeconds(1f);
		HelpT.text = "点击右屏施放技能来改变方向";
		iTween.FadeTo(this.HelpT.gameObject,1,1f);
		yield return new WaitForSeconds(1f);
		Click.SetActive(true);
		
		if( SetCtrl.CtrlStyle == 1 ){
			Skill.collider.enabled = true;
			Fly.collider.enabled = false;
		}else{
			Fly.collider.enabled = true;
		}
	}
	IEnumerator help2()
	{
		Click.SetActive(false);
		Fly.collider.enabled = true;
		iTween.FadeTo(this.HelpT.gameObject,0,1f);
		iTween.FadeTo(this.HelpT2.gameObject,0,1f);
		yield return new WaitForSeconds(1f);
		HelpT.transform.localPosition =new Vector3(-2.6f,1.4f,1);
		HelpT.text = "获取钥匙，打开封印的门，\n准备好探险了吗？";
		iTween.FadeTo(this.HelpT.gameObject,1,1f);
		yield return new WaitForSeconds(0.5f);
		door.SetActive(true);
		key.SetActive(true);
	}
}
