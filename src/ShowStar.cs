/*
 * Shows the star total for one of two stages on a tk2dTextMesh and turns a Lock object on or off,
 * refreshing when enabled and on GameEventManager.CheckLvBt. Stage 1 stays locked until StarNum[0]
 * plus HStarNum[0] reaches 69. Reaching it saves the Challenge_LV1 key, which keeps stage 1
 * unlocked from then on.
 */
using UnityEngine;

public class ShowStar : MonoBehaviour {
    public GameObject Lock;

    public enum stage {
        stage0,
        stage1
    }
    public stage s;

    tk2dTextMesh starnum;

    void Awake() {
        starnum = GetComponent<tk2dTextMesh>();
    }

    void OnEnable() {
        GameEventManager.CheckLvBt += CheckLvBt;
        CheckStarLock();
    }
    void OnDisable() {
        GameEventManager.CheckLvBt -= CheckLvBt;
    }
    void CheckLvBt() {
        CheckStarLock();
    }

    void CheckStarLock() {
        if (s == stage.stage0) {
            Lock.SetActive(false);
            starnum.text = (DateCtrl.StarNum[0] + DateCtrl.HStarNum[0]).ToString() + "/144";
        }
        if (s == stage.stage1) {
            if(!PlayerPrefs.HasKey("Challenge_LV1")) {
                Lock.SetActive(true);
                // For example, a total of 68 shows "68/69" with the lock; 69 unlocks stage 1 and
                // switches to its count out of 144.
                if (DateCtrl.StarNum[0] + DateCtrl.HStarNum[0] < 69) {
                    starnum.text = (DateCtrl.StarNum[0] + DateCtrl.HStarNum[0]).ToString() + "/69";
                }
                else {
                    PlayerPrefs.SetInt("Challenge_LV1", 1);
                    Lock.SetActive(false);
                    starnum.text = (DateCtrl.StarNum[1] + DateCtrl.HStarNum[1]).ToString() + "/144";
                }
            }
            else {
                Lock.SetActive(false);
                starnum.text = (DateCtrl.StarNum[1] + DateCtrl.HStarNum[1]).ToString() + "/144";
            }
        }
    }

}
