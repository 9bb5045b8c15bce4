/*
 * Moves an object back and forth with iTween between its position at enable time and
 * TargetPositon, after an initial delay. Each tween's oncomplete calls BackCD or CD by name, which
 * either continues at once or stores a wait in cd_back or cd. Update then turns a stored wait into
 * one delayed Invoke. Renaming MoveTo, MoveBack, CD or BackCD breaks the chain, since they are
 * called by string.
 */
using UnityEngine;

public class Move : MonoBehaviour
{
	public enum Style {linear,outin,cubic,quad}
	public Vector3 TargetPositon;
	public float speed;
	public float speed_back;
	
	public float delay;
	public float staytime;
	public float staytime_back;
	private float cd;
	private float cd_back;
	public Style style;
	
	private Vector3 StartPosition;
	
	private void OnEnable()
	{
		// The start point is captured on each enable, so the return point is wherever the object
		// is at that moment.
		StartPosition = transform.position;
		Invoke("MoveTo",delay);
	}
	
	private void MoveTo()
	{
		// The style picks the easing: linear, easeOutCubic or easeOutQuad.
		switch(style)
		{
		case Style.linear:iTween.MoveTo(gameObject,iTween.Hash("position",TargetPositon,"speed",speed,"easetype",iTween.EaseType.linear
		       ,"oncompletetarget",gameObject,"oncomplete","BackCD"));
			break;
		}
		
		if(style == Style.cubic)
		{
			iTween.MoveTo(gameObject,iTween.Hash("position",TargetPositon,"speed",speed,"easetype",iTween.EaseType.easeOutCubic
		              ,"oncompletetarget",gameObject,"oncomplete","BackCD"));
		}
		
		if(style == Style.quad)
		{
			iTween.MoveTo(gameObject,iTween.Hash("position",TargetPositon,"speed",speed,"easetype",iTween.EaseType.easeOutQuad
			              ,"oncompletetarget",gameObject,"oncomplete","BackCD"));
		}
		
	}
	
	private void CD()
	{
		if(staytime > 0)
		{
			cd = staytime;
		}
		else{
			MoveTo();
		}
	}
	
	private void BackCD()
	{
		if(staytime_back > 0)
		{
			cd_back = staytime_back;
		}
		else{
			MoveBack();
		}
	}
	
	private void MoveBack()
	{
		switch(style)
		{
		case Style.linear:iTween.MoveTo(gameObject,iTween.Hash("position",StartPosition,"speed",speed_back,"easetype",iTween.EaseType.linear
		       ,"oncompletetarget",gameObject,"oncomplete","CD"));
			break;
		}
		
		if(style == Style.cubic)
		{
			iTween.MoveTo(gameObject,iTween.Hash("position",StartPosition,"speed",speed_back,"easetype",iTween.EaseType.easeOutCubic
		              ,"oncompletetarget",gameObject,"oncomplete","CD"));
		}
		
		if(style == Style.quad)
		{
			iTween.MoveTo(gameObject,iTween.Hash("position",StartPosition,"speed",speed_back,"easetype",iTween.EaseType.easeOutQuad
		              ,"oncompletetarget",gameObject,"oncomplete","CD"));
		}
	}
	
	private void Update()
	{
		// Clearing the wait right after Invoke keeps it from being scheduled again the next frame.
		if(cd_back > 0)
		{
			Invoke("MoveBack",cd_back);
			cd_back = 0;
		}
		
		if(cd > 0)
		{
			Invoke("MoveTo",cd);
			cd = 0;
		}
		
	}
}
