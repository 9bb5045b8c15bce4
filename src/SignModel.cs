/*
 * Holds the seven-day sign-in state and decides which day is current. On Start it asks WebTime for
 * the time from the web. Only when that succeeds does it load saved data, run CompareFirstSign and
 * set mInitflag, which SignComponent.Show checks before opening. A sign made through
 * onSignDayState marks the day Signed, updates the panel through SignComponent and saves.
 * signDaysCount also serves as the index of the current day in SignDaysState.
 */
using UnityEngine;

[System.Serializable]
public class SignState
{
    public SignID signID;
    /// <summary>
    /// Set only on the day that matches today's offset from the first sign.
    /// </summary>
    public bool isCurrent= false ;
}

public class SignModel : SingletonBehaviour<SignModel>
{

    public const int SignCount = 7;
    public SignStyle mSignStyle;
    [SerializeField]
    string firstSignTime="0";//首签日期
 
    [SerializeField]
    string currentTime;//当前时间
    /// <summary>
    /// Slots start as null and are filled by GetSignData or ClearSign.
    /// </summary>
    public SignState[] SignDaysState = new SignState[SignCount];
    WebTime webTime;
    //是否联网
    public bool isWeb = false;
    //签到次数
    [SerializeField]
    public int signDaysCount=0;
    public bool mInitflag=false;


         #region SignStateChange Region

    /// <summary>
    /// Static action shared by all instances; SignComponent.HandleBtnOK raises it with the current
    /// day index.
    /// </summary>
    public static System.Action<int> onSignDayState;

    void OnEnable()
    {
        SignModel.onSignDayState += OnSignStateChange;
    }

    void OnDisable()
    {
        SignModel.onSignDayState -= OnSignStateChange;
    }

    void Start()
    {
        StartSignSystem();
    }

    void Update()
    {
        // Key P saves the current state. Key C resets every day and the first sign time, then
        // saves.
        if (Input.GetKeyDown(KeyCode.P))
        {
            SaveSignData();
        }
        if (Input.GetKeyDown(KeyCode.C))
        {
            ClearSign();
            SaveSignData();
        }
    }

    #endregion
    void ClearSign()
    {
        firstSignTime = "0";
        // New objects replace the loaded ones, so every day reads NULL and not current.
        for (int i = 0; i < SignCount; i++)
        {
            SignDaysState[i] = new SignState();
            SignDaysState[i].signID = SignID.NULL;
            SignDaysState[i].isCurrent = false;
        }
        signDaysCount = 0;
    }
    /// <summary>
    /// 从本地获取数据
    /// </summary>
    void GetSignData()
    {
        firstSignTime = SignLocalData.GetFirstSign ();

        for (int i = 0; i < SignCount; i++)
        {
            SignDaysState[i] = SignLocalData.GetDaysState(i);
        }
        
        signDaysCount = SignLocalData.GetDaysCount();

        Debug.Log("signDaysCount : " + signDaysCount);
    }

    /// <summary>
    /// 保存数据到本地
    /// </summary>
    void SaveSignData()
    {
        // Saving is skipped until StartSignSystem has fetched the WebTime component.
        if (webTime != null)
        {
            // The first sign time is saved as local midnight of its day, so later day counts
            // measure whole days from that midnight. For example, a first sign at 15:00 followed
            // by a visit at 09:00 next day gives 33 hours, which is 1 day.
            SignLocalData.SaveFirstSign(webTime.ConvertOriginTime(firstSignTime));
            SignLocalData.SaveDaysCount(signDaysCount);
            for (int i = 0; i < SignCount; i++)
            {
                SignLocalData.SaveDaysState(i, SignDaysState[i]);
            }
        }
    }



    /// <summary>
    /// 第一次签到
    /// </summary>
    void InitSign()
    {
        // Day 0 becomes current and unsigned, and today becomes the start of the cycle.
        firstSignTime = currentTime;
        signDaysCount = 0;
        SignDaysState[signDaysCount].signID = SignID.UnSign;
        SignDaysState[signDaysCount].isCurrent = true;
    }

    void CompareFirstSign()
    {
        if (firstSignTime == "0")
        {
            ClearSign();
            InitSign();
        }
        else
        {
            int days=webTime.GetDaysCountWithTwoStamp(currentTime, firstSignTime);
            // Seven or more days since the first sign start a fresh cycle.
            if (days >= SignCount)
            {
                ClearSign();
                InitSign();
            }
            else
            {
                #region LongSign
                // Long style makes the day offset the current day and sets earlier untouched days
                // to UnSign. For example, with days 3, slot 3 is current and NULL slots 0 to 2
                // become UnSign.
                if (mSignStyle == SignStyle.Long)
                {
                    signDaysCount = days;
                    SignDaysState[signDaysCount].isCurrent = true;
                    for (int i = 0; i < signDaysCount; i++)
                    {
                        if (SignDaysState[i].signID == SignID.NULL)
                        {
                            SignDaysState[i].signID = SignID.UnSign;
                        }                      
                    }
                }
                #endregion
                #region ShortSign
                if (mSignStyle == SignStyle.Short)
                {
                    // Short style keeps the streak only when the previous day's slot is Signed.
                    // For example, days 2 needs day 1 Signed, or else the cycle restarts from
                    // today. days 0 is the first day itself.
                    if (days <= 0 || SignDaysState[days - 1].signID == SignID.Signed)
                    {
                        signDaysCount = days;
                        SignDaysState[signDaysCount].isCurrent = true;
                        if (SignDaysState[signDaysCount].signID == SignID.NULL)
                        {
                            SignDaysState[signDaysCount].signID = SignID.UnSign;
                        }

                        // If today is already Signed, Btn_OK is hidden so the reward is not
                        // offered again.
                        if (SignDaysState[signDaysCount].signID == SignID.Signed) GetComponent<SignComponent>().Btn_OK.gameObject.SetActive(false);
                    }
                    else
                    {
                        ClearSign();
                        InitSign();
                    }
                }
                #endregion
            }
        }
    }
    /// <summary>
    /// 当签到状态发生变化
    /// </summary>
    public void OnSignStateChange(int dayNum)
    {
        // Only a day that is not yet Signed changes, so repeated calls for the same day add no
        // further coins.
        if (SignDaysState[dayNum].signID == SignID.UnSign || SignDaysState[dayNum].signID == SignID.NULL)
        {
            SignDaysState[dayNum].signID = SignID.Signed;
            GetComponent<SignComponent>().HandleDayState(dayNum);
            SaveSignData();
            
        }
    }

    public void StartSignSystem()
    {
        webTime = GetComponent<WebTime>();
        // The callback runs once the request ends. "0" signals failure and leaves mInitflag false,
        // which keeps the sign panel closed.
        webTime.GetCurrentTime(a =>
            {
                if (a == "0")
                {
                    Debug.Log("null wifi");
                    isWeb = false;
                }
                else
                {
                    isWeb = true;
                    currentTime = a;
                    // Saved data is loaded first because CompareFirstSign reads firstSignTime and
                    // the earlier days' states.
                    GetSignData();
                    CompareFirstSign();
                    mInitflag = true;
                }
            });
    }

}
