/*
 * Widget button that opens a settings context menu. The menu is built lazily on the first click,
 * and at that point IsMenuOpen is bound one way to the menu's IsOpen so templates can reflect the
 * open state. The menu is closed whenever this button stops being visible, and is disposed
 * together with the button.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Threading;
using BrideDor.Utils;
using ZallaFen.Views;
using MelmeFen.Utils;
using CalnoVex;
using System;

namespace ZallaFen.Widget
{
    public class SettingsItem : WidgetItemBase
    {
        private readonly IWidget _widget;
        private readonly WindowInfo _windowInfo;
        /// <summary>
        /// Stays null until the first click, so Dispose and the visibility handler both check for
        /// null.
        /// </summary>
        private SettingsMenu _menu;

        public static readonly DependencyProperty IsMenuOpenProperty = DependencyProperty.Register(
            "IsMenuOpen",
            typeof(bool),
            typeof(SettingsItem));

        static SettingsItem()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(SettingsItem), new FrameworkPropertyMetadata(typeof(SettingsItem)));
        }

        public SettingsItem(IWidget widget, WindowInfo windowInfo)
        {
            // Both arguments are only passed on to the menu, but checking them here makes a
            // missing one fail at construction rather than on the first click.
            _widget = widget ?? throw new ArgumentNullException(nameof(widget));
            _windowInfo = windowInfo ?? throw new ArgumentNullException(nameof(windowInfo));
            Click += OnClick;
            IsVisibleChanged += OnIsVisibleChanged;
        }

        public bool IsMenuOpen
        {
            get { return (bool)GetValue(IsMenuOpenProperty); }
            set { SetValue(IsMenuOpenProperty, value); }
        }

        public override void Dispose()
        {
            base.Dispose();
            _menu?.Dispose();
        }

        private void EnsureMenu()
        {
            if (_menu == null)
            {
                _menu = new SettingsMenu(_widget, _windowInfo)
                {
                    PlacementTarget = this,
                };
                // With a one-way binding the menu drives IsMenuOpen. Writing IsMenuOpen directly
                // would replace the binding with a local value rather than open the menu.
                SetBinding(IsMenuOpenProperty, new Binding
                {
                    Path = new PropertyPath(ContextMenu.IsOpenProperty),
                    Source = _menu,
                    Mode = BindingMode.OneWay,
                });
            }
        }

        private void OnClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            AppInsights.TrackEvent(ProductMetricsType.AppClick, "Settings Clicked", ProductMetricsLocation.Widget, null, null, false);
            EnsureMenu();
            _menu.IsOpen = true;
        }

        private void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // If the parent is hidden, hide the menu also
            // When the parent panel (Right or BottomMenu) is hidden,
            // this item is hidden, but the popup will still show
            if (_menu != null && !IsVisible)
            {
                _menu.IsOpen = false;
            }
        }
    }
}
