/*
 * Keeps the player's saved progress in static fields and moves it to and from PlayerPrefs and
 * TJPlayerPrefs. Awake seeds first-launch values, then writes defaults for any missing keys, loads
 * every key into the statics, and finally runs CheckDate, which applies fixed player stats and
 * writes everything back. Later saves happen on the CheckDate event, on quit and on pause, while
 * the ClearAll event only zeroes Score. Per-stage lists are indexed by stage 0..StageN-1 and must
 * be filled by GetRecord before SetRecord reads them. Coin and Clover each keep a plain int and an
 * encoded string that must agree.
 */
using UnityEngine;
using System.Collections.Generic;

public class DateCtrl : MonoBehaviour
{
    //总星星数
    public static int StarAll;
    //总积分
    public static int Score;
    //关卡数
    public static int StageN = 2;
    //关卡星星数
    public static List<int> StarNum = new List<int>();
    //关卡星星数峰值
    public static List<int> HStarNum = new List<int>();
    //关卡星星数已获得领奖励数
    public static List<int> StarRewaed = new List<int>();
    /// <summary>
    /// Each list below an H-prefixed twin has one entry per stage, and the twin is saved under the
    /// same key with an H prefix, such as HStarReward1.
    /// </summary>
    public static List<int> HStarRewaed = new List<int>();
    //关卡获得分数
    public static List<int> Record = new List<int>();
    //关卡获得分数峰值
    public static List<int> HRecord = new List<int>();
    //关卡Boss奖励
    public static List<int> BossReward = new List<int>();
    public static List<int> HBossReward = new List<int>();
    //分数奖励已获得奖励数
    public static List<int> ScoreReward = new List<int>();
    public static List<int> HScoreReward = new List<int>();
    //关卡总积分
    public static List<int> ScoreAll = new List<int>();
    public static List<int> HScoreAll = new List<int>();
    //护盾数
    public static int Shield { get; set; }
    //变小道具数
    public static int Smaller { get; set; }
    //减速道具数
    public static int Slower { get; set; }
    /// <summary>
    /// Coin keeps two copies: mCoin as a plain int and mmCoinStr as Base64.base64encode of its
    /// decimal text. The getter reads from the string only.
    /// </summary>
    private static int mCoin = 0;
    private static string mmCoinStr = null;
    public static int Coin
    {
        get
        {
            // The plain field is rebuilt from the encoded string on every read, so mmCoinStr must
            // already be set, as Date_Initial or GetRecord do, before the first read.
            mCoin = int.Parse(Base64.base64decode(mmCoinStr));
            return mCoin;
        }
        set
        {
            // A write is accepted only when mCoin still encodes to mmCoinStr. Example: mCoin 5 and
            // mmCoinStr holding encode("5"); setting 8 matches, so both become 8. If mCoin had
            // been changed to 99 without its string, encode("99") differs, mCoin returns to 5, and
            // the 8 is dropped.
            if (Base64.base64encode(mCoin.ToString()).Equals(mmCoinStr))
            {
                mCoin = value;
                mmCoinStr = Base64.base64encode(mCoin.ToString());
            }
            else
            {
                // On a mismatch the new value is discarded and the plain field is restored from
                // the encoded copy.
                mCoin = int.Parse(Base64.base64decode(mmCoinStr));
            }
        }
    }
    /// <summary>
    /// Clover uses the same two-copy scheme as Coin, with the same read and write rules.
    /// </summary>
    private static int mClover = 0;
    private static string mmCloverStr = null;
    public static int Clover
    {
        get
        {
            mClover = int.Parse(Base64.base64decode(mmCloverStr));
            return mClover;
        }
        set
        {
            if (Base64.base64encode(mClover.ToString()).Equals(mmCloverStr))
            {
                mClover = value;
                mmCloverStr = Base64.base64encode(mClover.ToString());
            }
            else
            {
                mClover = int.Parse(Base64.base64decode(mmCloverStr));
            }
        }
    }
    /// <summary>
    /// Writes a default only when a key is absent, so existing saves are left as they are. It must
    /// run before GetRecord, which reads these keys and parses the string ones with int.Parse.
    /// </summary>
    void Date_Initial()
    {
        for (int i = 0; i < StageN; i++)
        {
            if (!PlayerPrefs.HasKey("Star" + i.ToString()))
            {
                PlayerPrefs.SetInt("Star" + i.ToString(), 0);
            }
            if (!PlayerPrefs.HasKey("HStar" + i.ToString()))
            {
                PlayerPrefs.SetInt("HStar" + i.ToString(), 0);
            }
            if (!PlayerPrefs.HasKey("StarReward" + i.ToString()))
            {
                PlayerPrefs.SetInt("StarReward" + i.ToString(), 0);
            }
            if (!PlayerPrefs.HasKey("HStarReward" + i.ToString()))
            {
                PlayerPrefs.SetInt("HStarReward" + i.ToString(), 0);
            }
            if (!PlayerPrefs.HasKey("Record" + i.ToString()))
            {
                PlayerPrefs.SetInt("Record" + i.ToString(), 0);
            }
            if (!PlayerPrefs.HasKey("HRecord" + i.ToString()))
            {
                PlayerPrefs.SetInt("HRecord" + i.ToString(), 0);
            }
            if (!PlayerPrefs.HasKey("BossReward" + i.ToString()))
            {
                PlayerPrefs.SetInt("BossReward" + i.ToString(), 0);
            }
            if (!PlayerPrefs.HasKey("HBossReward" + i.ToString()))
            {
                PlayerPrefs.SetInt("HBossReward" + i.ToString(), 0);
            }
            if (!PlayerPrefs.HasKey("ScoreReward" + i.ToString()))
            {
                PlayerPrefs.SetInt("ScoreReward" + i.ToString(), 0);
            }
            if (!PlayerPrefs.HasKey("HScoreReward" + i.ToString()))
            {
                PlayerPrefs.SetInt("HScoreReward" + i.ToString(), 0);
            }
            if (!PlayerPrefs.HasKey("ScoreAll" + i.ToString()))
            {
                PlayerPrefs.SetInt("ScoreAll" + i.ToString(), 0);
            }
            if (!PlayerPrefs.HasKey("HScoreAll" + i.ToString()))
            {
                PlayerPrefs.SetInt("HScoreAll" + i.ToString(), 0);
            }
        }
        if (!PlayerPrefs.HasKey("StarAll"))
        {
            TJPlayerPrefs.SetString("StarAll", "0");
        }
        //挑战模式奖励
        if (!PlayerPrefs.HasKey("Challenge_LV0"))
        {
            // Unlike the other defaults, this one starts at 1.
            PlayerPrefs.SetInt("Challenge_LV0", 1);
        }
        //道具
        if (!PlayerPrefs.HasKey("Shield"))
        {
            TJPlayerPrefs.SetString("Shield", "0");
        }
        if (!PlayerPrefs.HasKey("Slower"))
        {
            TJPlayerPrefs.SetString("Slower", "0");
        }
        if (!PlayerPrefs.HasKey("Smaller"))
        {
            TJPlayerPrefs.SetString("Smaller", "0");
        }
        //金币
        if (!PlayerPrefs.HasKey("Coin"))
        {
            // The plain and encoded fields are set together so they agree. GetRecord reloads both
            // from the stored "Coin" value right after this.
            mCoin = 0;
            mmCoinStr = Base64.base64encode(mCoin.ToString());
            TJPlayerPrefs.SetString("Coin", mCoin.ToString());
        }
    }

