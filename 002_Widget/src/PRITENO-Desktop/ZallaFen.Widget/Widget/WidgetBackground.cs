/*
 * A WPF control with a bindable CornerRadius whose look comes entirely from a theme style; it
 * draws nothing in code and leaves rounding the corners to that style.
 */
namespace ZallaFen.Widget
{
    using System.Windows;
    using System.Windows.Controls;

    public class WidgetBackground : Control
    {
        /// <summary>
        /// With null metadata the default is a zero CornerRadius, so corners stay square until a
        /// value is set.
        /// </summary>
        public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(WidgetBackground), null);

        /// <summary>
        /// Gets or sets the background's corner radius.
        /// </summary>
        public CornerRadius CornerRadius
        {
            get { return (CornerRadius)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }

        static WidgetBackground()
        {
            // Makes WPF look up a style keyed to WidgetBackground rather than the one for Control.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(WidgetBackground), new FrameworkPropertyMetadata(typeof(WidgetBackground)));
        }
    }
}
