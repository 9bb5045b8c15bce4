/*
 * Picks a price per payment channel. Start copies money from each Pay2Money entry whose pay equals
 * LORVOTEC.Instance.mPay into mMoney. The last match wins, and with no match the Inspector value
 * stays.
 */
using UnityEngine;
using System;

[Serializable]
public class Pay2Money {
    public PayID pay;
    public int money;
}

public class NeedMoney : MonoBehaviour {
    public Pay2Money[] pay2Moneys;
    public int mMoney;
    void Start() {
        for (int i = 0; i < pay2Moneys.Length; i++) {
            if (LORVOTEC.Instance.mPay == pay2Moneys[i].pay) {
                mMoney = pay2Moneys[i].money;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
