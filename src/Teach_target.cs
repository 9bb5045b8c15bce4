/*
 * Start and Update are empty, so the component adds no behaviour.
 */
using UnityEngine;

public class Teach_target : MonoBehaviour {
	void Start () {
		
	}
	
	void Update () {
	}
}
