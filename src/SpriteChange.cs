/*
 * Chooses a tk2dSprite's sprite per payment channel. Start gets the tk2dSprite on the same object
 * and sets defaultStr. It then sets spriteStr of each Pay2Sprite entry whose pay equals
 * LORVOTEC.Instance.mPay. The last match wins, and with no match the default stays.
 */
using UnityEngine;
using System;

[Serializable]
public class Pay2Sprite {
    public PayID pay;
    public string spriteStr;
}
public class SpriteChange: MonoBehaviour {
    public string spriteStr1;
    public string spriteStr2;
    public string defaultStr;
    public Pay2Sprite[] pay2Items;

    private tk2dSprite sprite;
    private tk2dTextMesh text;
    private string name;
    void Start() {
        sprite = GetComponent<tk2dSprite>();
        // A null default only logs and leaves the current sprite.
        if (defaultStr != null) {
            sprite.SetSprite(defaultStr);
        } else {
            Debug.Log(transform.name + "pay sprite default is null");
        }
        for (int i = 0; i < pay2Items.Length; i++) {
            if(LORVOTEC.Instance.mPay == pay2Items[i].pay) {
                // A null entry only logs and keeps the sprite set before it.
                if (pay2Items[i].spriteStr != null) {
                    sprite.SetSprite(pay2Items[i].spriteStr);
                } else {
                    Debug.Log(transform.name + "pay sprite is null");
                }
            }
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
