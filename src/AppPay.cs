/*
 * Holds shop billing codes. AppPay wraps a code array, and PayInfo ties a PayID to app info
 * strings and optional AppPay entries; each prints its array joined with "/".
 */
using System;
using UnityEngine;

//商店
[Serializable]
public class AppPay
{
	public string[] paycode;//计费点代码
	
	public AppPay(string[] paycode )
	{
		this.paycode = paycode;
	}
	public string ToString(){
		return string.Join("/",paycode);
	}
}

[Serializable]
public class PayInfo
{
	public PayID payID;
	public string[] appinfos;
	public AppPay[] apppays;
	
	/** 构造函数 **/	
	public PayInfo(PayID payid)
	{
		this.payID = payid;
	}
	public PayInfo(PayID payid, string[] appinfos)
	{
		this.payID = payid;
		this.appinfos = appinfos;
	}
	public PayInfo(PayID payid, string[] appinfos, string apppays)
	{
		this.payID = payid;
		this.appinfos = appinfos;
		// The single string becomes a one-element code array inside a one-element AppPay array.
		this.apppays = new AppPay[]{ new AppPay(new string[]{apppays}) };
	}
	public string ToString(){
		return string.Join("/",appinfos);
	}
}
