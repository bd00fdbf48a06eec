using System.Windows;
using System.Windows.Controls;

namespace BrideDor.Views.Controls
{
    /// <summary>Keeps its child within the screen's work area, so that a window sized to its content fits on the screen.</summary>
    public class SizeLimiter : Decorator
    {
        protected override Size MeasureOverride(Size constraint)
        {
            var workArea = SystemParameters.WorkArea;
            return base.MeasureOverride(new Size(System.Math.Min(constraint.Width, workArea.Width), System.Math.Min(constraint.Height, workArea.Height)));
        }
    }
}
