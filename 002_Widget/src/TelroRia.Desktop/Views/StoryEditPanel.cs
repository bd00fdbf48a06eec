using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ZallaFen.ViewModels;
using BrideDor.StoryEdit;
using BrideDor.ViewModels.SummaryReport;
using BrideDor.Views;
using CalnoVex;

namespace ZallaFen.Views;

/// <summary>
/// The Story Edit
/// </summary>
public partial class StoryEditPanel : UserControl, ISidePanel
{
    /// <summary>
    /// The editor.
    /// </summary>
    private readonly IAttachedEditor _editor;

    /// <summary>
    /// The parent window.
    /// </summary>
    private readonly Window _parentWindow;

    /// <summary>
    /// Initializes a new instance of the <see cref="StoryEditPanel"/> class.
    /// </summary>
    public StoryEditPanel(IAttachedEditor editor, Window parentWindow)
    {
        _editor = editor ?? throw new ArgumentNullException(nameof(editor));
        _parentWindow = parentWindow ?? throw new ArgumentNullException(nameof(parentWindow));

        InitializeComponent();

        this.VM = new StoryEditPanelViewModel(_editor, _parentWindow);
        this.VM.PropertyChanged += VM_PropertyChanged;
        this.DataContext = this.VM;
        UpdateLayoutState();
    }

    /// <summary>
    /// The view-model.
    /// </summary>
    public StoryEditPanelViewModel VM
    {
        get;
    }

    /// <summary>
    /// Event that is raised when the view is requesting a drag move
    /// </summary>
    public event EventHandler DragMove;

    /// <summary>
    /// Called right before this panel is shown.
    /// </summary>
    public void OnShow()
    {
        this.VM.OnShow();
    }

    /// <summary>
    /// Called right after this panel is hidden.
    /// </summary>
    public void OnClose()
    {
        this.VM.OnClose();
    }

    /// <summary>
    /// Called when disposing.
    /// </summary>
    public void Dispose()
    {
        this.ReportsArchive.Dispose();
        this.DockedReportView.Dispose();
        this.VM.Cleanup();
    }

    /// <summary>
    /// Called when the header is dragged.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">Additional arguments for this event.</param>
    private void Header_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        DragMove?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Called when the close button is clicked.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">Additional arguments for this event.</param>
    private void CloseButton_Click(object sender, RoutedEventArgs e)
    {
        _parentWindow.Hide();
    }

    /// <summary>
    /// Called when the back button is clicked.
    /// </summary>
    private void OnBackRequested(object sender, EventArgs e)
    {
        this.VM.GoBack();
    }

    /// <summary>
    /// Called when the close button is clicked.
    /// </summary>
    private void OnCloseRequested(object sender, EventArgs e)
    {
        this.VM.CloseCommand.Execute(null);
        _parentWindow.Hide();
    }

    /// <summary>
    /// Called when the header is dragged.
    /// </summary>
    private void OnDragMoveRequested(object sender, EventArgs e)
    {
        DragMove?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Called when the user wants to open a report.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="item">The report to open.</param>
    private void ReportsArchive_OpenReportRequested(object sender, ReportHistoryItemInfo item)
    {
        this.VM.OpenReportHistoryItem(item);
    }

    /// <summary>
    /// Called when the user wants to run the critique report.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">Additional arguments for this event.</param>
    private void ReportsArchive_RunCritiqueRequested(object sender, EventArgs e)
    {
        VM.RunReport(SummaryReportKind.Critique, "critique", ProductMetricsLocation.StoryEditFeedbackHistoryCritiqueButton);
    }

    /// <summary>
    /// Called when the fake door view requests to be closed.
    /// </summary>
    private void FakeDoorView_CloseRequested(object sender, EventArgs e)
    {
        this.VM.CloseCommand.Execute(null);
        _parentWindow.Hide();
    }

    /// <summary>
    /// Called when opening feedback history has been requested
    /// </summary>
    private void OnOpenFeedbackHistoryRequested(object sender, EventArgs e)
    {
        this.VM.OpenFeedbackHistory();
    }


    /// <summary>
    /// Called when a property of the view-model changes.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">Additional arguments for this event.</param>
    private void VM_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        switch (e.PropertyName)
        {
            case nameof(this.VM.DockedReport):
                {
                    this.UpdateLayoutState();
                }
                break;
        }
    }

    /// <summary>
    /// Updates the layout state.
    /// </summary>
    private void UpdateLayoutState()
    {
        var state = this.VM.DockedReport is null ? this.Normal : this.Tall;

        VisualStateManager.GoToElementState(this, state.Name, false);
    }
}
