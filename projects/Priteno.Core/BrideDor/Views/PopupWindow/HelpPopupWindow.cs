using System.Windows;
using System.Windows.Controls;
using BrideDor.Views.Controls;
using MelmeFen.ViewModels;

namespace BrideDor.Views.PopupWindow
{
    /// <summary>A suggestion's help page (its HTML), beside the place it was asked for.</summary>
    public class HelpPopupWindow : PwaWindow
    {
        private static HelpPopupWindow _current;

        private HelpPopupWindow(HelpPageViewModel help)
        {
            Title = help.Title;
            Width = 400;
            Height = 500;
            ShowInTaskbar = false;
            var browser = new WebBrowser();
            Content = browser;
            Loaded += (s, e) => browser.NavigateToString(string.IsNullOrEmpty(help.Html) ? "<html></html>" : help.Html);
            Closed += (s, e) => _current = _current == this ? null : _current;
        }

        /// <summary>Shows the help page to the right of <paramref name="location"/> (screen coordinates), in place of the one shown before.</summary>
        public static void Popup(HelpPageViewModel help, Rect location, Window owner)
        {
            _current?.Close();
            _current = new HelpPopupWindow(help)
            {
                Owner = owner,
                WindowStartupLocation = WindowStartupLocation.Manual,
                Left = location.Right,
                Top = location.Top,
            };
            _current.Show();
        }
    }
}
