/*
 * Gives this body a 4-unit downward or upward impulse when it collides with an object tagged
 * "down" or "up".
 */
using UnityEngine;

public class BubbleCollision : MonoBehaviour {
	void OnCollisionEnter(Collision other)
	{
		if (other.gameObject.tag == "down")
		{
			rigidbody.AddForce(new Vector3(0,-4,0),ForceMode.Impulse);
		}
		
		if  (other.gameObject.tag == "up")
		{

			rigidbody.AddForce(new Vector3(0,4,0),ForceMode.Impulse);
		}
	}



}
