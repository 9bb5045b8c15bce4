/*
 * Start and Update are empty, so the component adds no behaviour.
 */
using UnityEngine;

public class Teach_click : MonoBehaviour {
	void Start () {
		
	}
	
	void Update () {
	}
}
