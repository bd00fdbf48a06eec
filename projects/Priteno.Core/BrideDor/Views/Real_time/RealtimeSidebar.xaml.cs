using System;
using System.Windows;
using BrideDor.ViewModels;
using MelmeFen.Realtime;
using MelmeFen.ViewModels.Tags;

namespace BrideDor.Views.Real_time
{
    /// <summary>
    /// The realtime panel's list of suggestions: the tags of the DataContext's (an <see cref="AnalysisViewModelBase"/>) tag cache
    /// in document order, renewed when its statistics change.
    /// </summary>
    public partial class RealtimeSidebar
    {
        private AnalysisViewModelBase _viewModel;

        public RealtimeSidebar()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
        }

        public void ScrollIntoView(DocTagViewModel tag) => List.ScrollIntoView(tag);

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (_viewModel != null)
                _viewModel.TagCache.StatsChanged -= TagCache_StatsChanged;

            _viewModel = e.NewValue as AnalysisViewModelBase;
            if (_viewModel != null)
                _viewModel.TagCache.StatsChanged += TagCache_StatsChanged;

            List.ItemsSource = _viewModel?.TagCache.GetCurrentRanges();
        }

        private void TagCache_StatsChanged(object sender, StatsChangedEventArgs e)
        {
            Dispatcher.BeginInvoke(new Action(() => List.ItemsSource = _viewModel?.TagCache.GetCurrentRanges()));
        }
    }
}
