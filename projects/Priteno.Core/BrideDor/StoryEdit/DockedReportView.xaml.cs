using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace BrideDor.StoryEdit
{
    /// <summary>
    /// A report of the feedback history docked in the story-edit panel (its DataContext, a <see cref="StoredReportViewModel"/>):
    /// busy while it loads, then its HTML or an error; the header's Back runs the report's BackCommand.
    /// </summary>
    public partial class DockedReportView : IDisposable
    {
        private StoredReportViewModel _viewModel;

        public DockedReportView()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
        }

        public event EventHandler DragMoveRequested;

        public event EventHandler CloseRequested;

        public void Dispose()
        {
            if (_viewModel != null)
                _viewModel.PropertyChanged -= ViewModel_PropertyChanged;
            Browser.Dispose();
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (_viewModel != null)
                _viewModel.PropertyChanged -= ViewModel_PropertyChanged;
            _viewModel = e.NewValue as StoredReportViewModel;
            if (_viewModel != null)
                _viewModel.PropertyChanged += ViewModel_PropertyChanged;
            Update(true);
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Dispatcher.BeginInvoke(new Action(() => Update(e.PropertyName == nameof(StoredReportViewModel.Html))));
        }

        private void Update(bool htmlChanged)
        {
            var html = _viewModel?.Html;
            if (htmlChanged && html != null)
                Browser.NavigateToString(html);
            ErrorText.Visibility = _viewModel?.HasError == true ? Visibility.Visible : Visibility.Collapsed;
            Browser.Visibility = html != null && _viewModel?.HasError != true ? Visibility.Visible : Visibility.Hidden;
        }

        private void Header_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) => DragMoveRequested?.Invoke(this, EventArgs.Empty);

        private void BackButton_Click(object sender, EventArgs e) => _viewModel?.BackCommand?.Execute(null);

        private void CloseButton_Click(object sender, EventArgs e) => CloseRequested?.Invoke(this, EventArgs.Empty);
    }
}
