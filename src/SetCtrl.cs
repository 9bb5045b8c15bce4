/*
 * Settings button with a slide-out panel. Each click stops any running tween, turns the button 180
 * degrees and moves Set_choose at speed 8 either to opensize or back to 0.3. OnEnable resets it to
 * closed and places the style marker by the static CtrlStyle.
 */
using UnityEngine;

public class SetCtrl : MonoBehaviour {
	public GameObject Set_choose;
	public float opensize;
	public static int CtrlStyle = 0;
	public GameObject CtrlStyleChoose;
	private bool bo_open = false;
	// Use this for initialization
	void OnEnable () {
		bo_open = false;
		CSTransform.SetEulerAnglesZ(transform,180);
		CSTransform.SetLocalPositionY(Set_choose.transform,0.3f);
		// The marker goes to x -2.9 for style 1 and to 1.25 for any other value.
		if( CtrlStyle == 1 ){
			CSTransform.SetLocalPositionX(CtrlStyleChoose.transform,-2.9f);
		}else{
			CSTransform.SetLocalPositionX(CtrlStyleChoose.transform,1.25f);
		}
	}
	
	void BtDown () {
		
	}
	void Set_Game () {
		SceneCtrl.Instance.OpenScene(SceneCtrl.SceneName.SetGame);
	}
	void SetOnClick()
	{
		iTween.Stop(Set_choose);
		if( !bo_open ){
			CSTransform.SetEulerAnglesZ(transform,0);
			iTween.MoveTo(Set_choose,iTween.Hash("y",opensize,"speed",8,"easetype",iTween.EaseType.linear,"islocal",true));
			bo_open = true;
		}else{
			CSTransform.SetEulerAnglesZ(transform,180);
			iTween.MoveTo(Set_choose,iTween.Hash("y",0.3f,"speed",8,"islocal",true,"easetype",iTween.EaseType.linear));
			bo_open = false;
		}
	}
}
