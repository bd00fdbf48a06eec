/*
 * Widget item that toggles focus mode. Its IsOn dependency property is two-way bound to the shared
 * focus mode manager, so a click writes the new state there and a change made elsewhere flows back
 * in. Either way, the change callback asks the base item to activate or deactivate. Turning the
 * mode off also expands the widget.
 */
using System;
using System.Windows;
using System.Windows.Data;
using CalnoVex;

namespace ZallaFen.Widget
{
    public class FocusModeItem : WidgetItemBase
    {
        private readonly IWidget _widget;

        public static readonly DependencyProperty IsOnProperty =
            DependencyProperty.Register(nameof(IsOn), typeof(bool), typeof(FocusModeItem),
                new PropertyMetadata(OnIsOnChanged));

        static FocusModeItem()
        {
            // Points the default style key at this type, so the theme style for FocusModeItem
            // applies instead of the base item's style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(FocusModeItem), new FrameworkPropertyMetadata(typeof(FocusModeItem)));
        }

        public FocusModeItem(IWidget widget)
        {
            _widget = widget ?? throw new ArgumentNullException(nameof(widget));
            // Because the binding is two-way, writing IsOn in OnClick pushes the value to the
            // manager. If the manager already reports true at creation, the change callback fires
            // here as well.
            SetBinding(IsOnProperty, new Binding(nameof(FocusModeManager.IsFocusModeOn)) { Source = FocusModeManager.Current, Mode = BindingMode.TwoWay });

            Click += OnClick;
        }

        public bool IsOn
        {
            get => (bool)GetValue(IsOnProperty);
            set => SetValue(IsOnProperty, value);
        }

        private static void OnIsOnChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((FocusModeItem)d).OnIsOnChanged();
        }

        private void OnIsOnChanged()
        {
            // Dependency property callbacks run only when the value actually changes, so writing
            // the same state again does not activate or deactivate a second time.
            if (IsOn)
            {
                OnRequestActivate();
            }
            else
            {
                OnRequestDeactivate();
            }
        }

        private void OnClick(object sender, RoutedEventArgs e)
        {
            IsOn = !IsOn;

            AppInsights.TrackEvent(
                ProductMetricsType.Event,
                $"Focus mode {(IsOn ? "ON" : "OFF")}",
                ProductMetricsLocation.Widget);

            // When the mode is switched off, the click is marked handled so it stops bubbling, and
            // then the widget expands.
            if (!IsOn)
            {
                e.Handled = true;
                _widget.Expand();
            }
        }
    }
}
