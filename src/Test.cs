/*
 * Keeps a type enum and two integers in serialized fields hidden from the Inspector and exposes
 * each through a property; Update is empty.
 */
using UnityEngine;

public class Test : MonoBehaviour {
	
	public enum M_TYPE
	{
		t1,
		t2,
	}
	
	[SerializeField]
	[HideInInspector]
	M_TYPE pType = 0;
	[HideInInspector]
	[SerializeField]
	int pT1 = 0;
	[HideInInspector]
	[SerializeField]
	int pT2 = 0;
	
	public M_TYPE Type
	{
		get { return pType; }
		set { pType = value; }
	}
	public int T1
	{
    	get { return pT1; }
    	set { pT1 = value; }
    }
	public int T2
	{
    	get { return pT2; }
    	set { pT2 = value; }
    }
	void Update () {
	
	}
}
