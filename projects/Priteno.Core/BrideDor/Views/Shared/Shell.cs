using System.Diagnostics;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Navigation;

[assembly: XmlnsDefinition("http://schemas.pwa.com/shared", "BrideDor.Views.Shared")]

namespace BrideDor.Views.Shared
{
    /// <summary>OpenInBrowser on a Hyperlink: a click opens its NavigateUri in the user's browser.</summary>
    public static class Shell
    {
        public static readonly DependencyProperty OpenInBrowserProperty =
            DependencyProperty.RegisterAttached("OpenInBrowser", typeof(bool), typeof(Shell), new PropertyMetadata(false, OnOpenInBrowserChanged));

        public static bool GetOpenInBrowser(DependencyObject d) => (bool)d.GetValue(OpenInBrowserProperty);

        public static void SetOpenInBrowser(DependencyObject d, bool value) => d.SetValue(OpenInBrowserProperty, value);

        private static void OnOpenInBrowserChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is Hyperlink link)
            {
                link.RequestNavigate -= OnRequestNavigate;
                if ((bool)e.NewValue)
                    link.RequestNavigate += OnRequestNavigate;
            }
        }

        private static void OnRequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri) { UseShellExecute = true });
            e.Handled = true;
        }
    }
}
