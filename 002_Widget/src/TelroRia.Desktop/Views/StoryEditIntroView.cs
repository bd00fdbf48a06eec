using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BrideDor.StoryEdit;

namespace ZallaFen.Views;

/// <summary>
/// A view for a <see cref="StoryEditIntroViewModel"/>.
/// </summary>
public partial class StoryEditIntroView : UserControl
{
    /// <summary>
    /// The view-model.
    /// </summary>
    private StoryEditIntroViewModel _viewModel;

    /// <summary>
    /// Initializes a new instance of the <see cref="StoryEditIntroView"/> class.
    /// </summary>
    public StoryEditIntroView()
    {
        InitializeComponent();
        DataContextChanged += OnDataContextChanged;
    }

    /// <summary>
    /// Event raised when the view requests to drag the panel
    /// </summary>
    public event EventHandler DragMoveRequested;

    /// <summary>
    /// Event raised when the user clicks the back button, an event that essentially closes this view
    /// </summary>
    public event EventHandler BackRequested;

    /// <summary>
    /// Event raised when the user clicks the close button
    /// </summary>
    public event EventHandler CloseRequested;

    /// <summary>
    /// Event raised when the user has indicated they want to see the (mini) View Feedback History window.
    /// </summary>
    public event EventHandler OpenFeedbackHistoryRequested;

    /// <summary>
    /// Called when the data context changed.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">Additional arguments for this event.</param>
    private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        if (_viewModel is not null)
        {
            _viewModel.GenerationStarted -= ViewModel_GenerationStarted;
            _viewModel.Dismissed -= ViewModel_Dismissed;
            _viewModel.PropertyChanged -= ViewModel_PropertyChanged;
            _viewModel.Cleanup();
        }

        _viewModel = e.NewValue as StoryEditIntroViewModel;

        if (_viewModel is not null)
        {
            _viewModel.GenerationStarted += ViewModel_GenerationStarted;
            _viewModel.Dismissed += ViewModel_Dismissed;
            _viewModel.PropertyChanged += ViewModel_PropertyChanged;
        }

        UpdateVisualState();
    }

    /// <summary>
    /// Updates the visual state.
    /// </summary>
    private void UpdateVisualState()
    {
        var state = _viewModel?.State ?? StoryEditIntroPopupState.Loading;

        VisualStateManager.GoToElementState(this, state.ToString(), false);
    }

    /// <summary>
    /// Called when the header is dragged.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">Additional arguments for this event.</param>
    private void Header_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        DragMoveRequested?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Called when the back button is clicked.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">Additional arguments for this event.</param>
    private void BackButton_Click(object sender, EventArgs e)
    {
        BackRequested?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Called when the close button is clicked.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">Additional arguments for this event.</param>
    private void CloseButton_Click(object sender, EventArgs e)
    {
        CloseRequested?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Called when the generation of Story Edit report is started.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">Additional arguments for this event.</param>
    private void ViewModel_GenerationStarted(object sender, EventArgs e)
    {
        this.OpenFeedbackHistoryRequested?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Called when the view-model is dismissed.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">Additional arguments for this event.</param>
    private void ViewModel_Dismissed(object sender, EventArgs e)
    {
        BackRequested?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Called when the view-model's property changes.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">Additional arguments for this event.</param>
    private void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        if (e.PropertyName == nameof(StoryEditIntroViewModel.State))
        {
            UpdateVisualState();
        }
    }
}
