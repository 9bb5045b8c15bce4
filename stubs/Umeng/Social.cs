// Stand-in for the Umeng share SDK (Social, Platform): it takes the keys and keeps none; nothing can be
// shared here, so a share answers its callback with a failure code and the reason.
using UnityEngine;

public enum Platform { Sina, Qzone, WechatMoments, Wechat }

public class Social
{
    public delegate void ShareDelegate(Platform platform, int stCode, string errorMsg);

    public static void SetAppKey(string appKey) { }
    public static void SetWechatAppIdAndSecret(string appId, string appSecret) { }
    public static void SetQQAppIdAndAppKey(string appId, string appKey) { }
    public static void SetTargetUrl(string url) { }

    public static void OpenShareWithImagePath(Platform[] platforms, string text, string imagePath, ShareDelegate callback)
    {
        Debug.Log("[Social] share \"" + text + "\" with " + imagePath + " to " + platforms.Length + " platforms");
        if (callback != null) callback(platforms.Length > 0 ? platforms[0] : Platform.Sina, 0, "sharing is not available here");
    }
}
