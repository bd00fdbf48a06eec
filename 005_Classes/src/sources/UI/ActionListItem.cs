/*
 * Declares a menu item that carries a CornerRadius for its style and looks up a default style
 * keyed by its own type; ActionList creates it as the container for its items.
 */
using System.Windows;
using System.Windows.Controls;

namespace PRITENO.UI
{
    public class ActionListItem : MenuItem
    {
        /// <summary>
        /// Registered without metadata, so the default is a zero radius on every corner.
        /// </summary>
        public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.Register(
            nameof(CornerRadius), typeof(CornerRadius), typeof(ActionListItem), null);

        static ActionListItem()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ActionListItem), new FrameworkPropertyMetadata(typeof(ActionListItem)));
        }

        public CornerRadius CornerRadius
        {
            get { return (CornerRadius)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }
    }
}
