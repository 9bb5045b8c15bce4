using System;
using System.Text;

/// <summary>
/// Base64 of UTF-8 strings, the save format of TJPlayerPrefs and DateCtrl.
/// </summary>
public class Base64
{
    public static string base64encode(string content)
    {
        return Convert.ToBase64String(Encoding.UTF8.GetBytes(content));
    }

    public static string base64decode(string content)
    {
        return Encoding.UTF8.GetString(Convert.FromBase64String(content));
    }
}
