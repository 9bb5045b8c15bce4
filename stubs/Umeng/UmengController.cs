// Stand-in for the Umeng analytics bridge (UmengController): nothing is sent anywhere; each event is
// logged with its values.
using Umeng;
using UnityEngine;

public class UmengController
{
    public static void InitUmeng(string appKey, string channelId) { Debug.Log("[Umeng] init " + appKey + " " + channelId); }
    public static void StartLevel(string level) { Debug.Log("[Umeng] start level " + level); }
    public static void FinishLevel(string level) { Debug.Log("[Umeng] finish level " + level); }
    public static void FailLevel(string level) { Debug.Log("[Umeng] fail level " + level); }

    public static void Pay(double cash, GA.PaySource source, string item, int amount, double price)
    {
        Debug.Log("[Umeng] pay " + cash + " " + source + " " + item + " x" + amount + " at " + price);
    }

    public static void Pay(double cash, GA.PaySource source, double coin)
    {
        Debug.Log("[Umeng] pay " + cash + " " + source + " coin " + coin);
    }

    public static void Buy(string item, int amount, double price) { Debug.Log("[Umeng] buy " + item + " x" + amount + " at " + price); }
    public static void Use(string item, int amount, double price) { Debug.Log("[Umeng] use " + item + " x" + amount + " at " + price); }
}
