using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Markup;
using MelmeFen.Utils;
using MelmeFen.Dpi;
using System.Windows.Interop;
using Windows.Win32;
using System.Windows.Controls;
using PRITENO.UI;

namespace ZallaFen.Views;

/// <summary>
/// Sidebar window.
/// </summary>
public partial class SidebarWindow : Window, IComponentConnector
{
    /// <summary>
    /// The editor.
    /// </summary>
    private readonly IAttachedEditor _editor;

    /// <summary>
    /// The handle of this window.
    /// </summary>
    private nint _handle;

    /// <summary>
    /// A value indicating whether sidebar has been moved by the user.
    /// </summary>
    private bool _movedByUser;

    /// <summary>
    /// A value indicating whether this window has been closed.
    /// </summary>
    private bool _closed;

    /// <summary>
    /// The current mode.
    /// </summary>
    private SidebarMode? _mode;

    /// <summary>
    /// The active panel.
    /// </summary>
    private ISidePanel _activePanel;

    /// <summary>
    /// Initializes a new instance of the <see cref="SidebarWindow"/> class.
    /// </summary>
    /// <param name="editor">The editor.</param>
    /// <param name="initialMode">The initial mode.</param>
    public SidebarWindow(IAttachedEditor editor, SidebarMode initialMode)
    {
        _editor = editor;
        _editor.TextEditor.BoundsChangedDebounced += OnTextEditorBoundsChanged;
        InitializeComponent();

        Mode = initialMode;
        SharedHelpers.DisableActivationOnClick(this);
    }

