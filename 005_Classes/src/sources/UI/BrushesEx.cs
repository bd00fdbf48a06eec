/*
 * Supplies one shared white brush with alpha 1 out of 255, nearly invisible but not fully
 * transparent.
 */
using System.Windows.Media;

namespace PRITENO.UI
{
    public static class BrushesEx
    {
        private static SolidColorBrush CreateBrush(Color color)
        {
            var brush = new SolidColorBrush(color);

            // Freezing makes the shared instance immutable and usable from any thread.
            brush.Freeze();

            return brush;
        }

        public static SolidColorBrush NearlyTransparent { get; } = CreateBrush(Color.FromArgb(1, 255, 255, 255));
    }
}
