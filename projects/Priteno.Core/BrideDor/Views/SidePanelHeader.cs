using System.Windows;
using System.Windows.Controls;

namespace BrideDor.Views
{
    /// <summary>A side panel's header: a back button and a close button (drag the panel by the header itself).</summary>
    public class SidePanelHeader : DockPanel
    {
        public SidePanelHeader()
        {
            var back = new Button { Content = "←", ToolTip = "Back", Margin = new Thickness(4), Padding = new Thickness(6, 0, 6, 0) };
            back.Click += (s, e) => BackButtonClick?.Invoke(this, e);
            var close = new Button { Content = "✕", ToolTip = "Close", Margin = new Thickness(4), Padding = new Thickness(6, 0, 6, 0) };
            close.Click += (s, e) => CloseButtonClick?.Invoke(this, e);
            SetDock(close, Dock.Right);
            Children.Add(close);
            Children.Add(back);
            LastChildFill = false;
            Background = System.Windows.Media.Brushes.Transparent;
        }

        public event System.EventHandler BackButtonClick;

        public event System.EventHandler CloseButtonClick;
    }
}
