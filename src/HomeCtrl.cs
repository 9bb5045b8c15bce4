/*
 * Handles the home screen. Start schedules ShowStartGift for half a second later and calls
 * GetUpdateGift on LORVOTEC.Instance. The other methods each open a panel or scene, mostly through
 * SceneCtrl, SystemModel or LORVOTEC. The gift offered depends on the payment channel and on the
 * Novice_Gift and Super_Gift flags that GiftModel saves.
 */
using UnityEngine;

public class HomeCtrl : MonoBehaviour {
    #region CallBackFunction

    void Start() {        
        Invoke("ShowStartGift",0.5f);
        LORVOTEC.Instance.GetUpdateGift();
    }

    void ShowStartGift() {
        
        // A missing key reads as 0, so nothing is shown until the saved value is above 2.
        if (PlayerPrefs.GetInt("Challenge_LV0") > 2) {       // 游戏进度第三关后弹出新手礼包
            // Outside channel E, flag 0 shows Novice, flag 1 shows Large and any other value shows
            // nothing. Channel E always gets Large.
            if (LORVOTEC.Instance.mPay != PayID.E) {
                if (PlayerPrefs.GetInt("Novice_Gift", 0) == 0) {
                    SingletonBehaviour<SystemModel>.Instance.ShowGift(GiftID.Novice);
                }
                if (PlayerPrefs.GetInt("Novice_Gift", 0) == 1) {
                    SingletonBehaviour<SystemModel>.Instance.ShowGift(GiftID.Large);
                }
            } else {
                SingletonBehaviour<SystemModel>.Instance.ShowGift(GiftID.Large);
            }
        }
    }
    /// <summary>
    /// 进入关卡UI
    /// </summary>
    void GoToMainChallenge() {
        SceneCtrl.Instance.ChangeTo(SceneCtrl.SceneName.Main_Challenge, null); 
	}

    /// <summary>
    /// 设置界面
    /// </summary>
	void ShowSet() {
        SceneCtrl.Instance.OpenScene(SceneCtrl.SceneName.Set);
	}
	/// <summary>
    ///  好友排行榜界面
	/// </summary>
	void ShowRank() {
        LORVOTEC.Instance.ShowKTPlay();              	    
	}
	/// <summary>
    /// 礼包界面
	/// </summary>
    void ShowGift() {
        // Except on E and UNI, gifts follow an order: Novice until bought, then Super, then Large.
        // For example, Novice_Gift 1 and Super_Gift 0 shows Super. UNI and E always get Large.
        if (LORVOTEC.Instance.mPay != PayID.E && LORVOTEC.Instance.mPay != PayID.UNI) {
            if (PlayerPrefs.GetInt("Novice_Gift",0) == 0) {
                SingletonBehaviour<SystemModel>.Instance.ShowGift(GiftID.Novice);
            } else if(PlayerPrefs.GetInt("Super_Gift", 0) == 0){
                SingletonBehaviour<SystemModel>.Instance.ShowGift(GiftID.Super);
            }else {
                SingletonBehaviour<SystemModel>.Instance.ShowGift(GiftID.Large);
            }
        }else if(LORVOTEC.Instance.mPay == PayID.UNI) {
            SingletonBehaviour<SystemModel>.Instance.ShowGift(GiftID.Large);
        } else {
            SingletonBehaviour<SystemModel>.Instance.ShowGift(GiftID.Large);
        }
	}
	/// <summary>
    /// 反馈
	/// </summary>
	
	void ShowFeedBack() {
        LORVOTEC.Instance.ShowFeedBack();
	}
	/// <summary>
    /// 兑换界面
	/// </summary>
	void ShowRedemption() {	
        LORVOTEC.Instance.ShowRedemptionView();
	}
	/// <summary>
    /// 签到界面
	/// </summary>
	void ShowSign() {
        // Signing in needs both SignModel's isWeb and a network connection; otherwise only a tip
        // is shown.
        if (SingletonBehaviour<SignModel>.Instance.isWeb && Application.internetReachability != NetworkReachability.NotReachable) {
            SingletonBehaviour<SystemModel>.Instance.ShowSign();
        }else {
            LORVOTEC.Instance.ShowTip("网络未连接，无法签到");
        }

        
    }

    /// <summary>
    /// 商店界面
    /// </summary>
    void ShowShop() {
        // The cover goes up before the Prop scene opens.
        SingletonBehaviour<SystemModel>.Instance.ShowCover();
        SceneCtrl.Instance.OpenScene(SceneCtrl.SceneName.Prop);
        // Indexing gameObjs by the SceneName value assumes the array follows the enum's order. The
        // End_Prop found there switches to the shop view; ShowCoin uses it the same way for the
        // coin view.
        SceneCtrl.Instance.gameObjs[(int)SceneCtrl.SceneName.Prop].GetComponent<End_Prop>().ShowShop();
    }

    /// <summary>
    /// 转盘界面
    /// </summary>
    void ShowCoin() {
        SingletonBehaviour<SystemModel>.Instance.ShowCover();
        SceneCtrl.Instance.OpenScene(SceneCtrl.SceneName.Prop);   
        SceneCtrl.Instance.gameObjs[(int)SceneCtrl.SceneName.Prop].GetComponent<End_Prop>().ShowCoin();      
    }

    /// <summary>
    /// 道具列表第一个
    /// </summary>
    void ShowProp() {
        SingletonBehaviour<SystemModel>.Instance.ShowCover();
        SceneCtrl.Instance.OpenScene(SceneCtrl.SceneName.Prop);    
    }

    /// <summary>
    /// 显示推广
    /// </summary>
    void ShowMoreGame() {
        PayController.MoreGame();
    }

	#endregion
    
}
