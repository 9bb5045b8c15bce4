/*
 * Controls one pooled thistle through its life. On enable it counts itself in
 * ThistleCtrl.Thistle_num and starts a kind-specific iTween move toward a target height, using the
 * kind and level ThistleCtrl set just before the spawn. Reaching the target calls SetTime, which
 * starts a 3–6 second stay. When the timer runs out, the thistle leaves the count, moves back to
 * its spawn height and recycles itself. Kind 0 only releases itself.
 */
using UnityEngine;

public class Thistle_All : MonoBehaviour {
	/// <summary>
	/// high holds the height to return to, and Thistle_time counts down to leaving.
	/// </summary>
	float scale, target, high, Thistle_time;
	
	void Awake()
	{
		iTween.Init(gameObject);
	}

	void Date_Initial()
	{
		ThistleCtrl.Thistle_num++;
		switch(ThistleCtrl.Thistle_Style)
		{
		case 0:
			// Style 0 has no movement, so it is released at once and recycled almost at once.
			ThistleCtrl.Thistle_num--;
			Invoke("disappear", 0.2f);
			break;
		case 1:
			Thistle_1();
			break;
		case 2:
			Thistle_2();
			break;
		case 3:
			Thistle_3();
			break;
		case 4:
			Thistle_4();
			break;
		case 5:
			Thistle_5();
			break;
		case 6:
			Thistle_6();
			break;
		}
		high = transform.position.y;
		// Ten seconds caps the approach: if the target is not reached by then, the thistle leaves
		// anyway. Example: from y −4 to −1 at speed 1 takes about three seconds, after which
		// SetTime replaces this countdown.
		Thistle_time = 10f;
	}

	void Date_Up()
	{
		if(Thistle_time > 0)
		{
			Thistle_time -= Time.deltaTime;
		}
		if(Thistle_time <= 0)
		{
			// Setting 100 moves the timer off zero, so this branch and its count decrement run
			// once per life.
			Thistle_time = 100f;						
			ThistleCtrl.Thistle_num--;
			iTween.MoveTo(
				gameObject, 
				iTween.Hash(
					"y", high,
					"speed", 1,
					"easetype", iTween.EaseType.linear,
					"oncompletetarget", gameObject,
					"oncomplete", "disappear")
				);
		}
	}

	void disappear()
	{
		this.Recycle();
	}

	void OnEnable()
	{
		GameEventManager.ClearAll += ClearAll;
		Date_Initial();
	}

	void OnDisable()
	{
		GameEventManager.ClearAll -= ClearAll;
		iTween.Stop(gameObject);
	}

	void ClearAll()
	{
		if(gameObject.activeSelf)
		{
			this.Recycle();
		}
	}

	void Update () 
	{
		Date_Up();
	}

	void Thistle_1()
	{
		if(ThistleCtrl.Thistle_LV == 1)
		{
			scale = Random.Range(1f, 1.2f);
			target = Random.Range(-1.5f, -0.5f);
		}
		if(ThistleCtrl.Thistle_LV == 2)
		{
			scale = Random.Range(1.2f, 1.6f);
			target = Random.Range(-0.8f, 1f);
		}
		if(ThistleCtrl.Thistle_LV == 3)
		{
			scale = Random.Range(1.5f, 2f);
			target = Random.Range(-0.5f, 2.5f);
		}

		// Thistles above the middle are flipped upside down and their target is negated, so they
		// come down into the upper half. Example: a level-1 target of −1.2 becomes 1.2 for a
		// thistle spawned at y 4.
		if(transform.position.y > 0)
		{
			target *= -1f;
			// scale − 2·scale·(0 or 1) gives scale or −scale, a random horizontal flip.
			transform.localScale = new Vector3(scale - 2*scale*Random.Range(0, 2) , -scale, 1f);
		}
		else
		{
			transform.localScale = new Vector3(scale - 2*scale*Random.Range(0, 2) , scale, 1f);
		}

		// The product is positive when the two flips match, and the tilt range is mirrored for the
		// other case.
		if(transform.localScale.x*transform.localScale.y > 0)
		{
			transform.localEulerAngles = new Vector3(0, 0, Random.Range(-30f, 15f));
		}
		else
		{
			transform.localEulerAngles = new Vector3(0, 0, Random.Range(-15f, 30f));
		}

		iTween.MoveTo(
			gameObject, 
			iTween.Hash(
				"y", target,
				"speed", 1,
				"easetype", iTween.EaseType.linear,
				"oncompletetarget", gameObject,
				"oncomplete", "SetTime")
			);
	}

