/*
 * Runs a pop-up for the Novice, Super and Large gift packs. Show or SetGiftID sets the static
 * mGiftID, InitGift builds the item counts from it and the payment channel, ChangeView shows the
 * matching artwork, and the panel then scales in at the camera position. The OK button either
 * starts a purchase, whose result arrives in HandleGiftCallBack, or adds the items at once. Both
 * paths add the counts to DateCtrl and can mark Novice or Super as bought in PlayerPrefs. Closing
 * shrinks and deactivates the panel, and OnDisable then runs OnComplete once.
 */
using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// Holds the item counts of one gift. They are added in order to DateCtrl.Shield, Slower, Smaller
/// and Clover.
/// </summary>
public class GiftInfo {
    public int item1Num;
    public int item2Num;
    public int item3Num;
    public int item4Num;

    public GiftInfo(int item1, int item2, int item3, int item4) {
        item1Num = item1;
        item2Num = item2;
        item3Num = item3;
        item4Num = item4;
    }
}

public class GiftModel : SingletonBehaviour<GiftModel>
{
    /// <summary>
    /// Static, so SetGiftID can set it before the panel is enabled and OnEnable calls InitGift.
    /// </summary>
    private static GiftID mGiftID;
    /// <summary>
    /// OnDisable calls it once and then clears it.
    /// </summary>
    public Action OnComplete;

    public Transform GiftNTrans;
    public Transform GiftSTrans;
    public Transform GiftLTrans;

    private GiftInfo giftInfo;

    /// <summary>
    /// Set true on enable. Set false when the scale-in tween finishes or the panel is disabled.
    /// </summary>
    private bool mOpen = false;
    /// <summary>
    /// The purchase index for the chosen gift: 6 for Large, 5 for Super and 4 for any other id.
    /// HandleGiftCallBack checks the pay codes of these same indices.
    /// </summary>
    private int mPayIndex = -1;

