using System.Diagnostics;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

namespace MelmeFen.ViewModels.Tags
{
    /// <summary>
    /// View model for interation with a Url within a document tag.
    /// </summary>
    /// <seealso cref="GalaSoft.MvvmLight.ViewModelBase" />
    public class DocTagUrlViewModel : ViewModelBase
    {
        public DocTagUrlViewModel(string url)
        {
            Url = url;
            Text = url;
        }

        /// <summary>
        /// Gets the URL.
        /// </summary>
        public string Url { get; }

        /// <summary>
        /// Gets the text of the URL (should be the same)
        /// </summary>
        public string Text { get; }

        /// <summary>
        /// Gets command to open the URL.
        /// </summary>
        public ICommand OpenUrlCommand
        {
            get
            {
                return _openUrlCommand ?? (_openUrlCommand = new RelayCommand(OpenUrl));
            }
        }

        /// <summary>
        /// Opens the URL.
        /// </summary>
        private void OpenUrl()
        {
            Process.Start(Url);
        }

        private ICommand _openUrlCommand;
    }
}
