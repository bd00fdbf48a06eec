using System.Windows;
using MS.Internal;
using PRITENO.UI;
using Xunit;
using Color = System.Drawing.Color;

namespace Priteno.Tests
{
    // The logic of 005's PRITENO.UI library that runs without WPF's presentation assemblies.
    public class PritenoUiTests
    {
        [Theory]
        [InlineData(2.5, 3)]
        [InlineData(-2.5, -3)]
        [InlineData(2.4, 2)]
        [InlineData(-2.4, -2)]
        public void DoubleToIntRoundsHalfAwayFromZero(double value, int expected)
        {
            Assert.Equal(expected, DoubleUtil.DoubleToInt(value));
        }

        [Fact]
        public void RectToRECTRoundsEachEdgeAndBackKeepsTheRoundedEdges()
        {
            var rc = PointUtil.FromRect(new Rect(1.4, 2.6, 10, 5));

            Assert.Equal((1, 3, 11, 8), (rc.left, rc.top, rc.right, rc.bottom));
            Assert.Equal(new Rect(1, 3, 10, 5), PointUtil.ToRect(rc));
        }

        [Theory]
        [InlineData("Length", 3)]
        [InlineData("Missing", null)]
        public void PropertyGetterReadsThePropertyOrIsNullWhenThereIsNone(string name, int? expected)
        {
            var getter = DelegateHelper.CreatePropertyGetter<string, int>(name);

            Assert.Equal(expected, getter?.Invoke("abc"));
        }

        [Theory]
        [InlineData(100, 100, 100, 255, 200, 200, 200, 200, 200, 200)] // grey on grey: the source's luminosity
        [InlineData(255, 0, 0, 255, 128, 128, 128, 255, 74, 74)]        // red keeps its hue at the grey's luminosity
        [InlineData(10, 20, 30, 0, 255, 255, 255, 10, 20, 30)]          // a transparent source leaves the backdrop
        public void BlendLuminosityGivesTheBackdropsHueTheSourcesLuminosityAtTheSourcesOpacity(
            int br, int bg, int bb, int sa, int sr, int sg, int sb, int r, int g, int b)
        {
            var result = LuminosityBlender.BlendLuminosity(Color.FromArgb(br, bg, bb), Color.FromArgb(sa, sr, sg, sb));

            Assert.Equal((r, g, b), (result.R, result.G, result.B));
        }
    }
}
