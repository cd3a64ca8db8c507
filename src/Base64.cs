using System;
using UnityEngine;
using System.Text;

/// <summary>
/// Base64SampleScript
/// </summary>
public sealed class Base64
{

    public Base64() { }

    /// <summary>
    ///  base64 encode
    /// </summary>
    /// <param name="encode">encode</param>
    /// <param name="source">inputData</param>
    /// <returns>返還base64 encode string</returns>
    public static string EncodeBase64(Encoding encode, string source)
    {
        // GetBytes runs outside the try, so a null source or encoding throws to the caller instead
        // of falling back.
        byte[] bytes = encode.GetBytes(source);
        string result = string.Empty;
        try
        {
            result = Convert.ToBase64String(bytes);
        }
        catch
        {
            // On failure the input is returned unchanged, so the result may not be Base64 at all.
            result = source;
        }
        return result;
    }

    /// <summary>
    /// EncodeBase64 to default Encode (UTF8)
    /// </summary>
    /// <param name="source"></param>
    /// <returns></returns>
    public static string EncodeBase64(string source)
    {
        return EncodeBase64(Encoding.UTF8, source);
    }

    /// <summary>
    /// base64 decode
    /// </summary>
    /// <param name="encode">encode</param>
    /// <param name="result">result</param>
    /// <returns></returns>
    public static string DecodeBase64(Encoding encode, string result)
    {
        string decode = string.Empty;
        try
        {
            byte[] bytes = Convert.FromBase64String(result);
            decode = encode.GetString(bytes);
        }
        catch (Exception e)
        {
            // Input that is not valid Base64 comes back as is rather than throwing, and callers
            // cannot tell it apart from decoded text.
            decode = result;
        }
        return decode;
    }

    public static string DecodeBase64(string result)
    {
        return DecodeBase64(Encoding.UTF8, result);
    }

}
