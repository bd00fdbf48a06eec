using System;
using System.Windows;
using System.Windows.Controls;
using BrideDor.ViewModels;
using MelmeFen.Realtime;
using MelmeFen.ViewModels.Tags;

namespace BrideDor.Views.Real_time
{
    /// <summary>
    /// The realtime panel's list of suggestions: the tags of the DataContext's (an <see cref="AnalysisViewModelBase"/>) tag cache
    /// in document order, renewed when its statistics change; a suggestion the user picks there is brought into view in the editor.
    /// Above it the view model's requests to its host (start realtime, clear the highlights, refresh the report, view the selected
    /// suggestion's report), each shown while it can run.
    /// </summary>
    public partial class RealtimeSidebar
    {
        private AnalysisViewModelBase _viewModel;
        private bool _followingCaret;

        public RealtimeSidebar()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
        }

        /// <summary>Selects <paramref name="tag"/> (the suggestion at the caret) and scrolls the list to it.</summary>
        public void ScrollIntoView(DocTagViewModel tag)
        {
            _followingCaret = true;
            List.SelectedItem = tag;
            _followingCaret = false;
            List.ScrollIntoView(tag);
        }

        // The user picked a suggestion: the editor scrolls to it and selects it (not when the list follows the caret).
        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!_followingCaret && List.SelectedItem is DocTagViewModel tag && e.AddedItems.Contains(tag))
                tag.BringIntoView();
            UpdateRequests(sender, e);
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (_viewModel != null)
            {
                _viewModel.TagCache.StatsChanged -= TagCache_StatsChanged;
                _viewModel.PropertyChanged -= UpdateRequests;
                _viewModel.SidebarVM.PropertyChanged -= UpdateRequests;
            }

            _viewModel = e.NewValue as AnalysisViewModelBase;
            if (_viewModel != null)
            {
                _viewModel.TagCache.StatsChanged += TagCache_StatsChanged;
                _viewModel.PropertyChanged += UpdateRequests;
                _viewModel.SidebarVM.PropertyChanged += UpdateRequests;
            }

            List.ItemsSource = _viewModel?.TagCache.GetCurrentRanges();
        }

        private void TagCache_StatsChanged(object sender, StatsChangedEventArgs e)
        {
            Dispatcher.BeginInvoke(new Action(() => List.ItemsSource = _viewModel?.TagCache.GetCurrentRanges()));
        }

        // Realtime started or stopped, a report came or another suggestion was selected: the requests' buttons ask their commands
        // again, on the UI thread (realtime stops on the editor's text thread).
        private void UpdateRequests(object sender, EventArgs e)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                _viewModel?.StartRealtimeCommand.RaiseCanExecuteChanged();
                _viewModel?.RefreshReportCommand.RaiseCanExecuteChanged();
                _viewModel?.ViewReportCommand.RaiseCanExecuteChanged();
            }));
        }
    }
}
