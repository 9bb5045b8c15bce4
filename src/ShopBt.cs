/*
 * Slides the shop button in from local x 1.2 to -1 over 0.4 s when it is enabled. A ClearAll event
 * slides it back to 1.2 over 0.2 s and then deactivates it.
 */
using UnityEngine;
using System.Collections;

public class ShopBt : MonoBehaviour {

	void OnEnable () {		
		GameEventManager.ClearAll +=new GameEventManager.GameEvent(ClearAll);
		CSTransform.SetLocalPositionX(transform,1.2f);
		iTween.MoveTo(gameObject,iTween.Hash("x", -1,"time", 0.4f,"easetype", iTween.EaseType.linear,"islocal", true));

	}
	
	void OnDisable () {
		GameEventManager.ClearAll -=new GameEventManager.GameEvent(ClearAll);
		iTween.Stop(gameObject);
	}
	
	
	void ClearAll () {
		// Coroutines cannot start on an inactive object, hence the check.
		if(gameObject.activeSelf) {
			StartCoroutine("disappear");
		}
	}
	
	IEnumerator disappear () {
		iTween.MoveTo(gameObject,iTween.Hash("x", 1.2f,"time", 0.2f,"easetype", iTween.EaseType.linear,"islocal", true));
		// The wait equals the tween time so the button is hidden only once it is off screen.
		yield return new WaitForSeconds(0.2f);
		gameObject.SetActive(false);
	}

}
