/*
 * Drives the daily sign-in panel: it pops in with a scale tween, fills each SignItemModel from
 * SignModel's day states and pays out the current day's coins. HandleBtnOK raises
 * SignModel.onSignDayState with the current day. SignModel then marks that day Signed and calls
 * HandleDayState, which refreshes the slot, adds its CoinNum to DateCtrl.Coin and hides Btn_OK.
 * HandleBtnNO hides the cover and shrinks the panel before deactivating it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SignComponent : MonoBehaviour
{
    public tk2dUIItem Btn_OK;  
    public tk2dUIItem Btn_NO;
    public SignItemModel[] SignItems;
    public ItemRewardComponent mItemReward;

    private bool isOpen=false;
 
    void OnEnable()
    {
        // Starting from zero scale on every enable makes the pop-in replay each time the panel
        // opens.
        transform.localScale = Vector3.zero;
        InitSign();
        // Stops any scale tween still running on this panel so it cannot fight the new pop-in.
        iTween.Stop(gameObject);
        iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.6f, "easetype", iTween.EaseType.easeOutBack,"oncomplete","ShowComplete"));
    }

    public void Show()
    {
        // isOpen blocks repeated calls until ShowComplete clears it. No panel opens before
        // SignModel has finished loading its data.
        if (isOpen) return;
        if (!SignModel.Instance.mInitflag) return;
        if (!gameObject.activeSelf)
            gameObject.SetActive(true);
        isOpen=true;
        InitSign();
        iTween.ScaleTo(gameObject, iTween.Hash("scale",new Vector3(1,1,1), "time", 0.6f, "easetype", iTween.EaseType.easeOutBack, "oncomplete", "ShowComplete","oncompletetarget",gameObject));
   }

    private void ShowComplete()
    {
        isOpen = false;
    }

    public void OnDisable()
    {

    }
  
    void HandleBtnOK()
    {

        if (SignModel.onSignDayState != null)
        {
            SignModel.onSignDayState(SignModel.Instance.signDaysCount);
        }
    }



    private void HandleBtnNO()
    {
        SystemModel.Instance.HideCover();
        StartCoroutine("Close");    
    }

    public IEnumerator Close()
    {
        iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.6f, "easetype", iTween.EaseType.easeInBack));
        // The wait matches the 0.6 s shrink, so the object is deactivated only after it has fully
        // shrunk.
        yield return new WaitForSeconds(0.6f);
        gameObject.SetActive(false);
    }

    void InitSign()
    {
        SignState[] tempStates = SignModel.Instance.SignDaysState;
        // The loop covers every state, so SignItems needs at least SignModel.SignCount (7)
        // entries.
        for (int i = 0; i < tempStates.Length; i++)
        {
            SignItems[i].InitSignItem(tempStates[i]);
        }
    }

    public void HandleDayState(int dayNum)
    {
        // dayNum indexes both SignItems and SignDaysState. Reinitialising the slot shows its
        // marker now that the day is Signed.
        SignItems[dayNum].InitSignItem(SignModel.Instance.SignDaysState[dayNum]);
        DateCtrl.Coin += SignItems[dayNum].CoinNum;
        // Fires CheckNum so that its listeners refresh what they show.
        GameEventManager.TriggerCheckNum();
        Btn_OK.gameObject.SetActive(false);
    }
    void Start()
    {

    }


    // Update is called once per frame
    void Update()
    {
     
  
    }
}
