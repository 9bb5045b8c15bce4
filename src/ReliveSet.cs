/*
 * Records its local position, rotation and scale each time it is enabled. On the Relive event it
 * puts them back and stops its rigidbody, so a relive returns it to its state at enable time.
 */
using UnityEngine;

public class ReliveSet : MonoBehaviour {
	
	private Vector3 p;
	private Vector3 r;
	private Vector3 s;
	
	void Date_initial()
	{
		p = transform.localPosition;
		r = transform.localEulerAngles;
		s = transform.localScale;
	}
	
	void OnEnable()
	{
		GameEventManager.Relive += Relive;
		Date_initial();
	}
	
	void OnDisable()
	{
		GameEventManager.Relive -= Relive;
	}
	
	void Relive()
	{
		transform.localPosition = p;
		transform.localEulerAngles = r;
		transform.localScale = s;
		
		// Zeroing both velocities drops any motion left from before the relive.
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
	}
	
	void Update ()
	{
	}
}
