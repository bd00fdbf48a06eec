/*
 * Keeps a widget's position inside a resizable container. Mouse handlers move it during a drag,
 * and container size changes re-fit or hide it. When a drag ends, the widget snaps to a docked
 * placement, which is saved per process as fractions of the free space. HandleMouseDown records
 * the press point. HandleMouseMove starts a drag only after the pointer passes the system drag
 * thresholds, then shifts CurrentPlacement by each delta and recomputes SnapPlacement.
 * HandleMouseUp commits the snap. CurrentPlacement is null while the container is below
 * MinimumContainerSize, and the last visible placement comes back when it grows again.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using AutomationCommon;
using ZallaFen.Settings;
using CalnoVex;
using Newtonsoft.Json;

namespace ZallaFen.Widget;

public partial class WidgetPlacementManager
{
    #region properties

    public Size MinimumContainerSize { get; } = new Size(350, 350);
    public double MinimumHorizontalDragDistance { get; } = SystemParameters.MinimumHorizontalDragDistance;
    public double MinimumVerticalDragDistance { get; } = SystemParameters.MinimumVerticalDragDistance;

    public Size WidgetSize { get; private set; }
    public Size ContainerSize { get; private set; }
    public bool IsDragging { get; private set; }
    /// <summary>
    /// Raises CurrentPlacementChanged only when the value differs, using record struct equality on
    /// both position and dock.
    /// </summary>
    public WidgetPlacement? CurrentPlacement
    {
        get => _currentPlacement;
        private set
        {
            if (_currentPlacement != value)
            {
                _currentPlacement = value;
                CurrentPlacementChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }
    /// <summary>
    /// Placement the widget takes if the drag ends now; it is recomputed on each drag move and
    /// cleared when the drag completes.
    /// </summary>
    public WidgetPlacement? SnapPlacement { get; private set; }

    #endregion

    #region properties - private

    /// <summary>
    /// A container smaller than 350 in either dimension hides the widget.
    /// </summary>
    private bool CanShowWidget => ContainerSize.Width >= MinimumContainerSize.Width &&
                          ContainerSize.Height >= MinimumContainerSize.Height;
    #endregion

    #region fields

    private readonly ProcessInfo _process;
    private readonly IPerAppSettings _perAppSettings;

    private bool _initialized;
    /// <summary>
    /// Pointer position of the current press; it is null between presses, so moves without a press
    /// are ignored.
    /// </summary>
    private Point? _previousMousePosition;
    private WidgetPlacement? _currentPlacement;
    /// <summary>
    /// Placement remembered when the container shrank below the minimum; InitializePlacement uses
    /// it once and then clears it.
    /// </summary>
    private WidgetPlacement? _placementWhenLastVisible;
    /// <summary>
    /// Stored as fractions 0..1 of the free space (ContainerSize minus WidgetSize), so it still
    /// applies after the container is resized.
    /// </summary>
    private RelativeWidgetPlacement? _savedPlacement;

    #endregion

    #region events

    public event EventHandler CurrentPlacementChanged;
    public event EventHandler DragStarted;
    public event EventHandler DragDelta;
    public event EventHandler DragCompleted;

    #endregion

    #region constructor

    public WidgetPlacementManager(ProcessInfo process, IPerAppSettings perAppSettings)
    {
        _process = process ?? throw new ArgumentNullException(nameof(process));
        _perAppSettings = perAppSettings ?? throw new ArgumentNullException(nameof(perAppSettings));

        var widgetPlacement = _perAppSettings.Get(_process)?.WidgetPlacement;
        // A stored placement is used only if both fractions lie in 0..1 and its dock is one of the
        // four sides; otherwise the default placement applies later.
        if (widgetPlacement != null && widgetPlacement.Value.IsValid)
        {
            _savedPlacement = widgetPlacement;
        }
    }

    #endregion

    #region public methods

    public void HandleMouseDown(Point mousePosition)
    {
        ThrowIfNotInitialized();

        _previousMousePosition = mousePosition;
    }

    public void HandleMouseMove(Point mousePosition)
    {
        ThrowIfNotInitialized();

        if (CurrentPlacement is null || _previousMousePosition is null)
            return;

        var previousMousePosition = _previousMousePosition.Value;

        if (!IsDragging)
        {
            if (Math.Abs(mousePosition.X - previousMousePosition.X) > MinimumHorizontalDragDistance ||
                Math.Abs(mousePosition.Y - previousMousePosition.Y) > MinimumVerticalDragDistance)
            {
                _previousMousePosition = mousePosition;

                // At drag start the widget jumps so that its centre is under the pointer; for
                // example, a 100x60 widget with the pointer at (300,200) gets its top-left at
                // (250,170).
                var left = mousePosition.X - WidgetSize.Width / 2;
                var top = mousePosition.Y - WidgetSize.Height / 2;
                CurrentPlacement = new WidgetPlacement(new Point(left, top), null);
                UpdateSnapPosition();
                IsDragging = true;
                DragStarted?.Invoke(this, EventArgs.Empty);
            }
        }
        else
        {
            // After that it moves by the pointer delta since the last move, so the centring offset
            // holds; the position is not clamped while dragging.
            var deltaX = mousePosition.X - previousMousePosition.X;
            var deltaY = mousePosition.Y - previousMousePosition.Y;
            _previousMousePosition = mousePosition;

            var currentLocation = CurrentPlacement.Value.Position;

            CurrentPlacement = new WidgetPlacement(new Point(
                currentLocation.X + deltaX,
                currentLocation.Y + deltaY), null);

            UpdateSnapPosition();

            DragDelta?.Invoke(this, EventArgs.Empty);
        }
    }

    public void HandleMouseUp()
    {
        ThrowIfNotInitialized();
        // Clearing the press point stops move tracking even when no drag started, as in a plain
        // click.
        _previousMousePosition = null;
        
        if (IsDragging)
        {
            if (CurrentPlacement is not null && SnapPlacement is not null)
            {
                var placement = SnapPlacement!.Value;
                CurrentPlacement = placement;

                // The snap's Dock is taken as non-null here. The position is stored relative to
                // the free space; for example, X 250 with container width 800 and widget width 300
                // gives 0.5.
                _savedPlacement = new RelativeWidgetPlacement(AbsoluteToRelative(placement.Position), placement.Dock!.Value);
                
                TrackDragAndDropped(_savedPlacement.Value.Position);
                // Saved per process, so a manager later constructed for the same process starts
                // from this placement.
                _perAppSettings.Update(_process, setting =>
                {
                    setting.WidgetPlacement = _savedPlacement;
                });
            }
            
            IsDragging = false;
            SnapPlacement = null;
            
            DragCompleted?.Invoke(this, EventArgs.Empty);
        }
    }

    public void HandleContainerSizeChanged(Size newSize)
    {
        ThrowIfNotInitialized();
        ContainerSize = newSize;

        if (CanShowWidget)
        {
            if (CurrentPlacement is not null)
            {
                // Re-fitting on every resize keeps Right or Bottom docked widgets against their
                // edge and clamps the others inside.
                CurrentPlacement = DetermineFinalPlacement(CurrentPlacement.Value);
            }
            else
            {
                InitializePlacement();
            }
        }
        else if (CurrentPlacement is not null)
        {
            // Hiding remembers the absolute placement, so growing back restores it instead of the
            // saved relative one.
            _placementWhenLastVisible = CurrentPlacement;
            CurrentPlacement = null;
        }
    }

    #endregion

    #region methods

    /// <summary>
    /// A Right or Bottom dock pins that coordinate to the far edge, while other docks and null keep
    /// the desired values; both coordinates are then clamped. For example, with a container 800
    /// wide, a widget 300 wide and Dock.Right, X becomes 500.
    /// </summary>
    private WidgetPlacement DetermineFinalPlacement(WidgetPlacement desiredPlacement)
    {
        var desiredX = desiredPlacement.Position.X;
        var desiredY = desiredPlacement.Position.Y;

        switch (desiredPlacement.Dock)
        {
            case Dock.Right:
                desiredX = ContainerSize.Width - WidgetSize.Width;
                break;

            case Dock.Bottom:
                desiredY = ContainerSize.Height - WidgetSize.Height;
                break;
        }

        ConstrainToContainer(ref desiredX, ref desiredY, WidgetSize, ContainerSize);

        return new WidgetPlacement(new Point(desiredX, desiredY), desiredPlacement.Dock);
    }

    /// <summary>
    /// If the widget is larger than the container, the upper bound is negative and Math.Max makes
    /// the coordinate 0.
    /// </summary>
    private static void ConstrainToContainer(ref double left, ref double top, Size widgetSize, Size containerSize)
    {
        left = Math.Max(0, Math.Min(left, containerSize.Width - widgetSize.Width));
        top = Math.Max(0, Math.Min(top, containerSize.Height - widgetSize.Height));
    }
    
    private Point AbsoluteToRelative(Point absolutePosition)
    {
        var relativeX = absolutePosition.X / (ContainerSize.Width - WidgetSize.Width);
        var relativeY = absolutePosition.Y / (ContainerSize.Height - WidgetSize.Height);
        return new Point(relativeX, relativeY);
    }

    /// <summary>
    /// Inverse of AbsoluteToRelative, rounded to whole units; for example, the default (1, 0.5)
    /// with an 800x600 container and a 300x100 widget gives (500, 250).
    /// </summary>
    private Point RelativeToAbsolute(Point relativePosition)
    {
        var absoluteX = Math.Round(relativePosition.X * (ContainerSize.Width - WidgetSize.Width));
        var absoluteY = Math.Round(relativePosition.Y * (ContainerSize.Height - WidgetSize.Height));
        return new Point(absoluteX, absoluteY);
    }
    
    private void ThrowIfNotInitialized()
    {
        if (!_initialized)
            throw new InvalidOperationException($"{nameof(WidgetPlacementManager)} must be initialized.");
    }

    /// <summary>
    /// Priority order: the placement from when the widget was last visible, then the saved relative
    /// placement, then the default of the right edge, vertically centred.
    /// </summary>
    private void InitializePlacement()
    {
        WidgetPlacement desiredPlacement;

        if (_placementWhenLastVisible is not null)
        {
            desiredPlacement = _placementWhenLastVisible.Value;
            _placementWhenLastVisible = null;
        }
        else
        {
            var savedPlacement = _savedPlacement ?? new RelativeWidgetPlacement(new Point(1, 0.5), Dock.Right);
            desiredPlacement = new WidgetPlacement(RelativeToAbsolute(savedPlacement.Position), savedPlacement.Dock);
        }
        
        CurrentPlacement = DetermineFinalPlacement(desiredPlacement);
    }

    /// <summary>
    /// Runs after each position change during a drag, so SnapPlacement follows the widget's current
    /// bounds.
    /// </summary>
    private void UpdateSnapPosition()
    {
        if (CurrentPlacement is { } currentPlacement)
            SnapPlacement = DetermineSnapPlacement(new Rect(currentPlacement.Position, WidgetSize), ContainerSize);
    }

    /// <summary>
    /// Sends the saved relative fractions, not container units, as strings.
    /// </summary>
    private void TrackDragAndDropped(Point relativePosition)
    {
        AppInsights.TrackEvent(
            eventType: ProductMetricsType.Action,
            eventName: "Drag and Dropped",
            location: ProductMetricsLocation.WidgetDragAndDrop,
            eventData: new()
            {
                ["positionX"] = relativePosition.X.ToString(),
                ["positionY"] = relativePosition.Y.ToString()
            });
    }

    #endregion
}

/// <summary>
/// Top-left position in container units; Dock is null while dragging.
/// </summary>
public readonly record struct WidgetPlacement(Point Position, Dock? Dock);

public readonly record struct RelativeWidgetPlacement(Point Position, Dock Dock)
{
    #region properties

    /// <summary>
    /// Kept out of the JSON, so only Position and Dock are persisted.
    /// </summary>
    [JsonIgnore]
    public bool IsValid => IsPositionValid && IsDockValid;
    
    private bool IsPositionValid => Position.X is >= 0 and <= 1 &&
                                    Position.Y is >= 0 and <= 1;
    private bool IsDockValid => Dock is Dock.Left or Dock.Top or Dock.Right or Dock.Bottom;

    #endregion
}
