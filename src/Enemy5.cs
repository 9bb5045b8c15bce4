/*
 * Gives each enabled obstacle a random size of 0.2–0.35 and a random spin of up to 8 about z. It
 * destroys its own object on ClearAll or when Enemy falls below y = -5.
 */
using UnityEngine;

public class Enemy5 : MonoBehaviour {

	public GameObject Enemy;
	float size;
	
	void OnEnable()
	{
		GameEventManager.ClearAll += ClearAll;

		size = Random.Range(0.2f,0.35f);
		Enemy.transform.localScale = new Vector3(size,size,1);
		Enemy.rigidbody.angularVelocity = new Vector3(0,0,Random.Range(-8f,8f));
	}
	
	void OnDisable()
	{
		GameEventManager.ClearAll -= ClearAll;
	}
	
	void ClearAll()
	{
		Destroy (gameObject);
	}
	
	// Update is called once per frame
	void Update () {
		if (Enemy.transform.position.y < -5)
		{
			Destroy(gameObject);
		}
	}
}
