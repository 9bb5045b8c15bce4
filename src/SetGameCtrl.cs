/*
 * Drives the settings screen. Start shows the music button sprite that matches the saved Music
 * value. The other methods close the Set scene opened by HomeCtrl.ShowSet, show or hide the About
 * and customer service panels, or open feedback through LORVOTEC.
 */
using UnityEngine;

public class SetGameCtrl : MonoBehaviour {
	public Transform AboutTrans;
	public Transform CServiceTrans;
	public tk2dSprite MusicSprite;
    // Use this for initialization
    void Start() {
        CheckMusic();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void CheckMusic() {
        // GetInt returns 0 for a missing key. Only 1 and -1 change the sprite, so 0 keeps the
        // sprite set in the scene.
        int musicState = PlayerPrefs.GetInt("Music");
        if (musicState == 1) {
            MusicSprite.SetSprite("set_btn_sound1");
        }if(musicState == -1){
            MusicSprite.SetSprite("set_btn_sound2");
        }
    }

    #region
    /// <summary>
    /// 关闭设置界面
    /// </summary>
    void CloseSet() {
        SceneCtrl.Instance.CloseScene(SceneCtrl.SceneName.Set);
    }
    /// <summary>
    /// 展示关于界面
    /// </summary>
    void ShowAbout() {
        // Changes the panel only when it is in the other state. ShowCService and both Hide methods
        // follow the same check.
        if (!AboutTrans.gameObject.activeSelf) {
            AboutTrans.gameObject.SetActive(true);  
        }
    }
    /// <summary>
    /// 关闭关于界面
    /// </summary>
    void HideAbout() {
        if (AboutTrans.gameObject.activeSelf) {
            AboutTrans.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 展示反馈界面
    /// </summary>
    void ShowFB() {
        LORVOTEC.Instance.ShowFeedBack();
    }
    /// <summary>
    /// 展示客服界面
    /// </summary>
    void ShowCService() {
        if (!CServiceTrans.gameObject.activeSelf) {
            CServiceTrans.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// 关闭客服界面
    /// </summary>
    void HideCService() {
        if (CServiceTrans.gameObject.activeSelf) {
            CServiceTrans.gameObject.SetActive(false);
        }

    }

	#endregion
}
