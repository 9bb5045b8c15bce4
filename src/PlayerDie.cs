/*
 * Shows the relive prompt where the player died in a challenge level: a clover price, a bobbing
 * player image, a relive button and a countdown bar. On opening it fades the pieces in; except on
 * the first death, it runs a timed window, then fires GameOver and recycles itself. Relive spends
 * clovers according to the static reliveNum, which rises by one per relive up to 4 and is reset to
 * 0 by GameOver.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerDie : MonoBehaviour {
    public GameObject clover, player, Bt_relive;
    public tk2dTextMesh price;
    GameObject Player;
    public tk2dTextMesh RelivePrice;
    public tk2dClippedSprite Rtime;
    /// <summary>
    /// Horizontal clip offset of the bar, falling from 0 by one third per second.
    /// </summary>
    float RtimeX;
    /// <summary>
    /// The price is chosen by index: 0→1, 1→5, 2→10, 3→15, 4→20; -1 marks the first-death offer.
    /// </summary>
    public static int reliveNum;

    private Vector3 Die_P;
    private float height;
    /// <summary>
    /// bo_reduce runs the bar; bo_openProp records that the prop screen is open.
    /// </summary>
    private bool bo_reduce = false, bo_openProp = false;
    private Rect ClipRect;
    private ButtonCtrl btnCtrl;

    /// <summary>
    /// btnCtrl stays null if no object named ButtonM exists.
    /// </summary>
    private void Awake() {
        ClipRect = new Rect(0, 0, 0, 0);
        GameObject go = GameObject.Find("ButtonM");
        if (go != null) {
            btnCtrl = go.GetComponent<ButtonCtrl>();
        }
    }

    private void OnEnable() {
        GameEventManager.GameOver += GameOver;
        Player = GameObject.FindGameObjectWithTag("Player");
        switch (reliveNum) {
            case 0: RelivePrice.text = "1"; break;
            case 1: RelivePrice.text = "5"; break;
            case 2: RelivePrice.text = "10"; break;
            case 3: RelivePrice.text = "15"; break;
            case 4: RelivePrice.text = "20"; break;
        }
        // Before the first death is recorded, the price shows 0 and reliveNum -1 selects the
        // first-death branch of Relive.
        if(PlayerPrefs.GetInt("firstDead", 0) == 0) {
            RelivePrice.text = "0"; reliveNum = -1;
        }
        // For deaths below y 0, the button sits at local y 1.3 and the image bobs 0.4 higher.
        if (transform.position.y < 0f) {
            CSTransform.SetLocalPositionY(Bt_relive.transform, 1.3f); height = 0.4f;
        } else { 
            CSTransform.SetLocalPositionY(Bt_relive.transform, 0.8f); height = 0f;
        }
        RtimeX = 0;
        bo_reduce = false;
        // Resets the countdown bar to full.
        Rtime.ClipRect = new Rect(0, 0, 1, 1);
        CSTransform.SetPositionZ(transform, -1.6f);
        // All four pieces start transparent and are faded in by appear or appearTip.
        clover.GetComponent<Renderer>().material.color = new Color(1, 1, 1, 0);
        player.GetComponent<Renderer>().material.color = new Color(1, 1, 1, 0);
        Bt_relive.GetComponent<Renderer>().material.color = new Color(1, 1, 1, 0);
        price.GetComponent<Renderer>().material.color = new Color(1, 1, 1, 0);
        if (PlayerPrefs.GetInt("firstDead", 0) == 0) {
            StartCoroutine("appearTip");
        } else {
            StartCoroutine("appear");
        }
        Die_P = transform.position;
        bo_openProp = false;
        MoveUp();
    }
    private void OnDisable() {
        GameEventManager.GameOver -= GameOver;
        iTween.Stop(clover);
        iTween.Stop(player);
        iTween.Stop(Bt_relive);
        iTween.Stop(price.gameObject);
    }

    private void GameOver() {
        reliveNum = 0;
    }

    private void Update() {
        // Slides the clip left a third of a unit per second; appear runs it for 3 s, reaching -1.
        if (bo_reduce) {
            RtimeX -= Time.deltaTime / 3.0f;
            ClipRect.x = RtimeX; ClipRect.y = 0;
            ClipRect.width = 1; ClipRect.height = 1;
            Rtime.ClipRect = ClipRect;
        }

        // Opening the prop screen stops and resets the countdown; closing it refills the bar and
        // restarts appear from its fade-in, giving the full window again.
        if (End_Prop.bo_open && !bo_openProp) {
            bo_openProp = true;
            StopCoroutine("appear");
            RtimeX = 0; bo_reduce = false;
        }
        if(bo_openProp && !End_Prop.bo_open) {
            ClipRect.x = 0; ClipRect.y = 0;
            ClipRect.width = 1; ClipRect.height = 1;
            Rtime.ClipRect = ClipRect;
            bo_openProp = false;
            StartCoroutine("appear");
        }
    }

    /// <summary>
    /// MoveUp and MoveDown call each other through oncomplete, bobbing the image 0.1 units over 1 s
    /// each way until OnDisable stops the tweens.
    /// </summary>
    private void MoveUp() {
        iTween.MoveTo(player, iTween.Hash("y", Die_P.y + height + 0.1f, "time", 1f, "easetype", iTween.EaseType.linear,
            "oncompletetarget", gameObject, "oncomplete", "MoveDown"));
    }
    private void MoveDown() {
        iTween.MoveTo(player, iTween.Hash("y", Die_P.y + height, "time", 1f, "easetype", iTween.EaseType.linear,
            "oncompletetarget", gameObject,"oncomplete", "MoveUp"));
    }

    //重生函數
    public void Relive() {
        #region 首次重生
        // On the first death with reliveNum -1, a relive costs 1 clover; with fewer clovers
        // nothing happens. Later deaths cost 1, 5, 10, 15 or 20, and a shortfall opens the Prop
        // scene in shop mode.
        if (PlayerPrefs.GetInt("firstDead", 0) == 0) {
            if (reliveNum == -1 && DateCtrl.Clover >= 1) {
                DateCtrl.Clover -= 1;
                GameEventManager.TriggerCheckNum();
                UmengController.Use("relive", 1, 1f);
                StartCoroutine("restart");
            }
        }
        #endregion
        else {
            if (reliveNum == 0 && DateCtrl.Clover >= 1) {
                DateCtrl.Clover -= 1;
                GameEventManager.TriggerCheckNum();
                UmengController.Use("relive", 1, 1f);
                StartCoroutine("restart");
            } else if (reliveNum == 1 && DateCtrl.Clover >= 5) {
                DateCtrl.Clover -= 5;
                GameEventManager.TriggerCheckNum();
                UmengController.Use("relive", 1, 5f);
                StartCoroutine("restart");
            } else if (reliveNum == 2 && DateCtrl.Clover >= 10) {
                DateCtrl.Clover -= 10;
                GameEventManager.TriggerCheckNum();
                UmengController.Use("relive", 1, 10f);
                StartCoroutine("restart");
            } else if (reliveNum == 3 && DateCtrl.Clover >= 15) {
                DateCtrl.Clover -= 15;
                GameEventManager.TriggerCheckNum();
                UmengController.Use("relive", 1, 15f);
                StartCoroutine("restart");
            }else if(reliveNum == 4 && DateCtrl.Clover >= 20) {
                DateCtrl.Clover -= 20;
                GameEventManager.TriggerCheckNum();
                UmengController.Use("relive", 1, 20f);
                StartCoroutine("restart");
            }
            else {
                End_Prop.bo_showshop = true;
                SceneCtrl.Instance.OpenScene(SceneCtrl.SceneName.Prop);
            }

        }
    }
    //重生協腳
    private IEnumerator restart() {

        // Blocks the button, stops the timeout, fires the clear and relive events, and fades the
        // prompt out while shrinking the player toward the start point plus (0, 0.45, 0.0001) over
        // 0.5 s.
        GameEventManager.TriggerCheckPlayerAll(0);
        End_Prop.bo_relive = true;
        Bt_relive.GetComponent<Collider>().enabled = false;
        StopCoroutine("appear");
        GameEventManager.TriggerClearAll();
        GameEventManager.TriggerRelive();
        CameraCtrl.bo_move = false;
        iTween.FadeTo(clover, 0, 0.5f);
        iTween.FadeTo(player, 0, 0.5f);
        iTween.FadeTo(Bt_relive, 0, 0.5f);
        iTween.FadeTo(price.gameObject, 0, 0.5f);
        iTween.ScaleTo(Player, Vector3.zero, 0.5f);
        iTween.MoveTo(Player, iTween.Hash("position", ChallengeLVCtrl.Start_P + new Vector3(0f, 0.45f, 0.0001f),
            "time", 0.5f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.5f);
        // Turning the player off and on reruns its OnEnable, which for PlayerCtrl resets it
        // through Date_Initial; P_P is set first.
        Player.SetActive(false);
        Player.transform.position = ChallengeLVCtrl.Start_P + new Vector3(0f, 0.45f, 0.0001f);
        PlayerCtrl.P_P = Player.transform.position;
        Player.SetActive(true);
        // The cap keeps the price at 20 from the fifth relive on.
        if(reliveNum < 4) {
            reliveNum++;
        }
        CameraCtrl.bo_move = true;
        btnCtrl.TriggerPlayerAll(1);
        this.Recycle();
    }
    
    /// <summary>
    /// The timed window: 0.5 s fade-in, then 1 s with the bar running, then a 2 s fade-out, then
    /// GameOver and recycle, 3.5 s in all.
    /// </summary>
    private IEnumerator appear() {
        iTween.FadeTo(clover, 1, 0.5f);
        iTween.FadeTo(player, 1, 0.5f);
        iTween.FadeTo(Bt_relive, 1, 0.5f);
        iTween.FadeTo(price.gameObject, 1, 0.5f);
        yield return new WaitForSeconds(0.5f);
        bo_reduce = true;
        yield return new WaitForSeconds(1f);
        iTween.FadeTo(clover, 0, 2f);
        iTween.FadeTo(player, 0, 2f);
        iTween.FadeTo(Bt_relive, 0, 2f);
        iTween.FadeTo(price.gameObject, 0, 2f);
        yield return new WaitForSeconds(2f);
        GameEventManager.TriggerGameOver();
        this.Recycle();
    }

    /// <summary>
    /// The first-death version has no timeout: the bar runs only 0.2 s, about one fifteenth of its
    /// width.
    /// </summary>
    private IEnumerator appearTip() {
        iTween.FadeTo(clover, 1, 0.5f);
        iTween.FadeTo(player, 1, 0.5f);
        iTween.FadeTo(Bt_relive, 1, 0.5f);
        iTween.FadeTo(price.gameObject, 1, 0.5f);
        yield return new WaitForSeconds(0.5f);
        bo_reduce = true;
        yield return new WaitForSeconds(0.2f);
        bo_reduce = false;
        
    }
}
