/*
 * Shows a marker that follows a widget's snap position while it is dragged. It reads state from
 * the WidgetPlacementManager passed to it and publishes the result through read-only dependency
 * properties, which the control template can bind to. The control stays hidden until a drag
 * starts, is updated on each drag delta and is hidden again when the drag completes. The marker is
 * pinned to the edge named by the snap placement's dock, and it slides along that edge to the
 * snapped coordinate.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace ZallaFen.Widget
{
    public class DragGuides : Control
    {
        private readonly WidgetPlacementManager _widgetPlacementManager;

        /// <summary>
        /// Each marker value is registered read-only: only this class can set it through the key,
        /// and others read it through the public property. With null metadata each default is the
        /// type's default value.
        /// </summary>
        private static readonly DependencyPropertyKey MarkerSizePropertyKey =
            DependencyProperty.RegisterReadOnly(nameof(MarkerSize), typeof(double), typeof(DragGuides),
                null);

        public static readonly DependencyProperty MarkerSizeProperty =
            MarkerSizePropertyKey.DependencyProperty;

        private static readonly DependencyPropertyKey MarkerDockPropertyKey =
            DependencyProperty.RegisterReadOnly(nameof(MarkerDock), typeof(Dock), typeof(DragGuides),
                null);

        public static readonly DependencyProperty MarkerDockProperty =
            MarkerDockPropertyKey.DependencyProperty;

        private static readonly DependencyPropertyKey MarkerXPropertyKey =
            DependencyProperty.RegisterReadOnly(nameof(MarkerX), typeof(double), typeof(DragGuides),
                null);

        public static readonly DependencyProperty MarkerXProperty =
            MarkerXPropertyKey.DependencyProperty;

        private static readonly DependencyPropertyKey MarkerYPropertyKey =
            DependencyProperty.RegisterReadOnly(nameof(MarkerY), typeof(double), typeof(DragGuides),
                null);

        public static readonly DependencyProperty MarkerYProperty =
            MarkerYPropertyKey.DependencyProperty;

        static DragGuides()
        {
            // Makes the control look up a default style keyed by DragGuides, so its visual tree
            // comes from a theme template.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DragGuides), new FrameworkPropertyMetadata(typeof(DragGuides)));
        }

        public DragGuides(WidgetPlacementManager widgetPlacementManager)
        {
            _widgetPlacementManager = widgetPlacementManager ?? throw new ArgumentNullException(nameof(widgetPlacementManager));

            // These subscriptions provide the only updates, so the marker changes only while the
            // manager raises drag events.
            _widgetPlacementManager.DragStarted += OnDragStarted;
            _widgetPlacementManager.DragDelta += OnDragDelta;
            _widgetPlacementManager.DragCompleted += OnDragCompleted;

            // Hidden until the first DragStarted, so no marker with default values is shown.
            Visibility = Visibility.Hidden;
        }

        public double MarkerSize
        {
            get => (double)GetValue(MarkerSizeProperty);
            private set => SetValue(MarkerSizePropertyKey, value);
        }

        public Dock MarkerDock
        {
            get => (Dock)GetValue(MarkerDockProperty);
            private set => SetValue(MarkerDockPropertyKey, value);
        }

        public double MarkerX
        {
            get => (double)GetValue(MarkerXProperty);
            private set => SetValue(MarkerXPropertyKey, value);
        }

        public double MarkerY
        {
            get => (double)GetValue(MarkerYProperty);
            private set => SetValue(MarkerYPropertyKey, value);
        }

        private void OnDragStarted(object sender, EventArgs e)
        {
            // The width is read once per drag and is not refreshed on deltas.
            MarkerSize = _widgetPlacementManager.WidgetSize.Width;

            UpdateMarker();
            Visibility = Visibility.Visible;
        }

        private void OnDragDelta(object sender, EventArgs e)
        {
            UpdateMarker();
        }

        private void OnDragCompleted(object sender, EventArgs e)
        {
            Visibility = Visibility.Hidden;
        }

        private void UpdateMarker()
        {
            // With no snap placement, the marker keeps its previous values while staying visible.
            if (_widgetPlacementManager.SnapPlacement is not { } snapPlacement)
            {
                return;
            }

            // A null dock is treated as Top, both here and in the switch below.
            MarkerDock = snapPlacement.Dock ?? Dock.Top;

            // A Rect built from a size sits at origin 0,0, so Left and Top are 0.
            var renderRect = new Rect(RenderSize);
            var borderThickness = BorderThickness.Left;

            switch (snapPlacement.Dock ?? Dock.Top)
            {
                // Reached only by Dock values outside the four named members; MarkerDock is
                // already set, but X and Y keep their old values.
                default:
                    return;

                case Dock.Left:
                    MarkerX = renderRect.Left;
                    MarkerY = snapPlacement.Position.Y;
                    break;

                case Dock.Right:
                    // The left border thickness is used to inset the far edges, e.g. width 300
                    // with thickness 2 gives MarkerX 298.
                    MarkerX = renderRect.Right - borderThickness;
                    MarkerY = snapPlacement.Position.Y;
                    break;

                case Dock.Top:
                    MarkerX = snapPlacement.Position.X;
                    MarkerY = renderRect.Top;
                    break;

                case Dock.Bottom:
                    MarkerX = snapPlacement.Position.X;
                    MarkerY = renderRect.Bottom - borderThickness;
                    break;
            }
        }
    }
}
