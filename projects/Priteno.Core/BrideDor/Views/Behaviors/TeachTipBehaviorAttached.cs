using System.Windows;
using System.Windows.Media;
using PRITENO.UI;

namespace BrideDor.Views.Behaviors
{
    /// <summary>Points the teaching tip that holds an element at another element (AttachToElement).</summary>
    public static class TeachTipBehaviorAttached
    {
        public static readonly DependencyProperty AttachToElementProperty =
            DependencyProperty.RegisterAttached("AttachToElement", typeof(FrameworkElement), typeof(TeachTipBehaviorAttached),
                new PropertyMetadata(null, OnAttachToElementChanged));

        public static FrameworkElement GetAttachToElement(DependencyObject d) => (FrameworkElement)d.GetValue(AttachToElementProperty);

        public static void SetAttachToElement(DependencyObject d, FrameworkElement value) => d.SetValue(AttachToElementProperty, value);

        private static void OnAttachToElementChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var parent = d;
            while (parent != null && !(parent is TeachingTip))
            {
                parent = (parent as FrameworkElement)?.Parent ?? (parent is Visual ? VisualTreeHelper.GetParent(parent) : null);
            }

            if (parent is TeachingTip tip && e.NewValue is FrameworkElement target)
            {
                tip.Target = target;
            }
        }
    }
}