    /// <summary>
    /// The new callback replaces any earlier OnComplete without calling it.
    /// </summary>
    public void Show(GiftID giftID, Action callBack = null)
    {
        mGiftID = giftID;
        InitGift();
        OnComplete = callBack;
        transform.localScale = Vector3.zero;
        Transform mainCamera = Camera.main.transform;
        // Centres the panel on the camera's x and y so it appears in view wherever the camera is.
        transform.SetLocalPositionXY((mainCamera.localPosition.x), (mainCamera.localPosition.y));
        iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.6f, "easetype", iTween.EaseType.easeOutBack, "oncomplete", "ShowComplete", "oncompletetarget", gameObject));
    }
    void ShowComplete()
    {
        mOpen = false;
    }

    public void Hide()
    {
        // A coroutine cannot start on an inactive object, so Hide does nothing when the panel is
        // already hidden.
        if (gameObject.activeSelf) {
            StartCoroutine("Close");
        }
    }

    void OnEnable()
    {
        mOpen = true;
        InitGift();
        transform.localScale = Vector3.zero;
        Transform mainCamera = Camera.main.transform;
        transform.SetLocalPositionXY((mainCamera.localPosition.x), (mainCamera.localPosition.y));
        // Stops any tween still running, such as an unfinished shrink from Close, before the
        // scale-in starts.
        iTween.Stop(gameObject);
        iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.6f, "easetype", iTween.EaseType.easeOutBack, "oncomplete", "ShowComplete"));
    }

    public static void SetGiftID(GiftID id)
    {
        mGiftID = id;
    }

    public void OnDisable()
    {
        if (OnComplete != null) { OnComplete(); }
        OnComplete = null;
        mOpen = false;
    }

    public IEnumerator Close()
    {
        SingletonBehaviour<SystemModel>.Instance.HideCover();
        iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.6f, "easetype", iTween.EaseType.easeInBack));
        yield return new WaitForSeconds(0.6f);
        // Deactivating triggers OnDisable, so OnComplete runs only after the 0.6-second shrink.
        gameObject.SetActive(false);
    }

    void InitGift() {
        // Super gives 7 of each on AppStore and 6 elsewhere. Large gives 10, 10, 10 and 100 Clover
        // unless mPay is Other, which gives 8, 8, 8 and 100. An unlisted id keeps the previous
        // giftInfo.
        switch (mGiftID) {
            case GiftID.Novice:
                giftInfo = new GiftInfo(1,2,2,0);
                break;
            case GiftID.Super:
                if (LORVOTEC.Instance.mPay == PayID.AppStore) {
                    giftInfo = new GiftInfo(7,7,7,0);
                }else {
                    giftInfo = new GiftInfo(6,6,6,0);
                }
                break;
            case GiftID.Large:
                if (LORVOTEC.Instance.mPay != PayID.Other) {
                    giftInfo = new GiftInfo(10,10,10,100);
                } else {
                    giftInfo = new GiftInfo(8,8,8,100);
                }
                break;
        }
        ChangeView();
    }
    void ChangeView() {
        // All three views are hidden first, so only the current gift's view stays on.
        GiftNTrans.gameObject.SetActive(false);
        GiftSTrans.gameObject.SetActive(false);
        GiftLTrans.gameObject.SetActive(false);
        switch (mGiftID) {
            case GiftID.Novice:
                GiftNTrans.gameObject.SetActive(true);
                break;
            case GiftID.Super:
                GiftSTrans.gameObject.SetActive(true);
                break;
            case GiftID.Large:
                GiftLTrans.gameObject.SetActive(true);
                break;
        }

    }

    /// <summary>
    /// 按钮触发事件
    /// </summary>
    public void HandleBtnOK() {
        if (mGiftID == GiftID.Large) {
            mPayIndex = 6;
        }else if(mGiftID == GiftID.Super){
            mPayIndex = 5;
        }else {
            mPayIndex = 4;
        }


        // With mHasPay, the items wait for HandleGiftCallBack. Otherwise they are added now; for
        // example, Large on Other adds 8 Shield, 8 Slower, 8 Smaller and 100 Clover.
        if(LORVOTEC.Instance.mHasPay) {
            LORVOTEC.Purchase(mPayIndex);
        }else {
            DateCtrl.Shield += giftInfo.item1Num;
            DateCtrl.Slower += giftInfo.item2Num;
            DateCtrl.Smaller += giftInfo.item3Num;
            DateCtrl.Clover += giftInfo.item4Num;
            GameEventManager.TriggerCheckNum();

            if (mGiftID == GiftID.Novice) {
                PlayerPrefs.SetInt("Novice_Gift",1);
            }
        }
        
        Hide();
    }

    public void HandleBtnNO() {
        StartCoroutine("Close");
    }


    public void HandleGiftCallBack(string paycode) {
        Debug.Log("gift handle : " + paycode);
        // Only the pay codes of indices 4 to 6 are handled, and any other code is ignored.
        if(paycode == LORVOTEC.Instance.GetPayCodeWithIndex(4) ||
            paycode == LORVOTEC.Instance.GetPayCodeWithIndex(5) ||
            paycode == LORVOTEC.Instance.GetPayCodeWithIndex(6)) {

            // The items come from giftInfo, which was built for the current mGiftID. The gameId
            // and amount below follow the pay code.
            DateCtrl.Shield += giftInfo.item1Num;
            DateCtrl.Slower += giftInfo.item2Num;
            DateCtrl.Smaller += giftInfo.item3Num;
            DateCtrl.Clover += giftInfo.item4Num;
            GameEventManager.TriggerCheckNum();
            double gold = 0f;
            string gameId = null;

            // The amount reported: Novice is 2 on Other, 1 on AppStore and 0.1 elsewhere. Super is
            // 6 on AppStore and 8 elsewhere. Large is 18 on AppStore and 12 elsewhere.
            if(paycode == LORVOTEC.Instance.GetPayCodeWithIndex(4)) {
                gameId = "Gift_Novice";
                if (LORVOTEC.Instance.mPay == PayID.Other) {
                    gold = 2f;
                } else if (LORVOTEC.Instance.mPay == PayID.AppStore) {
                    gold = 1f;
                }else {
                    gold = 0.1f;
                }
            } else if (paycode == LORVOTEC.Instance.GetPayCodeWithIndex(5)) {
                gameId = "Gift_Super";
                if (LORVOTEC.Instance.mPay == PayID.AppStore) {
                    gold = 6f;
                }else {
                    gold = 8f;
                }
            } else if (paycode == LORVOTEC.Instance.GetPayCodeWithIndex(6)) {
                gameId = "Gift_Large";
                if (LORVOTEC.Instance.mPay == PayID.AppStore) {
                    gold = 18f;
                }else {
                    gold = 12f;
                }
            }
            UmengController.Pay(gold, Umeng.GA.PaySource.WEB, gameId, 1, gold);

            // HomeCtrl reads these flags to offer the next gift. Large sets no flag.
            if (mGiftID == GiftID.Novice) {
                PlayerPrefs.SetInt("Novice_Gift", 1);      
            }
            if(mGiftID == GiftID.Super) {
                PlayerPrefs.SetInt("Super_Gift", 1);
            }
        }
    }
}
