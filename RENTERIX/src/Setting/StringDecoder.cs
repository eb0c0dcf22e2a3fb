/*
 * Decodes Base64 text, then reads the resulting bytes as UTF-16 little-endian characters.
 */
using System;
using System.Text;

namespace RENTERIX.Setting
{
    internal partial class StringDecoder
    {
        internal static string DecodeBase64Unicode(string encoded)
        {
            byte[] bytes = Convert.FromBase64String(encoded);
            // Every two bytes make one character, so bytes 0x41 0x00 give "A".
            return Encoding.Unicode.GetString(bytes, 0, bytes.Length);
        }
    }
}
