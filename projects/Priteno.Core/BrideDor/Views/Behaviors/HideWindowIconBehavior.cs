using System;
using System.Windows;
using System.Windows.Interop;
using Microsoft.Xaml.Behaviors;
using Windows.Win32;
using Windows.Win32.Foundation;
using Windows.Win32.UI.WindowsAndMessaging;

namespace BrideDor.Views.Behaviors
{
    /// <summary>Takes the icon off a window's title bar (a dialog frame, no small or big icon) when <see cref="HideWindowIcon"/>.</summary>
    public class HideWindowIconBehavior : Behavior<Window>
    {
        private const uint WM_SETICON = 0x0080;

        public bool HideWindowIcon { get; set; }

        protected override void OnAttached()
        {
            if (new WindowInteropHelper(AssociatedObject).Handle != IntPtr.Zero)
                Apply();
            else
                AssociatedObject.SourceInitialized += Window_SourceInitialized;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.SourceInitialized -= Window_SourceInitialized;
        }

        private void Window_SourceInitialized(object sender, EventArgs e) => Apply();

        private void Apply()
        {
            if (!HideWindowIcon)
                return;

            var hwnd = (HWND)new WindowInteropHelper(AssociatedObject).Handle;
            PInvoke.AddExtendedWindowStyle(hwnd, WINDOW_EX_STYLE.WS_EX_DLGMODALFRAME);
            PInvoke.SendMessage(hwnd, WM_SETICON, (nuint)0, (nint)0);
            PInvoke.SendMessage(hwnd, WM_SETICON, (nuint)1, (nint)0);
            PInvoke.SetWindowPos(hwnd, default, 0, 0, 0, 0, SET_WINDOW_POS_FLAGS.SWP_NOMOVE | SET_WINDOW_POS_FLAGS.SWP_NOSIZE
                | SET_WINDOW_POS_FLAGS.SWP_NOZORDER | SET_WINDOW_POS_FLAGS.SWP_FRAMECHANGED);
        }
    }
}
