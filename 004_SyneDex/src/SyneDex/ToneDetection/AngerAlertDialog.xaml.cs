/*
 * Code-behind for the modal angry-email warning. The shared App object is ensured before the XAML
 * is loaded. Callers read DoNotShowAgain after ShowDialog returns. The help handler opens a page
 * whose address comes from the settings.
 */
using System.Diagnostics;
using System.Windows;
using PRITENO.UI;
using BrideDor;
using BrideDor.Views.Controls;

namespace SyneDex
{
    public partial class AngerAlertDialog
    {
        #region Constructors

        public AngerAlertDialog()
        {
            //Init App object
            App.EnsureApp();

            InitializeComponent();
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// An unchecked or indeterminate (null) check box both count as false.
        /// </summary>
        public bool DoNotShowAgain => DoNotShowAgainCheckBox.IsChecked == true;

        #endregion Properties

        #region Methods

        private void OpenHelp(object sender, RoutedEventArgs e)
        {
            Process.Start(PwaSettings.Instance.GetPublicWebsiteUrl("never-send-an-angry-email"));
        }

        #endregion Methods
    }
}
