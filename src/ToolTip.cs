/*
 * Runs a popup shown before a level that displays the challenge level, the skill hint for
 * SkillDate.SkillID and buttons that spend stored props. Each enable resets the popup and scales
 * it in. As the tween starts it triggers CheckSkill, which also fires CheckNum for the prop icons,
 * and shows the cover. When the tween ends it sets mCancel, and only after that does Hide close
 * the popup. Buying a prop sets its End_Prop flag and uses one stored unit, or opens the Prop
 * scene when none is left.
 */
using UnityEngine;

public class ToolTip : MonoBehaviour {

    public tk2dTextMesh LVNum;
    public Transform TurnTrans;
    public Transform StayTrans;
    public Transform CrashTrans;

    /// <summary>
    /// Becomes true when the scale-in finishes, and Hide ignores every call before that.
    /// </summary>
    private bool mCancel=false;
    private bool bo_open = true;
  

    void Date_Initial()
    {
        bo_open = true;
        mCancel = false;
        transform.localScale = Vector3.zero;
        transform.position = new Vector3(0,0,-1.5f);
        LVNum.text = ChallengeCtrl.ChallengeLv.ToString();
        // Levels above 24 are shown counted from 24, so level 30 displays as 6.
        if (ChallengeCtrl.ChallengeLv > 24)
        {
            LVNum.text = (ChallengeCtrl.ChallengeLv-24).ToString();
        }
        LVNum.Commit();
    }

    void OnEnable()
    {
        Date_Initial();
        // Subscribed before the tween starts, so the CheckSkill event raised in CanClick reaches
        // this instance.
        GameEventManager.CheckSkill += CheckSkill;
        iTween.Stop(gameObject);
        // After a 0.1 s delay the popup scales up from zero with an overshoot over 0.6 s. CanClick
        // runs as the tween starts and CanCancel when it ends.
        iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.6f, "easetype", iTween.EaseType.easeOutBack,"islocal",true,"delay", 0.1f, "onstart", "CanClick", "onstarttarget", gameObject, "oncomplete", "CanCancel", "oncompletetarget", gameObject));
    }

    private void CanClick()
    {
        Debug.Log("Start Tool Tip Start");
        GameEventManager.TriggerCheckSkill();
        SystemModel.Instance.ShowCover();
        if (!gameObject.activeSelf)
            gameObject.SetActive(true);
    }

    private void CanCancel()
    {
        mCancel = true;
        Debug.Log("Start Tool Tip End");
      
    }

    void OnDisable()
    {
        bo_open = false;
        SystemModel.Instance.HideCover();
        // Unsubscribing here keeps a closed popup from reacting to later CheckSkill events.
        GameEventManager.CheckSkill -= CheckSkill;
    }

    void CheckSkill() {
        Debug.Log("11");
        // Exactly one hint object stays active: 1 shows StayTrans, 2 shows CrashTrans, and 0 or
        // any other ID shows TurnTrans.
        switch (SkillDate.SkillID)
        {
            case 0:
                {
                    TurnTrans.gameObject.SetActive(true);
                    CrashTrans.gameObject.SetActive(false);
                    StayTrans.gameObject.SetActive(false);
                    break;
                }
            case 1:
                {
                    TurnTrans.gameObject.SetActive(false);
                    CrashTrans.gameObject.SetActive(false);
                    StayTrans.gameObject.SetActive(true);
                    break;
                }
            case 2:
                {
                    TurnTrans.gameObject.SetActive(false);
                    CrashTrans.gameObject.SetActive(true);
                    StayTrans.gameObject.SetActive(false);
                    break;
                }
            default:
                {
                    TurnTrans.gameObject.SetActive(true);
                    CrashTrans.gameObject.SetActive(false);
                    StayTrans.gameObject.SetActive(false);
                    break;
                }
        }
        // Refreshes CheckNum listeners, such as the CheckProp icons, after the hint has switched.
        GameEventManager.TriggerCheckNum();
    }
    private void PropBuy(tk2dUIItem bt)
    {
        // The button object's name selects the prop. A prop already flagged in End_Prop is
        // ignored, so each press spends at most one unit.
        string name = bt.gameObject.name;
        if (name == "slower" && !End_Prop.bo_slower)
        {
            // With stock, the prop is flagged for use, one unit is taken and CheckNum refreshes
            // the icons. With none left, the Prop scene opens instead.
            if (DateCtrl.Slower > 0)
            {
                End_Prop.bo_slower = true;
                DateCtrl.Slower--;
                GameEventManager.TriggerCheckNum();
                UmengController.Use(name, 1, 800);
            }
            else
            {
                SceneCtrl.Instance.OpenScene(SceneCtrl.SceneName.Prop);
            }
        }
        if (name == "shield" && !End_Prop.bo_shield)
        {
            if (DateCtrl.Shield > 0)
            {
                End_Prop.bo_shield = true;
                DateCtrl.Shield--;
                GameEventManager.TriggerCheckNum();
                UmengController.Use(name, 1, 10);
            }
            else
            {
                SceneCtrl.Instance.OpenScene(SceneCtrl.SceneName.Prop);
            }
        }
        if (name == "smaller" && !End_Prop.bo_smaller)
        {
            if (DateCtrl.Smaller > 0)
            {
                End_Prop.bo_smaller = true;
                DateCtrl.Smaller--;
                GameEventManager.TriggerCheckNum();
                UmengController.Use(name, 1, 800);
            }
            else
            {
                SceneCtrl.Instance.OpenScene(SceneCtrl.SceneName.Prop);
            }
        }
    }

    void Hide()
    {
        // Before the scale-in ends, Hide does nothing. After it, closing also resets
        // ChallengeCtrl.ChallengeLv to 0.
        if (mCancel)
        {
            ChallengeCtrl.ChallengeLv = 0;
            gameObject.SetActive(false);
        }
    }

}
