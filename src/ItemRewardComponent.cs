/*
 * Shows a reward amount and a confirm button. The click handler is added on enable and removed on
 * disable, so it is never attached twice. A click passes currentDayNum to SignModel.onSignDayState
 * when that is set, then hides the object.
 */
using UnityEngine;

public class ItemRewardComponent : MonoBehaviour {
    public tk2dTextMesh CoinNum;
    public tk2dUIItem BtnOK;

    public int currentDayNum;
	 void OnEnable()
    {
		BtnOK.OnClick += HandleBtnOK;
    }

    void OnDisable()
    {
		BtnOK.OnClick -= HandleBtnOK;
    }
	
	void HandleBtnOK() {
		if(SignModel.onSignDayState != null)
        {
            SignModel.onSignDayState(currentDayNum);
        }
        gameObject.SetActive(false);
	}
	
    void Start () {
        
	}
	
	
	void Update () {
	
	}

    public void InitItemReward(int num) {
        CoinNum.text = num.ToString();
    }
}
