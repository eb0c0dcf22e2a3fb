/*
 * Decodes Base64 text into a string, reading the decoded bytes as UTF-16 little-endian characters.
 */
using System;
using System.Text;

namespace Base64Utilities
{
	internal partial class Base64Decoder
	{
		internal static string DecodeBase64Text(string encodedText)
		{
			// Throws FormatException when the input is not valid Base64.
			byte[] bytes = Convert.FromBase64String(encodedText);
			return Encoding.Unicode.GetString(bytes, 0, bytes.Length);
		}
	}
}
