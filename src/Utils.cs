/*
 * XORs each character of text with the characters of key in turn, repeating key as needed;
 * applying it again with the same key gives back the original text.
 */
using System.Text;
using UnityEngine;

public class Utils
{
    public static string xorString(string text, string key)
    {
        StringBuilder result = new StringBuilder();
        for (int c = 0; c < text.Length; c++)
            result.Append((char)((uint)text[c] ^ (uint)key[c % key.Length]));
        return result.ToString();
    }
}