    /// <summary>
    /// The mode.
    /// </summary>
    public SidebarMode Mode
    {
        get => _mode.Value;

        set
        {
            if (_closed)
            {
                throw new InvalidOperationException();
            }

            if (_mode != value)
            {
                _mode = value;

                this.ActivePanel = value switch
                {
                    SidebarMode.Realtime => new RealtimePanel(_editor, this),
                    SidebarMode.Reports => new ReportsPanel(_editor, this),
                    SidebarMode.StoryEdit => new StoryEditPanel(_editor, this),
                    _ => throw new InvalidOperationException()
                };

                this.ModeChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// Event that is raised when the <see cref="Mode"/> property changes.
    /// </summary>
    public event EventHandler ModeChanged;

    /// <summary>
    /// The cached value of <see cref="Window.IsActive"/>.
    /// <para>
    /// The value of this property reflects when this window is still active when window positions are changed.
    /// At that time <see cref="Window.IsActive"/> was already reset.
    /// </para>
    /// </summary>
    public bool CachedIsActive
    {
        get;
        private set;
    }

    /// <summary>
    /// Gets a value indicating whether the feedback history view is open.
    /// </summary>
    public bool IsFeedbackHistoryOpen
    {
        get
        {
            if (this.ActivePanel is StoryEditPanel panel)
            {
                return panel.VM?.IsReportsArchiveOpen == true;
            }
            return false;
        }
    }

    /// <summary>
    /// The active panel.
    /// </summary>
    private ISidePanel ActivePanel
    {
        get => _activePanel;

        set
        {
            if (_activePanel is not null)
            {
                _activePanel.DragMove -= OnDragMove;
                _activePanel.Dispose();
            }

            _activePanel = value;

            if (_activePanel is not null)
            {
                _activePanel.DragMove += OnDragMove;
            }

            ((Decorator)this.ContentBorder).Child = _activePanel as UIElement;
        }
    }

    /// <inheritdoc/>
    protected override async void OnSourceInitialized(EventArgs e)
    {
        base.OnSourceInitialized(e);

        _handle = new WindowInteropHelper(this).Handle;
        this.IsVisibleChanged += OnIsVisibleChanged;
        this.SizeChanged += OnSizeChanged;
        await SetInitialPosition();
    }

    /// <inheritdoc/>
    protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
    {
        base.OnPropertyChanged(e);

        if (e.Property == Window.IsActiveProperty)
        {
            this.CachedIsActive = IsActive;
        }
    }

    /// <inheritdoc/>
    protected override void OnClosed(EventArgs e)
    {
        _closed = true;
        _editor.TextEditor.BoundsChangedDebounced -= OnTextEditorBoundsChanged;
        this.ActivePanel = null;
        base.OnClosed(e);
    }

    /// <summary>
    /// Called right before this window is shown.
    /// </summary>
    internal void OnOpening()
    {
        this.ActivePanel?.OnShow();
    }

    /// <summary>
    /// Hides this window if it is visible and showing the specified <paramref name="mode"/>.
    /// </summary>
    /// <param name="mode">The mode.</param>
    internal void HideIfInMode(SidebarMode mode)
    {
        if (this.IsVisible && this.Mode == mode)
        {
            Hide();
            this.ActivePanel?.OnClose();
        }
    }

    /// <summary>
    /// Opens the feedback history view and the specified report in it.
    /// </summary>
    /// <param name="report">The report.</param>
    internal void OpenReportHistoryItem(BrideDor.StoryEdit.ReportHistoryItemInfo report)
    {
        StoryEditPanel editPanel = (StoryEditPanel)this.ActivePanel;

        editPanel.VM.OpenFeedbackHistory();
        editPanel.VM.OpenReportHistoryItem(report);
    }

    /// <summary>
    /// Sets the initial position of this window relative to the editor window.
    /// </summary>
    private async Task SetInitialPosition()
    {
        this.LayoutRoot.Visibility = Visibility.Hidden;
        try
        {
            await UpdatePosition();
        }
        finally
        {
            this.LayoutRoot.Visibility = Visibility.Visible;
        }
    }

    /// <summary>
    /// Updates the position of this window relative to the editor window.
    /// </summary>
    private async Task UpdatePosition()
    {
        var wpfDpiAwarenessContext = PInvoke.GetThreadDpiAwarenessContext();
        var editorBounds = (await _editor.TextTaskRunner.InvokeAsync(() =>
        {
            using var _ = new DpiContextBlock(wpfDpiAwarenessContext);
            return _editor.TextEditor.Bounds;
        })).ToRect();
        var hwndNative = _editor.GetHwnd();
        var scale = (uint)PInvoke.GetDpiForWindow((Windows.Win32.Foundation.HWND)hwndNative) / 96d;
        var workingArea = System.Windows.Forms.Screen.FromHandle(hwndNative).WorkingArea.ToRect();

        var newRect = Constrain(
            new(
                editorBounds.Right,
                editorBounds.Top,
                LayoutRoot.ActualWidth * scale,
                LayoutRoot.ActualHeight * scale),
            workingArea);
        var margin = LayoutRoot.Margin;
        newRect.Offset(-margin.Left * scale, -margin.Top * scale);

        WindowsApi.MoveWindow(_handle, (int)newRect.X, (int)newRect.Y);
    }

    /// <summary>
    /// Called when visibility changes.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">Additional arguments for this event.</param>
    private async void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        if (!_movedByUser && (bool)e.NewValue)
        {
            await UpdatePosition();
        }
    }

    /// <summary>
    /// Called when size changes.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">Additional arguments for this event.</param>
    private async void OnSizeChanged(object sender, SizeChangedEventArgs e)
    {
        if (!_movedByUser && this.IsVisible)
        {
            await UpdatePosition();
        }
    }

    /// <summary>
    /// Called when the text editor bounds change.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">Additional arguments for this event.</param>
    private void OnTextEditorBoundsChanged(object sender, EventArgs e)
    {
        if (!_movedByUser && this.IsVisible)
        {
            this.Dispatcher.BeginInvokeIfRequired(async () =>
            {
                if (this.IsVisible)
                {
                    await UpdatePosition();
                }
            });
        }
    }

    /// <summary>
    /// Called when the user wants to move the window.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">Additional arguments for this event.</param>
    private void OnDragMove(object sender, EventArgs e)
    {
        DragMove();
        _movedByUser = true;
    }

    /// <summary>
    /// Constrains the rectangle inside another rectangle.
    /// </summary>
    /// <param name="x">The rectangle to constrain.</param>
    /// <param name="y">The rectangle used for constraining.</param>
    /// <returns>The constrained rectangle.</returns>
    private static Rect Constrain(Rect x, Rect y)
    {
        if (x.Left < y.Left)
        {
            x.X = y.Left;
        }

        if (x.Right > y.Right)
        {
            x.X -= x.Right - y.Right;
        }

        if (x.Top < y.Top)
        {
            x.Y = y.Top;
        }

        if (x.Bottom > y.Bottom)
        {
            x.Y -= x.Bottom - y.Bottom;
        }

        return x;
    }
}