    /// <summary>
    /// The order matters: defaults must exist before GetRecord parses them, and CheckDate comes
    /// last because its SetRecord indexes the lists that GetRecord fills.
    /// </summary>
    void Awake()
    {
        //第一次登陆
        if (!PlayerPrefs.HasKey("First"))
        {
            // First-launch seeds: the "turn" key makes SkillDate show its first skill as owned,
            // "Trail0" hides TrailDate's first price, and Trail_Show 0 places its selector on
            // trail 0.
            PlayerPrefs.SetInt("turn", 1);
            PlayerPrefs.SetInt("Trail0", 1);
            PlayerPrefs.SetInt("Trail_Show", 0);
            //clover
            mClover = 0;
            mmCloverStr = Base64.base64encode(mClover.ToString());
            TJPlayerPrefs.SetString("Clover", mClover.ToString());
            PlayerPrefs.SetInt("Skill", 0);
            PlayerPrefs.SetInt("CtrlStyle", 1);
        }
        //日期初始化
        Date_Initial();
        //记录初始化
        GetRecord();
        //日期查看
        CheckDate();
    }

    /// <summary>
    /// The subscriptions are removed again in OnDisable, so a disabled or destroyed instance stops
    /// receiving these events.
    /// </summary>
    void OnEnable()
    {
        GameEventManager.ClearAll += ClearAll;
        GameEventManager.CheckDate += CheckDate;
    }
    void OnDisable()
    {
        GameEventManager.ClearAll -= ClearAll;
        GameEventManager.CheckDate -= CheckDate;
    }

    /// <summary>
    /// Resets only the in-memory Score; nothing is written to storage here.
    /// </summary>
    void ClearAll()
    {
        Score = 0;
    }

    //日期查看
    void CheckDate()
    {
        #region 角色属性
        // Because this runs on every CheckDate event, each such event also reapplies the fixed
        // role stats and saves all records.
        SetRole();
        #endregion
        #region 记录
        SetRecord();
        #endregion
    }

    //退出游戏
    void OnApplicationQuit()
    {
        SetRecord();
    }

    /// <summary>
    /// Together with OnApplicationQuit, this saves the records whenever Unity reports the
    /// application being paused.
    /// </summary>
    void OnApplicationPause()
    {
        SetRecord();
    }

