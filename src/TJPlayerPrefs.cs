/*
 * Stores PlayerPrefs strings in Base64. SetString saves the encoded content, and GetString decodes
 * it back.
 */
using System;
using System.Text;
using UnityEngine;

public class TJPlayerPrefs {

    public static void SetString(String key, String content)
    {
        String val = Base64.base64encode(content);
        PlayerPrefs.SetString(key, val);
    }
	public static String GetString(String key )
    {
       string tmp = null;
       string result = null;
       // A missing key leaves tmp null, so GetString returns null without decoding anything.
       if (PlayerPrefs.HasKey(key)) {
		   tmp = PlayerPrefs.GetString(key);
	   }       
       if (tmp != null) {
		   result = Base64.base64decode(tmp);
	   }    
		return result;
    }
}
