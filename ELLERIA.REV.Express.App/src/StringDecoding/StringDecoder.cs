/*
 * Turns Base64 input back into a string.
 */
using System.Text;

namespace StringDecoding
{
    internal partial class StringDecoder
    {
        internal static string Decode(string encoded)
        {
            // Throws FormatException when the input is not valid Base64.
            byte[] bytes = System.Convert.FromBase64String(encoded);
            // Reads the bytes as UTF-16 little-endian, two bytes per character.
            return Encoding.Unicode.GetString(bytes, 0, bytes.Length);
        }
    }
}
