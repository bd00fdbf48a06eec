/*
 * Context menu for widget settings that uses a SettingsViewModel as its DataContext. It tells the
 * widget when it opens and closes, and closes itself on a left click outside it. The global raw
 * mouse listener is attached when the menu becomes visible and detached when it is hidden, so it
 * exists only while the menu is shown. When the view model raises ShowDisableTip, it shows a tip
 * placed at the tray icon.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using PRITENO.UI;
using ZallaFen.Views;
using BrideDor.Utils;
using MelmeFen.Utils;

namespace ZallaFen.Widget
{
    public partial class SettingsMenu : ContextMenu, IDisposable
    {
        private readonly IWidget _widget;
        private readonly SettingsViewModel _vm;

        public SettingsMenu(IWidget widget, WindowInfo windowInfo)
        {
            _widget = widget ?? throw new ArgumentNullException(nameof(widget));
            InitializeComponent();
            _vm = new SettingsViewModel(windowInfo);
            _vm.ShowDisableTip += OnShowDisableTip;
            DataContext = _vm;
            IsVisibleChanged += OnIsVisibleChanged;
        }

        /// <summary>
        /// Cleanup detaches the view model from the shared settings' PropertyChanged event.
        /// </summary>
        public void Dispose()
        {
            _vm.Cleanup();
        }

        private void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (IsVisible)
            {
                _widget.NotifyMenuOpened();
                RawInputManager.Current.MouseLeftButtonDown += OnMouseLeftButtonDownWhenMenuIsOpen;
            }
            else
            {
                RawInputManager.Current.MouseLeftButtonDown -= OnMouseLeftButtonDownWhenMenuIsOpen;
                _widget.NotifyMenuClosed();
            }
        }

        private void OnMouseLeftButtonDownWhenMenuIsOpen(object sender, RawInputMouseEventArgs e)
        {
            // Posts the raw click to this menu's dispatcher at Send priority, so the hit test runs
            // on the menu's thread ahead of other queued work.
            Dispatcher.BeginInvoke((Action)(() => OnMouseLeftButtonDownWhenMenuIsOpen(e)), DispatcherPriority.Send);
        }

        private void OnMouseLeftButtonDownWhenMenuIsOpen(RawInputMouseEventArgs e)
        {
            // The menu may already have closed between the raw click and this queued call.
            if (!IsOpen)
            {
                return;
            }

            Point screenLocation = new Point(e.ScreenLocation.X, e.ScreenLocation.Y);
            if (!IsMouseActuallyOver(this, screenLocation))
            {
                IsOpen = false;
            }
        }

        private async void OnShowDisableTip(object sender, EventArgs e)
        {
            // Determine where the tip should be placed
            GetTrayIconRectResult result = await TrayIconHelper.GetTrayIconRectAsync(TrayIcon.Guid);

            // Placement is uncertain when no rectangle was found or the result points at the
            // overflow button. Only then is the tip's image shown.
            bool isUncertain = result.Rect.IsEmpty || result.IsOverflowButton;
            DisableTip tip = new DisableTip
            {
                ImageVisibility = isUncertain ? Visibility.Visible : Visibility.Collapsed
            };

            if (!result.Rect.IsEmpty)
            {
                tip.PreferredPlacement = TeachingTipPlacementMode.TopLeft;
                tip.TailVisibility = TeachingTipTailVisibility.Visible;
                // With a rectangle, the tip points at the icon with a visible tail.
                TeachingTipHelper.ShowAt(tip, result.Rect.ToRect(), null);
            }
            else
            {
                tip.PreferredPlacement = TeachingTipPlacementMode.LeftTop;
                tip.TailVisibility = TeachingTipTailVisibility.Collapsed;

                // Widget has not been pinned to the best place yet to the tray
                // Just show it above the Widget as an approximation
                System.Drawing.Point pos = default;
                // Without a rectangle, the tip is anchored to a zero-size rectangle at the current
                // cursor position, with no tail.
                global::Windows.Win32.PInvoke.GetCursorPos(out pos);
                TeachingTipHelper.ShowAt(tip, new Rect(pos.X, pos.Y, 0, 0), null);
            }
        }

        #region Methods

        /// <summary>
        /// Makes two checks: a direct hit test on the menu, then whether any top-level MenuItem
        /// reports IsMouseOver. A click on an item whose hit test fails therefore still keeps the
        /// menu open.
        /// </summary>
        private static bool IsMouseActuallyOver(ContextMenu menu, Point point)
        {
            if (HitTest(menu, point) != null)
            {
                return true;
            }

            // Detect if the menu is actually closed, or if the menu items have IsMouseOver set
            // but the menu FocusManager is broken and thinks the menu has an open sub menu.
            return menu.Items.OfType<MenuItem>().Any(item => item.IsMouseOver);
        }

        private static IInputElement HitTest(UIElement element, Point point)
        {
            // Converts screen coordinates into the element's own space before hit testing. A null
            // result means the point is outside the element.
            Point relative = element.PointFromScreen(point);
            return element.InputHitTest(relative);
        }

        #endregion
    }
}
