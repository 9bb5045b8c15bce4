/*
 * Fetches the current time from a web service as a ten-character count of seconds and does day
 * arithmetic on such strings. GetCurrentTime stores one callback and starts the GetTime coroutine.
 * The coroutine passes the parsed stamp to that callback, or "0" on a request error. The
 * conversion helpers treat a stamp as seconds after 1970-01-01 shifted into local time.
 */
using UnityEngine;
using System.Collections;
using System;

public class WebTime : MonoBehaviour {
    /// <summary>
    /// Only one callback is kept: a second GetCurrentTime call replaces it, and OnDisable clears it
    /// so a disabled object gets no result.
    /// </summary>
    Action<string> onComplete;
    string url="http://www.hko.gov.hk/cgi-bin/gts/time5a.pr?a=1";
    string timeStamp=string.Empty;
    public void GetCurrentTime(Action<string> callback)
    {
        onComplete = callback;
        StartCoroutine("GetTime");
    }
	// Use this for initialization
	void Start () {

	}


    void OnDisable()
    {
        onComplete = null;
    }

    IEnumerator GetTime()
    {
        Debug.Log("开始请求服务器");
        WWW www = new WWW(url);
        yield return www;
        if (www.isDone)
        {
            if (string.IsNullOrEmpty(www.error))
            {
                SplitString(www);
            }
        }
        // Any request error reports "0" to the caller. A successful response is handled by
        // SplitString.
        if (www.error != null)
        {
            
            Debug.Log(www.error);
            if (onComplete != null) onComplete("0");
        }
    }
    public void SplitString(WWW www)
    {
        // Drops the first two characters of the response and keeps the next ten as the stamp. The
        // response must therefore hold at least twelve characters for Substring to succeed.
        timeStamp = www.text.Remove(0, 2);
        timeStamp = timeStamp.Substring(0, 10);
        Debug.Log("time : " + timeStamp);
        if (onComplete != null) onComplete(timeStamp);
    }

    public string ConvertOriginTime(string timeStamp)
    {
        DateTime originDay= GetTimeWithTimeStamp(timeStamp);
      // Truncates to midnight of the same local day, so 15:30 becomes 00:00, then converts back to
      // seconds.
      DateTime date = new DateTime(originDay.Year, originDay.Month, originDay.Day, 0, 0, 0);
        return ConvertDateTimeInt(date).ToString();
    }

    private DateTime GetTimeWithTimeStamp(string timeStamp)
    {
        // The epoch is shifted into local time, so stamps turn into local DateTimes and
        // ConvertDateTimeInt reverses this on the same base.
        DateTime start = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        // int.Parse needs a plain integer string, and an int limits stamps to 2,147,483,647
        // seconds.
        int intResult = int.Parse(timeStamp);
        return start.AddSeconds(intResult);
    }

   public static int ConvertDateTimeInt(System.DateTime time)
    {
        DateTime start = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        return (int)(time - start).TotalSeconds;
    }

    public int GetDaysCountWithTwoStamp(string firstStamp, string twoStamp)
    {
        // TotalDays is truncated toward zero. Stamps 47 hours apart give 1, and a first stamp
        // earlier than the second gives a negative count.
        return (int)(GetTimeWithTimeStamp(firstStamp)-GetTimeWithTimeStamp(twoStamp)).TotalDays;
    }
}
