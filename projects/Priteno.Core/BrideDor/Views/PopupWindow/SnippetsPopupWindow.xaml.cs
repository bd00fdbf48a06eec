using System.ComponentModel;
using System.Windows;
using System.Windows.Interop;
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
                // The caret is in screen pixels; the window's position in device-independent units.
                var position = HwndSource.FromHwnd(new WindowInteropHelper(this).EnsureHandle()).CompositionTarget.TransformFromDevice
                    .Transform(new Point(viewModel.Caret.Left, viewModel.Caret.Bottom));
                Left = position.X;
                Top = position.Y;
                Show();
            }
            else
            {
                Hide();
            }
        }
    }
}
