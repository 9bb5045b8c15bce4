/*
 * Opens and closes the gift and sign panels and toggles the shared cover behind them. The panels
 * sit in systemTrans by SystemID: Gift at 0 and Sign at 1. ShowGift sets the gift type through
 * GiftModel before activating the gift panel. HandleGiftPayCallBack forwards a pay code to that
 * panel's GiftModel. Update maps keys N, S, L, M and T to these actions.
 */
using UnityEngine;
public class SystemModel : SingletonBehaviour<SystemModel>
{
    public enum SystemID
    {
        Gift,
        Sign
    }


    public Transform[] systemTrans;
    public SignComponent Sign;
    public Transform CoverTrans;



    void Start()
    {
    }



    public void ShowGift(GiftID id)
    {
        // Only the combination of mPay equal to PayID.E and the Novice gift returns early. Every
        // other case, including PayID.UNI, goes on to open the panel.
        if (LORVOTEC.Instance.mPay == PayID.E||LORVOTEC.Instance.mPay==PayID.UNI)
        {
            if (id == GiftID.Novice&&LORVOTEC.Instance.mPay==PayID.E)
            {
                return;
            }
        }
        ShowCover();
        GiftModel.SetGiftID(id);
        systemTrans[0].gameObject.SetActive(true);
    }
   
    public void ShowLargeGift()
    {
        ShowCover();
        GiftModel.SetGiftID(GiftID.Large);
        systemTrans[0].gameObject.SetActive(true);
    }

    public void ShowSign()
    {
        ShowCover();
        systemTrans[1].gameObject.SetActive(true);
        // Activating the object and enabling the SignComponent triggers its OnEnable pop-in and
        // day refresh.
        systemTrans[1].GetComponent<SignComponent>().enabled = true;
    }



    public void OpenSystem(SystemID systemid)
    {
        // The enum value is used as the array index, so systemTrans must follow the SystemID
        // order.
        systemTrans[(int)systemid].gameObject.SetActive(true);
    }

    public void CloseSystem(SystemID systemid)
    {
        systemTrans[(int)systemid].gameObject.SetActive(false);
    }

    public void ShowCover()
    {
        CoverTrans.gameObject.SetActive(true);
    }

    public void HideCover()
    {
        CoverTrans.gameObject.SetActive(false);
    }
    public void HandleGiftPayCallBack(string paycode)
    {
        systemTrans[0].GetComponent<GiftModel>().HandleGiftCallBack(paycode);
    }
    // Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(KeyCode.N))
        {
            ShowGift(GiftID.Novice);
        }
        if (Input.GetKeyDown(KeyCode.S))
        {
            ShowGift(GiftID.Super);
        }
        if (Input.GetKeyDown(KeyCode.L))
        {
            ShowGift(GiftID.Large);
        }
        if (Input.GetKeyDown(KeyCode.H))
        {
            Debug.Log(1);
        }
        if (Input.GetKeyDown(KeyCode.M))
        {
            Debug.Log(1);
            ShowSign();
        }

        if (Input.GetKeyDown(KeyCode.T))
        {
            // Spawns a standalone tip with sprite 0 at the manager's origin.
            BelviNia.Common.TipsSystem.Instance.ShowTip(0, Vector3.zero);
        }
	}
}
