// Stand-in for the channel pay bridge (PayController): no payment can be made here. InitPay logs the
// app info; OrderPay answers the LORVOTEC object with PayFailed for the paycode, the way the bridge
// calls back. Only a test's own call may set Paid, to reach the paid branch.
using UnityEngine;

public class PayController
{
    /// <summary>For tests only: answer PaySuccess instead of PayFailed.</summary>
    public static bool Paid;

    public static void InitPay(string[] appinfos)
    {
        Debug.Log("[PayController] init " + (appinfos == null ? "" : string.Join(",", appinfos)));
    }

    public static void OrderPay(string[] apppay)
    {
        Debug.Log("[PayController] order " + string.Join(",", apppay) + ": " + (Paid ? "paid" : "not paid"));
        GameObject target = GameObject.Find("LORVOTEC");
        if (target != null) target.SendMessage(Paid ? "PaySuccess" : "PayFailed", apppay[0]);
    }

    public static void ShowTip(string content) { Debug.Log("[PayController] tip: " + content); }
    public static void MoreGame() { Debug.Log("[PayController] more games are not available here"); }

    public static void ExitGame()
    {
        Debug.Log("[PayController] exit");
        Application.Quit();
    }

    /// <summary>No SIM card here: no operator.</summary>
    public static string GetSIMID() { return ""; }
}
