/*
 * Sets a tk2dTextMesh's text per payment channel. Start gets the text mesh on the same object,
 * writes defaultStr, then writes numStr of each Pay2Num entry whose pay equals
 * LORVOTEC.Instance.mPay. The last match wins.
 */
using UnityEngine;
using System;

[Serializable]
public class Pay2Num {
    public PayID pay;
    public string numStr;
}

public class NumChange : MonoBehaviour {
    public string str1;
    public string str2;
    public string defaultStr;
    public Pay2Num[] pay2Nums;

    private tk2dTextMesh Text;

    void Start() {
        Text = GetComponent<tk2dTextMesh>();
        // A null default only logs and leaves the text as it was.
        if (defaultStr != null) {
            Text.text = defaultStr;
        }else {
            Debug.Log(transform.name + "pay num default is null");
        }
        for (int i = 0; i < pay2Nums.Length; i++) {
            if (LORVOTEC.Instance.mPay == pay2Nums[i].pay) {
                // A null numStr only logs and keeps the text already set.
                if (pay2Nums[i].numStr != null) {
                    Text.text = pay2Nums[i].numStr;
                } else {
                    Debug.Log(transform.name + "pay num is null");
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
