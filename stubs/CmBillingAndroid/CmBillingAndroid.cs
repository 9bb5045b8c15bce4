// Stand-in for the China Mobile billing bridge (CmBillingAndroid): nothing is billed here. DoBilling
// answers the named object and method with a failure result ("index|3"); GetActivateFlag is false.
using UnityEngine;

public class CmBillingAndroid
{
    private static CmBillingAndroid instance;

    public static CmBillingAndroid Instance
    {
        get
        {
            if (instance == null) instance = new CmBillingAndroid();
            return instance;
        }
    }

    public void InitializeApp() { Debug.Log("[CmBilling] init"); }
    public bool IsMusicEnabled() { return true; }
    public bool GetActivateFlag(string billingIndex) { return false; }

    public void DoBilling(bool useSms, bool isRepeated, string billingIndex, string cpParam, string callbackObject, string callbackMethod)
    {
        Debug.Log("[CmBilling] billing " + billingIndex + ": not paid");
        GameObject target = GameObject.Find(callbackObject);
        if (target != null) target.SendMessage(callbackMethod, billingIndex + "|3");
    }

    public void ExitWithUI()
    {
        Debug.Log("[CmBilling] exit");
        Application.Quit();
    }
}
