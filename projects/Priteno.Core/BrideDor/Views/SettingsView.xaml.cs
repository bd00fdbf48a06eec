namespace BrideDor.Views
{
    /// <summary>
    /// The product settings (a <see cref="ViewModels.SettingsPriteno.SettingsViewModel"/>): writing style, correction popup,
    /// rephrasing, sparks, Save; with the desktop app's view model also the writing language, auto start and the blocked apps.
    /// It takes Windows' colours unless <see cref="IgnoreWindowsStyling"/>, when it takes the program's own (TextColor) on its
    /// host's background.
    /// </summary>
    public partial class SettingsView
    {
        private bool _ignoreWindowsStyling;

        public SettingsView()
        {
            InitializeComponent();
        }

        public bool IgnoreWindowsStyling
        {
            get => _ignoreWindowsStyling;
            set
            {
                _ignoreWindowsStyling = value;
                if (value)
                    SetResourceReference(ForegroundProperty, "TextColor");
                else
                    ClearValue(ForegroundProperty);
            }
        }
    }
}
