using System.Windows;
using System.Windows.Controls;

namespace BrideDor.Views.Controls
{
    /// <summary>A running progress bar, shown while <see cref="IsBusy"/>.</summary>
    public class BusyIndicator : ContentControl
    {
        public static readonly DependencyProperty IsBusyProperty =
            DependencyProperty.Register(nameof(IsBusy), typeof(bool), typeof(BusyIndicator),
                new PropertyMetadata(false, (d, e) => ((UIElement)d).Visibility = (bool)e.NewValue ? Visibility.Visible : Visibility.Collapsed));

        public BusyIndicator()
        {
            Content = new ProgressBar { IsIndeterminate = true, Width = 120, Height = 4, Margin = new Thickness(8) };
            Visibility = Visibility.Collapsed;
        }

        public bool IsBusy
        {
            get => (bool)GetValue(IsBusyProperty);
            set => SetValue(IsBusyProperty, value);
        }
    }
}
