/*
 * Plays its animation every 5–10 seconds, drawing a fresh random wait on enable, on Relive and
 * after each play.
 */
using UnityEngine;

public class Leaf : MonoBehaviour {
	
	float cd;
	
	void OnEnable () {
		GameEventManager.Relive += Relive;
		cd = Random.Range (5f,10f);
	}
	
	void OnDisable () {
		GameEventManager.Relive -= Relive;
	}
	
	void Relive () {
		cd = Random.Range(5f,10f);
	}
	
	void Update () {
		if (cd > 0) {
			cd -= Time.deltaTime;
		} else {
			cd = Random.Range(5f,10f);
			animation.Play();
		}
	}
}
