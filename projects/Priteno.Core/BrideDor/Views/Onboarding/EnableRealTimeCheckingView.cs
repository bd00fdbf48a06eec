using System.Windows;
using System.Windows.Controls;
using BrideDor.Views.Controls;

namespace BrideDor.Views.Onboarding
{
    /// <summary>Asks, on the first realtime check in Office, whether to start realtime checking by itself from now on: ShowDialog is true for yes.</summary>
    public class EnableRealTimeCheckingView : PwaWindow
    {
        public EnableRealTimeCheckingView()
        {
            Title = "TelroRia";
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;

            var yes = new PwaButton { Content = "Yes", IsDefault = true, MinWidth = 80, Margin = new Thickness(4) };
            yes.Click += (s, e) => DialogResult = true;
            var no = new PwaButton { Content = "No", IsCancel = true, MinWidth = 80, Margin = new Thickness(4) };
            no.Click += (s, e) => DialogResult = false;

            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            buttons.Children.Add(yes);
            buttons.Children.Add(no);
            var root = new StackPanel { Margin = new Thickness(16) };
            root.Children.Add(new TextBlock { Text = "Check your writing in real time whenever you open a document?", TextWrapping = TextWrapping.Wrap, MaxWidth = 360, Margin = new Thickness(4) });
            root.Children.Add(buttons);
            Content = root;
        }
    }
}
