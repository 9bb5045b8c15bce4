/*
 * Draws a thread from a fixed local point at z 1.8 to the linked enemy and joins the HingeJoint to
 * the enemy's rigidbody only while that enemy uses gravity, so the enemy swings on it. It calls
 * Recycle when the enemy is inactive, or on ClearAll when End_Prop.bo_relive is false.
 */
using UnityEngine;

public class Enemy7M : MonoBehaviour {
	
	public tk2dSpriteAnimator enemy;
	LineRenderer web;
	Vector3 targetP;
	
	void Awake(){
		web = GetComponent<LineRenderer>();
		web.SetPosition (0, new Vector3(0,0,1.8f));
	}
	
	void OnEnable(){
		GameEventManager.ClearAll += ClearAll;
	}
	
	void OnDisable(){
		GameEventManager.ClearAll -= ClearAll;
	}
	
	void ClearAll(){
		if (!End_Prop.bo_relive) {
			this.Recycle();
		}
	}
	
	void Update () {
		if (!enemy.gameObject.activeSelf) {
			this.Recycle();
		}
		// The line end uses the enemy's local position, so both objects need the same parent
		// space.
		targetP = enemy.transform.localPosition;
		targetP.z = 1.8f;
		web.SetPosition (1, targetP);
		if (enemy.rigidbody.useGravity) {
			GetComponent<HingeJoint>().connectedBody = enemy.rigidbody;
		} else {
			GetComponent<HingeJoint>().connectedBody = null;
		}
	}
	
}
