using BrideDor.Rephrase;
using PRITENO.UI;

namespace BrideDor.Views.PopupWindow
{
    /// <summary>
    /// The rephrase popup (a <see cref="RephrasePopupViewModel"/>): its title, the API's answers (a click puts one into the
    /// editor) or its error, at a point of the screen. It closes when its view model asks or when the user closes it.
    /// </summary>
    public partial class RephrasePopupWindow
    {
        public RephrasePopupWindow(RephrasePopupViewModel viewModel, System.Drawing.Point point)
        {
            InitializeComponent();
            SharedHelpers.DisableActivationOnClick(this);
            DataContext = viewModel;
            MoveTo(point);
            viewModel.RequestClose += (s, e) => Close();
        }
    }
}
