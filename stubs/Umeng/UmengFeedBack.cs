// Stand-in for the Umeng feedback view: it cannot be shown here, and says so.
using UnityEngine;

public class UmengFeedBack
{
    public static void ShowFeedBack() { Debug.Log("[UmengFeedBack] the feedback view is not available here"); }
}
