/*
 * Each enable starts the teaching scene: it marks the scene, places and activates the player,
 * shows occlusion step 0, and 1.2 seconds later moves the click prompt to z -8.
 */
using UnityEngine;

public class TeachCtrl : MonoBehaviour {
	public GameObject PlayerCtrl;
	public GameObject Player;
	public Occlusion oc;
	public Transform click;
	
	void Date_Initial () {
		SceneCtrl.CurrentScene = SceneCtrl.SceneName.Teach;
		Player.transform.position = new Vector3(-4.5f,1.48f,0.00001f);
		PlayerCtrl.SetActive(true);
	
		Occlusion.Instance.Show(0);
		
		Invoke("ShowOcclusion",1.2f);
	}
	void ShowOcclusion()
	{
		CSTransform.SetLocalPositionZ(click,-8f);
	}

	void OnEnable()
	{
		
		Date_Initial();
	}
	void Start () {
		
	}
}
