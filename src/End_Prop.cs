/*
 * Runs the item panel with three tabs: props, coins and the clover shop. PropBuy either buys an
 * item into stock from the home screen or equips it for the next run elsewhere. The static bo_
 * flags record which items are equipped and are read by other code. CoinBuy trades clover for
 * fixed coin bundles. ShopBuy starts a paid clover purchase, and HandlePropPayCallBack credits it
 * when the matching pay code comes back. Date_Initial sets the equipped markers and the opening
 * tab, and OnEnable scales the panel in with input blocked until the tween ends.
 */
using UnityEngine;
using System.Collections;
using Umeng;

public class End_Prop : MonoBehaviour {
	public tk2dSprite Tag1;
	public GameObject tag1title;
	public tk2dSprite Tag2;
	public GameObject tag2title;
	public tk2dSprite Tag3;
	public GameObject tag3title;
	
	public GameObject prop;
	public GameObject shop;
	public GameObject coin;
	
	public GameObject[] equppied;
	
	public GameObject[] NumT;
	
	public GameObject Player;
	public GameObject End_Challenge;
	
	public GameObject NoClick;
	
	public GameObject RestartBt;
	public GameObject CloverBuy3;
	
	/// <summary>
	/// Equipped-for-run flags; PropBuy sets each at most once because it checks the flag first.
	/// </summary>
	public static bool bo_shield;
	public static bool bo_slower;
	public static bool bo_smaller = false;
	public static bool bo_relive;
	
	public static bool bo_open;
	
	public static bool bo_restart;
	/// <summary>
	/// When true, the panel opens on the shop tab instead of props; OnDisable clears it.
	/// </summary>
	public static bool bo_showshop;
	
	/// <summary>
	/// ShopBuy stores the pending purchase here so the later pay callback can check and credit it.
	/// A new ShopBuy before the callback replaces them.
	/// </summary>
	private int mPayIndex;
	private int mShopBuyCount;
	private int mMoney;
	
	private void Date_Initial () {
		bo_open = true;
		NoClick.SetActive(true);
		transform.localScale = Vector3.zero;
		transform.position = new Vector3(CameraCtrl.Camera_P.x,0.0f,-2.0f);
		
		// An equipped item shows its marker. Otherwise its count label is shown when the stored
		// count is zero or more, and hidden only when it is negative.
		if(bo_smaller){
			equppied[0].SetActive(true);
		}
		else{
			if(DateCtrl.Smaller >= 0){
				NumT[0].SetActive(true);
			}
			else{
				NumT[0].SetActive(false);
			}
			equppied[0].SetActive(false);
		}
			
		if(bo_shield){
			equppied[2].SetActive(true);
		}
		else{
			if(DateCtrl.Shield >= 0){
				NumT[2].SetActive(true);
			}
			else{
				NumT[2].SetActive(false);	
			}
			equppied[2].SetActive(false);
		}
		if(bo_slower){
			equppied[1].SetActive(true);
		}else{
			if(DateCtrl.Slower >= 0){
			NumT[1].SetActive(true);
			}
			else{
				NumT[1].SetActive(false);	
			}
			equppied[1].SetActive(false);
		}
		if(!bo_showshop){
			ShowProp ();
		}else{
			ShowShop ();
		}
		
		if(LORVOTEC.Instance.mPay == PayID.E)
		{
			CloverBuy3.SetActive(false);
		}
	}
	void OnEnable () {
		Date_Initial();
		// Any running tween on the panel is stopped first so the new scale-in starts cleanly from
		// zero. Its oncomplete calls CanClick to remove the input blocker.
		iTween.Stop(gameObject);
		iTween.ScaleTo(gameObject,iTween.Hash("scale",new Vector3(1.0f,1.0f,1.0f),"time",0.6f,"easetype",iTween.EaseType.easeOutBack,"oncomplete","CanClick","oncompletetarget",gameObject));
	}
	void OnDisable () {
		bo_open = false;
		// Resetting bo_showshop makes the next opening start on the props tab unless a caller sets
		// it again.
		bo_showshop = false;
	}
	void CanClick(){
		NoClick.SetActive(false);
	}
	
