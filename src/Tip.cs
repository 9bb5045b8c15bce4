using UnityEngine;

/// <summary>
/// A single floating tip. It rises, fades out, then destroys itself.
/// </summary>
public class Tip : MonoBehaviour {

	public SpriteRenderer image;
	public tk2dTextMesh text;
	public Sprite[] images;
	public void Show(int spriteIndex)
	{
		// spriteIndex must be within images.
		image.sprite = images [spriteIndex];
		Move ();
	}
	public void ShowSingle()
	{
		
	}

	void Move()
	{
		iTween.MoveBy(gameObject,iTween.Hash("y",2f,"easetype",iTween.EaseType.easeOutCubic,"time",1f,"delay",0.1f,"oncomplete","MyComplete","oncompletetarget",gameObject));
	}


  void MyComplete()
    {
		iTween.ValueTo(gameObject,iTween.Hash("from",1f,"to",0f,"easetype",iTween.EaseType.linear,"time",1.5f,"onupdate","FadeTo","onupdatetarget",gameObject));
    }


  void FadeTo(float value)
    {
	
		text.color = new Color(text.color.r,text.color.g,text.color.b,value);
		image.color = new Color(image.color.r,image.color.g,image.color.b,value);
		// The fade's last update (0) schedules the destruction, 0.5 s after the fade ends.
		if (value <= 0f) Destroy(gameObject,0.5f);
    }



	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
