/*
 * Displays one day of the sign-in calendar: a fixed coin reward and an ItemDec1 marker.
 * InitSignItem shows the marker for Signed and hides it for UnSign and NULL, whether or not the
 * day is current.
 */
using UnityEngine;

public class SignItemModel : MonoBehaviour {
    public tk2dSprite BG;
    public Transform ItemDec1;
    public tk2dTextMesh CoinText;
    public int CoinNum;

    void Start()
    {
	
    }
	
    void Update () {
	
    }


    public void InitSignItem(SignState signState)
    {
        CoinText.text = CoinNum.ToString();
        // Commit rebuilds the tk2d text mesh so that the new coin count appears.
        CoinText.Commit();

        if (signState.isCurrent)
        {
            if (signState.signID == SignID.UnSign || signState.signID == SignID.NULL)
            {
                ItemDec1.gameObject.SetActive(false);
            }
        }
        if (signState.isCurrent&&signState.signID == SignID.Signed)
        {
            ItemDec1.gameObject.SetActive(true);
        }
        if (!signState.isCurrent && signState.signID == SignID.UnSign)
        {
            ItemDec1.gameObject.SetActive(false);
        }
        if (!signState.isCurrent && signState.signID == SignID.NULL)
        {
            ItemDec1.gameObject.SetActive(false);
        } 
        if (!signState.isCurrent && signState.signID == SignID.Signed)
        {
            ItemDec1.gameObject.SetActive(true);
        }
    }
}
