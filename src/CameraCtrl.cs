/*
 * Moves the main camera sideways to follow the player in the challenge, teach and spider scenes,
 * within a range set from the screen's aspect ratio. Static flags let other classes stop the
 * following (bo_move), read whether the camera moved this frame (mMove) and read its last position
 * (Camera_P). Game over and success events stop it, and ClearAll resets it.
 */
using UnityEngine;

public class CameraCtrl : MonoBehaviour {
	
	public GameObject Player;
	public GameObject PlayerCtrl;
	public GameObject URAnchor;
	public static float moveLimt;
	private Vector3 distance;
	public static bool mMove;
	public static bool bo_move;
	public static Vector3 Camera_P;
	
	void Awake()
	{
		Debug.Log("VET : " + Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0)));
		Vector3 a = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));
		
		Debug.Log ("123: " + a.x + "321: " + a.y);
		
		Debug.Log ("222: " + a.x / a.y);
		
		// Wider screens get a smaller range: 960x640 (ratio 1.5) gives 1, and 1136x640 (ratio
		// 1.775) gives 1 - 0.275 * 3.2 = 0.12.
		moveLimt = 1 + (1.5f - (float)Screen.width/(float)Screen.height) * 3.2f;
		
		Debug.Log ("width : " + Screen.width + " , height : " + Screen.height);
		Debug.Log ("movelimit : " + moveLimt);
		
		iTween.Init(gameObject);
		
		CameraCtrl.bo_move = true;
		CameraCtrl.mMove = false;
	}
	
	void Date_Up()
	{
		CameraCtrl.Camera_P = transform.position;
		
		 distance = Player.transform.position - transform.position;
	}
	
	void OnEnable()
	{
		GameEventManager.CameraShake += CameraShake;
		GameEventManager.ClearAll += ClearAll;
		GameEventManager.GameOver += GameOver;
		GameEventManager.GameSuccess += GameSuccess;
	}
	
	void OnDisable()
	{
		GameEventManager.CameraShake -= CameraShake;
		GameEventManager.ClearAll -= ClearAll;
		GameEventManager.GameOver -= GameOver;	
		GameEventManager.GameSuccess -= GameSuccess;
	}
	
	void GameOver()
	{
		bo_move = false;
	}
	
	void GameSuccess()
	{
		bo_move = false;
	}
	
	void ClearAll()
	{
		iTween.Stop(gameObject);
		// Entering the spider scene with its intro animation puts the camera at x 1 and holds it
		// still. Otherwise the camera returns to the origin and follows again, unless a relive is
		// pending, which keeps the current position.
		if(SceneCtrl.NextScene == SceneCtrl.SceneName.Main_Spider && SpiderCtrl.bo_playanim)
		{
			transform.position = new Vector3(1,0,-10);
		    CameraCtrl.Camera_P = new Vector3(1,0,-10);
			bo_move = false;
			
		}
		
		else if(!End_Prop.bo_relive)
		{
		    transform.position = new Vector3(0,0,-10);
		    CameraCtrl.Camera_P = new Vector3(0,0,-10);
			bo_move = true;
		}
		
	}
	
	void CameraShake(float t)
	{
		iTween.ShakePosition(gameObject,iTween.Hash("y",0.3f,"time",t));
	}
	
	void Update()
	{	
		if(PlayerCtrl.activeSelf)
		{
			if(SceneCtrl.CurrentScene == SceneCtrl.SceneName.Main_Challenge || SceneCtrl.CurrentScene == SceneCtrl.SceneName.Teach ||
		       SceneCtrl.CurrentScene == SceneCtrl.SceneName.Main_Spider)
		    {
			    if(bo_move)
			    {
				    Date_Up();
				    // The camera follows at 2 units per second only when the player is more than 1
				    // unit off-center. The limit is checked before the step, so the camera can
				    // pass moveLimt by one frame's step.
				    if(distance.x > 1.0f)
				    {
					    if(transform.position.x < moveLimt)
					    {
						    transform.Translate(2 * Time.deltaTime,0,0);
						    mMove = true;
					    }
					    else{
						    mMove = false;
					    }	
				    }
				
				    else if(distance.x < -1.0f)
				    {
					    if(transform.position.x > -moveLimt)
					    {
						    transform.Translate(-2 * Time.deltaTime,0,0);
						    mMove = true;
					    }	
					    else{
						    mMove = false;
					    }
				    }		
				    else{
					    mMove = false;
				    }
			    }	
		    }			
		}
	}
	
}
