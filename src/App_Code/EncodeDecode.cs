using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Encodes values the pages carry hidden: one way, nothing decodes them
/// </summary>
public class EncodeDecode
{
    /// <summary>
    /// The value's SHA-256 digest in hex, after a leading marker
    /// </summary>
    public string Encode(string value)
    {
        using (SHA256 sha = SHA256.Create())
            return "#" + BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(value))).Replace("-", "");
    }
}
