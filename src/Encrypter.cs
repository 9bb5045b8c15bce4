/*
 * Converts strings or byte arrays to TripleDES ciphertext and back. The string overloads encode
 * text with Encoding.Default, call the byte overloads and wrap the result in Base64. In every case
 * the key bytes are hashed with MD5, and the 16-byte digest becomes the TripleDES key in ECB mode.
 * Overloads without a key use fixed keys: the string overloads have one and the byte overloads
 * have a separate one.
 */
using System.Text;
using System.Security.Cryptography;
using UnityEngine;
using System;
public class Encrypter
{
    public static string Encrypt(string original)    {      return Encrypt(original, "PLACEHOLDER_KEY");   }   

    /// <summary>
    /// Reads the plaintext with Encoding.Default, which matches what Encrypt(string) writes.
    /// </summary>
    public static string Decrypt(string original)    {      return Decrypt(original, "PLACEHOLDER_KEY", Encoding.Default);    }    

    public static string Encrypt(string original, string key)   
    {      
        byte[] buff = System.Text.Encoding.Default.GetBytes(original);     
        byte[] kb = System.Text.Encoding.Default.GetBytes(key);
        // The Base64 result holds the padded ciphertext. For example, 5 input bytes pad to one
        // 8-byte block, which becomes 12 Base64 characters.
        return Convert.ToBase64String(Encrypt(buff, kb));
        
    }   

    
    public static string Decrypt(string original, string key)   
    {      
        return Decrypt(original, key, Encoding.Default);   
    }   

    
    /// <summary>
    /// Only the plaintext uses the given encoding. The key is always encoded with Encoding.Default,
    /// so it hashes to the same TripleDES key as in Encrypt. Input that is not Base64 makes
    /// Convert.FromBase64String throw FormatException.
    /// </summary>
    public static string Decrypt(string encrypted, string key, Encoding encoding)   {        
        byte[] buff = Convert.FromBase64String(encrypted);      
        byte[] kb = System.Text.Encoding.Default.GetBytes(key);
        return encoding.GetString(Decrypt(buff, kb));   
    }   

  
    public static byte[] Decrypt(byte[] encrypted)   
    {        
        byte[] KEY_64 = Encoding.Default.GetBytes("PLACEHOLDER_BYTE_KEY");  
        return Decrypt(encrypted, KEY_64);    
    }   
  
    public static byte[] Encrypt(byte[] original)   
    {        
        byte[] KEY_64 = Encoding.Default.GetBytes("PLACEHOLDER_BYTE_KEY");
        return Encrypt(original, KEY_64);    
    }   
  
    public static byte[] MakeMD5(byte[] original)   
    {        
        // MD5 always gives 16 bytes whatever the input length, and TripleDES accepts 16 bytes as a
        // two-part key.
        MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();   
        byte[] keyhash = hashmd5.ComputeHash(original);   
        hashmd5.Clear();
        hashmd5 = null;  
        return keyhash;
    }   

    public static byte[] Encrypt(byte[] original, byte[] key)   
    {      
        using TripleDESCryptoServiceProvider des = new TripleDESCryptoServiceProvider();  
        des.Key = MakeMD5(key);   
        // ECB uses no IV, so only the key is needed to decrypt.
        des.Mode = CipherMode.ECB;   
        using ICryptoTransform encryptor = des.CreateEncryptor();
        // The provider's default PKCS7 padding makes the output a multiple of 8 bytes. An 8-byte
        // input gains a full extra block and becomes 16 bytes.
        return encryptor.TransformFinalBlock(original, 0, original.Length);   
    }   

    public static byte[] Decrypt(byte[] encrypted, byte[] key)   
    {        
        using TripleDESCryptoServiceProvider des = new TripleDESCryptoServiceProvider();   
        des.Key = MakeMD5(key);   
        des.Mode = CipherMode.ECB;   
        using ICryptoTransform decryptor = des.CreateDecryptor();
        // Padding is removed here. A wrong key or altered data usually fails the padding check and
        // throws CryptographicException.
        return decryptor.TransformFinalBlock(encrypted, 0, encrypted.Length);   
    }   
} 
