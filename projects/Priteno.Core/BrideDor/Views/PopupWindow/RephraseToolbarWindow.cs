using System;
using System.Windows;
using BrideDor.Views.Controls;
using PRITENO.UI;

namespace BrideDor.Views.PopupWindow
{
    /// <summary>
    /// The rephrase toolbar: one Rephrase button by the selection, which asks for the rephrase popup (the Office Spark button, by the
    /// caret, is one too, with its own label). Clicks leave the editor active.
    /// </summary>
    public class RephraseToolbarWindow : PwaWindow
    {
        public RephraseToolbarWindow(System.Drawing.Point point, string label = "Rephrase")
        {
            WindowStyle = WindowStyle.None;
            ResizeMode = ResizeMode.NoResize;
            SizeToContent = SizeToContent.WidthAndHeight;
            ShowInTaskbar = false;
            ShowActivated = false;
            Topmost = true;
            WindowStartupLocation = WindowStartupLocation.Manual;
            var button = new PwaButton { Content = label, Padding = new Thickness(8, 2, 8, 2) };
            button.Click += (s, e) => RephraseClicked?.Invoke(this, EventArgs.Empty);
            Content = button;
            SharedHelpers.DisableActivationOnClick(this);
            MoveTo(point);
        }

        public event EventHandler RephraseClicked;
    }
}
