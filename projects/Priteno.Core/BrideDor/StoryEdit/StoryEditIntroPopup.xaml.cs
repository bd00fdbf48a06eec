using System;
using System.ComponentModel;
using System.Windows;

namespace BrideDor.StoryEdit
{
    /// <summary>
    /// The Word add-in's story-edit intro (a <see cref="StoryEditIntroViewModel"/>) in a dialog: busy while it checks, then what
    /// its state says. It closes when the view model is dismissed, and once the report is asked for it raises
    /// <see cref="OpenFeedbackHistoryRequested"/> (the feedback history shows the report) and closes.
    /// </summary>
    public partial class StoryEditIntroPopup
    {
        private readonly StoryEditIntroViewModel _viewModel;

        public StoryEditIntroPopup(StoryEditIntroViewModel viewModel)
        {
            InitializeComponent();
            _viewModel = viewModel ?? throw new ArgumentNullException(nameof(viewModel));
            _viewModel.PropertyChanged += ViewModel_PropertyChanged;
            _viewModel.Dismissed += (s, e) => Close();
            _viewModel.GenerationStarted += (s, e) =>
            {
                OpenFeedbackHistoryRequested?.Invoke(this, EventArgs.Empty);
                Close();
            };
            Closed += (s, e) => _viewModel.PropertyChanged -= ViewModel_PropertyChanged;
            DataContext = _viewModel;
            UpdateState();
        }

        public event EventHandler OpenFeedbackHistoryRequested;

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(StoryEditIntroViewModel.State))
                Dispatcher.BeginInvoke(new Action(UpdateState));
        }

        private void UpdateState()
        {
            var state = _viewModel.State;
            Busy.IsBusy = state == StoryEditIntroPopupState.Loading || state == StoryEditIntroPopupState.CheckingDocument;
            switch (state)
            {
                case StoryEditIntroPopupState.EmptyDocument:
                    Message.Text = "The document is empty. Write or open your manuscript first.";
                    break;
                case StoryEditIntroPopupState.ErrorToDismiss:
                    Message.Text = "Manuscript Analysis could not start. Please try again later.";
                    break;
                default:
                    Message.Text = "Checking your document…";
                    break;
            }
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e) => Close();
    }
}
