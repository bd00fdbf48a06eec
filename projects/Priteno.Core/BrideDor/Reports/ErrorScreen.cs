using System.Windows;
using System.Windows.Controls;

namespace BrideDor.Reports
{
    /// <summary>The reports panel's "something went wrong" screen; MessageContent replaces its message.</summary>
    public class ErrorScreen : ContentControl
    {
        public static readonly DependencyProperty MessageContentProperty =
            DependencyProperty.Register(nameof(MessageContent), typeof(object), typeof(ErrorScreen),
                new PropertyMetadata("Something went wrong. Please try again.", (d, e) => ((ContentControl)d).Content = e.NewValue));

        public ErrorScreen()
        {
            Content = MessageContent;
            HorizontalContentAlignment = HorizontalAlignment.Center;
            VerticalContentAlignment = VerticalAlignment.Center;
            Visibility = Visibility.Collapsed;
        }

        public object MessageContent
        {
            get => GetValue(MessageContentProperty);
            set => SetValue(MessageContentProperty, value);
        }
    }
}
