/*
 * Shows one counter from DateCtrl, chosen by s, on the attached tk2dTextMesh. It refreshes when
 * enabled and on every GameEventManager.CheckNum event while enabled, and unsubscribes on disable.
 * For Score, it shows the record of the stage in ChallengeChoose.StageN.
 */
using UnityEngine;

public class ShowNum : MonoBehaviour {

    public enum Show {
        Shield,
        Slower,
        Smaller,
        Coin,
        Clover,
        Score
    }
    public Show s;

    tk2dTextMesh t;

    void Awake() {
        t = GetComponent<tk2dTextMesh>();
    }
    
    void OnEnable() {
        GameEventManager.CheckNum += CheckNum;
        CheckNum();
    }
    void OnDisable() {
        GameEventManager.CheckNum -= CheckNum;
    }
    void CheckNum() {
        if (s == Show.Shield) {
            t.text = DateCtrl.Shield.ToString();
        }
        if (s == Show.Slower) {
            t.text = DateCtrl.Slower.ToString();
        }
        if (s == Show.Smaller) {
            t.text = DateCtrl.Smaller.ToString();
        }
        if (s == Show.Coin) {
            t.text = DateCtrl.Coin.ToString();
        }
        if (s == Show.Clover) {
            t.text = DateCtrl.Clover.ToString();
        }
        if (s == Show.Score) {
            t.text = DateCtrl.Record[ChallengeChoose.StageN].ToString();
        }
    }
}
