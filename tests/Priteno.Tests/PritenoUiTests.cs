using PRITENO.UI;
using Xunit;
using Color = System.Drawing.Color;

namespace Priteno.Tests
{
    // The colour the desktop widget's background takes over the window behind it (WidgetBackgroundProvider).
    public class PritenoUiTests
    {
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
