using BrideDor.ViewModels.SettingsPriteno;

namespace BrideDor.Views.Dialogs.SettingsControl
{
    /// <summary>The add-ins' settings dialog: a <see cref="SettingsView"/> over the view model it is given.</summary>
    public partial class WinSettings
    {
        public WinSettings(SettingsViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }
    }
}
