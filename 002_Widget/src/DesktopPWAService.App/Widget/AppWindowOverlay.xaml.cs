/*
 * Places a transparent, topmost, non-activating WPF window exactly over an AppWindow to host the
 * widget and its drag guides. It follows the AppWindow's events: bounds changes reposition it,
 * activation and editor changes show it only while the window is active and has an editor, and
 * disposal closes it. The position is read on the automation thread and applied through
 * SetWindowPos on the overlay's dispatcher, with a second attempt when the window lands off the
 * primary monitor. The active editor's highlight window owns the overlay until it starts closing.
 * Closing the overlay unsubscribes from the AppWindow and disposes the widget and its view model.
 */
using AutomationCommon;
using PRITENO.UI;
using PRITENO.UI.Automation;
using ZallaFen.Settings;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using Windows.Win32;
using Windows.Win32.Foundation;
using Windows.Win32.UI.WindowsAndMessaging;
using MelmeFen.Utils;
using BrideDor.InApp;

namespace ZallaFen.Widget
{
    public class AppWindowOverlay : Window
    {
        /// <summary>
        /// Set in OnSourceInitialized; the first UpdatePosition is queued only from there, so it
        /// already has a handle.
        /// </summary>
        private IntPtr _handle;
        private readonly Grid _rootGrid;
        private readonly Widget _widget;
        private readonly WidgetViewModel _widgetVM;
        private readonly DragGuides _dragGuides;
        /// <summary>
        /// Set on close, so UpdateVisibility calls still queued on the dispatcher do nothing
        /// afterwards.
        /// </summary>
        private bool _disposed;

        public AppWindowOverlay(AppWindow appWindow)
        {
            AppWindow = appWindow ?? throw new ArgumentNullException(nameof(appWindow));

            // Borderless, transparent, topmost and never focused, so it covers the target window
            // without taking input focus from it.
            ShowInTaskbar = false;
            WindowStartupLocation = WindowStartupLocation.Manual;
            WindowStyle = WindowStyle.None;
            AllowsTransparency = true;
            ShowActivated = false;
            Focusable = false;
            FocusManager.SetIsFocusScope(this, false);
            ResizeMode = ResizeMode.NoResize;
            Background = System.Windows.Media.Brushes.Transparent;
            Topmost = true;

            // HWND_NOACTIVATE (WS_EX_NOACTIVATE) doesn't remove the activation border on window mouse down.
            // To completely avoid activation, we catch WM_MOUSEACTIVATE and return MA_NOACTIVATE
            SharedHelpers.DisableActivationOnClick(this);

            var canvas = new Canvas();

            // Built from the window's process and the per-app settings, and shared with the drag
            // guides below.
            var placementManager = new WidgetPlacementManager(AppWindow.WindowInfo.Process, PerAppSettings.Instance);
            _widget = new Widget(canvas, placementManager) { DataContext = _widgetVM };
            // Starts with the editor active at construction; AppWindow_ActiveEditorChanged keeps
            // it current.
            _widgetVM = new WidgetViewModel(_widget, AppWindow.WindowInfo) { Editor = AppWindow.ActiveEditor };
            _widget.DataContext = _widgetVM;
            canvas.Children.Add(_widget);

            _dragGuides = new DragGuides(placementManager);

            // The guides come first, so the canvas holding the widget draws above them.
            _rootGrid = new Grid
            {
                Children =
                {
                    _dragGuides,
                    canvas,
                }
            };

            Content = _rootGrid;

            AppWindow.IsActiveChanged += AppWindow_IsActiveChanged;
            AppWindow.BoundsChanged += AppWindow_BoundsChanged;
            AppWindow.ActiveEditorChanged += AppWindow_ActiveEditorChanged;
            AppWindow.Disposed += AppWindow_Disposed;

            // Zero size until the first UpdatePosition sizes the overlay to the app window.
            Width = 0;
            Height = 0;

            // Stays hidden at start unless the window is already active and has an editor.
            UpdateVisibility();
        }

        public AppWindow AppWindow { get; }

        public async Task ShowInAppMessageAsync(InAppMessageInfo message)
        {
            var editor = AppWindow.ActiveEditor;
            // Skipped when there is no editor or when the editor already has popups open.
            if (editor != null && !editor.HasOpenPopups)
            {
                await _widget.ShowInAppMessageAsync(message);
            }
        }

        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            _handle = new WindowInteropHelper(this).Handle;
            // Positioning needs the handle, so the first placement is queued to the automation
            // thread once the handle exists.
            AutomationThread.Current.BeginInvoke(() => UpdatePosition());
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new WindowAutomationPeerEx(this, "App Window Overlay");
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            _disposed = true;
            AppWindow.IsActiveChanged -= AppWindow_IsActiveChanged;
            AppWindow.BoundsChanged -= AppWindow_BoundsChanged;
            AppWindow.ActiveEditorChanged -= AppWindow_ActiveEditorChanged;
            AppWindow.Disposed -= AppWindow_Disposed;
            _widget.Dispose();
            _widgetVM.Cleanup();
        }

