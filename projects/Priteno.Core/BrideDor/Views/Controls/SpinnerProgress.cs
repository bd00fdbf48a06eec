using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using MelmeFen.ViewModels.Interfaces;

namespace BrideDor.Views.Controls
{
    /// <summary>
    /// Runs a report while a small window over the Office window shows a spinner, the status and a Cancel button.
    /// The callback is told, at the end, whether the run was cancelled.
    /// </summary>
    public class SpinnerProgress : IProgress
    {
        private readonly IntPtr _ownerHwnd;
        private readonly Action<bool> _completed;
        private TextBlock _status;

        public SpinnerProgress(IntPtr ownerHwnd, Action<bool> completed)
        {
            _ownerHwnd = ownerHwnd;
            _completed = completed;
        }

        public void UpdateStatus(string status, int step, double percentage)
        {
            var text = _status;
            text?.Dispatcher.BeginInvoke(new Action(() => text.Text = status));
        }

        public async Task Execute(Func<Task> function, CancellationTokenSource cancel)
        {
            _status = new TextBlock { Text = "Working…", Margin = new Thickness(0, 0, 0, 8) };
            var cancelButton = new Button { Content = "Cancel", IsCancel = true, HorizontalAlignment = HorizontalAlignment.Right, MinWidth = 80 };
            var panel = new StackPanel { Margin = new Thickness(16), Width = 260 };
            panel.Children.Add(_status);
            panel.Children.Add(new ProgressBar { IsIndeterminate = true, Height = 4, Margin = new Thickness(0, 0, 0, 12) });
            panel.Children.Add(cancelButton);
            var window = new PwaWindow
            {
                Title = "TelroRia",
                Content = panel,
                SizeToContent = SizeToContent.WidthAndHeight,
                ResizeMode = ResizeMode.NoResize,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                ShowInTaskbar = false,
                OwnerHandle = _ownerHwnd,
            };
            System.ComponentModel.CancelEventHandler onClosing = (s, e) => cancel?.Cancel();
            cancelButton.Click += (s, e) => cancel?.Cancel();
            window.Closing += onClosing;
            window.Show();
            try
            {
                await function();
            }
            finally
            {
                window.Closing -= onClosing;
                window.Close();
                _completed?.Invoke(cancel?.IsCancellationRequested == true);
            }
        }
    }
}
