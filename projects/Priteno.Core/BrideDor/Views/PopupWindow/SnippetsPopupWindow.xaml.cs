using System.ComponentModel;
using BrideDor.InlineAssistant;
using PRITENO.UI;

namespace BrideDor.Views.PopupWindow
{
    /// <summary>
    /// The inline assistant's snippets popup: under the caret while <see cref="SnippetsPopupViewModel.IsOpen"/>, it lists the
    /// matching snippets with the chosen one selected; a click inserts one. It never takes the focus from the editor.
    /// </summary>
    public partial class SnippetsPopupWindow
    {
        public SnippetsPopupWindow(SnippetsPopupViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
            SharedHelpers.DisableActivationOnClick(this);
            viewModel.PropertyChanged += OnViewModelPropertyChanged;
        }

        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var viewModel = (SnippetsPopupViewModel)sender;
            if (e.PropertyName != nameof(SnippetsPopupViewModel.IsOpen))
            {
                return;
            }

            if (viewModel.IsOpen)
            {
                MoveTo(new System.Drawing.Point(viewModel.Caret.Left, viewModel.Caret.Bottom));
                Show();
            }
            else
            {
                Hide();
            }
        }
    }
}
