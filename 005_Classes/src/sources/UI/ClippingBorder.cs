/*
 * Clips the border's content to a rounded rectangle covering its render size.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;

namespace PRITENO.UI
{
    public class ClippingBorder : Border
    {
        protected override Geometry GetLayoutClip(Size layoutSlotSize)
        {
            // Only TopLeft is used, for all corners: CornerRadius 4,8,8,4 clips with radius 4
            // throughout.
            double radius = CornerRadius.TopLeft;
            return new RectangleGeometry(new Rect(RenderSize), radius, radius);
        }
    }
}
