/*
 * Drives an enemy that tweens down to a random height, then hangs under gravity and swings with a
 * sideways push, playing its "Enemy7" animation at random intervals. A player touching it sends it
 * back up to starth, and the player leaving brings it down again. In Main_Spider a staytime
 * countdown (or a stab skill) makes it retreat to local y 0 and deactivate. staytime works as a
 * state: zero or more is counting, between -1 and 0 means retreat now, and exactly -1 means final
 * retreat.
 */
using UnityEngine;

public class Enemy7 : MonoBehaviour {
	
	public float starth;//开始时的Y值
	public float height;//后摇限定的Y值
	public float actionCD;
	
	private float cd;
	
	public float appearspeed;//出现时的速度
	public float disappearspeed;//逃跑时的速度

	public float force_min;
	public float force_max;
	
	float staytime;
	
	void OnEnable(){
		GameEventManager.ClearAll += ClearAll;
		// In Main_Spider these values replace whatever was set in the inspector. In other scenes
		// staytime keeps its default of 0, so the staytime >= 0 checks in the trigger handlers
		// pass.
		if (SceneCtrl.CurrentScene == SceneCtrl.SceneName.Main_Spider) {
			starth = -1;
			height = Random.Range(-5.5f,-2.5f);
			actionCD = 1;
			appearspeed = 1.5f;
			disappearspeed = 2;
			force_min = 0.2f;
			force_max = 0.5f;
			staytime = Random.Range (5f, 8f);
		}
		rigidbody.useGravity = false;
		rigidbody.constraints = RigidbodyConstraints.FreezePositionZ|RigidbodyConstraints.FreezeRotation;
		cd = Random.Range (this.actionCD, this.actionCD + 2);
		// While tweening, gravity is off and rotation is frozen; when it reaches height,
		// UseGravity runs and lets it hang and swing.
		iTween.MoveTo(this.gameObject,iTween.Hash("y",height,"speed",appearspeed,"islocal",true,"easetype",iTween.EaseType.easeOutBack,"oncomplete","UseGravity","oncompletetarget",this.gameObject));
	}
	
	void OnDisable(){
		GameEventManager.ClearAll -= ClearAll;
	}
	
	void ClearAll(){
		// Only on a relive does it repeat the OnEnable descent; otherwise ClearAll leaves it
		// untouched.
		if (End_Prop.bo_relive) {
			rigidbody.useGravity = false;
			rigidbody.constraints = RigidbodyConstraints.FreezePositionZ|RigidbodyConstraints.FreezeRotation;
			cd = Random.Range (this.actionCD, this.actionCD + 2);
			iTween.MoveTo(this.gameObject,iTween.Hash("y",height,"speed",appearspeed,"islocal",true,"easetype",iTween.EaseType.easeOutBack,"oncomplete","UseGravity","oncompletetarget",this.gameObject));
		}
	}
	
	void Update () {
		if (SceneCtrl.CurrentScene == SceneCtrl.SceneName.Main_Spider) {
			// While Skill_stab.AttackCD lies strictly between -1 and 0, staytime becomes -0.5 and
			// the retreat starts in the same frame. The != -1 test keeps this from happening after
			// the final retreat.
			if(Skill_stab.AttackCD < 0 && Skill_stab.AttackCD > -1 && staytime != -1){
				staytime = -0.5f;
			}
			if(staytime >= 0){
				staytime -= Time.deltaTime;
			}else if(staytime < 0 && staytime >-1){
				staytime = -1;
				CSTransform.SetPositionZ(transform,1.5f);
				Back();
			}
		}
		// This check uses local y, so the animation timer runs only once it has come down to
		// height or lower. cd is drawn again each time from actionCD to actionCD + 2.
		if(transform.localPosition.y <= height){
			if(cd > 0){
				cd -= Time.deltaTime;
			}else{
				cd = Random.Range (this.actionCD, this.actionCD + 2);
				GetComponent<tk2dSpriteAnimator>().Play("Enemy7");
			}
		} 
	}
	
	void UseGravity(){
		// Rotation around Z is unfrozen so it can swing, and the impulse always pushes toward +x
		// by force_min to force_max.
		rigidbody.constraints = RigidbodyConstraints.FreezePositionZ|RigidbodyConstraints.FreezeRotationX|RigidbodyConstraints.FreezeRotationY;
		rigidbody.useGravity = true;
		rigidbody.AddForce(new Vector3(Random.Range(force_min,force_max),0,0),ForceMode.Impulse);
	}
	
	void Stop(){
		// It deactivates only after the final Main_Spider retreat. A normal retreat ends at starth
		// with its velocity cleared.
		if(SceneCtrl.CurrentScene == SceneCtrl.SceneName.Main_Spider && staytime == -1){
			this.gameObject.SetActive(false);
		}
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
	}
	
	void Back(){
		rigidbody.constraints = RigidbodyConstraints.FreezePositionZ|RigidbodyConstraints.FreezeRotation;
		rigidbody.useGravity = false;
		iTween.Stop(this.gameObject);
		// Stops the running tween first so the two moves don't fight. The final retreat goes to
		// local y 0; a player-triggered retreat goes to starth.
		if(staytime == -1){
			iTween.MoveTo(this.gameObject,iTween.Hash("y",0,"speed",disappearspeed,"islocal",true,"easetype",iTween.EaseType.easeOutQuad,"oncomplete","Stop","oncompletetarget",this.gameObject));
		}else{
			iTween.MoveTo(this.gameObject,iTween.Hash("y",starth,"speed",disappearspeed,"islocal",true,"easetype",iTween.EaseType.easeOutQuad,"oncomplete","Stop","oncompletetarget",this.gameObject));
		}
	}
	
	void OnTriggerEnter(Collider other){
		// It doesn't retreat while PlayerCtrl.S_staytime is positive.
		if (other.tag == "Player" && staytime >= 0 && PlayerCtrl.S_staytime <= 0 && PlayerCtrl.bo_alive) {
			Back ();
		} 
	}
	
	void OnTriggerExit(Collider other){
		// It comes back down when the player leaves, using the same descent as OnEnable.
		if (other.tag == "Player" && staytime >= 0 && PlayerCtrl.bo_alive) {
			rigidbody.useGravity = false;
			rigidbody.constraints = RigidbodyConstraints.FreezePositionZ|RigidbodyConstraints.FreezeRotation;
			iTween.Stop(this.gameObject);
			iTween.MoveTo(this.gameObject,iTween.Hash("y",height,"speed",appearspeed,"islocal",true,"easetype",iTween.EaseType.easeOutBack,"oncomplete","UseGravity","oncompletetarget",this.gameObject));
		}
		
	}
}
