using System;
using Storage=System.String;
using TextEncoding=System.Text.Encoding;
using Base64Converter=System.Convert;

namespace App.Text
{
    internal partial class Base64TextDecoder
    {
        /// <summary>
        /// Input must be valid Base64; null throws ArgumentNullException, bad padding or characters
        /// FormatException.
        /// </summary>
        internal static string DecodeBase64(Storage e)
        {
           byte[] ab = Base64Converter.FromBase64String (e);
            // Unicode means UTF-16 little-endian, so "QQA=" decodes to bytes 41 00, giving "A".
            return TextEncoding.Unicode.GetString(ab, 0, ab.Length);
        }

    }

}
