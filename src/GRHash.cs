using UnityEngine;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Returns the MD5 of a string's UTF-8 bytes as lowercase hex.
/// </summary>
public class GRHash
{
	protected static MD5 md5;

	public static string GetHash (string str)
	{
        // First we need to convert the string into bytes, which
        // means using a text encoder.
        UTF8Encoding utf = new UTF8Encoding();
        // Get the bytes.
        byte[] data = utf.GetBytes(str);
        // Create a new instance of the MD5CryptoServiceProvider object.
        MD5CryptoServiceProvider md5Hasher = new MD5CryptoServiceProvider();
        // Convert the input string to a byte array and compute the hash.
        byte[] hashBytes = md5Hasher.ComputeHash(data);
        // Create a hexadecimal string from the byte array
        string hashOutput = string.Empty;
        for(int i = 0; i < hashBytes.Length; i++) {
            // Each byte is padded to two hex digits, so 0x0A gives "0a" and the result is always
            // 32 characters.
            hashOutput = hashOutput + System.Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
        }
        return hashOutput.PadLeft(32, '0');
	}
}