        private void AppWindow_IsActiveChanged(object sender, EventArgs e)
        {
            // Queued to the overlay's dispatcher at Send priority, because Show and Hide must run
            // on the window's own thread.
            Dispatcher.BeginInvoke(new Action(UpdateVisibility), System.Windows.Threading.DispatcherPriority.Send);
        }

        private void AppWindow_BoundsChanged(object sender, EventArgs e)
        {
            // Runs inline, because AppWindow raises BoundsChanged on the automation thread, which
            // UpdatePosition requires.
            UpdatePosition();
        }

        private void AppWindow_ActiveEditorChanged(object sender, EventArgs e)
        {
            // The new editor's highlight window becomes the owner; a null editor clears ownership.
            SetOwner(AppWindow.ActiveEditor?.HighlightWindow);
            _widgetVM.Editor = AppWindow.ActiveEditor;
            UpdateVisibility();
        }

        private void AppWindow_Disposed(object sender, EventArgs e)
        {
            // Disposed can be raised on the automation thread after a window-closed event, so
            // Close is sent to the overlay's dispatcher.
            Dispatcher.BeginInvoke(new Action(Close), System.Windows.Threading.DispatcherPriority.Send);
        }

        private void UpdateVisibility()
        {
            if (!_disposed)
            {
                // Both conditions are required; for example, an active window whose editor belongs
                // to another process keeps the overlay hidden.
                if (AppWindow.IsActive && AppWindow.ActiveEditor != null)
                {
                    Show();
                }
                else
                {
                    Hide();
                }
            }
        }

        private void UpdatePosition()
        {
            AutomationThread.Current.VerifyAccess();

            Rectangle appWindowBounds;

            try
            {
                // The app window may be closing, so just eat the error if so
                appWindowBounds = AppWindow.Bounds;
            }
            catch (COMException e) when (e.IsElementNotAvailableException() || e.IsTimeoutException())
            {
                return;
            }

            // When the bounds cover the whole screen, one pixel is trimmed from the height; for
            // example, 1920x1080 becomes 1920x1079.
            if (IsFullScreen(_handle, appWindowBounds))
            {
                appWindowBounds.Height -= 1; // so the window will not take focus for mouse click
            }

            // The rectangle is read on the automation thread but applied on the overlay's
            // dispatcher, and EnsureInitialized follows every placement.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                var bounds = appWindowBounds;
                SetWindowPosition(_handle, bounds);
                _widget.EnsureInitialized();
            }), System.Windows.Threading.DispatcherPriority.Send);
        }

        private void SetOwner(Window owner)
        {
            // The reference check avoids resubscribing when the owner is unchanged.
            if (!ReferenceEquals(Owner, owner))
            {
                if (Owner != null)
                {
                    // Detach from the old owner first, so its Closing event no longer clears this
                    // overlay's owner.
                    Owner.Closing -= OnOwnerClosing;
                }

                Owner = owner;

                if (Owner != null)
                {
                    Owner.Closing += OnOwnerClosing;
                }
            }
        }

        private void OnOwnerClosing(object sender, CancelEventArgs e)
        {
            // Dropping the owner as soon as it starts closing keeps WPF from closing the overlay
            // along with its owner.
            SetOwner(null);
        }

        private static void SetWindowPosition(IntPtr hwnd, Rectangle rect)
        {
            SetWindowPositionImpl(hwnd, rect);

            // It's possible that the WORD document window actually crossed two monitors even it looks
            // not. For example, the window rectangle is (3838, 52, 1920, 780) in 128% scaling and super
            // wide monitors, SetWindowPos will automatically change it to (3839, 72, 1920, 779) since it
            // tries to fit the window on the primary monitor.
            // So we should check if the this window is on the primary monitor after resetting the position,
            // if not then set the position once again since coordinate of a window is always based on primary
            // monitor.
            if (!IsOnPrimaryScreen(hwnd))
            {
                SetWindowPositionImpl(hwnd, rect);
            }
        }

        private static void SetWindowPositionImpl(IntPtr hwnd, Rectangle rect)
        {
            // Moves and resizes in one call without changing the z-order or activating the
            // overlay.
            PInvoke.SetWindowPos(
                new HWND(hwnd),
                HWND.Null,
                rect.X,
                rect.Y,
                rect.Width,
                rect.Height,
                SET_WINDOW_POS_FLAGS.SWP_NOZORDER |
                SET_WINDOW_POS_FLAGS.SWP_NOACTIVATE);
        }

        private static bool IsOnPrimaryScreen(IntPtr hwnd)
        {
            // With one monitor, every window is on the primary screen, so the screen lookup is
            // skipped.
            if (System.Windows.Forms.SystemInformation.MonitorCount == 1)
            {
                // Single monitor
                return true;
            }

            var screen = System.Windows.Forms.Screen.FromHandle(hwnd);
            return screen.Primary;
        }

        private static bool IsFullScreen(IntPtr hwnd, Rectangle bounds)
        {
            // Uses the screen the overlay is on; bounds count as full screen when they enclose
            // that screen's entire rectangle, for example when they are exactly equal.
            var screen = System.Windows.Forms.Screen.FromHandle(hwnd);
            return bounds.Contains(screen.Bounds);
        }
    }
}
