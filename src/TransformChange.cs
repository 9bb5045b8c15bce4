/*
 * Moves the object per payment channel. Start sets localPosition to defaultPos, then to pos of
 * each Pay2Position entry whose pay equals LORVOTEC.Instance.mPay. The last match wins, and with
 * no match defaultPos stays.
 */
using UnityEngine;
using System;

[Serializable]
public class Pay2Position {
    public PayID pay;
    public Vector3 pos;
}

public class TransformChange : MonoBehaviour {
    public Vector3 defaultPos;
    public Pay2Position[] pay2Positions;

    void Start() {
        transform.localPosition = defaultPos;
        for (int i = 0; i < pay2Positions.Length; i++) {
            if (LORVOTEC.Instance.mPay == pay2Positions[i].pay) {
                transform.localPosition = pay2Positions[i].pos;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
