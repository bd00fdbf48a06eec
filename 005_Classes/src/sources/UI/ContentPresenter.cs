/*
 * Extends ContentPresenter with a TextOffset dependency property, a double defaulting to 0.0, that
 * templates can set or bind; the class itself never reads it.
 */
using System.Windows;
using System.Windows.Controls;

namespace PRITENO.UI
{
    public class ContentPresenterEx : ContentPresenter
    {
        public static readonly DependencyProperty TextOffsetProperty = DependencyProperty.Register(
            nameof(TextOffset), typeof(double), typeof(ContentPresenterEx), null);

        public double TextOffset
        {
            get { return (double)GetValue(TextOffsetProperty); }
            set { SetValue(TextOffsetProperty, value); }
        }
    }
}
