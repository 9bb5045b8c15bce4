/*
 * Each time the panel is enabled, it grows from zero to full size over 0.6 seconds. Bt_close
 * shrinks it over the same time and then deactivates it, and QuitGame exits the application.
 */
using UnityEngine;
using System.Collections;

public class ExitCtrl : MonoBehaviour {

	void OnEnable(){
        transform.localScale = Vector3.zero;
        iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.6f, "easetype", iTween.EaseType.easeOutBack));
        
	}
	
   /// <summary>
   /// This runs only when started as a coroutine. The wait matches the tween time, so the panel is
   /// deactivated when the shrink ends.
   /// </summary>
   IEnumerator Bt_close() {
       iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.6f, "easetype", iTween.EaseType.easeInBack));
       yield return new WaitForSeconds(0.6f);
       gameObject.SetActive(false);
   }
    void QuitGame() {
        Application.Quit();
    }
    void Start() { 
    }
	void Update () {
	}
}
