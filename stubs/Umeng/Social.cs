// Stand-in for the Umeng share SDK (Social, Platform): it keeps the keys it is given; nothing can be
// shared here, so a share answers its callback with a failure code and the reason.
using UnityEngine;

public enum Platform { Sina, Qzone, WechatMoments, Wechat, QQ, Tencent }

public class Social
{
    public delegate void ShareDelegate(Platform platform, int stCode, string errorMsg);

    public static string AppKey;
    public static string WechatAppId;
    public static string WechatAppSecret;
    public static string QQAppId;
    public static string QQAppKey;
    public static string TargetUrl;

    public static void SetAppKey(string appKey) { AppKey = appKey; }

    public static void SetWechatAppIdAndSecret(string appId, string appSecret)
    {
        WechatAppId = appId;
        WechatAppSecret = appSecret;
    }

    public static void SetQQAppIdAndAppKey(string appId, string appKey)
    {
        QQAppId = appId;
        QQAppKey = appKey;
    }

    public static void SetTargetUrl(string url) { TargetUrl = url; }

    public static void OpenShareWithImagePath(Platform[] platforms, string text, string imagePath, ShareDelegate callback)
    {
        Debug.Log("[Social] share \"" + text + "\" with " + imagePath + " to " + platforms.Length + " platforms");
        if (callback != null) callback(platforms.Length > 0 ? platforms[0] : Platform.Sina, 0, "sharing is not available here");
    }
}
