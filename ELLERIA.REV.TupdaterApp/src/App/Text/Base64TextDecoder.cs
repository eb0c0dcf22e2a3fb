/*
 * Decodes a Base64 string to bytes, then reads them as UTF-16 little-endian text.
 */
using System;
using System.Text;

namespace App.Text
{
    internal partial class Base64TextDecoder
    {
        internal static string DecodeBase64(string encoded)
        {
           // Malformed Base64 throws FormatException, and null input throws ArgumentNullException.
           byte[] bytes = Convert.FromBase64String (encoded);
            return Encoding.Unicode.GetString(bytes, 0, bytes.Length);
        }

    }

}
