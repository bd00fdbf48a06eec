using System.Windows;
using System.Windows.Controls;

namespace BrideDor.Views.Controls
{
    /// <summary>Tooltip placement for list items: the tooltip's horizontal offset and its maximum width.</summary>
    public static class AlignedToolTipService
    {
        public static readonly DependencyProperty HorizontalOffsetProperty =
            DependencyProperty.RegisterAttached("HorizontalOffset", typeof(double), typeof(AlignedToolTipService),
                new PropertyMetadata(0d, (d, e) => ToolTipService.SetHorizontalOffset(d, (double)e.NewValue)));

        public static readonly DependencyProperty MaxWidthProperty =
            DependencyProperty.RegisterAttached("MaxWidth", typeof(double), typeof(AlignedToolTipService),
                new PropertyMetadata(double.PositiveInfinity, OnMaxWidthChanged));

        public static double GetHorizontalOffset(DependencyObject d) => (double)d.GetValue(HorizontalOffsetProperty);

        public static void SetHorizontalOffset(DependencyObject d, double value) => d.SetValue(HorizontalOffsetProperty, value);

        public static double GetMaxWidth(DependencyObject d) => (double)d.GetValue(MaxWidthProperty);

        public static void SetMaxWidth(DependencyObject d, double value) => d.SetValue(MaxWidthProperty, value);

        private static void OnMaxWidthChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is FrameworkElement element)
            {
                element.ToolTipOpening -= OnToolTipOpening;
                element.ToolTipOpening += OnToolTipOpening;
            }
        }

        private static void OnToolTipOpening(object sender, ToolTipEventArgs e)
        {
            var element = (FrameworkElement)sender;
            if (element.ToolTip is FrameworkElement tip)
            {
                tip.MaxWidth = GetMaxWidth(element);
            }
        }
    }
}
