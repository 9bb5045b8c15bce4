/*
 * Shows or hides its GameObject per payment channel. Start first applies mShow, then the active
 * flag of each Pay2Active entry whose pay equals LORVOTEC.Instance.mPay. The last match wins, and
 * with no match mShow stays.
 */
using UnityEngine;
using System;

[Serializable]
public class Pay2Active {
    public PayID pay;
    public bool active;
}
public class GameObjectChange : MonoBehaviour {
    public bool mShow;
    public Pay2Active[] pay2Actives;
    void Start() {
        gameObject.SetActive(mShow);
        for (int i = 0; i < pay2Actives.Length; i++) {
            if (LORVOTEC.Instance.mPay == pay2Actives[i].pay) {
                gameObject.SetActive(pay2Actives[i].active);
            }
        }

    }

    // Update is called once per frame
    void Update()
    {

    }
}
