/*
 * Code-behind for a user control that turns header presses and the back and close button clicks
 * into its own DragMoveRequested, BackRequested and CloseRequested events for a hosting window to
 * act on. It follows whichever CritiqueLauncherViewModel is set as its DataContext. When the
 * DataContext changes, it detaches from and cleans up the previous view model. It also raises the
 * view model's Dismissed event as BackRequested.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BrideDor.StoryEdit;

namespace ZallaFen.Views;

public partial class CritiqueLauncherView : UserControl
{
    #region events

    public event EventHandler DragMoveRequested;
    public event EventHandler BackRequested;
    public event EventHandler CloseRequested;

    #endregion
    
    #region fields

    private CritiqueLauncherViewModel _viewModel;
    
    #endregion

    #region constructor

    public CritiqueLauncherView()
    {
        InitializeComponent();

        DataContextChanged += OnDataContextChanged;
    }

    #endregion

    #region event handling methods

    /// <summary>
    /// The old view model is unsubscribed and cleaned up before the new one is taken, so a replaced
    /// view model can no longer raise BackRequested through this view.
    /// </summary>
    private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        if (_viewModel is not null)
        {
            _viewModel.Dismissed -= ViewModel_Dismissed;
            _viewModel.Cleanup();
        }

        // A null DataContext or one of any other type leaves _viewModel null, so nothing gets
        // subscribed.
        _viewModel = e.NewValue as CritiqueLauncherViewModel;

        if (_viewModel is not null)
        {
            _viewModel.Dismissed += ViewModel_Dismissed;
        }
    }

    #endregion

    #region event handling methods - template

    private void Header_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        DragMoveRequested?.Invoke(this, EventArgs.Empty);
    }

    private void BackButton_Click(object sender, EventArgs e)
    {
        BackRequested?.Invoke(this, EventArgs.Empty);
    }

    private void CloseButton_Click(object sender, EventArgs e)
    {
        CloseRequested?.Invoke(this, EventArgs.Empty);
    }

    #endregion
    
    #region event handling methods - view model

    /// <summary>
    /// A dismissal is reported exactly like the back button, so the host needs no separate handling
    /// for it.
    /// </summary>
    private void ViewModel_Dismissed(object sender, EventArgs e)
    {
        BackRequested?.Invoke(this, EventArgs.Empty);
    }

    #endregion
}
