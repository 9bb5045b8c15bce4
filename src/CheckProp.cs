/*
 * Keeps a prop icon's sprite in step with whether that prop is in use. On each CheckNum event,
 * ChangeProp reads the End_Prop flag that matches mProp and switches the tk2dSprite between two
 * named sprites.
 */
using UnityEngine;

public class CheckProp : MonoBehaviour {
	tk2dSprite propSprite;
	/// <summary>
	/// mProp selects which End_Prop flag this icon mirrors, and is set per instance in the
	/// inspector.
	/// </summary>
	public enum Prop{Smaller,Shield,Slower}
	public Prop mProp=Prop.Smaller;

    void Awake()
    {
        // Cached in Awake, so it is ready before OnEnable subscribes and any CheckNum event
        // arrives.
        propSprite = GetComponent<tk2dSprite>();
    }

    void OnEnable()
    {
        GameEventManager.CheckNum += ChangeProp;
    }

    void OnDisable()
    {
        GameEventManager.CheckNum -= ChangeProp;
    }

    private void ChangeProp() {
        Debug.Log("0");
        // Each case shows the first sprite when its End_Prop flag is true and the second one
        // otherwise. The three cases differ only in the flag they read.
        switch (mProp)
        {
            case Prop.Smaller:
                {
                    if (End_Prop.bo_smaller)
                    {
                        propSprite.SetSprite("yishiyong");
                        Debug.Log("1");
                    }
                    else
                    {
                        propSprite.SetSprite("1_0004_组-131-拷贝-2");
                        Debug.Log("2");
                    }
                    break;
                }
            case Prop.Shield:
                {
                    if (End_Prop.bo_shield)
                    {
                        propSprite.SetSprite("yishiyong");
                    }
                    else
                    {
                        propSprite.SetSprite("1_0004_组-131-拷贝-2");
                    }
                    break;
                }
            case Prop.Slower:
                {
                    if (End_Prop.bo_slower)
                    {
                        propSprite.SetSprite("yishiyong");
                    }
                    else
                    {
                        propSprite.SetSprite("1_0004_组-131-拷贝-2");
                    }
                    break;
                }
        }
      
    }

}