	/// <summary>
	/// Each tab method marks its own tab as selected, with sprite 2, x moved to -4.66 and a
	/// full-size title at x 0.165. The other two tabs get sprite 1 and 0.6-scale titles. Exactly
	/// one of prop, coin or shop is left active.
	/// </summary>
	public void ShowProp () {
		tag1title.transform.localPosition = new Vector3(0.165f,0.0f,-0.001f);
		tag1title.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
		tag2title.transform.localPosition = new Vector3(0.05f,0.0f,-0.001f);
		tag2title.transform.localScale = new Vector3(0.6f,0.6f,1.0f);
		tag3title.transform.localPosition = new Vector3(0.05f,0.0f,-0.001f);
		tag3title.transform.localScale = new Vector3(0.6f,0.6f,1.0f);
		
		Tag1.spriteId = 2;
		Tag1.transform.localPosition = new Vector3(-4.66f,1.29f,-0.05f);
		Tag2.spriteId = 1;
		Tag2.transform.localPosition = new Vector3(-4.32f,-0.12f,-0.05f);
		Tag3.spriteId = 1;
		Tag3.transform.localPosition = new Vector3(-4.32f,-1.18f,-0.05f);
	
		 	prop.SetActive(true);
		 	shop.SetActive(false);
		 	coin.SetActive(false);
	}
	public void ShowCoin () {
	
		tag1title.transform.localPosition = new Vector3(0.05f,0.0f,-0.001f);
		tag1title.transform.localScale = new Vector3(0.6f,0.6f,1.0f);
		tag2title.transform.localPosition = new Vector3(0.165f,0.0f,-0.001f);
		tag2title.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
		tag3title.transform.localPosition = new Vector3(0.05f,0.0f,-0.001f);
		tag3title.transform.localScale = new Vector3(0.6f,0.6f,1.0f);
		
		Tag1.spriteId = 1;
		Tag1.transform.localPosition = new Vector3(-4.32f,1.62f,-0.05f);
		Tag2.spriteId = 2;
		Tag2.transform.localPosition = new Vector3(-4.66f,0.24f,-0.05f);
		Tag3.spriteId = 1;
		Tag3.transform.localPosition = new Vector3(-4.32f,-1.18f,-0.05f);
	
		 	prop.SetActive(false);
		 	shop.SetActive(false);
		 	coin.SetActive(true);
	}
	public void ShowShop () {
		tag1title.transform.localPosition = new Vector3(0.05f,0.0f,-0.001f);
		tag1title.transform.localScale = new Vector3(0.6f,0.6f,1.0f);
		tag2title.transform.localPosition = new Vector3(0.05f,0.0f,-0.001f);
		tag2title.transform.localScale = new Vector3(0.6f,0.6f,1.0f);
		tag3title.transform.localPosition = new Vector3(0.165f,0.0f,-0.001f);
		tag3title.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
		
		Tag1.spriteId = 1;
		Tag1.transform.localPosition = new Vector3(-4.32f,1.62f,-0.05f);
		Tag2.spriteId = 1;
		Tag2.transform.localPosition = new Vector3(-4.32f,0.58f,-0.05f);
		Tag3.spriteId = 2;
		Tag3.transform.localPosition = new Vector3(-4.66f,-0.79f,-0.05f);
	
		 	prop.SetActive(false);
		 	shop.SetActive(true);
		 	coin.SetActive(false);
	}
	
	/// <summary>
	/// The button's object name picks the item. On the home screen, slower and smaller cost 800
	/// coins and shield costs 10 clover, each adding one to stock. Elsewhere the item is equipped,
	/// using stock first and otherwise paying the same price directly. When the player can't pay,
	/// coin items open the coin tab and shield opens the shop tab.
	/// </summary>
	void PropBuy(tk2dUIItem bt){
		string propName = bt.gameObject.name;
		if(SceneCtrl.Instance.gameObjs[(int)SceneCtrl.SceneName.Home].activeSelf){
			if(propName == "slower"){
				if(DateCtrl.Coin >= 800){
					DateCtrl.Coin -= 800;
					DateCtrl.Slower += 1;
					GameEventManager.TriggerCheckNum();
					UmengController.Buy(propName,1,800);
				}
				else{
					ShowCoin();
				}
			}
			if(propName == "shield"){
				if(DateCtrl.Clover >= 10){
					DateCtrl.Clover -= 10;
					
					if(DateCtrl.Clover < 0){
						ShowShop();
					}
					else{
						DateCtrl.Shield += 1;
						GameEventManager.TriggerCheckNum();
						UmengController.Buy(propName,1,10);
					}
				}
				else{
					ShowShop();
				}
			}
			if(propName == "smaller"){
				if(DateCtrl.Coin >= 800){
					DateCtrl.Coin -= 800;
					DateCtrl.Smaller += 1;
					GameEventManager.TriggerCheckNum();
					UmengController.Buy(propName,1,800);
				}
				else{
					ShowCoin();
				}
			}
			
		}
		else{
				// The bo_slower check stops a second tap from equipping or charging again.
				if(propName == "slower" && bo_slower == false){
					if(DateCtrl.Slower > 0){
						bo_slower = true;
						equppied[1].SetActive(true);
						DateCtrl.Slower -= 1;
						GameEventManager.TriggerCheckNum();
						UmengController.Use(propName,1,800);
					}
					else if(DateCtrl.Coin >= 800){
						bo_slower = true;
						equppied[1].SetActive(true);
						DateCtrl.Coin -= 800;
						GameEventManager.TriggerCheckNum();
						UmengController.Use(propName,1,800);
					}
					else{
						ShowCoin();
					}
				}
				if(propName == "shield" && bo_shield == false){
					if(DateCtrl.Shield > 0){
						bo_shield = true;
						equppied[2].SetActive(true);	
						DateCtrl.Shield -= 1;
						GameEventManager.TriggerCheckNum();
						UmengController.Use(propName,1,10);
					}
					else if(DateCtrl.Clover >= 10){
						bo_shield = true;
						equppied[2].SetActive(true);	
						DateCtrl.Clover -= 10;
						GameEventManager.TriggerCheckNum();
						UmengController.Use(propName,1,10);
					}
					else{
						ShowShop();
					}
				}
				if(propName == "smaller" && bo_smaller == false){
					if(DateCtrl.Smaller > 0){
						bo_smaller = true;
						equppied[0].SetActive(true);	
						DateCtrl.Smaller -= 1;
						GameEventManager.TriggerCheckNum();
						UmengController.Use(propName,1,800);
					}
					else if(DateCtrl.Coin >= 800){
						bo_smaller = true;
						equppied[0].SetActive(true);	
						DateCtrl.Coin -= 800;
						GameEventManager.TriggerCheckNum();
						UmengController.Use(propName,1,800);
					}
					else{
						ShowCoin();
					}
				}
		}
	}
	void ShopBuy(tk2dUIItem bt){
		 // Both values come from the button name: the first character is the pay index and
		 // everything after the fourth character is the clover amount. For example, a name
		 // "2abc30" gives index 2 and 30 clover.
		 mShopBuyCount = int.Parse(bt.name.Remove(0,4));
		 mPayIndex = int.Parse(bt.name.Substring(0,1));
		 mMoney = bt.gameObject.GetComponent<NeedMoney>().mMoney;
		 // With payment on, clover is credited later by HandlePropPayCallBack. Without it, clover
		 // is granted at once.
		 if(LORVOTEC.Instance.mHasPay)
		 {
			 LORVOTEC.Purchase(mPayIndex);
		 }
		 else
		 {
			DateCtrl.Clover += mShopBuyCount;
			GameEventManager.TriggerCheckNum();
		 }
	}
	
