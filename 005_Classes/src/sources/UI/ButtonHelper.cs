/*
 * Provides an attached flag that, when true on a button, adds a Click handler marking the routed
 * Click event handled, so ancestors' handlers that skip handled events never see it.
 */
using System.Windows.Controls.Primitives;
using System.Windows;

namespace PRITENO.UI
{
    public static class ButtonHelper
    {
        public static bool GetMarkClickEventHandled(ButtonBase element)
        {
            return (bool)element.GetValue(MarkClickEventHandledProperty);
        }

        public static void SetMarkClickEventHandled(ButtonBase element, bool value)
        {
            element.SetValue(MarkClickEventHandledProperty, value);
        }
        
        private static void OnMarkClickEventHandledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The cast throws if the property is set on an element that is not a ButtonBase.
            var button = (ButtonBase)d;
                
            // Removing the handler for an old true value and adding it for a new one keeps at most
            // one handler attached across repeated changes.
            if ((bool)e.OldValue)
            {
                button.Click -= OnButtonClick;
            }
                
            if ((bool)e.NewValue)
            {
                button.Click += OnButtonClick;
            }
        }

        private static void OnButtonClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
        }

        public static readonly DependencyProperty MarkClickEventHandledProperty
            = DependencyProperty.RegisterAttached("MarkClickEventHandled", typeof(bool), typeof(ButtonHelper), new PropertyMetadata(false, OnMarkClickEventHandledChanged));
    }
}
