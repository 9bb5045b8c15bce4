/*
 * Renames its GameObject per payment channel. Start applies defaultStr, then nameStr of each
 * Pay2Str entry whose pay equals LORVOTEC.Instance.mPay, so the last match wins.
 */
using UnityEngine;
using System;

[Serializable]
public class Pay2Str {
    public PayID pay;
    public string nameStr;
}
public class StringChange : MonoBehaviour {
    public string str1;
    public string str2;
    public string defaultStr;
    public Pay2Str[] pay2Strs;

    void Start() {
        if (defaultStr != null) {
            gameObject.name = defaultStr;
        } else {
            Debug.Log(transform.name + "default is null");
        }
        for (int i = 0; i < pay2Strs.Length; i++) {
            if (LORVOTEC.Instance.mPay == pay2Strs[i].pay) {
                if (pay2Strs[i].nameStr != null) {
                    gameObject.name = pay2Strs[i].nameStr;
                } else {
                    // transform.name is the GameObject's name, so this log shows the name already
                    // applied.
                    Debug.Log(transform.name + "is null");
                }
            }
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
