/*
 * Orbits center about the z axis at speed degrees per second; the second rotation undoes the turn
 * of its own facing, so it circles without spinning.
 */
using UnityEngine;

public class Rotation : MonoBehaviour {
	public Transform center;
	public float speed;
	
	void Update ()
	{
		transform.RotateAround(center.position,Vector3.forward,speed*Time.deltaTime);
		transform.Rotate (new Vector3(0,0,-speed*Time.deltaTime));
	}
}
