/*
 * Runs the trail shop. Check hides the price tag of each owned trail (key "Trail"+i) and moves the
 * selector to Trail_Show. TrailClick shows an owned trail, or grants or buys an unowned one.
 * HandleTrailPayCallBack completes a purchase by granting and showing that trail.
 */
using UnityEngine;

public class TrailDate : MonoBehaviour {

	public GameObject chooseclick;
	public GameObject[] price;

	private int mPayIndex = -1;
	private int mTrail = -1;
	
	void OnEnable ()
    {
		Check();
	}

	private void Check()
	{
		for (int i = 0; i < price.Length; i++)
		{
			if (PlayerPrefs.HasKey("Trail"+i.ToString()))
			{
				price[i].SetActive(false);
			}
		}
		// Selector x = -2.62 + Trail_Show × 1.36; for example, trail 2 gives 0.10.
		CSTransform.SetLocalPositionX(chooseclick.transform, -2.62f+PlayerPrefs.GetInt("Trail_Show")*1.36f);
	}
	
	void TrailClick(tk2dUIItem trail)
	{
		// The name carries both indices. For a name such as "11Trail2", the first two characters
		// give pay index 11, and dropping the first seven characters leaves trail 2.
		mPayIndex = int.Parse(trail.name.Substring(0,2));
		int i = int.Parse(trail.name.Remove(0,7));
		mTrail = i;
		if (!PlayerPrefs.HasKey ("Trail" + i.ToString ()))
		{
			if (LORVOTEC.Instance.mHasPay)
			{
				LORVOTEC.Purchase(mPayIndex);
			}else
			{
				PlayerPrefs.SetInt ("Trail" + mTrail.ToString (), 1);
				PlayerPrefs.SetInt ("Trail_Show", mTrail);
			}
		} else
		{
			PlayerPrefs.SetInt ("Trail_Show", i);
		}
		Check ();
	}
	
	public void HandleTrailPayCallBack(string paycode)
	{
		// Rejects pay index 0 as well as the unset -1, and requires the paycode to match the
		// pending index.
		if (mPayIndex != -1 && mPayIndex != 0 && mTrail != -1 && LORVOTEC.Instance.GetPayCodeWithIndex(mPayIndex) == paycode)
		{
			PlayerPrefs.SetInt ("Trail" + mTrail.ToString (), 1);
			PlayerPrefs.SetInt ("Trail_Show", mTrail);
			Check ();
			// The reported amount is 2 for the AppStore payment route and 3 for any other.
			if (LORVOTEC.Instance.mPay == PayID.AppStore)
			{
				UmengController.Pay(2, Umeng.GA.PaySource.SHOP,"Trail" + mTrail.ToString (), 1, 2);
			}else
			{
				UmengController.Pay(3, Umeng.GA.PaySource.SHOP,"Trail" + mTrail.ToString (), 1, 3);
			}
		}
	}
}
