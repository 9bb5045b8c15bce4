/*
 * Runs the skill shop. CheckDate shows an owned marker for each skill whose PlayerPrefs key exists
 * and moves the spinning chooser to the selected SkillID. SkillClick dispatches on the clicked
 * object's name: an owned skill is selected, and an unowned one is granted at once or, when
 * LORVOTEC.Instance.mHasPay is set, bought through LORVOTEC.Purchase, which later completes in
 * HandleSkillPayCallBack.
 */
using UnityEngine;

public class SkillDate : MonoBehaviour {		
	public GameObject[] equipped;
	public GameObject choose;

	//技能:1~3技能；
    public static int SkillID;
	private string mSkill;
	private int mMoney;
	private string item;
	private int mPayIndex = -1;
	
	void OnEnable ()
    {
		CheckDate();
	}

	void Update ()
    {
		// Spins at 90° per second, one full turn every 4 s.
		choose.transform.Rotate(new Vector3(0,0,-90)*Time.deltaTime);
	}

	//日期查看
	void CheckDate()
	{
		#region 技能
		if (PlayerPrefs.HasKey("turn"))
		{
			equipped[0].SetActive(true);
		}
		if (PlayerPrefs.HasKey("stay"))
		{
			equipped[1].SetActive(true);
		}
		if (PlayerPrefs.HasKey("crash"))
		{
			equipped[2].SetActive(true);
		}
		if (PlayerPrefs.HasKey("power"))
		{
			equipped[3].SetActive(true);
		}
		// Only values 0–2 move the chooser; any other SkillID leaves it where it is.
		switch(SkillID)
		{
		case 0:
            choose.transform.SetLocalPositionX(-2.69f);
			break;
		case 1:
            choose.transform.SetLocalPositionX(-0.88f);
			break;
		case 2:
            choose.transform.SetLocalPositionX(0.95f);
			break;
		}
		#endregion
	}

	//道具选定
	void SkillClick(tk2dUIItem skill)
    {
		string button = skill.gameObject.name;
		mSkill = button;

		// "turn" is never sent to purchase: an unowned click grants it for free and selects it.
		if (button == "turn")
		{
			if (PlayerPrefs.HasKey(button))
			{
				//使用；
				SkillID = 0;
				GameEventManager.TriggerCheckSkill();
			}else
			{
				SkillID=0;
				PlayerPrefs.SetInt(button, 1);
			}
		}
		if (button == "stay")
		{
			if (PlayerPrefs.HasKey(button))
			{
				SkillID = 1;
				GameEventManager.TriggerCheckSkill();
			}
			else
			{
				// Remembers the pay index, price and item name so the purchase callback can grant
				// the skill and report it.
				mPayIndex = 9;
				mMoney = skill.gameObject.GetComponent<NeedMoney>().mMoney;
				item = "stay";
				if (LORVOTEC.Instance.mHasPay)
				{
					LORVOTEC.Purchase(mPayIndex);
				}else
				{
					SkillID=1;
					PlayerPrefs.SetInt(button, 1);
				}
			}
		}
		if (button == "crash")
		{
			if (PlayerPrefs.HasKey(button))
			{
				SkillID = 2;
				GameEventManager.TriggerCheckSkill();
			}
			else
			{
				mPayIndex = 8;
				mMoney = skill.gameObject.GetComponent<NeedMoney>().mMoney;
				item = "crash";
				if (LORVOTEC.Instance.mHasPay)
				{
					LORVOTEC.Purchase(mPayIndex);
				}else
				{
					SkillID=2;
					PlayerPrefs.SetInt(button, 1);
				}
			}
		}
		if (button == "power")
		{
			// "power" never becomes SkillID. Once owned, clicking it only refreshes the display.
			if (!PlayerPrefs.HasKey(button))
			{
				mPayIndex = 10;
				mMoney = skill.gameObject.GetComponent<NeedMoney>().mMoney;
				item = "power";
				if (LORVOTEC.Instance.mHasPay)
				{
					LORVOTEC.Purchase(mPayIndex);
				}else
				{
					PlayerPrefs.SetInt(button, 1);
				}
			}
		}
		CheckDate();
	}

	public void HandleSkillPayCallBack(string paycode)
	{
		// Acts only when a purchase is pending and the reply's paycode matches the pending pay
		// index. Index 10 (power) grants the key without changing SkillID.
		if (mPayIndex != -1 && mSkill != null && LORVOTEC.Instance.GetPayCodeWithIndex(mPayIndex) == paycode)
		{
			if (mPayIndex == 8)
			{
				SkillID = 2;
			}
			if (mPayIndex == 9)
			{
				SkillID = 1;
			}
			// Grants the skill named by the most recently clicked button.
			PlayerPrefs.SetInt(mSkill, 1);
			CheckDate();
			UmengController.Pay(mMoney, Umeng.GA.PaySource.SHOP,item, 1, mMoney);
		}
	}
}