	void Thistle_2()
	{
		if(ThistleCtrl.Thistle_LV == 1)
		{
			scale = Random.Range(1f, 1.2f);
			target = Random.Range(-1.5f, -0.5f);
		}
		if(ThistleCtrl.Thistle_LV == 2)
		{
			scale = Random.Range(1.2f, 1.6f);
			target = Random.Range(-0.8f, 1f);
		}
		if(ThistleCtrl.Thistle_LV == 3)
		{
			scale = Random.Range(1.5f, 2f);
			target = Random.Range(-0.5f, 2.5f);
		}
		
		if(transform.position.y > 0)
		{
			target *= -1f;
			transform.localScale = new Vector3(scale - 2*scale*Random.Range(0, 2) , -scale, 1f);
		}
		else
		{
			transform.localScale = new Vector3(scale - 2*scale*Random.Range(0, 2) , scale, 1f);
		}

		if(transform.localScale.x*transform.localScale.y > 0)
		{
			transform.localEulerAngles = new Vector3(0, 0, Random.Range(0f, 50f));
		}
		else
		{
			transform.localEulerAngles = new Vector3(0, 0, Random.Range(-50f, 0f));
		}

		iTween.MoveTo(
			gameObject, 
			iTween.Hash(
				"y", target,
				"speed", 1,
				"easetype", iTween.EaseType.linear,
				"oncompletetarget", gameObject,
				"oncomplete", "SetTime")
			);
	}

	void Thistle_3()
	{
		// Kinds 3 and 6 keep their prefab scale and rotation and only move, to a target between −1
		// and 1.5 whichever row they start in.
		target = Random.Range(-1f, 1.5f);

		iTween.MoveTo(
			gameObject, 
			iTween.Hash(
				"y", target,
				"speed", 1,
				"easetype", iTween.EaseType.linear,
				"oncompletetarget", gameObject,
				"oncomplete", "SetTime")
			);
	}

	void Thistle_4()
	{
		if(ThistleCtrl.Thistle_LV == 1)
		{
			scale = Random.Range(0.8f, 1f);
			target = Random.Range(-1.5f, -0.5f);
		}
		if(ThistleCtrl.Thistle_LV == 2)
		{
			scale = Random.Range(1f, 1.2f);
			target = Random.Range(-0.8f, 1f);
		}
		if(ThistleCtrl.Thistle_LV == 3)
		{
			scale = Random.Range(1.2f, 1.5f);
			target = Random.Range(-0.5f, 2.5f);
		}

		if(transform.position.y > 0)
		{
			target *= -1f;
			transform.localScale = new Vector3(scale - 2*scale*Random.Range(0, 2) , -scale, 1f);
		}
		else
		{
			transform.localScale = new Vector3(scale - 2*scale*Random.Range(0, 2) , scale, 1f);
		}
		
		if(transform.localScale.x*transform.localScale.y > 0)
		{
			transform.localEulerAngles = new Vector3(0, 0, Random.Range(-20f, 20f));
		}
		else
		{
			transform.localEulerAngles = new Vector3(0, 0, Random.Range(-20f, 20f));
		}

		iTween.MoveTo(
			gameObject, 
			iTween.Hash(
				"y", target,
				"speed", 1,
				"easetype", iTween.EaseType.linear,
				"oncompletetarget", gameObject,
				"oncomplete", "SetTime")
			);
	}

	void Thistle_5()
	{
		// Kind 5 travels furthest: starting from y 7 at level 1, it stops between 3 and 4.
		if(ThistleCtrl.Thistle_LV == 1)
		{
			target = Random.Range(-4f, -3f);
		}
		if(ThistleCtrl.Thistle_LV == 2)
		{
			target = Random.Range(-4f, -1.5f);
		}
		if(ThistleCtrl.Thistle_LV == 3)
		{
			target = Random.Range(-3.5f, 0f);
		}
		// Fixed size of 1, with only the flips applied.
		scale = 1f;

		if(transform.position.y > 0)
		{
			target *= -1f;
			transform.localScale = new Vector3(scale - 2*scale*Random.Range(0, 2) , -scale, 1f);
		}
		else
		{
			transform.localScale = new Vector3(scale - 2*scale*Random.Range(0, 2) , scale, 1f);
		}	

		iTween.MoveTo(
			gameObject, 
			iTween.Hash(
				"y", target,
				"speed", 1,
				"easetype", iTween.EaseType.linear,
				"oncompletetarget", gameObject,
				"oncomplete", "SetTime")
			);			
	}

	void Thistle_6()
	{
		target = Random.Range(-1f, 1.5f);

		iTween.MoveTo(
			gameObject, 
			iTween.Hash(
				"y", target,
				"speed", 1,
				"easetype", iTween.EaseType.linear,
				"oncompletetarget", gameObject,
				"oncomplete", "SetTime")
			);
	}

	void SetTime()
	{
		// Reaching the target replaces the countdown with a 3 to 6 second stay.
		Thistle_time = Random.Range(3f, 6f);
	}
}
