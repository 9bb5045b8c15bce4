/*
 * Persists sign-in data in PlayerPrefs under fixed keys. It stores the first sign time as a
 * string, the sign count as an int, and one int per day keyed by that day's index. Each getter
 * writes its default back when the key is missing, so reading also seeds PlayerPrefs with "0", 0
 * or SignID.NULL.
 */
using UnityEngine;

public class SignLocalData
{
    public const string FIRSTSIGNTIME = "sign_firstsign";
    /// <summary>
    /// Prefix joined with the day index; day 3, for example, is stored under sign_daystate_3.
    /// </summary>
    public const string DAYSIGNSTATE = "sign_daystate_";
    public const string DAYSSIGNCOUNT = "sign_daycount";

    /// <summary>
    /// 获取首签日期
    /// </summary>
    public static string GetFirstSign()
    {
        // "0" means no first sign time has been recorded, and SignModel checks for that exact
        // value.
        string time = "0";
        if (PlayerPrefs.HasKey(FIRSTSIGNTIME))
        {
            time = PlayerPrefs.GetString(FIRSTSIGNTIME);
        }
        else
        {
            PlayerPrefs.SetString(FIRSTSIGNTIME, time);
        }
        return time;
    }
    /// <summary>
    /// 保存首签日期
    /// </summary>
    public static void SaveFirstSign(string time)
    {
        PlayerPrefs.SetString(FIRSTSIGNTIME, time);
    }

    /// <summary>
    /// 获取某一天的签到状态
    /// </summary>
    public static SignState GetDaysState(int dayIndex)
    {
        SignState state = new SignState();
        // Loaded states are never current; SignModel sets isCurrent after loading.
        state.isCurrent = false;
        SignID Stateid=SignID.NULL;
        string name = DAYSIGNSTATE + dayIndex;
        if (PlayerPrefs.HasKey(name))
        {
            // The stored int is cast straight back to SignID, so the enum's numbering must stay
            // the same between save and load.
            Stateid = (SignID)(PlayerPrefs.GetInt(name));
        }
        else
        {
            PlayerPrefs.SetInt(name, (int)Stateid);
        }
        state.signID = Stateid;
        return state;     
    }

    /// <summary>
    /// 保存某一天的签到状态
    /// </summary>
    public static void SaveDaysState(int dayIndex, SignState state)
    {
        string name = DAYSIGNSTATE + dayIndex;
        // Only signID is stored, and isCurrent is rebuilt after every load.
        PlayerPrefs.SetInt(name, (int)state.signID);
    }

    /// <summary>
    /// 获取签到次数
    /// </summary>
    public static int GetDaysCount()
    {
        int count = 0;
        if (PlayerPrefs.HasKey(DAYSSIGNCOUNT))
        {
            count = PlayerPrefs.GetInt(DAYSSIGNCOUNT);
        }
        else
        {
            PlayerPrefs.SetInt(DAYSSIGNCOUNT, count);

        }
        return count;
    }
    /// <summary>
    /// 保存签到次数
    /// </summary>
    public static void SaveDaysCount(int count)
    {
        PlayerPrefs.SetInt(DAYSSIGNCOUNT, count);
    }
}