	public void HandlePropPayCallBack(string paycode)
	{
		
		// Credits only when the returned code matches the code for the stored pay index. Any other
		// code leaves clover unchanged.
		if(LORVOTEC.Instance.GetPayCodeWithIndex(mPayIndex) == paycode)
		{
			DateCtrl.Clover += mShopBuyCount;
			GameEventManager.TriggerCheckNum();
			UmengController.Pay(mMoney,Umeng.GA.PaySource.Source10,mShopBuyCount);
		}
	}
	
	void CoinBuy(tk2dUIItem bt){
		 // The amount is the button name after its first three characters. Only the four listed
		 // bundles are accepted: 1000 coins for 10 clover, 5300/50, 10600/100 and 22000/200. Any
		 // other amount, or too little clover, opens the shop tab.
		 int buy = int.Parse(bt.name.Remove(0,3));
			if(buy == 1000 && DateCtrl.Clover >= 10){
				DateCtrl.Clover -= 10;
				DateCtrl.Coin += buy;
				UmengController.Buy("coin1",1,10);
			}
			else if(buy == 5300 && DateCtrl.Clover >= 50){
				DateCtrl.Clover -= 50;
				DateCtrl.Coin += buy;
				UmengController.Buy("coin2",1,50);
			}
			else if(buy == 10600 && DateCtrl.Clover >= 100){
				DateCtrl.Clover -= 100;
				DateCtrl.Coin += buy;
				UmengController.Buy("coin3",1,100);
			}
			else if(buy == 22000 && DateCtrl.Clover >= 200){
				DateCtrl.Clover -= 200;
				DateCtrl.Coin += buy;
				UmengController.Buy("coin4",1,200);
			}
			else{
				ShowShop();
			}
			// Runs on success and failure alike, so counters refresh either way.
			GameEventManager.TriggerCheckNum();
	}

	public IEnumerator Bt_close(){
		GameEventManager.TriggerCheckIcon(1.0f);
		// The cover is kept while a StartLvTip object exists and is active. If the object is
		// missing or inactive, the cover is hidden.
		GameObject go = GameObject.Find("SceneM/StartLvTip");
		if(go != null)
		{
			if(!go.activeSelf)
			{
				SingletonBehaviour<SystemModel>.Instance.HideCover();
			}
		}
		else
		{
			SingletonBehaviour<SystemModel>.Instance.HideCover();
		}
		NoClick.SetActive(true);
		iTween.ScaleTo(gameObject,iTween.Hash("scale",Vector3.zero,"time",0.6f,"easetype",iTween.EaseType.easeInBack)); 
		yield return new WaitForSeconds(0.6f);
		// Fires after the 0.6 s scale-out and before the panel is deactivated.
		GameEventManager.TriggerCheckPlayer(1);
		NoClick.SetActive(false);
		gameObject.SetActive(false);
			
	}
}