    //纪录的初始读取
    void GetRecord()
    {
        // Values are appended, so each list must be empty beforehand for entry i to belong to
        // stage i.
        for (int i = 0; i < StageN; i++)
        {
            StarNum.Add(PlayerPrefs.GetInt("Star" + i.ToString()));
            HStarNum.Add(PlayerPrefs.GetInt("HStar" + i.ToString()));
            StarRewaed.Add(PlayerPrefs.GetInt("StarReward" + i.ToString()));
            HStarRewaed.Add(PlayerPrefs.GetInt("HStarReward" + i.ToString()));
            Record.Add(PlayerPrefs.GetInt("Record" + i.ToString()));
            HRecord.Add(PlayerPrefs.GetInt("HRecord" + i.ToString()));
            BossReward.Add(PlayerPrefs.GetInt("BossReward" + i.ToString()));
            HBossReward.Add(PlayerPrefs.GetInt("HBossReward" + i.ToString()));
            ScoreReward.Add(PlayerPrefs.GetInt("ScoreReward" + i.ToString()));
            HScoreReward.Add(PlayerPrefs.GetInt("HScoreReward" + i.ToString()));
            ScoreAll.Add(PlayerPrefs.GetInt("ScoreAll" + i.ToString()));
            HScoreAll.Add(PlayerPrefs.GetInt("HScoreAll" + i.ToString()));
        }
        // The plain and encoded fields are set to the same loaded value first, so the setter check
        // passes and keeps it. Non-numeric stored text makes int.Parse throw.
        mClover = int.Parse(TJPlayerPrefs.GetString("Clover"));
        mmCloverStr = Base64.base64encode(mClover.ToString());
        Clover = mClover;

        // The skill choice and control style live in statics of other classes and are only loaded
        // and saved here.
        SkillDate.SkillID = PlayerPrefs.GetInt("Skill");
        SetCtrl.CtrlStyle = PlayerPrefs.GetInt("CtrlStyle");
        
        // These values are stored as strings and parsed, so any stored text that is not an integer
        // throws.
        StarAll = int.Parse(TJPlayerPrefs.GetString("StarAll"));

        Shield = int.Parse(TJPlayerPrefs.GetString("Shield"));
        Slower = int.Parse(TJPlayerPrefs.GetString("Slower"));
        Smaller = int.Parse(TJPlayerPrefs.GetString("Smaller"));
        
        // Same approach as Clover: both copies are synchronised before the setter, so the
        // assignment keeps the loaded value.
        mCoin = int.Parse(TJPlayerPrefs.GetString("Coin"));
        mmCoinStr = Base64.base64encode(mCoin.ToString());
        Coin = mCoin;
    }

    //纪录的存储
    void SetRecord()
    {
        // Writes the first StageN entries of each list. A list shorter than StageN throws when
        // indexed.
        for (int i = 0; i < StageN; i++)
        {
            PlayerPrefs.SetInt("Star" + i.ToString(), StarNum[i]);
            PlayerPrefs.SetInt("HStar" + i.ToString(), HStarNum[i]);
            PlayerPrefs.SetInt("StarReward" + i.ToString(), StarRewaed[i]);
            PlayerPrefs.SetInt("HStarReward" + i.ToString(), HStarRewaed[i]);
            PlayerPrefs.SetInt("Record" + i.ToString(), Record[i]);
            PlayerPrefs.SetInt("HRecord" + i.ToString(), HRecord[i]);
            PlayerPrefs.SetInt("BossReward" + i.ToString(), BossReward[i]);
            PlayerPrefs.SetInt("HBossReward" + i.ToString(), HBossReward[i]);
            PlayerPrefs.SetInt("ScoreReward" + i.ToString(), ScoreReward[i]);
            PlayerPrefs.SetInt("HScoreReward" + i.ToString(), HScoreReward[i]);
            PlayerPrefs.SetInt("ScoreAll" + i.ToString(), ScoreAll[i]);
            PlayerPrefs.SetInt("HScoreAll" + i.ToString(), HScoreAll[i]);
        }
        // The Clover getter decodes mmCloverStr, so the saved value comes from the encoded copy
        // rather than from mClover.
        TJPlayerPrefs.SetString("Clover", Clover.ToString());

        PlayerPrefs.SetInt("Skill", SkillDate.SkillID);
        PlayerPrefs.SetInt("CtrlStyle", SetCtrl.CtrlStyle);

        TJPlayerPrefs.SetString("StarAll", StarAll.ToString());

        TJPlayerPrefs.SetString("Shield", Shield.ToString());
        TJPlayerPrefs.SetString("Slower", Slower.ToString());
        TJPlayerPrefs.SetString("Smaller", Smaller.ToString());

        TJPlayerPrefs.SetString("Coin", Coin.ToString());
    }

    //角色属性
    void SetRole()
    {
        //移动速度、浮空速度、质量.
        PlayerCtrl.P_speed = 3;
        // These fixed values, together with P_speed above, overwrite any runtime change each time
        // CheckDate runs.
        PlayerCtrl.P_fly = 4;
        PlayerCtrl.P_mass = 10;
        Power.power_max = 6;
    }

}
