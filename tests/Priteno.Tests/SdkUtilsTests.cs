using EvleLio.SDK;
using Xunit;

namespace Priteno.Tests
{
    public class SdkUtilsTests
    {
        [Theory]
        [InlineData("rgb(255, 128, 0)", 0xFF8000)]
        [InlineData("rgb(1,2,3)", 0x010203)]
        [InlineData("rgb(1, 2)", 0)]
        [InlineData("rgb(300, 0, 0)", 0)]
        [InlineData(null, 0)]
        public void ParseColorCodeReadsRgbIntoRrggbb(string code, int expected)
        {
            Assert.Equal(expected, SdkUtils.ParseColorCode(code));
        }
    }
}
