/*
 * Drives the player in a side-scrolling level: it moves the player sideways each frame, pulls it
 * down with its own acceleration in physics steps, and reacts to tagged colliders for turning,
 * slowing, webs, spiders, doors and deadly objects. OnEnable subscribes the handlers to the
 * GameEventManager events and resets all state through Date_Initial, so re-enabling the object
 * restarts a run. Several static fields are read by other classes, such as P_P for the last
 * position and bo_alive for whether the run is live. While the S_crashtime or S_staytime timer is
 * above zero, normal movement and gravity stop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerCtrl : MonoBehaviour {
    
    public GameObject P_Control;
    
    /// <summary>
    /// One particle trail per style; only the entry at the index saved under "Trail_Show" is
    /// played, and it is stopped at the door.
    /// </summary>
    public ParticleSystem[] Trail;
    public GameObject shield;
    public PlayerDie P_Die;
    public GameObject PropBt;
    public GameObject PowerM;
    
    #region Audio_Clip
    public AudioClip M_Skill_crash, M_Skill_turn, M_Fly;
    public AudioClip M_Touch_turn, M_Touch_die, M_Touch_land, M_Touch_door, M_Touch_star, M_Touch_key;
    #endregion

    public Occlusion oc;
    
    #region Vector3
    private Vector3 localScale, flyVec, forceVec, otherVec;
    #endregion

    #region Player
    /// <summary>
    /// P_direction is +1 or -1 and is multiplied into every horizontal move and flip; P_ID is the
    /// base sprite id, and P_ID + 1 is the second frame.
    /// </summary>
    public static int P_direction = 1, P_ID = 0;
    /// <summary>
    /// The *_effect values are baseline multipliers that are restored after webs and ground
    /// contact; the private *_percent values are the live multipliers that those contacts lower.
    /// </summary>
    public static float P_speed = 0, P_speed_effect = 0;
    private float P_speed_percent = 0;
    public static float P_fly = 0, P_fly_effect = 0;
    private float P_fly_percent = 0;
    public static float P_mass = 0, P_mass_effect = 0;
    private float P_mass_percent = 0;
    private tk2dSprite P_sprite;

    /// <summary>
    /// Seconds left of the crash dash; Update counts it down, and while it is above zero normal
    /// movement and gravity are skipped.
    /// </summary>
    private float S_crashtime = 0;
    /// <summary>
    /// Seconds left of the stay effect: Skill_stay sets 3, Still sets 300 and StillResume sets 0.
    /// </summary>
    public static float S_staytime = 0;
    private TrailRenderer S_crasheffect;
    private Vector3 P_Scale;
    public static bool bo_alive = false;
    private bool bo_success = false;
    #endregion

    #region Bool
    private bool bo_die = false,bo_relive = false ;
    /// <summary>
    /// Last position recorded by Date_Up; the turn handlers step back from it, and OnDisable sets
    /// it to (10,10,10).
    /// </summary>
    public static Vector3 P_P = Vector3.zero;
    /// <summary>
    /// Rate per second at which ground contact lowers P_speed_percent in OnCollisionStay.
    /// </summary>
    public static float Smooth = 0;

    public static bool bo_onweb = false;
    public static bool bo_becatch = false;
    private bool bo_turn = true;
    /// <summary>
    /// Seconds spent touching a touch_turn object; both stay handlers share it, and the exit
    /// handlers reset it.
    /// </summary>
    private float staytime = 0;

    #endregion

    /// <summary>
    /// Caches the sprite and zeroes the scratch vectors that the handlers later fill field by
    /// field.
    /// </summary>
    private void Awake() {
        iTween.Init(gameObject);
        P_sprite = GetComponent<tk2dSprite>();
        localScale = Vector3.zero;
        flyVec = Vector3.zero;
        forceVec = Vector3.zero;
        otherVec = Vector3.zero;
    }

    #region 準備(reset)
    /// <summary>
    /// Puts the player back in its state before the start; OnEnable calls it, so it runs on every
    /// activation, including the one after a relive. The collider stays disabled and bo_alive stays
    /// false until GameStart. End_Prop.bo_smaller picks scale 0.8 with radius 0.2; otherwise the
    /// scale is 1 with radius 0.26. Both branches set the three baseline multipliers to 1, and
    /// SetEffect copies them into the live ones.
    /// </summary>
    private void Date_Initial() {
        // The slower prop runs the whole game at 0.75 speed; otherwise the time scale goes back to
        // 1.
        if (End_Prop.bo_slower) { Time.timeScale = 0.75f; }
        else { Time.timeScale = 1f; }

        if (End_Prop.bo_smaller) {
            #region smaller
            P_speed_effect = 1f; 
            P_fly_effect = 1f; 
            P_mass_effect = 1f;
            P_Scale = new Vector3(0.8f, 0.8f, 1f);
            GetComponent<CapsuleCollider>().radius = 0.2f;
            GetComponent<CapsuleCollider>().height = 1.5f;
            #endregion
        }else {
            #region bigger
            P_speed_effect = 1f;
            P_fly_effect = 1f;
            P_mass_effect = 1f;
            P_Scale = new Vector3(1f, 1f, 1f);
            GetComponent<CapsuleCollider>().radius = 0.26f;
            GetComponent<CapsuleCollider>().height = 1f;
            #endregion
        }
        // Tweens to P_Scale over 0.5 s, which also undoes the shrink to zero from the door
        // animation.
        iTween.ScaleTo(gameObject, P_Scale, 0.5f);
        StartCoroutine("CheckPower");
        
        if (End_Prop.bo_shield) {
            iTween.FadeTo(shield, 1, 1.0f);
            shield.SetActive(true);
        }else {
            shield.SetActive(false);
        }
     
        GetComponent<Collider>().enabled = false;
        S_crasheffect = GetComponent<TrailRenderer>();
        transform.localEulerAngles = new Vector3(0, 0, 0);
        // Rotation and depth are frozen during play; the death code later frees Z rotation so the
        // body can tumble.
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;
        GetComponent<Rigidbody>().useGravity = false;
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        P_sprite.color = new Color(1f, 1f, 1f, 1f);
        P_sprite.spriteId = P_ID;
        bo_alive = false; bo_becatch = false; bo_onweb = false;
        ButtonCtrl.bo_SkillStay = false;
        P_direction = 1; S_crashtime = 0; S_staytime = 0;
        SetEffect();
        bo_turn = true;
        P_Control.SetActive(true);
        bo_success = false; bo_die = false; bo_relive = false; End_Prop.bo_relive = false;
    }

    /// <summary>
    /// Copies the baselines into the live multipliers and sets the ground drain rate to 2 per
    /// second.
    /// </summary>
    private void SetEffect() {
        Smooth = 2f;
        P_speed_percent = P_speed_effect;
        P_fly_percent = P_fly_effect;
        P_mass_percent = P_mass_effect;
    }
    #endregion

    /// <summary>
    /// Moves by speed × direction × live multiplier × frame time. For example, speed 4, direction
    /// -1, multiplier 0.5 and 0.02 s give -0.04 units. There is no movement while either timer
    /// runs, but P_P is refreshed on every call.
    /// </summary>
    private void Date_Up() {//當時間 小於0 物體開始移動
        if (S_crashtime <= 0 && S_staytime <= 0) {
            transform.Translate(P_speed * P_direction * P_speed_percent * Time.deltaTime, 0, 0);
        }
        P_P = transform.position;
    }

    private void OnEnable() {
        GameEventManager.GameStart += GameStart;
        GameEventManager.GameOver += GameOver;
        GameEventManager.GameSuccess += GameSuccess;

        GameEventManager.Fly += Fly;
        GameEventManager.Turn += Turn;
        GameEventManager.Skill_crash += Skill_crash;
        GameEventManager.Skill_turn += Skill_turn;
        GameEventManager.Skill_stay += Skill_stay;
        Date_Initial();
        CheckTrail();
    }

    private void OnDisable() {
        GameEventManager.GameStart -= GameStart;
        GameEventManager.GameOver -= GameOver;
        GameEventManager.GameSuccess -= GameSuccess;

        GameEventManager.Fly -= Fly;
        GameEventManager.Turn -= Turn;
        GameEventManager.Skill_crash -= Skill_crash;
        GameEventManager.Skill_turn -= Skill_turn;
        GameEventManager.Skill_stay -= Skill_stay;
        iTween.Stop(gameObject);
        P_P = new Vector3(10, 10, 10);
    }

    #region Listener
    /// <summary>
    /// Turns on collisions and sets bo_alive, which lets Update, FixedUpdate and the collision
    /// handlers act.
    /// </summary>
    private void GameStart() {
        Prop_Skill.skill = 0; GetComponent<Collider>().enabled = true;
        bo_alive = true;
    }
    /// <summary>
    /// The fall runs only when bo_die is false, so it does not run again when the relive prompt
    /// later fires GameOver after Die has already handled the death. The body is thrown back at 2
    /// units opposite its facing and up at 5, with gravity on, painted black and free to spin on Z.
    /// </summary>
    private void GameOver() {
        PowerM.SetActive(false);
        End_Prop.bo_restart = true;
        if(bo_die == false) {
            CameraCtrl.bo_move = false; Time.timeScale = 1f;
            EffectMusicController.Instance.Play(M_Touch_die, 0.35f);
            P_Control.SetActive(false);
            bo_alive = false; GetComponent<Collider>().isTrigger = false;
            GetComponent<Rigidbody>().velocity = new Vector2(P_direction * -2, 5);
            GetComponent<Rigidbody>().useGravity = true;
            S_crasheffect.enabled = false; P_sprite.color = new Color(0f, 0f, 0f, 1f);
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezePositionZ;
       }
    }

    private void GameSuccess() {
        if(SceneCtrl.CurrentScene == SceneCtrl.SceneName.Main_Challenge) {
            PropBt.SetActive(true);
        }else { PropBt.SetActive(false); }
    }

    //fly action
    private void Fly() {bo_becatch = false;
        // Sets the body's velocity to straight up at P_fly × the live fly multiplier and ends any
        // dash. For example, P_fly 6 in a web (0.5) gives 3; horizontal progress still comes from
        // Date_Up.
        EffectMusicController.Instance.Play(M_Fly);
        S_crashtime = 0;
        P_speed_percent = P_speed_effect;
        flyVec.x = 0;
        flyVec.y = P_fly * P_fly_percent;
        GetComponent<Rigidbody>().velocity = flyVec;
    }
    
    //turn action
    private void Turn() {
        // Flips the direction and mirrors the sprite through a negative X scale. For example,
        // P_Scale.x 0.8 with the direction turning to -1 gives localScale.x -0.8.
        EffectMusicController.Instance.Play(M_Touch_turn);
        P_direction *= -1;
        localScale.x = P_Scale.x * P_direction;
        localScale.y = P_Scale.y; localScale.z = 1;
        transform.localScale = localScale; ;
    }

    /// <summary>
    /// Starts a 0.15 s dash that Update applies; velocity is zeroed and FixedUpdate adds no gravity
    /// meanwhile.
    /// </summary>
    private void Skill_crash() {bo_becatch = false;
        EffectMusicController.Instance.Play(M_Skill_crash);
        S_crashtime = 0.15f;
        GetComponent<Rigidbody>().velocity = Vector3.zero;
    }
    //轉
    private void Skill_turn() {
        // Same flip as Turn, but with the skill sound.
        EffectMusicController.Instance.Play(M_Skill_turn);
        P_direction *= -1;
        localScale.x = P_Scale.x * P_direction;
        localScale.y = P_Scale.y; localScale.z = 1;
        transform.localScale = localScale; ;
    }
    //暫停
    private void Skill_stay() {
        // A 3-second hover: Update counts it down, holds velocity at zero and makes the collider a
        // trigger.
        S_staytime = 3;
    }
    #endregion
    //about Physic
    private void FixedUpdate() {
        
        // Gravity here is a downward acceleration of P_mass × the live multiplier, whatever the
        // body's mass. For example, P_mass 10 in a web gives -5. Success is polled every step, so
        // the door animation goes on after bo_alive is cleared.
        if (bo_alive) {//拍翅膀飛翔
            if (S_crashtime <= 0f && S_staytime <= 0f) {   
                forceVec.y = -1 * P_mass_percent * P_mass;
                GetComponent<Rigidbody>().AddForce(forceVec, ForceMode.Acceleration);
            }
        }
        Success();
    }

    #region 暫止
    /// <summary>
    /// A 300-second stay holds the player until StillResume clears it.
    /// </summary>
    public void Still() {
        S_staytime = 300;
    }
    public void StillResume() {
        S_staytime = 0;
    }
    /// <summary>
    /// Freezes the body fully for the current S_staytime, then restores the usual constraints with
    /// Z rotation free.
    /// </summary>
    private IEnumerator stay() {
        bo_becatch = false;
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        yield return new WaitForSeconds(S_staytime);
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezePositionZ;
    }
    #endregion

    /// <summary>
    /// Invoked 0.8 s after the first death, before "firstDead" is set.
    /// </summary>
    private void ShowOcclusion() {
        SingletonBehaviour<Occlusion>.Instance.ShowDeath();
    }
    private void Update() {
        // Runs once per death that Die handles: bo_relive latches so the prompt is spawned a
        // single time. The spawn height is capped at 2.1, so a death at y 3.4 spawns at (x, 2.1,
        // z).
        if(bo_die && !bo_relive) {
            if (transform.position.y >= 2.1f) { 
                otherVec.x= transform.position.x; otherVec.y = 2.1f; otherVec.z = transform.position.z;
                P_Die.Spawn(otherVec); 
            }else {P_Die.Spawn(transform.position);} 
            bo_relive = true;End_Prop.bo_restart = false;
            if(PlayerPrefs.GetInt("firstDead", 0) == 0) {
                Invoke("ShowOcclusion", 0.8f);
            }
        }

        if (bo_alive) {
            Date_Up();
            #region set crash effect
            // The dash moves at 8 units per second in the facing direction and then forces the
            // speed multiplier to 1. At 0.02 s per frame that is 0.16 units a frame, so 0.15 s
            // lasts about 8 frames. The trail renderer shows only while dashing.
            if (S_crashtime > 0) {
                S_crashtime -= Time.deltaTime;
                transform.Translate(8 * P_direction * P_speed_percent * Time.deltaTime, 0, 0);
                S_crasheffect.enabled = true;
                P_speed_percent = 1f;
            }else {
                S_crasheffect.enabled = false;
            }
            #endregion

            #region set stay effect
            // Hovering clears any spider catch and lets the player pass through solids.
            if (S_staytime > 0) { bo_becatch = false;
                GetComponent<Collider>().isTrigger = true;
                S_staytime -= Time.deltaTime;
                GetComponent<Rigidbody>().velocity = Vector3.zero;
            } else {
                GetComponent<Collider>().isTrigger = false;
            }
            #endregion

            #region flip sprite & set different ID
            // Unless a spider holds the player, frame P_ID + 1 shows while it rises faster than
            // 0.01, and P_ID shows otherwise.
            if (bo_becatch == false) {
                if (GetComponent<Rigidbody>().velocity.y > 0.01f) { P_sprite.spriteId = P_ID + 1; }
                else if (GetComponent<Rigidbody>().velocity.y <= 0.01f) { P_sprite.spriteId = P_ID; }
            }
            #endregion
        }
    }

    #region Collision
    /// <summary>
    /// The untagged turn sound plays even when the player is not alive; every gameplay reaction
    /// below needs bo_alive.
    /// </summary>
    void OnTriggerEnter(Collider other) {
       
        if (other.CompareTag("Untagged")) {//轉向效果音
            EffectMusicController.Instance.Play(M_Touch_turn);
        }
        if (other.CompareTag("star") && bo_alive) {//星星效果音
            EffectMusicController.Instance.Play(M_Touch_star);
        }
        if (other.CompareTag("key") && bo_alive) {//魚鑰效果音
            EffectMusicController.Instance.Play(M_Touch_key);
        }
        if (other.CompareTag("prop") && bo_alive) {
            EffectMusicController.Instance.Play(M_Touch_key);
        }
        if (bo_alive) {
            #region 觸控轉向
            if (other.CompareTag("touch_turn")) {
                // Steps back 0.1 units from the last position before turning, so P_P.x 5 while
                // facing +1 becomes 4.9.
                bo_turn = false; CSTransform.SetPositionX(transform, P_P.x - P_direction * 0.1f);
                GameEventManager.TriggerTurn();
            }
            #endregion
            #region 觸發死亡
            // A shield takes the hit and turns the player. Without one, challenge levels go
            // through Die, which can offer a relive, while other scenes end the game at once.
            if (other.CompareTag("touch_die")) {
                if (shield.activeSelf) {
                    StartCoroutine("shielddisappear");
                } else if (SceneCtrl.CurrentScene == SceneCtrl.SceneName.Main_Challenge) {
                    Die();
                } else {
                    GameEventManager.TriggerGameOver();
                }
            }
            #endregion
            #region 觸發完成
            // The door ends control and sets bo_success, which starts the animation in Success on
            // the next physics step.
            if (other.CompareTag("target")) {
                Time.timeScale = 1f;
                GameEventManager.TriggerEnterDoor(); GetComponent<Collider>().enabled = false;
                bo_alive = false; Power.power_left = 0;
                GetComponent<Rigidbody>().velocity = Vector3.zero;P_Control.SetActive(false);
                bo_success = true;
                ChallengeDoor.bo_enter = true;
                // GetInt gives 0 when "Trail_Show" was never saved.
                Trail[PlayerPrefs.GetInt("Trail_Show")].Stop();
                EffectMusicController.Instance.Play(M_Touch_door);
            }
            #endregion
            #region 蜘蛛網
            // Entering a web halves velocity once; the lasting slowdown comes from OnTriggerStay.
            if (other.CompareTag("web")) {
                GetComponent<Rigidbody>().velocity *= 0.5f;
                bo_onweb = true;
            }
            #endregion
            #region 蜘蛛
            // A spider catches the player only when it is not hovering; OnTriggerStay holds the
            // catch until exit, Fly, Skill_crash, the shield or a hover clears it.
            if (other.CompareTag("Enemy7") && S_staytime <= 0) {
                bo_becatch = true;
                GetComponent<Rigidbody>().velocity = Vector3.zero;
            }
            #endregion 
        }
    }

    /// <summary>
    /// At each multiple of 24 levels, such as 48, opens Prompt only if the saved progress for this
    /// stage under the hard or normal key equals 24.
    /// </summary>
    private void OpenPrompt() {  
        if(ChallengeCtrl.ChallengeLv % 24 == 0 && ChallengeCtrl.ChallengeLv != 0) {
            if (!ButtonCtrl.bo_hard && PlayerPrefs.GetInt("Challenge_LV" + ChallengeChoose.StageN) == 24) {
                SceneCtrl.Instance.OpenScene(SceneCtrl.SceneName.Prompt);
            }
            if (ButtonCtrl.bo_hard && PlayerPrefs.GetInt("Challenge_HLV" + ChallengeChoose.StageN) == 24) {
                SceneCtrl.Instance.OpenScene(SceneCtrl.SceneName.Prompt);
            }
        }
    }

    void OnCollisionEnter(Collision other) {
        if (other.gameObject.CompareTag("Untagged")) {//轉向效果音
            EffectMusicController.Instance.Play(M_Touch_turn);
        }
        // The landing sound needs a downward speed above 1 and plays even after death.
        if (other.gameObject.CompareTag("touch_walk")) {
            if (GetComponent<Rigidbody>().velocity.y < -1) {
                EffectMusicController.Instance.Play(M_Touch_land);
            }
        }
        if (bo_alive) {
            #region 轉向
            if (other.gameObject.CompareTag("touch_turn")) {
                bo_turn = false; CSTransform.SetPositionX(transform, P_P.x - P_direction * 0.1f);
                GameEventManager.TriggerTurn();
            }

            // turnL turns only a player facing +1, and turnR only one facing -1.
            if (other.gameObject.CompareTag("turnL") && P_direction > 0) {
                bo_turn = false; CSTransform.SetPositionX(transform, P_P.x - P_direction * 0.1f);
                GameEventManager.TriggerTurn();
            }
            if (other.gameObject.CompareTag("turnR") && P_direction < 0) {
                bo_turn = false; CSTransform.SetPositionX(transform, P_P.x - P_direction * 0.1f);
                GameEventManager.TriggerTurn();
            }
            #endregion
            #region 觸發死亡
            if (other.gameObject.CompareTag("touch_die")) {
                if (shield.activeSelf) {
                    StartCoroutine("shielddisappear");
                } else if (SceneCtrl.CurrentScene == SceneCtrl.SceneName.Main_Challenge) {
                    Die();
                } else {
                    GameEventManager.TriggerGameOver();
                }
            }
            #endregion 
            #region 減速
            // Ground stops sideways progress at once, except on objects named "smooth", where
            // OnCollisionStay drains it at the Smooth rate.
            if (other.gameObject.CompareTag("touch_walk") && other.gameObject.name != "smooth") {
                P_speed_percent = 0;
            }
            #endregion     
            #region 向上 向下
            // Pads set the velocity outright: 6 × the mass multiplier up or down, and direction ×
            // the speed multiplier across. For example, facing -1 on down at full multipliers
            // gives (-1, -6).
            if (other.gameObject.CompareTag("down")) {
                flyVec.x = P_direction * P_speed_percent; flyVec.y = -6 * P_mass_percent;
                GetComponent<Rigidbody>().velocity = flyVec;
            }           
            if (other.gameObject.CompareTag("up")) {
                flyVec.x = P_direction * P_speed_percent; flyVec.y = 6 * P_mass_percent;
                GetComponent<Rigidbody>().velocity = flyVec;
            }
            #endregion
        }else {
            #region 向上 向下
            // After death the pads push at half strength and against the facing, so facing +1 on
            // up gives (-1, 3).
            if (other.gameObject.CompareTag("down")) {
                flyVec.x = -P_direction * P_speed_percent; flyVec.y = -3 * P_mass_percent;
                GetComponent<Rigidbody>().velocity = flyVec;
            }           
            if (other.gameObject.CompareTag("up")) {
                flyVec.x = -P_direction * P_speed_percent; flyVec.y = 3 * P_mass_percent;
                GetComponent<Rigidbody>().velocity = flyVec;
            }
            if(other.gameObject.CompareTag("touch_die")) {
                EffectMusicController.Instance.Play(M_Touch_turn);
            }
            #endregion
        }
    }

    /// <summary>
    /// Staying in a touch_turn trigger for over 0.2 s turns the player again, placing it at P_P
    /// less 0.1 × direction with Z at 0.
    /// </summary>
    void OnTriggerStay(Collider other) {
        if (bo_alive) {
            #region 觸控轉向
            if (other.CompareTag("touch_turn")) {
                staytime += Time.deltaTime;
                if (staytime > 0.2f) {
                    staytime = 0f;
                    bo_turn = false;
                    transform.position = new Vector3(P_P.x - P_direction * 0.1f, P_P.y, 0);
                    GameEventManager.TriggerTurn();
                }
            }
            #endregion
            #region 蜘蛛網
            // In a web and not dashing, each live multiplier is capped at 0.5; a speed that ground
            // has set to 0 stays 0.
            if (other.CompareTag("web") && S_crashtime <= 0f && P_speed_percent != 0) { bo_onweb = true;
                if (P_speed_percent > 0.5) P_speed_percent = 0.5f;
                if (P_fly_percent > 0.5) P_fly_percent = 0.5f;
                if (P_mass_percent > 0.5) P_mass_percent = 0.5f;
            }
            #endregion
            #region 蜘蛛
            // A caught player is pinned 0.5 below the spider at Z -0.00001, showing the second
            // frame.
            if (other.gameObject.CompareTag("Enemy7") && bo_becatch == true && S_staytime <= 0) {
                P_sprite.spriteId = P_ID + 1;
                GetComponent<Rigidbody>().velocity = Vector3.zero;
                transform.position = other.gameObject.transform.position;
                CSTransform.SetPositionY(transform, other.transform.position.y-0.5f);
                CSTransform.SetPositionZ(transform, -0.00001f);
            }
            #endregion 
        }
    }

    void OnCollisionStay(Collision other) {
        if (bo_alive) {
            #region 減速
            // With Smooth 2 and 0.02 s steps, the multiplier falls by 0.04 a step, from 1 to 0 in
            // about 0.5 s.
            if (other.gameObject.CompareTag("touch_walk") && P_speed_percent > 0) {
                P_speed_percent -= Smooth * Time.deltaTime;
            }
            #endregion
            #region 觸控轉向
            // Same repeat turn as the trigger version, sharing staytime.
            if (other.gameObject.CompareTag("touch_turn")) {
                staytime += Time.deltaTime;
                if (staytime > 0.2f) {
                    staytime = 0f;
                    bo_turn = false;
                    transform.position = new Vector3(P_P.x - P_direction * 0.1f, P_P.y, 0);
                    GameEventManager.TriggerTurn();
                }
            }
            #endregion
        }
    }
    
    /// <summary>
    /// Leaving a turn object allows turning again; leaving a web restores all three baselines;
    /// leaving a spider frees the player.
    /// </summary>
    void OnTriggerExit(Collider other) {
        if (bo_alive) {
            if (other.CompareTag("touch_turn")) {
                staytime = 0f; bo_turn = true;
            }
            #region 蜘蛛網
            if (other.CompareTag("web")) {
                P_speed_percent = P_speed_effect; P_fly_percent = P_fly_effect; P_mass_percent = P_mass_effect;
                bo_onweb = false; 
            }
            #endregion
            #region 蜘蛛
            if (other.CompareTag("Enemy7")) {
                bo_becatch = false;
            }
            #endregion
        }
    }

    void OnCollisionExit(Collision other) {
        if (bo_alive) {
            if (other.gameObject.CompareTag("touch_turn") || other.gameObject.CompareTag("turnL") || other.gameObject.CompareTag("turnR")) {
                staytime = 0f; bo_turn = true;
            }
            // Leaving ground restores the speed multiplier, so sideways movement resumes.
            if (other.gameObject.CompareTag("touch_walk")) {
                P_speed_percent = P_speed_effect;
            }
        }
    }
    #endregion
    #region Other Date
    /// <summary>
    /// Handles a death in challenge mode. With no stars it fires GameOver with bo_die false; with
    /// stars it sets bo_die, so Update spawns the relive prompt. Either way it fires
    /// TriggerEnterDoor, stops the camera and controls, and throws the body into the same black,
    /// tumbling fall as GameOver.
    /// </summary>
    private void Die() {
        if (Star.star_getnum == 0) { bo_die = false; GameEventManager.TriggerGameOver(); }
        else {
            EffectMusicController.Instance.Play(M_Touch_die, 0.35f);
            bo_die = true;
        }
        GameEventManager.TriggerEnterDoor();
        PowerM.SetActive(false); CameraCtrl.bo_move = false; Time.timeScale = 1f;
        P_Control.SetActive(false);
        bo_alive = false; GetComponent<Collider>().isTrigger = false;
        flyVec.x = P_direction * -2; flyVec.y = 5; GetComponent<Rigidbody>().velocity = flyVec;
        GetComponent<Rigidbody>().useGravity = true;
        S_crasheffect.enabled = false; P_sprite.color = new Color(0f, 0f, 0f, 1f);
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezePositionZ;  
    }

    /// <summary>
    /// Each physics step while bo_success is set turns the player -5 degrees about Z around the
    /// door and aims the velocity at the door, scaled by the distance. It also issues a 2 s cubic
    /// shrink to zero whose completion calls TriggerSuccess.
    /// </summary>
    private void Success() {
        if (bo_success) {
            P_sprite.spriteId = P_ID + 1;//顯示正面
            transform.RotateAround(ChallengeLVCtrl.Door_P, Vector3.forward, -5f);
            GetComponent<Rigidbody>().velocity = ChallengeLVCtrl.Door_P - transform.position;
            iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(0f, 0f, 0f), "time", 2.0f, "easetype", iTween.EaseType.easeInCubic,
                 "oncompletetarget", gameObject, "oncomplete", "TriggerSuccess"));
        }
    }

    /// <summary>
    /// Clearing bo_success stops Success; motion is zeroed, and the prompt check runs before the
    /// success event fires.
    /// </summary>
    private void TriggerSuccess() {
        iTween.Stop(gameObject);
        bo_success = false;
        GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        OpenPrompt();
        GameEventManager.TriggerGameSuccess();
    }
  
    /// <summary>
    /// Stops every trail, then plays the saved style.
    /// </summary>
    private void CheckTrail() {
        foreach(ParticleSystem p in Trail) {
            p.Stop();
        }Trail[PlayerPrefs.GetInt("Trail_Show")].Play();
    }

    /// <summary>
    /// Turns PowerM off and back on after 0.1 s, so its components go through disable and enable.
    /// </summary>
    private IEnumerator CheckPower() {
        PowerM.SetActive(false);
        yield return new WaitForSeconds(0.1f);
        PowerM.SetActive(true);
    }

    /// <summary>
    /// Uses up the shield: turns the player as touch_turn would, blocks bo_turn for 0.1 s, fades
    /// the shield over 0.5 s and deactivates it when the fade ends.
    /// </summary>
    private IEnumerator shielddisappear() {
        bo_becatch = false; bo_turn = false;
        CSTransform.SetPositionX(transform, P_P.x - P_direction * 0.1f);
        GameEventManager.TriggerTurn();
        iTween.FadeTo(shield, 0, 0.5f);
        yield return new WaitForSeconds(0.1f);
        bo_turn = true;
        yield return new WaitForSeconds(0.4f);
        shield.SetActive(false);
    }
    #endregion
}
