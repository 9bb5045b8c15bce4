using UnityEngine;

public class LogoManager : MonoBehaviour {

    public float NeedTime = 2;
	// Use this for initialization
	void Start () {
        // Loads StrangeForest after NeedTime seconds, which is 2 unless set in the Inspector.
        Invoke("StartGame", NeedTime);
	}

    void StartGame() {
        Application.LoadLevel("StrangeForest");
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
