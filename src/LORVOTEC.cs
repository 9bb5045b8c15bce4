/*
 * Keeps one persistent object that connects the game to Umeng analytics and sharing, KTPlay and
 * the pay SDKs, and sends purchase results back into the scene. Awake keeps the single instance
 * and starts Umeng, CmBillingAndroid (on Android when mPay is And) and a KTPlay component. Start
 * then initialises payment with the PayInfo entry that mPay indexes, and points all KTPlay
 * callbacks at onKTPlay. Purchase looks up a pay code, PayOrder sends it to PayController or
 * CmBillingAndroid, and OnBillingResult passes the outcome to PaySuccess or PayFailed. Update-gift
 * flags live in PlayerPrefs between calls.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System;

/// <summary>
/// InitPay, Purchase and GetPayCodeWithIndex cast the selected value to int and use it as an index
/// into mPayInfo, so the member order decides which entry is used. For example, And is 3 and
/// selects mPayInfo[3].
/// </summary>
public enum PayID
{
    UNI,
    E,
    MM,
    And,
    Other,
    NULL,
    AppStore,
}

public class LORVOTEC : MonoBehaviour {

    /// <summary>
    /// Awake or the Instance getter sets this field. Purchase reads it directly, not through
    /// Instance, so an object must already have run Awake or Instance must have been read first.
    /// </summary>
    private static LORVOTEC instance;
    //-----------UMENG-----------
    [SerializeField]
    public bool mHasUmeng = true;
    /// <summary>
    /// Bit 0 gates ShowFeedBack. The default of -1 has every bit set, so feedback is on, while a
    /// value such as 2 turns it off.
    /// </summary>
    [SerializeField]
    public int mUmengMask = -1;
    [SerializeField]
    public string umengKey = "YOUR_UMENG_APP_KEY";
    [SerializeField]
    public string umengSercert = "YOUR_UMENG_APP_SECRET";
    [SerializeField]
    public string umengChannel = "easou2";
    [SerializeField]
    public string iosUmengKey = "YOUR_IOS_UMENG_APP_KEY";
    [SerializeField]
    public string iosUmengChannel = "AppStore";
    //-----------kTplay-----------
    [SerializeField]
    public bool mHasKTPlay = true;

    [SerializeField]
    public string mKTAppKey = "YOUR_KTPLAY_APP_KEY";
    [SerializeField]
    public string mKTAppSercert = "YOUR_KTPLAY_APP_SECRET";

    //-----------Bundleidentifier-----------

    [SerializeField]
    public string BundleIdentifier { get; set; }

    [SerializeField]
    public string Orientation { get; set; }

    //---------PAY----------

    [SerializeField]
    public bool mHasPay = true;

    [SerializeField]
    public PayID mPay = PayID.NULL;

    /// <summary>
    /// InitPay hands each entry's appinfos to the SDK, and apppays[payIndex].paycode supplies the
    /// codes for a purchase. Entries are chosen by position, not by the PayID passed to their
    /// constructor.
    /// </summary>
    [SerializeField]
    public PayInfo[] mPayInfo = new PayInfo[] {    new PayInfo(PayID.MM,   new string[]{"YOUR_MM_APP_ID","YOUR_MM_APP_KEY"}),
	                                               new PayInfo(PayID.UNI), 
                                                   new PayInfo(PayID.E),
                                                   new PayInfo(PayID.And),
                                                   new PayInfo(PayID.Other),
                                                   new PayInfo(PayID.AppStore)  };

	private SIMID mSimID = SIMID.NULL;

    /// <summary>
    /// AddComponent runs Awake at once, so a newly created object has already stored itself in
    /// instance and been marked DontDestroyOnLoad before the assignment completes.
    /// </summary>
    public static LORVOTEC Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(LORVOTEC)) as LORVOTEC;
                if (instance == null)
                {
                    instance = new GameObject("LORVOTEC").AddComponent<LORVOTEC>();
                }
            }
            return instance;
        }
    }

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            // DoBilling is given the strings "LORVOTEC" and "OnBillingResult". These match the
            // name Instance gives a created object and the handler below, so the names must stay
            // in step.
            DontDestroyOnLoad(gameObject);
        }
        else if (instance != this)
        {
            // Returning here stops a duplicate from initialising the SDKs a second time before it
            // is destroyed.
            Destroy(gameObject);
            return;
        }

        if (mHasUmeng)
        {
            UmengController.InitUmeng(umengKey, umengChannel);
            InitUmengShare();
        }

        if (mHasPay && Application.platform == RuntimePlatform.Android)
        {
            if (mPay == PayID.And)
            {
                //cmcc billing
				CmBillingAndroid.Instance.InitializeApp();

                //check music enalbed after initialize app
                CheckGameBackgroundMusic();
            }
        }

        if (mHasKTPlay)
        {
            // The component is added in Awake because Start, which registers the KTPlay callbacks,
            // runs only after all Awake calls.
            this.gameObject.AddComponent<KTPlay>();
        }
    }

    // Use this for initialization
    void Start()
    {
        if (mHasPay)
        {
            Debug.Log("pay id : " + mPay);
            InitPay();
        }

        if (mHasKTPlay)
        {
            // All four events go to one handler, which tells them apart by the event type it
            // parses from the parameter string.
            KTPlay.SetViewDidAppearCallback(this, onKTPlay);
            KTPlay.SetViewDidDisappearCallback(this, onKTPlay);
            KTPlay.SetDidDispatchRewardsCallback(this, onKTPlay);
            KTPlay.SetActivityStatusChangedCallback(this, onKTPlay);
        }
    }

    //-------------SDK-------------

    public void ShowTip(string content)
    {
        PayController.ShowTip(content);
    }

    public void TJConfig() { }

   

    //--------------feedback-------
    public void ShowFeedBack()
    {
        if ( mHasUmeng && (mUmengMask&1)==1)
        {
			UmengFeedBack.ShowFeedBack();
        }
    }

    //---------Update -----------------
    public void CheckLastUpdate(string callback)
    {

        Debug.Log("Check Last Update : " + callback);

        // The comparison is exact and case-sensitive, so "true", null or any other text stores 0.
        if (callback == "True")
        {
            PlayerPrefs.SetInt("LastUpdate", 1);
        }
        else
        {
            PlayerPrefs.SetInt("LastUpdate", 0);
        }
    }

    public void GetUpdateGift()
    {
        if (CheckGiveUpdateGift())
        {
            Debug.Log("Give Update Gift");
        }
        else
        {
            Debug.Log("No Update Gift");
        }
    }

    /// <summary>
    /// Returns true at most once per time ChooseUpdate is set. It clears ChooseUpdate but leaves
    /// LastUpdate, so a second call returns false until CheckChooseUpdate("True") runs again.
    /// </summary>
    public bool CheckGiveUpdateGift()
    {
        // Both keys default to 0 when absent, so a fresh install never gets the gift.
        int LastUpdate = PlayerPrefs.GetInt("LastUpdate", 0);
        int ChooseUpdate = PlayerPrefs.GetInt("ChooseUpdate", 0);

        if (LastUpdate == 1 && ChooseUpdate == 1)
        {
            PlayerPrefs.SetInt("ChooseUpdate", 0);
            return true;
        }

        return false;

    }

    public void CheckChooseUpdate(string callback)
    {
        Debug.Log("Check Last Update : " + callback);

        if (callback == "True")
        {
            PlayerPrefs.SetInt("ChooseUpdate", 1);
        }
        else
        {
            PlayerPrefs.SetInt("ChooseUpdate", 0);
        }
    }

    //----------Umeng Social-----------
    private void InitUmengShare()
    {
        Social.SetAppKey(umengKey);
        Social.SetWechatAppIdAndSecret("YOUR_WECHAT_APP_ID", "YOUR_WECHAT_APP_SECRET");
        Social.SetQQAppIdAndAppKey("YOUR_QQ_APP_ID", "YOUR_QQ_APP_KEY");
        Social.SetTargetUrl("http://www.baidu.com");
    }

    public void UmengShare()
    {
		Social.ShareDelegate share = new Social.ShareDelegate(
			(Platform platform, int stCode, string errorMsg) => {
				if (stCode == 200)
				{
					UnityEngine.Debug.Log("分享成功");
				}
				else
				{
					UnityEngine.Debug.Log("分享失败" + errorMsg);
				}
			}
			);
		Platform[] all = new Platform[]{Platform.Sina,Platform.Qzone,Platform.WechatMoments,Platform.Wechat};
        StartCoroutine(ShareContentFromAndroid(all, share));
    }

    /// <summary>
    /// The image is read through WWW, which can open streamingAssets on Android, where the file
    /// sits inside the package. It is then re-encoded as PNG and written, overwriting any earlier
    /// copy, to persistentDataPath so a plain file path can be handed to the share call.
    /// </summary>
    private IEnumerator ShareContentFromAndroid(Platform[] platforms, Social.ShareDelegate callback)
    {
        string imagePath = Application.persistentDataPath;
        imagePath += "/shareImage.png";
        WWW www = new WWW(Application.streamingAssetsPath + "/shareImage.png");
        yield return www;
        byte[] imagebytes = www.texture.EncodeToPNG();
        File.WriteAllBytes(imagePath, imagebytes);
        Social.OpenShareWithImagePath(platforms, "HelloWorld", imagePath, callback);
    }

    //-------------Umeng CPS KTPlay-------------
    public void onKTPlay(string param)
    {
        UnityEngine.Debug.Log("reward start");
        KTPlay.KTPlayCallbackParams ktParams = new KTPlay.KTPlayCallbackParams(param);
        switch (ktParams.KTPlayEventResult)
        {
            case KTPlay.KTPlayCallbackParams.KTPlayEvent.kKTPlayDidDisPatchRewardsViewEvent:
                UnityEngine.Debug.Log("reward count");
                // Only the typeIds "clover" and "coin" are credited, and other rewards are
                // ignored. TriggerCheckNum fires after each credited item, so two coin items fire
                // it twice.
                int count = ktParams.rewards.Count;
                for (int i = 0; i < count; i++)
                {
                    KTPlay.KTPlayRewardsItem item = (KTPlay.KTPlayRewardsItem)ktParams.rewards[i];
                    if (item.typeId == "clover")
                    {
                        DateCtrl.Clover = DateCtrl.Clover + (int)item.value;
                        UnityEngine.Debug.Log("clover count : " + item.value);
						GameEventManager.TriggerCheckNum();
                    }
                    else if (item.typeId == "coin")
                    {
                        DateCtrl.Coin = DateCtrl.Coin + (int)item.value;
                        UnityEngine.Debug.Log("coin count : " + item.value);
						GameEventManager.TriggerCheckNum();
                    }
                }
                break;
            //exception
            case KTPlay.KTPlayCallbackParams.KTPlayEvent.KTPlayDidCatchExceptionEvent:
                KTError tempKTException = ktParams.playError;
                UnityEngine.Debug.Log("KTPlayParams.OnKTPlayError:::: code:" + tempKTException.code + "description:" + tempKTException.description);
                break;
            case KTPlay.KTPlayCallbackParams.KTPlayEvent.KTPlayShowEvent:
                UnityEngine.Debug.Log("KtPlay show");
                break;
            case KTPlay.KTPlayCallbackParams.KTPlayEvent.KTPlayDismissEvent:
                UnityEngine.Debug.Log("KTPlay dismiss");
                break;
            case KTPlay.KTPlayCallbackParams.KTPlayEvent.KTPlayActivityStatusChangedEvent:
                UnityEngine.Debug.Log("KTPlay activity status change");
                break;
        }

        UnityEngine.Debug.Log("reward end");
    }

    public void ShowRedemptionView()
    {
        // Returns without doing anything when KTPlay is disabled.
        if (!mHasKTPlay)
            return;
        KTPlay.ShowRedemptionView();
    }

    public void ShowLeadBoard()
    { }

    public void ShowKTPlay()
    {
        KTPlay.Show();
    }

    //----------Feex Pay-------------

    private void GetSIMID()
    {
        // Any reply other than exactly "MM" or "UNI", including null, maps to SIMID.E.
        string callback = PayController.GetSIMID();
        if (callback == "MM")
        {
            mSimID = SIMID.MM;
        }
        else if (callback == "UNI")
        {
            mSimID = SIMID.UNI;
        }
        else
        {
            mSimID = SIMID.E;
        }
    }

    /// <summary>
    /// Brings the stored "Music" setting (1 on, -1 off) in line with the billing SDK's flag,
    /// calling both toggle methods only when they disagree. For example, enabled with -1 stored
    /// sets 1 and toggles both. GetInt returns 0 for an unset key, and 0 matches neither branch, so
    /// nothing changes.
    /// </summary>
    public void CheckGameBackgroundMusic()
    {
        int musicState = PlayerPrefs.GetInt("Music");
        if (CmBillingAndroid.Instance.IsMusicEnabled())
        {
            Debug.Log("IsMusicEnabled=true");
            if (musicState == -1)
            {
                PlayerPrefs.SetInt("Music", 1);
                PlayerPrefsController.Instance.ChangeBgMusicState();
                PlayerPrefsController.Instance.ChangeSoundEffectState();
            }
        }
        else
        {
            Debug.Log("IsMusicEnabled=false");
            if (musicState == 1)
            {
                PlayerPrefs.SetInt("Music", -1);
                PlayerPrefsController.Instance.ChangeBgMusicState();
                PlayerPrefsController.Instance.ChangeSoundEffectState();
            }
        }
    }

    //More Game
    public static void MoreGame()
    {
        PayController.MoreGame();
    }

    public static void ExitGame()
    {
        PayController.ExitGame();
    }

    public string GetPayCodeWithIndex(int payIndex)
    {
        // Returns only the first code of item payIndex for the current channel. An index outside
        // apppays throws.
        return mPayInfo[(int)mPay].apppays[payIndex].paycode[0];
    }

    private void InitPay()
    {
        if (mHasPay)
        {
            // Start has already checked mHasPay, so this inner check only matters if InitPay is
            // called from elsewhere.
            PayController.InitPay(mPayInfo[(int)mPay].appinfos);

        }
    }

    private void PayOrder(string[] apppay)
    {
        if (mHasPay)
        {
            // Other channels receive the whole code array. The And path uses only apppay[0].
            if (mPay != PayID.And)
            {
                PayController.OrderPay(apppay);
            }
            else
            {
                //cmcc billing
                if (!CmBillingAndroid.Instance.GetActivateFlag(apppay[0]))
                {
                    CmBillingAndroid.Instance.DoBilling(true, true, apppay[0], string.Empty
                                                        , "LORVOTEC", "OnBillingResult");
                }
            }
        }
    }

    private void OnBillingResult(string result)
    {
        Debug.Log("BillingResult=" + result);
        // Expects "paycode|status". For example, "001|1" calls PaySuccess("001"), while "3" or any
        // other status fails. Text without a '|' makes contents[1] throw IndexOutOfRangeException.
        string[] contents = result.Split('|');
        if ("3".Equals(contents[1]))
        {
            PayFailed(contents[0]);
        }
        else if ("1".Equals(contents[1]))
        {
            PaySuccess(contents[0]);
        }
        else
        {
            PayFailed(contents[0]);
        }
    }

    public static void Purchase(int payIndex)
    {
        // Uses the same lookup as GetPayCodeWithIndex but passes the whole code array on to
        // PayOrder.
        string[] paycode = instance.mPayInfo[(int)instance.mPay].apppays[payIndex].paycode;
        instance.PayOrder(paycode);
    }

    public void PaySuccess(string paycode)
    {
        Debug.Log("PaySuccess - " + paycode);
        // SystemModel always receives the code. The other handlers receive it only when their
        // object is active: the end panel at gameObjs[7], the shop at gameObjs[5] with its skill
        // and trail panels, and ButtonM. GameObject.Find returns only active objects.
        SingletonBehaviour<SystemModel>.Instance.HandleGiftPayCallBack(paycode);

        GameObject end = SceneCtrl.Instance.gameObjs[7];
        if(end.activeSelf)
			end.GetComponent<End_Prop>().HandlePropPayCallBack(paycode);
        GameObject shop = SceneCtrl.Instance.gameObjs[5];
        if (shop.activeSelf)
        {
            GameObject skill = shop.GetComponent<ShopCtrl>().skill;
            if (skill.activeSelf)
                skill.GetComponent<SkillDate>().HandleSkillPayCallBack(paycode);

            GameObject trail = shop.GetComponent<ShopCtrl>().trail;
            if (trail.activeSelf)
                trail.GetComponent<TrailDate>().HandleTrailPayCallBack(paycode);
        }

        GameObject chapters = GameObject.Find("ButtonM");
        if (chapters != null)
        {
            chapters.GetComponent<ButtonCtrl>().HandleChapterPayCallBack(paycode);
        }
    }

    private void PayFailed(string paycode)
    {
        Debug.Log("PayFailed - " + paycode);
    }

    /// <summary>
    /// Because this object survives scene loads, P sets the time scale to 0 and R restores it to 1
    /// in every scene. This affects everything driven by scaled time.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.P))
        {
            Time.timeScale = 0;
        }
        if (Input.GetKeyDown(KeyCode.R))
        {
            Time.timeScale = 1;
        }
    }
}
