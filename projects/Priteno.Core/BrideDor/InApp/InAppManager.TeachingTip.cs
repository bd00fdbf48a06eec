using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using PRITENO.UI;

namespace BrideDor.InApp
{
    public partial class InAppManager
    {
        /// <summary>
        /// Shows the message in a teaching tip beside the target and completes when the tip has closed. The tip closes
        /// when the token is cancelled; the closing handler may keep it open. Returns false when nothing was shown.
        /// </summary>
        public async Task<bool> TryShowMessageAsync(InAppMessageInfo message, FrameworkElement target, TeachingTipPlacementMode placement,
            EventHandler<CancelEventArgs> closing, DependencyPropertyChangedEventHandler isOpenChanged, CancellationToken cancellationToken)
        {
            if (message == null || target == null || cancellationToken.IsCancellationRequested)
            {
                return false;
            }

            var closed = new TaskCompletionSource<bool>();
            var tip = new TeachingTip { Title = message.Title, Content = message.Content, Target = target, PreferredPlacement = placement };
            if (!string.IsNullOrEmpty(message.ActionUrl))
            {
                tip.ActionButtonContent = message.ActionText;
                tip.ActionButtonCommand = new RelayCommand(() =>
                {
                    Process.Start(new ProcessStartInfo(message.ActionUrl) { UseShellExecute = true });
                    tip.IsOpen = false;
                });
            }

            tip.Closing += closing;
            tip.IsOpenChanged += isOpenChanged;
            tip.Closed += (s, e) => closed.TrySetResult(true);

            // The token may be cancelled on any thread: the tip is closed on the context that shows it.
            using (cancellationToken.Register(() => tip.IsOpen = false, true))
            {
                MarkShown(message);
                tip.IsOpen = true;
                return await closed.Task;
            }
        }
    }
}
