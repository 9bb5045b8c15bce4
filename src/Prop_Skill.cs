/*
 * Skill pickup that stores a code in the static skill for ButtonCtrl.TriggerPropSkill: 1 for turn,
 * 2 for stay, 3 for crash. In the spider scene it spawns at a random height with a random style
 * and falls. After pickup it hides its renderer and collider until the Relive event shows them
 * again.
 */
using UnityEngine;

public class Prop_Skill : MonoBehaviour {
	
	public enum SkillStye {stay,crash,turn};
	public SkillStye style;
	public static int skill;
	private tk2dSprite SpriteSkill;
	public static bool bo_bosstime;
	
	void Awake()
	{
		SpriteSkill = GetComponent<tk2dSprite>();
	}
	
	void Date_Initial()
	{
		if(SceneCtrl.CurrentScene == SceneCtrl.SceneName.Main_Spider)
		{
			// Random.Range on floats gives a height from 5 to 10.
			CSTransform.SetPositionY(transform,Random.Range(5.0f,10.0f));
			bo_bosstime = true;
		}
		else{
			bo_bosstime = false;
		}
		
		if(bo_bosstime)
		{
			// Integer Random.Range excludes 3, so r is 0, 1 or 2, one style each.
			int r = Random.Range(0,3);
		    switch(r)
		    {
		    case 0:style = SkillStye.stay;
				break;
		    case 1:style = SkillStye.crash;
				break;
		    case 2:style = SkillStye.turn;
				break;
		    }	
		}	
		
		
		
		// The sprite index follows the style: stay 0, crash 1, turn 2.
		if(style == SkillStye.stay)
		{
			SpriteSkill.spriteId = 0;
		}
		
		if(style == SkillStye.crash)
		{
			SpriteSkill.spriteId = 1;
		}
		
		if(style == SkillStye.turn)
		{
			SpriteSkill.spriteId = 2;
		}
	}
	
	void OnEnable()
	{
		GameEventManager.Relive += Relive;
		Date_Initial();
	}
	
	void OnDisable()
	{
		GameEventManager.Relive -= Relive;
	}
	
	void Relive()
	{
		renderer.enabled = true;
		collider.enabled = true;
	}
	
	void Update()
	{
		if(bo_bosstime)
		{
			transform.Translate(new Vector3(0,-1 * Time.deltaTime,0));
		}
		
		if(transform.position.y < -5.0f)
		{
			// Below -5 the object is turned off and on, which reruns OnEnable and Date_Initial; in
			// the spider scene that replaces the 4.5 height with a new random one.
			gameObject.SetActive(false);	
			CSTransform.SetPositionY(transform,4.5f);
			gameObject.SetActive(true);
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player" && PlayerCtrl.bo_alive)
		{
			if(style == SkillStye.stay)
		    {
			    skill = 2;
			}
			
			if(style == SkillStye.crash)
		    {
			    skill = 3;
			}
			
			if(style == SkillStye.turn)
		    {
			    skill = 1;	
			}
			
			renderer.enabled = false;
			collider.enabled = false;
			
			if(bo_bosstime)
			{
				CSTransform.SetPositionY(transform,Random.Range(5.0f,10.0f));
				gameObject.SetActive(true);
			}
	   }
	}
}
