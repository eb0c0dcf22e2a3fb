using System;
using Xunit;

namespace Suite.Tests.Parts
{
    public class AutoAreaCommandsTests
    {
        [Fact]
        public void Decode_ReadsBase64AsUtf16()
        {
            // Encoding.Unicode is UTF-16 little-endian, so the Base64 must encode those bytes
            // rather than UTF-8.
            Assert.Equal("Area", AutoAreaCommands.StringDecoder.Decode(Convert.ToBase64String(System.Text.Encoding.Unicode.GetBytes("Area"))));
        }

        [Fact]
        public void Decode_RejectsTextThatIsNotBase64()
        {
            Assert.Throws<FormatException>(() => AutoAreaCommands.StringDecoder.Decode("not base64!"));
        }
    }
}
