using System.Windows;
using System.Windows.Controls;

namespace TalroMex.Views
{
    /// <summary>
    /// Says that the browser sign-in failed and offers to try again or to sign in inside the app instead
    /// (<see cref="UseAlternativeMethod"/>).
    /// </summary>
    public class AuthenticationErrorDialog : Window
    {
        public AuthenticationErrorDialog()
        {
            Title = "TelroRia";
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;

            var tryAgain = new Button { Content = "Try again", Margin = new Thickness(4), IsDefault = true };
            tryAgain.Click += (s, e) => DialogResult = false;
            var alternative = new Button { Content = "Sign in here instead", Margin = new Thickness(4) };
            alternative.Click += (s, e) =>
            {
                UseAlternativeMethod = true;
                DialogResult = true;
            };

            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            buttons.Children.Add(tryAgain);
            buttons.Children.Add(alternative);
            var root = new StackPanel { Margin = new Thickness(16) };
            root.Children.Add(new TextBlock { Text = "We could not sign you in through your browser.", TextWrapping = TextWrapping.Wrap, MaxWidth = 360, Margin = new Thickness(4) });
            root.Children.Add(buttons);
            Content = root;
        }

        /// <summary>Whether the user chose to sign in inside the app.</summary>
        public bool UseAlternativeMethod { get; private set; }
    }
}
