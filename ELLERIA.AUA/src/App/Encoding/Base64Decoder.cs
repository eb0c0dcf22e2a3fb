/*
 * Decodes Base64 text into a string by reading the decoded bytes as UTF-16.
 */
using System;

namespace App.Encoding
{
    internal partial class Base64Decoder
    {
        internal static string DecodeBase64(string base64Text)
        {
            byte[] byteArray = Convert.FromBase64String(base64Text);
            // Unicode means little-endian UTF-16, so an odd trailing byte becomes a replacement
            // character.
            return System.Text.Encoding.Unicode.GetString(byteArray, 0, byteArray.Length);
        }
    }
}
