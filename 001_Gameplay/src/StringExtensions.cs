/*
 * String helpers: Base64 of the UTF-8 bytes (used to hide prefs keys), a coloured log line shown
 * only in the editor, and a character reversal for right-to-left Arabic text.
 */
using System;
using System.Diagnostics;
using System.Text;
using UnityEngine;

public static class StringExtensions
{
    public static string EncryptToBase64(this string text)
    {
        return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
    }

    [Conditional("UNITY_EDITOR")]
    public static void LogEditor(this string text, Color color)
    {
        UnityEngine.Debug.Log(string.Format("<color=#{0:X2}{1:X2}{2:X2}>{3}</color>",
            (int)(Mathf.Clamp01(color.r) * 255), (int)(Mathf.Clamp01(color.g) * 255), (int)(Mathf.Clamp01(color.b) * 255), text));
    }

    public static string ArabicReverseText(this string text)
    {
        char[] chars = text.ToCharArray();
        Array.Reverse(chars);
        return new string(chars);
    }
}
