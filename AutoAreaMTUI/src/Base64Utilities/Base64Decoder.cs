/*
 * Decodes Base64 text and reads the resulting bytes as UTF-16 little-endian characters.
 */
using System;
using System.Text;

namespace Base64Utilities
{
    internal partial class Base64Decoder
    {
        internal static string DecodeBase64(string encoded)
        {
            // Malformed Base64 input throws FormatException here.
            byte[] bytes = Convert.FromBase64String(encoded);
            return Encoding.Unicode.GetString(bytes, 0, bytes.Length);
        }
    }
}
