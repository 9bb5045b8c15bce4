/*
 * Shows floating tip popups under one manager object. Each call loads a prefab from Resources,
 * parents it under this transform and starts an iTween rise. When the rise ends, MyComplete starts
 * a fade that calls FadeTo on every step. The string and int ShowTips overloads share the tipObj,
 * text and image fields, so each new call destroys the tracked tip first. ShowTip instead hands a
 * fresh instance to its own Tip component and keeps no reference to it.
 */
using UnityEngine;

namespace BelviNia.Common
{
	public class TipsSystem : SingletonBehaviour<TipsSystem> {

		GameObject tipObj;
		tk2dTextMesh text;
		SpriteRenderer image;
		public Sprite[] images;
		/// <summary>
		/// Replaces any tracked tip, so tipObj and the fade callbacks always refer to the newest
		/// one.
		/// </summary>
		public void ShowTips (string name)
		{
			if (tipObj == null) {
			
				Init (name);
			} else {
				Destroy (tipObj);
					
				Init (name);
			}
		}


		public void ShowTip(int spriteIndex,Vector3 startPos)
		{
			
			// Every call renames the manager and sets its local z to -8 before the tip is parented
			// under it.
			transform.name = "TipsManager";
			transform.SetLocalPositionZ(-8);
			GameObject TipObj = Instantiate(Resources.Load("Tips/Tip")as GameObject)as GameObject;
			Utility.SetParent(TipObj,transform,false);
			TipObj.transform.localPosition = startPos;
			TipObj.GetComponent<Tip>().Show(spriteIndex);
		}

		public void ShowTips (int name,Vector3 startPos)
		{
			if (tipObj == null) {
			
				Init (name,startPos);
			} else {
				Destroy (tipObj);

				Init (name,startPos);
			}
		}
		void Init (int tipIndex,Vector3 startPos)
		{
			transform.name = "TipsManager";
			transform.SetLocalPositionZ(-8);
			tipObj = Instantiate(Resources.Load("Tips/Tip")as GameObject)as GameObject;
			Utility.SetParent(tipObj,transform,false);
			tipObj.transform.localPosition = startPos;

			text = tipObj.transform.Find("Label").GetComponent<tk2dTextMesh>();
			image = tipObj.transform.Find("Image").GetComponent<SpriteRenderer>();
			// tipIndex indexes the images array assigned on this manager, so it must lie within
			// that array's bounds.
			image.sprite = images[tipIndex];
			// Rises 2 units over 1 s after a 0.1 s delay. The completion callback runs on this
			// manager, not on the tip, because oncompletetarget is gameObject.
			iTween.MoveBy(tipObj,iTween.Hash("y",2f,"easetype",iTween.EaseType.easeOutCubic,"time",1f,"delay",0.1f,"oncomplete","MyComplete","oncompletetarget",gameObject));

		}

		void Init (string tip)
		{
			transform.name = "TipsManager";
			transform.SetLocalPositionZ(-8);
			tipObj = Instantiate (Resources.Load ("Tips/Tips") as GameObject)as GameObject;
			Utility.SetParent (tipObj, transform, false);
			// The tip starts 10 units below the origin and the 10-unit rise below brings it back
			// to about local y 0.
			tipObj.transform.SetLocalPositionY(-10);
			text = tipObj.transform.Find ("Label").GetComponent<tk2dTextMesh> ();
			text.text = tip;


			iTween.MoveBy(tipObj,iTween.Hash("y",10f,"easetype",iTween.EaseType.easeOutCubic,"time",1.5f,"delay",0.1f,"oncomplete","MyComplete","oncompletetarget",gameObject));

		}


		void MyComplete ()
		{
			// Tweens a value from 1 to 0 linearly over 1.5 s and passes each step to FadeTo as the
			// alpha.
			iTween.ValueTo(tipObj,iTween.Hash("from",1f,"to",0f,"easetype",iTween.EaseType.linear,"time",1.5f,"onupdate","FadeTo","onupdatetarget",gameObject));
		}


		void FadeTo (float value)
		{
			
			text.color = new Color (text.color.r, text.color.g, text.color.b, value);
			// Only the int overload assigns image, so a string tip fades just its label.
			if (image != null)
				image.color = new Color (image.color.r, image.color.g, image.color.b, value);
			// The last step reaches 0 and schedules the tip's destruction half a second after the
			// fade ends.
			if (value <= 0f)
				Destroy (tipObj, 0.5f);


		}
	}
}
