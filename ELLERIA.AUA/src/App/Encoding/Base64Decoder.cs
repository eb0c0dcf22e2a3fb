using System;

namespace App.Encoding
{
    internal partial class Base64Decoder
    {
        internal static string DecodeBase64(string d)
        {
            // Throws FormatException on invalid Base64 text.
            byte[] byteArray = Convert.FromBase64String(d);
            // Unicode is UTF-16 little-endian; an odd byte count leaves a trailing replacement
            // character.
            return System.Text.Encoding.Unicode.GetString(byteArray, 0, byteArray.Length);
        }
    }
}
