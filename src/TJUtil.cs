/*
 * Rewrites the products line of the iOS plugin header MyParam.h. IOSConfig gets the new text from
 * readIOSFile and has saveFile write it back over the same path.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TJUtil
{
	public TJUtil ()
	{
	}
	public static void AndriodConfig(Dictionary<String, String> dic)
	{
	}
	
	//更改MyParam.h计费点
	public static void IOSConfig(string[] paymentIDs)
	{
	    string path = Application.dataPath + "/Plugins/iOS/MyParam.h";
	    saveFile(path, readIOSFile(path,paymentIDs));
	}
	
	//读取IOSappID的文件
	public static string readIOSFile(string path ,string[] paymentIDs)
	{
	    string str = string.Empty;
	
	    System.IO.StreamReader file = System.IO.File.OpenText(path);
	    string sLine;
	    while ((sLine = file.ReadLine()) != null)
	   	{
	    	// A line containing *products becomes one NSSet list. For IDs a and b it reads NSSet
	    	// *products = [NSSet setWithObjects:@"a", @"b", nil]; null IDs leave every line as
	    	// read, and each line is rejoined with "\n".
	    	if(sLine.Contains("*products") && paymentIDs != null )
	    	{
				sLine = "NSSet *products = [NSSet setWithObjects:";
				for (int i = 0; i < paymentIDs.Length; i++){
					sLine = sLine + "@\"" + paymentIDs[i] + "\", ";
					Debug.Log(paymentIDs[i]);
				}
				sLine = sLine + "nil];";
	    	}
	    		
	    	str = str + sLine + "\n";
	    }
	    file.Close();
	
	    return str;
	}
	
	//向文件中写入内容
	public static void saveFile(string path, string text)
	{
	    System.IO.StreamWriter sw = new System.IO.StreamWriter(new System.IO.FileStream(path, System.IO.FileMode.Create, System.IO.FileAccess.Write));
	    sw.Write(text);
	
	    sw.Flush();
	    sw.Close();
	}
}
