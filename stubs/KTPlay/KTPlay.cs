// Stand-in for the KTPlay community SDK: a MonoBehaviour, as LORVOTEC adds it. Show and
// ShowRedemptionView tell the registered callbacks that the view was shown and then dismissed, with no
// rewards. Callback texts are the stand-in's own: "event" or "event|typeId=value,typeId=value" or
// "exception|code|description", parsed by KTPlayCallbackParams.
using System.Collections;
using UnityEngine;

public class KTError
{
    public int code;
    public string description;
}

public class KTPlay : MonoBehaviour
{
    public delegate void Callback(string param);

    private static Callback appear;
    private static Callback disappear;

    public static void SetViewDidAppearCallback(MonoBehaviour obj, Callback callback) { appear = callback; }
    public static void SetViewDidDisappearCallback(MonoBehaviour obj, Callback callback) { disappear = callback; }
    /// <summary>
    /// This stub drops the rewards and activity-status callbacks, so their handlers never run. In
    /// the SDK these calls register callbacks that it later invokes.
    /// </summary>
    public static void SetDidDispatchRewardsCallback(MonoBehaviour obj, Callback callback) { }
    public static void SetActivityStatusChangedCallback(MonoBehaviour obj, Callback callback) { }

    public static void Show() { ShowView("community"); }
    public static void ShowRedemptionView() { ShowView("redemption"); }

    private static void ShowView(string view)
    {
        Debug.Log("[KTPlay] " + view + " view shown and dismissed; nothing to redeem here");
        if (appear != null) appear("KTPlayShowEvent");
        if (disappear != null) disappear("KTPlayDismissEvent");
    }

    public class KTPlayRewardsItem
    {
        public string typeId;
        public long value;
    }

    public class KTPlayCallbackParams
    {
        public enum KTPlayEvent
        {
            KTPlayShowEvent,
            KTPlayDismissEvent,
            kKTPlayDidDisPatchRewardsViewEvent,
            KTPlayActivityStatusChangedEvent,
            KTPlayDidCatchExceptionEvent
        }

        public KTPlayEvent KTPlayEventResult;
        public ArrayList rewards = new ArrayList();
        public KTError playError;

        public KTPlayCallbackParams(string param)
        {
            string[] parts = param.Split('|');
            KTPlayEventResult = (KTPlayEvent)System.Enum.Parse(typeof(KTPlayEvent), parts[0]);
            if (KTPlayEventResult == KTPlayEvent.KTPlayDidCatchExceptionEvent) {
                playError = new KTError { code = int.Parse(parts[1]), description = parts.Length > 2 ? parts[2] : "" };
            }
            else if (parts.Length > 1) {
                foreach (string item in parts[1].Split(',')) {
                    string[] kv = item.Split('=');
                    rewards.Add(new KTPlayRewardsItem { typeId = kv[0], value = long.Parse(kv[1]) });
                }
            }
        }
    }
}
