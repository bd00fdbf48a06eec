using System.Windows;
using BrideDor.StoryEdit;

namespace BrideDor.Dialogs
{
    /// <summary>
    /// The Word add-in's critique launcher (a <see cref="CritiqueLauncherViewModel"/>): no text to critique, or a text too long
    /// for a Chapter Critique, when the user runs it anyway or turns to Manuscript Analysis (<see cref="Result"/>).
    /// </summary>
    public partial class CritiqueLauncherDialog
    {
        private readonly CritiqueLauncherViewModel _viewModel;

        public CritiqueLauncherDialog(CritiqueLauncherMode mode)
        {
            InitializeComponent();
            _viewModel = new CritiqueLauncherViewModel(mode);
            _viewModel.Dismissed += (s, e) => DialogResult = true;
            DataContext = _viewModel;

            var isLong = mode == CritiqueLauncherMode.Long;
            Message.Text = isLong
                ? "This text is long for a Chapter Critique. Manuscript Analysis reads a whole manuscript."
                : "There is no text to critique. Write or select some text first.";
            RunAnywayButton.Visibility = ManuscriptAnalysisButton.Visibility = isLong ? Visibility.Visible : Visibility.Collapsed;
        }

        public CritiqueLauncherResult Result => _viewModel.Result;
    }
}
