/*
 * Deactivates this object when the GameStart event fires while it is enabled.
 */
using UnityEngine;

public class IconTips : MonoBehaviour {


    void OnEnable()
    {
        GameEventManager.GameStart += Hide;
    }

    void OnDisable()
    {
        GameEventManager.GameStart -= Hide;
    }

    void Hide()
    {
        Debug.Log("Hide");
        gameObject.SetActive(false);
       
    }
}
