using System.Windows;

namespace BrideDor.Views.Behaviors
{
    /// <summary>
    /// Keeps an element within another one (ThicknessBasedOn, e.g. the list item's button): the element's MaxWidth is the other's
    /// width less ApplyOffset's left and right.
    /// </summary>
    public static class ThicknessBehaviorAttached
    {
        public static readonly DependencyProperty ThicknessBasedOnProperty =
            DependencyProperty.RegisterAttached("ThicknessBasedOn", typeof(FrameworkElement), typeof(ThicknessBehaviorAttached),
                new PropertyMetadata(null, OnThicknessBasedOnChanged));

        public static readonly DependencyProperty ApplyOffsetProperty =
            DependencyProperty.RegisterAttached("ApplyOffset", typeof(Thickness), typeof(ThicknessBehaviorAttached),
                new PropertyMetadata(new Thickness(), (d, e) => Update(d)));

        public static FrameworkElement GetThicknessBasedOn(DependencyObject d) => (FrameworkElement)d.GetValue(ThicknessBasedOnProperty);

        public static void SetThicknessBasedOn(DependencyObject d, FrameworkElement value) => d.SetValue(ThicknessBasedOnProperty, value);

        public static Thickness GetApplyOffset(DependencyObject d) => (Thickness)d.GetValue(ApplyOffsetProperty);

        public static void SetApplyOffset(DependencyObject d, Thickness value) => d.SetValue(ApplyOffsetProperty, value);

        /// <summary>The width left for an element in one <paramref name="basedOnWidth"/> wide with <paramref name="offset"/> at its sides.</summary>
        public static double GetAvailableWidth(double basedOnWidth, Thickness offset) => System.Math.Max(0, basedOnWidth - offset.Left - offset.Right);

        private static void OnThicknessBasedOnChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SizeChangedEventHandler handler = (s, a) => Update(d);
            if (e.NewValue is FrameworkElement basedOn)
            {
                basedOn.SizeChanged += handler;
            }

            Update(d);
        }

        private static void Update(DependencyObject d)
        {
            if (d is FrameworkElement element && GetThicknessBasedOn(d) is FrameworkElement basedOn && basedOn.ActualWidth > 0)
            {
                element.MaxWidth = GetAvailableWidth(basedOn.ActualWidth, GetApplyOffset(d));
            }
        }
    }
}
