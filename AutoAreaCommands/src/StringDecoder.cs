/*
 * Turns Base64 text back into a string by reading the decoded bytes as UTF-16 little-endian
 * characters.
 */
namespace AutoAreaCommands
{
    using System;
    
    
    internal partial class StringDecoder
    {
        internal static string Decode(string encoded)
        {
            // Input that is not valid Base64 throws FormatException here.
            byte[] bytes = Convert.FromBase64String(encoded);
            return System.Text.Encoding.Unicode.GetString(bytes, 0, bytes.Length);
        }
    }
}
