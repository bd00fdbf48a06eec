using System;
using System.Windows;
using ZallaFen.ViewModels;
using BrideDor.Views.Controls;
using BrideDor.Views.Dialogs;

namespace ZallaFen.Views
{
    /// <summary>
    /// Interaction logic for SettingsWindow.xaml
    /// </summary>
    #nullable enable

    public partial class SettingsWindow : PwaWindow, ICloseable
    {
        private static SettingsWindow? _instance;

        private readonly SettingsWindowViewModel _viewModel;

        private SettingsWindow()
        {
            InitializeComponent();

            this._viewModel = new SettingsWindowViewModel();
            this.DataContext = this._viewModel;
        }

        protected override void OnContentRendered(EventArgs e)
        {
            base.OnContentRendered(e);

            // ContentRendered is triggered when new content is manually loaded in or when the window is resized. Manually
            // resizing the window would be a problem, if some views are set to resize the window based on their content.
            // See BC-5693, where the window would still go to the Accounts view when resizing the window itself.
            this.SizeToContent = SizeToContent.Manual;
        }

        protected override void OnClosed(EventArgs e)
        {
            try
            {
                base.OnClosed(e);
                this._viewModel.Cleanup();
            }
            finally
            {
                _instance = null;
            }
        }

        public static void ShowWindow()
        {
            if (_instance != null)
            {
                _instance.Activate();
            }
            else
            {
                _instance = new SettingsWindow();
                _instance.Show();
            }
        }
    }
}
